/*
 * Switches a defence AI component on and off and keeps one finish callback. AddFinishAction
 * replaces any earlier callback, and JobFinished disables the component before calling it.
 */
using System;
using UnityEngine;

public class DefenseAIBase : MonoBehaviour{
	protected Action _finishAction;
	public void AddFinishAction(Action action){
		_finishAction = action;
	}

	public virtual void Active() {
		enabled = true;
	}

	public virtual void Disabled() {
		enabled = false;
	}

	protected virtual void JobFinished() {
		Disabled ();

		if (null != _finishAction) {
			_finishAction();
		}
	}
}
