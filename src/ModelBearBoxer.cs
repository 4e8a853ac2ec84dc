/*
 * Unit model type that adds nothing of its own; everything comes from ModelUnit.
 */
using UnityEngine;

public class ModelBearBoxer : ModelUnit {

}
