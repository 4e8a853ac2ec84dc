/*
 * Models one damageable part of a building. GetAttack lowers crtLife after subtracting defense,
 * and on the hit that reaches zero it reports destruction and calls the callback given to Init.
 * Collapse reports the part falling and calls the same callback while the part still exists.
 * Frozen cuts defense.
 */
using UnityEngine;
using Core.MVC;
using AssemblyCSharp;
using System;

public class ModelBlock : Core.MVC.Model {
	public int maxLife;
	public int crtLife;

	public float collapseTime;

	//是否已被摧毁
	protected bool _isExist;
	//被摧毁时触发的事件
	private Action _actionDestory;

	private int mDefens;

	public void Init(int life, float collapseTime, int defens, Action actionDestory) {
		maxLife = life;
		crtLife = life;
		_isExist = true;
		this.collapseTime = collapseTime;
		_actionDestory = actionDestory;
        mDefens = defens;
	}

	public virtual void GetAttack(int demage) {
		if(crtLife <= 0) {
			return;
		}

        // Every hit deals at least 1: damage 5 against defense 8 still removes 1 life.
        demage -= mDefens;
        if (demage < 1)
        {
            demage = 1;
        }

		crtLife -= demage;
		if(crtLife < 0) {
			crtLife = 0;
		}
        Refresh(BlockEvents.GetAttack, crtLife);
		if(crtLife == 0) {
			_isExist = false;

			Refresh(BlockEvents.BeDestory);
			if(_actionDestory != null) {
				_actionDestory();
			}
		}
	}

	//自然倒塌，是不可预测的
	public virtual void Collapse() {
		if(_isExist) {
			_isExist = false;
			Refresh(BlockEvents.Collapse, (object[])null);
			if(_actionDestory != null) {
				_actionDestory();
			}
		}
	}

	public virtual void Frozen(float percent, float time)
	{
        // Defense 10 frozen at 0.3 drops to 7, and nothing here restores it.
        mDefens -= (int)(mDefens * percent);
        if (mDefens < 0)
        {
            mDefens = 0;
        }
        Refresh(BlockEvents.BeFrozen, time);
	}

}
