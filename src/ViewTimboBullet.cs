/*
 * A flame-style shot that halts units instead of damaging them. It reuses ViewFireBullet's flight
 * but casts only from the low edge and the middle, raising a stop-move event with param2 for each
 * newly met unit.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class ViewTimboBullet : ViewFireBullet {

	public override void OnHitTarget(float distance) {
		if (distance <= 0) {
			return;
		}
		RaycastHit[] hits = Physics.RaycastAll(_endPos , Vector3.right * _direction, distance, (1 << 10));		
		for (int i = 0; i < hits.Length; i++) {
			View v = hits[i].transform.gameObject.transform.GetComponent<View>();
			if (v == null || !_struck.Add(v)) {
				continue;
			}
			Model model = hits[i].transform.gameObject.transform.GetComponent<View>().MyModel;
			// Units met here are added to _struck as well, so each one is stopped only once per
			// flight.
			NotifyManager.RaiseEvent(EventTypes.UnitStopMove, model, ((ModelBullet)_myModel).param2);
		}
		hits = Physics.RaycastAll(_middlePos , Vector3.right * _direction, distance, (1 << 10));		
		for (int i = 0; i < hits.Length; i++) {
			View v = hits[i].transform.gameObject.transform.GetComponent<View>();
			if (v == null || !_struck.Add(v)) {
				continue;
			}
			Model model = hits[i].transform.gameObject.transform.GetComponent<View>().MyModel;
			NotifyManager.RaiseEvent(EventTypes.UnitStopMove, model, ((ModelBullet)_myModel).param2);
		}
	}

}
