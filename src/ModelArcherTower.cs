/*
 * Defense building subtype that adds nothing to ModelDefense.
 */
using UnityEngine;
using Core.CSV;

//弓箭塔模对象
public class ModelArcherTower : ModelDefense {
	public ModelArcherTower() {
	}
}
