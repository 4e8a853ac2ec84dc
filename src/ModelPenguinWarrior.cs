/*
 * Unit model type that only inherits ModelUnit.
 */
using UnityEngine;

public class ModelPenguinWarrior : ModelUnit {

}
