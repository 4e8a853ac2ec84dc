/*
 * Shifts the editor camera on CameraMove events by a screen drag converted to world units, bounded
 * by the same z-dependent box as the battle camera.
 */
using UnityEngine;
using Core.MVC;

public class ManagerEditCamera : MonoBehaviour 
{
	public float scrollFar;
	public float scrollNear;
	public float offsetX;
	public float offsetY;
	
	public float scrollSpeed = 800.0f;
	
	private Vector3 _camPos;
	
	void Awake()
	{
		NotifyManager.AddEventHandler(EditorEvents.CameraMove,CameraMove);
	}
	
	void OnDestroy()
	{
		NotifyManager.RemoveEventHandler(EditorEvents.CameraMove,CameraMove);
	}
	
	private void CameraMove(object[] objs)
	{
		// objs[0] must be a Vector2. Both points are projected at depth 30 through Camera.main, so
		// their difference is the screen vector in world units at that depth, and the camera moves
		// by its opposite.
		Vector3 screenPos = (Vector2)objs[0];
		screenPos.z = 30;
		screenPos = Camera.main.ScreenToWorldPoint(screenPos) - Camera.main.ScreenToWorldPoint(new Vector3(0,0,30));
		Vector3 oldPos = transform.position - screenPos;
		
		transform.position = LimitPosArea(oldPos);
	}
	
	private Vector3 LimitPosArea(Vector3 oldPos)
	{   
		Vector3 pos = oldPos;

		// 分别是左下右上的极限角度
        float MinX = -49.3f + 1.02f * Mathf.Abs(pos.z);
        float MaxX = -MinX;
        float MinY = -(27.272728f - 0.57735f * Mathf.Abs(pos.z));
        float MaxY = -MinY;
		
		pos.x = Mathf.Clamp(pos.x, MinX + offsetX, MaxX + offsetX);
		pos.y = Mathf.Clamp(pos.y, MinY + offsetY, MaxY + offsetY);
		return pos;
	}

	void LateUpdate()
	{
	}
}
