/*
 * Unit model type with no members beyond those of ModelUnit.
 */
using UnityEngine;

public class ModelCatShooter : ModelUnit {

}
