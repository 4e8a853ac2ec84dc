/*
 * Base for single-target searches: each interval it runs SearchTarget. On success it disables
 * itself and raises the finish callback, with target already set.
 */
using UnityEngine;

public abstract class DefenseAISearch : DefenseAIBase{
	[HideInInspector]
	public GameObject target;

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
			if (SearchTarget()) {
				JobFinished();
			}
			// Set whether or not anything was found, so an interval of 0.5 allows at most two
			// searches a second.
			_lastTime = Time.time;
		}
	}

	protected abstract bool SearchTarget();
}
