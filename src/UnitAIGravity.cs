/*
 * Each frame adds gravity to the fall speed and moves the controller by it, resetting the speed to
 * gravity on landing.
 */
using UnityEngine;

public class UnitAIGravity : UnitAIBase {

	private Vector3 _gravity;
	private Vector3 _dropSpeed;

	public void Init(Vector3 gravity) {
		InitController ();
		_gravity = gravity;
		_dropSpeed = gravity;
	}
	
	void Update () {
		_dropSpeed += _gravity * Time.deltaTime;
		_controller.Move (_dropSpeed * Time.deltaTime);
		if(_controller.isGrounded) {
			_dropSpeed = _gravity;
		}
	}
}
