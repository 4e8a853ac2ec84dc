/*
 * Block type used for a building's ceiling and floor.
 */
using UnityEngine;
using Core.CSV;

public class ModelGround : ModelBlock {
	
}
