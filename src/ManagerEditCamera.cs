/*
 * Takes the editor's mouse (OnMouseDown, OnMouseDrag, OnMouseUp) and the Delete key: a press selects
 * what stands at the pressed point, a drag moves the selected building by the world delta or else
 * pans, a release ends the drag, Delete removes the selected building. Shifts the editor camera on
 * CameraMove events by a screen drag converted to world units, bounded by the same z-dependent box
 * as the battle camera.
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
	private Vector3 _oldMousePos;
	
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

	private void OnMouseDown()
	{
		_oldMousePos = Input.mousePosition;
		NotifyManager.RaiseEvent(EditorEvents.EditSelectBuiding, _oldMousePos.ToScenePos());
	}

	private void OnMouseDrag()
	{
		Vector3 mousePos = Input.mousePosition;
		if (ModelEditCastle.Instance.IsSelected)
		{
			NotifyManager.RaiseEvent(EditorEvents.EditDragBuiding, mousePos.ToScenePos() - _oldMousePos.ToScenePos());
		}
		else
		{
			NotifyManager.RaiseEvent(EditorEvents.CameraMove, (Vector2)(mousePos - _oldMousePos));
		}
		_oldMousePos = mousePos;
	}

	private void OnMouseUp()
	{
		NotifyManager.RaiseEvent(EditorEvents.EditDragEnd);
	}

	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Delete))
		{
			NotifyManager.RaiseEvent(EditorEvents.EditDeleteBuiding);
		}
	}
}
