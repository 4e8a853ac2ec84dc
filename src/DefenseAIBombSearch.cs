/*
 * Every interval, gathers all active objects in the sphere into targets. SearchTarget always
 * returns true, so the search finishes and calls its listener each interval, even when nothing was
 * found.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefenseAIBombSearch : DefenseAIBase
{
	[HideInInspector]
	public List<GameObject> targets;

	public int leftOrRight;

	protected Transform _origin;
	protected float _radius;
	protected int _layer;

	private float _lastTime;
	private float _interval;
	
	private Collider[] _colliders;

	public void Init(Transform origin, float radius, float interval, int layer) {
		_origin = origin;
		_radius = radius;
		_interval = interval;
		_layer = layer;
	}

	private void Update() {
		// _lastTime moves on every tick, so searches run at most once per interval whatever the
		// result.
		if (Time.time - _lastTime > _interval) {
			if (SearchTarget()) {
				JobFinished();
			}
			_lastTime = Time.time;
		}
	}
	
	protected bool SearchTarget ()
	{
		_colliders = Physics.OverlapSphere (_origin.position, _radius, _layer);
		targets.Clear ();
		
		if (_colliders.Length != 0) {
			for(int i = 0; i < _colliders.Length; i++)
			{
				if(!_colliders[i].gameObject.activeSelf)
					continue;
				targets.Add(_colliders[i].gameObject);
			}
		}
		return true;
	}
}
