/*
 * A flame-style shot that knocks units back. It reuses ViewFireBullet's flight, casting from the
 * low edge and the middle, and pushes each newly met unit along the shot's direction. The push
 * length is the shot's aim length, cut short one unit before a wall on layers 16 or 17. The unit
 * is moved at once, then damage (if any) and a repel event with the push length and direction are
 * raised.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class ViewTornadoBullet : ViewFireBullet {

	public override void OnHitTarget(float distance) {
		if (distance <= 0) {
			return;
		}
		RaycastHit[] hits = Physics.RaycastAll(_endPos , Vector3.right * _direction, distance, (1 << 10));
		RaycastHit hit;
		for (int i = 0; i < hits.Length; i++) {
			View v = hits[i].transform.gameObject.transform.GetComponent<View>();
			if (v == null || !_struck.Add(v)) {
				continue;
			}
			Model model = hits[i].transform.gameObject.transform.GetComponent<View>().MyModel;
			// The push uses the full aim length _distance, not the distance flown so far.
			float distance2 = _distance;
			Vector3 pos = hits[i].transform.position + Vector3.right * _direction * distance2;
			// The wall ray starts at the unit's own position, so a unit at x 10 with a wall hit at
			// x 14, pushing +x, gets 14-10-1 = 3 and pos.x 13. The checks below only act when the
			// result would land closer than one unit to the wall.
			if (Physics.Raycast(hits[i].transform.position, Vector3.right * _direction, out hit, _distance, ((1 << 16) | (1 << 17)))) {
				distance2 = Vector3.Distance(hit.point, hits[i].transform.position) - 1;
				pos = hits[i].transform.position + Vector3.right * _direction * distance2;
				if (_direction == -1) {
					if (pos.x < hit.point.x + 1) {
						pos.x = hit.point.x + 1;
					}
				} else if (_direction == 1) {
					if (pos.x > hit.point.x - 1) {
						pos.x = hit.point.x - 1;
					}
				}
			}
			hits[i].transform.position = pos;
			if (((ModelBullet)_myModel).damage > 0) {
				NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, model, ((ModelBullet)_myModel).damage);
			}
			NotifyManager.RaiseEvent(EventTypes.UnitBeRepel, model, distance2, _direction);
		}
		// The middle ray runs after the units met by the low ray have already been moved; _struck
		// keeps those units from being pushed a second time.
		hits = Physics.RaycastAll(_middlePos , Vector3.right * _direction, distance, (1 << 10));		

		for (int i = 0; i < hits.Length; i++) {
			View v = hits[i].transform.gameObject.transform.GetComponent<View>();
			if (v == null || !_struck.Add(v)) {
				continue;
			}
			Model model = hits[i].transform.gameObject.transform.GetComponent<View>().MyModel;
			float distance2 = _distance;
			Vector3 pos = hits[i].transform.position + Vector3.right * _direction * distance2;
			if (Physics.Raycast(hits[i].transform.position, Vector3.right * _direction, out hit, _distance, ((1 << 16) | (1 << 17)))) {
				distance2 = Vector3.Distance(hit.point, hits[i].transform.position) - 1;
				pos = hits[i].transform.position + Vector3.right * _direction * distance2;
				if (_direction == -1) {
					if (pos.x < hit.point.x + 1) {
						pos.x = hit.point.x + 1;
					}
				} else if (_direction == 1) {
					if (pos.x > hit.point.x - 1) {
						pos.x = hit.point.x - 1;
					}
				}
			}
			hits[i].transform.position = pos;
			if (((ModelBullet)_myModel).damage > 0) {
				NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, model, ((ModelBullet)_myModel).damage);
			}
			NotifyManager.RaiseEvent(EventTypes.UnitBeRepel, model, distance2, _direction);
		}
	}
}
