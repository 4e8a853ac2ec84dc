/*
 * Drives the battle camera from touch input. One touch is tracked through OnMouseDown, OnMouseDrag
 * and OnMouseUp as a MouseState that either pans the camera or raises click and long-press events,
 * and Update handles two-finger pinch zoom. Three scripted moves start by setting a flag, run
 * before any input handling and return early, so touches are ignored until each move raises its
 * completion event. Every position goes through LimitPosArea.
 */
using UnityEngine;
using Core.MVC;

public class ManagerBattleCamera : MonoBehaviour 
{
	public float scrollFar;
	public float scrollNear;
	public float offsetX;
	public float offsetY;
	
	public float dragMinDist = 5;
	public float longPressTime = 1.0f;
	public float longPressDelta = 0.2f;
	public float scrollSpeed = 800.0f;
	/// <summary>
	/// Read only by Update, so clearing it stops pinch zoom while OnMouseDrag panning keeps
	/// working.
	/// </summary>
	private bool _bCanMove = true;
	
	private MouseState _mouseState;
	private float _oldTime;
	private float _lastLongPreesSend;
	private Vector3 _camPos;
	private Vector3 _oldPos;
	private Vector3 _newPos;

	private bool _bPreview;
	private bool _bMoveToLeft;
	private bool _bMoveToRight;
	
	private void MoveToFarthest()
	{
		_camPos = transform.position;
		_camPos.z = scrollFar;
		transform.position = LimitPosArea(_camPos);
	}
	private void MoveToNear()
	{
		_camPos = transform.position;
		_camPos.z = scrollNear;
		transform.position = LimitPosArea(_camPos);

        // 不允许移动
        _bCanMove = false;
	}
	
	private void MoveToLeft()
	{
		_bMoveToLeft = true;
	}
	
	private void MoveToRight()
	{
		_bMoveToRight = true;
	}
	
	private void MovePreview()
	{
		_bPreview = true;
	}
	
	/// <summary>
	/// The allowed box shrinks as |z| grows. For z = -20, MinX = -49.3 + 20.4 = -28.9 and MinY =
	/// -(27.27 - 11.55) = -15.72, so x is held to [-28.9, 28.9] and y to [-15.72, 15.72] before
	/// offsetX and offsetY shift the box.
	/// </summary>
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
		if (Input.touchCount != 1) {
			return;
		}

