/*
 * Base view for units. It sets up shared state from a ModelUnit, binds model events to handlers,
 * and manages the life bar, death, game over, attack slow-down and a timed freeze. Subclasses
 * override Init, DieHandle, GameOver, RepelHandle and Flee to wire their own AI components onto
 * the shared _aiAttack, _aiDie and _aiGravity fields. StopMove and Update share two timing fields:
 * StopMove freezes the animation and the active AI, and Update restores the animation, gravity and
 * attack once the freeze time has passed.
 */
using Core.Asset;
using Core.MVC;
using UnityEngine;
public class ViewUnit : View
{
	public Transform attackPos;
	public UnitLifebar lifebar;
	public SkeletonAnimation myAnimation;
	public bool isAlive;
	private CharacterController _controller;
	private string _assetName;
	private UnitAIGameOver _gameOver;
	protected UnitAIDie _aiDie;
	protected UnitAIGravity _aiGravity;
	protected UnitAIAttack _aiAttack;
	/// <summary>
	/// Freeze start time and length. When no freeze is running, the length sits at a very large
	/// value, so the Update check stays false.
	/// </summary>
	private float _stopMoveStartTime;
	private float _stopMoveContinueTime;
	public override void Init(Model model)
	{
		base.Init(model);
		isAlive = true;
		lifebar.Init();
		transform.position = (model as ModelUnit).initPosition;
		transform.eulerAngles = Vector3.zero;
		// The controller is looked up only once and kept when the object is reused.
		if (_controller == null)
		{
			_controller = GetComponent<CharacterController>();
		}
		_assetName = (_myModel as ModelUnit).PrefabPath;
		BindEventHandler();
		_gameOver = gameObject.Get<UnitAIGameOver>();
		_aiDie = gameObject.Get<UnitAIDie>();
		_aiGravity = gameObject.Get<UnitAIGravity>();
		_gameOver.Init();
		// Default death sound; subclasses replace it with SetDieAuido after base.Init.
		_aiDie.Init("bear_death");
		_aiGravity.Init(Physics.gravity);
		_aiGravity.Active();
		_stopMoveStartTime = 0f;
		_stopMoveContinueTime = 2.6843546E+08f;
	}
	private void BindEventHandler()
	{
		BindModel(UnitEvents.GetAttack, GetAttackHandle);
		BindModel(UnitEvents.Die, DieHandle);
		BindModel(UnitEvents.Repel, RepelHandle);
		BindModel(UnitEvents.SubAttackSpeed, SubAttackSpeed);
		BindModel(UnitEvents.StopMove, StopMove);
	}
	private void GetAttackHandle(params object[] objs)
	{
		// The payload order is current life, then max life, both boxed ints; other types fail the
		// cast.
		int life = (int)objs[0];
		int maxLife = (int)objs[1];
		lifebar.GetAttack(life, maxLife);
	}
	protected virtual void DieHandle(params object[] obj)
	{
		isAlive = false;
		lifebar.Hide();
		// The object goes back to the prefab factory before the death component is activated.
		Reclaimed();
		_aiDie.Active();
		if (_aiGravity)
		{
			_aiGravity.Disabled();
		}
	}
	protected void Reclaimed()
	{
		AssetPrefabFactory.Instance.ReclaimAsset(_assetName, gameObject);
		BeReclaimed();
	}
	public virtual void GameOver()
	{
		if (_gameOver != null)
		{
			_gameOver.Active();
			_aiDie.Disabled();
			if (_aiGravity)
			{
				_aiGravity.Disabled();
			}
		}
	}
	public virtual void RepelHandle(params object[] obj)
	{
	}
	public virtual void Flee(Vector3 pos)
	{
	}
	public virtual void SubAttackSpeed(params object[] obj)
	{
		// The first argument is an integer percent turned into a fraction, so 30 becomes 0.3. The
		// second argument must be a boxed float.
		float per = (int)obj[0] / 100f;
		_aiAttack.SubAttackSpeed(per, (float)obj[1]);
	}
	public bool isSubAttackSpeed()
	{
		return _aiAttack.IsSubAttackSpeed;
	}
	public void StopMove(params object[] obj)
	{
		// A time scale of zero marks the unit as already frozen, so a second freeze during one is
		// ignored rather than extended.
		if (myAnimation != null && myAnimation.timeScale != 0f)
		{
			myAnimation.timeScale = 0f;
			_stopMoveStartTime = Time.time;
			_stopMoveContinueTime = (float)obj[0];
			UnitAIBase[] components = gameObject.GetComponents<UnitAIBase>();
			foreach (UnitAIBase unitAIBase in components)
			{
				// BeStop records which AI parts were active before the freeze, and only those are
				// disabled.
				unitAIBase.BeStop = unitAIBase.IsActive();
				if (unitAIBase.IsActive())
				{
					unitAIBase.Disabled();
				}
			}
			// A freeze effect is placed at the unit's position with the same duration.
			string path = "Bullet/Prefab/effect_duyepao";
			GameObject invisibleAsset = AssetPrefabFactory.Instance.GetInvisibleAsset(path);
			ViewFrozenEffect effect = invisibleAsset.GetComponent<ViewFrozenEffect>();
			effect.Init(_stopMoveContinueTime, path, null);
			effect.transform.position = gameObject.transform.position;
			invisibleAsset.SetActive(true);
		}
	}
	private void Update()
	{
		// Once the freeze has run its length, the animation resumes and the length resets to the
		// large rest value. Gravity and attack are then reactivated if present.
		if (Time.time - _stopMoveStartTime > _stopMoveContinueTime)
		{
			myAnimation.timeScale = 1f;
			_stopMoveContinueTime = 2.6843546E+08f;
			if (_aiGravity)
			{
				_aiGravity.Active();
			}
			if (_aiAttack)
			{
				_aiAttack.Active();
			}
		}
	}
}
