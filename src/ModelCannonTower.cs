/*
 * Another defense building subtype with no behavior of its own.
 */
using UnityEngine;

public class ModelCannonTower : ModelDefense {
	public ModelCannonTower() {
	}
}