		if (!_isOneTouchBegin) {
			OneTouchBegin();
		}
	}

	private void OnMouseDrag()
	{
        if( Input.touchCount != 1 ) {
            return;
        }

        if( ManagerBattlefield.Instance.IsMouseOverUI ) {
            return;
        }

		if (!_isOneTouchBegin) {
			return;
		}

		// Leaving Guide resets to None and reports the guide point. The None branch below then
		// sees the same distance and moves on to Drag in this same call.
		if (_mouseState == MouseState.Guide)
		{
			if(Vector2.Distance( Input.mousePosition, _oldPos ) > dragMinDist)
			{
				_mouseState = MouseState.None;
				
				NotifyManager.RaiseEvent(EventTypes.GuideMouse,Input.mousePosition);
				NotifyManager.RaiseEvent(EventTypes.MouseStateChange,_mouseState);
			}
		}
		if (_mouseState == MouseState.None) 
		{
			if (Vector2.Distance( Input.mousePosition, _oldPos ) > dragMinDist)
			{
				_mouseState = MouseState.Drag;
				NotifyManager.RaiseEvent(EventTypes.MouseStateChange,_mouseState);
			}
			
			// Timed from _oldTime, which OneTouchBegin sets. If this and the distance check both
			// pass in one call, this later assignment wins and the state becomes LongPress rather
			// than Drag.
			if (Time.time-_oldTime > longPressTime)
			{
				_mouseState = MouseState.LongPress;
				_lastLongPreesSend = Time.time;
				NotifyManager.RaiseEvent(EventTypes.ClickMouse,Input.mousePosition);
				NotifyManager.RaiseEvent(EventTypes.MouseStateChange,_mouseState);
			}
		}
		
		if(_mouseState == MouseState.Drag)
		{
            // 有毒的z轴坐标计算
			_oldPos.z -= transform.position.z;
			_newPos = Input.mousePosition;
			_newPos.z = _oldPos.z;
            
            // 方向与移动方向相反
            Vector3 newPos = transform.position + camera.ScreenToWorldPoint(_oldPos) - camera.ScreenToWorldPoint(_newPos);
            transform.position = this.LimitPosArea(newPos);
			_oldPos = Input.mousePosition;
		}
		
		// Repeats LongPress at most once per longPressDelta while the finger stays down, about
		// five times a second with the default 0.2.
		if(_mouseState == MouseState.LongPress && 
            Time.time - _lastLongPreesSend > longPressDelta)
		{
			_lastLongPreesSend = Time.time;
			NotifyManager.RaiseEvent(EventTypes.LongPress,Input.mousePosition);
		}
	}
	
	private void OnMouseUp()
	{
		if (!_isOneTouchBegin) {
			return;
		}

		// A touch that ends still in None counts as a click.
		if (_mouseState == MouseState.None) {
			NotifyManager.RaiseEvent(EventTypes.ClickMouse,Input.mousePosition);
		}

		_isOneTouchBegin = false;		
		_mouseState = MouseState.None;
		NotifyManager.RaiseEvent(EventTypes.MouseStateChange,_mouseState);
	}
	
	private bool _isOneTouchBegin;
	private bool _isTwoTouchBegin;

	// 单点触控：单人移动，长按，拖放单位物体
	private void OneTouchBegin()
	{
		_mouseState = MouseState.None;
		NotifyManager.RaiseEvent(EventTypes.MouseStateChange,_mouseState);
		_oldTime = Time.time;
		_isOneTouchBegin = true;
		_oldPos = Input.GetTouch(0).position;
		_isTwoTouchBegin = false;
	}

	// 双点触控
	private void TwoTouchBegin()
	{
		_isOneTouchBegin = false;
		_isTwoTouchBegin = true;
		_oldPos1 = Input.GetTouch(0).position;
		_oldPos2 = Input.GetTouch(1).position;
	}
	
	private Vector3 _oldPos1;
	private Vector3 _oldPos2;
	private Vector3 _newPos1;
	private Vector3 _newPos2;
	private void Update()
	{
		// 动画：看到整个基地全貌
		if( _bPreview )
		{
			// Pulls z toward scrollFar at 10 units per second. The move ends once clamping leaves
			// the position unchanged, that is when z sits at scrollFar and x and y are inside the
			// box.
			float scrollSpeed = -10.0f;
			_camPos = transform.position;
			_camPos.z += scrollSpeed * Time.deltaTime;
			_camPos.z = Mathf.Clamp( _camPos.z, scrollFar, scrollNear );
            
			_oldPos = LimitPosArea(_camPos);
			if( transform.position != _oldPos )
			{
				transform.position = _oldPos;
			} 
			else
			{
				_bPreview = false;
				NotifyManager.RaiseEvent(EventTypes.CameraMoveToFarthest);
			}
			
			return;
		}
		
		// 动画：开始战斗的时候视角转向左边
		if( _bMoveToLeft )
		{
			float scrollSpeed = -10.0f;
			_camPos = transform.position;
			_camPos.x += scrollSpeed * Time.deltaTime;
			
			_oldPos = LimitPosArea(_camPos);
			if( transform.position != _oldPos )
			{
				transform.position = _oldPos;
			} 
			else
			{
				_bMoveToLeft = false;
				NotifyManager.RaiseEvent(EventTypes.CameraMoveToLeft);
			}
			
			return;
		}
		
		// 动画：战斗由左转向对方城堡右边
		if( _bMoveToRight )
		{
			float scrollSpeed = 10.0f;
			_camPos = transform.position;
			_camPos.x += scrollSpeed * Time.deltaTime;
			
			_oldPos = LimitPosArea(_camPos);
			if( transform.position != _oldPos )
			{
				transform.position = _oldPos;
			} 
			else
			{
				_bMoveToRight = false;
				NotifyManager.RaiseEvent(EventTypes.CameraMoveToRight);
			}
			
			return;
		}
			
	    if(!_bCanMove)
        {
            return;
        }

		if (ManagerBattlefield.Instance.IsMouseOverUI) {
			return;
		}

        if (Input.touchCount == 2)
        {
            // 双指往外推是拉近，往内收是拉远，计算接触点之间的距离的变化
            if (!_isTwoTouchBegin)
            {
                TwoTouchBegin();
            }
            
            _newPos1 = Input.GetTouch(0).position;
            _newPos2 = Input.GetTouch(1).position;

            // The change in finger spread, in pixels, drives z. Fingers moving from 200 to 260 px
            // apart give delta 60, which at a 0.02 s frame adds 3.6 to z before clamping to
            // [scrollFar, scrollNear].
            float delta = Vector3.Distance(_newPos1, _newPos2) - Vector3.Distance(_oldPos1, _oldPos2);
            _camPos = transform.position;
            _camPos.z += delta * Time.deltaTime * 3.0f;
            _camPos.z = Mathf.Clamp(_camPos.z, scrollFar, scrollNear);
            transform.position = LimitPosArea(_camPos);

            // 恢复
            _oldPos1 = _newPos1;
            _oldPos2 = _newPos2;
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                _isTwoTouchBegin = false;
            }
        }
	}
}
