/*
 * Gives a unit a target search that looks straight down from a probe point and reports a hit
 * through JobFinished(1). Active faces the unit right and searches once. Update keeps searching
 * every grounded frame while no target is held, and an empty search leaves the unit idling.
 */
using System.Linq;
using UnityEngine;
public class UnitAISuslikMove : UnitAIBase
{
	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public Vector3 attackPos;
	public UnitDirection _direction;
	private RaycastHit _hit;
	private Transform _findPoint;
	private Collider[] _colliders;
	/// <summary>
	/// Only the origin is kept, as the probe point. The controller and animation are set up here,
	/// so Init must run before Active or Update.
	/// </summary>
	public void Init(float speed, Transform origin, float distance, int layer)
	{
		InitController();
		InitAnimation();
		_findPoint = origin;
	}
	public override void Active()
	{
		base.Active();
		_direction = UnitDirection.Right;
		SearchTarget();
	}
	private bool SearchTarget()
	{
		target = null;
		// Probe one unit down. A hit object that has a parent becomes the target directly; a
		// parentless hit falls back to the nearest room core within radius 2.
		if (Physics.Raycast(_findPoint.position, Vector3.down, out _hit, 1f))
		{
			if (!_hit.transform.parent)
			{
				_colliders = Physics.OverlapSphere(_findPoint.position, 2f, (int)Layers.RoomCore);
				if (_colliders.Length == 0)
				{
					PlayAnim(UnitAnimStates.idle, true);
					return true;
				}
				else
				{
					// Aggregate without a seed needs a non-empty array, which the length check
					// above guarantees. On equal distances the earlier collider is kept.
					Collider nearest = _colliders.Aggregate(delegate(Collider crtMin, Collider next)
					{
						return (Vector3.Distance(next.transform.position, transform.position) < Vector3.Distance(crtMin.transform.position, transform.position)) ? next : crtMin;
					}
					);
					// The target is the collider's parent object, and the attack point is that
					// object's position rather than a hit point.
					target = nearest.gameObject.transform.parent.gameObject;
					attackPos = target.transform.position;
					JobFinished(1);
				}
			}
			else
			{
				target = _hit.transform.parent.gameObject;
				attackPos = _hit.point;
				JobFinished(1);
			}
		}
		if (target == null)
		{
			PlayAnim(UnitAnimStates.idle, true);
		}
		return true;
	}
	public void Update()
	{
		if (!_controller.isGrounded)
		{
			return;
		}
		if (target == null)
		{
			SearchTarget();
		}
	}
}
