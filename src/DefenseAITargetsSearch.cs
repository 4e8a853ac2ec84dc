/*
 * Base for side-facing multi-target searches. Each interval it runs the right-hand search when
 * leftOrRight is positive and the left-hand one for zero or negative. It finishes whenever that
 * search returns true.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DefenseAITargetsSearch : DefenseAIBase{
	[HideInInspector]
	public List<GameObject> targets;

	public int leftOrRight;

	protected Transform _origin;
	protected float _radius;
	protected int _layer;

	private float _lastTime;
	private float _interval;

	public void Init(Transform origin, float radius, float interval, int layer) {
		_origin = origin;
		_radius = radius;
		_interval = interval;
		_layer = layer;
	}

	private void Update() {
		if (Time.time - _lastTime > _interval) {
			if ((leftOrRight > 0 ? SearchTargetR() : SearchTargetL())) {
				JobFinished();
			}
			_lastTime = Time.time;
		}
	}

	protected abstract bool SearchTargetR();
	protected abstract bool SearchTargetL();
}
