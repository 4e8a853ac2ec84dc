/*
 * Block type used for a building's left and right walls.
 */
using UnityEngine;

public class ModelWall : ModelBlock {
	public ModelWall() {
	}
}
