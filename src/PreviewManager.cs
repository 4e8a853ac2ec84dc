/*
 * Plays a scripted preview from TemplatePreview rows, one integer step at a time, starting at 1.
 * Other code queues a step through Next_Step. Update applies that step on the next frame. Once
 * _interval seconds have passed since _lastChangeTime, Update runs the row for NEXT or START. A
 * row either shows a hint by a named building and waits for input, or hides the hint and then
 * queues a step, moves the camera or spawns units and missiles. Every other step leaves the
 * preview waiting for Next_Step.
 */
using UnityEngine;
using Core.CSV;
using Core.MVC;

public class PreviewManager : MonoBehaviour
{
	private static PreviewManager _instance;

	public enum STEP
	{
		NONE            			= -1
		,NEXT						= 0
		,WAIT_INPUT 				= 1
		,START						= 2
		,WAIT_EVENT					= 3
		,FLEE						= 4
		,NUM						
	}

	private STEP m_step = STEP.NONE;
	private STEP m_nextStep = STEP.NONE;
	
	private enum STEP_STATE
	{
		WAIT_INPUT
		,AUTO_NEXT
		,WAIT_EVENT
		, STATE_FLEE
		, CAMERA_MOVE_RIGHT
		,CAMERA_MOVE_FARTHEST
	}
	
	private float _lastChangeTime;
	private int step = 1;
	private float _interval = 2.5f;
	
	public static PreviewManager GetInstance()
	{
		return _instance;
	}
	
	void Awake()
	{
		_instance = this;	
	}
	
	void Start () 
	{
		// Loads the preview table only if it isn't loaded yet; ReadFinish does nothing.
		var previewTable = CSVManager.GetInstance ().GetCsv<TemplatePreview> ();
		if (previewTable == null)
		{
			CSVTemplate.ReadTemplatePreview(ReadFinish);
		}

		var textManager = gameObject.GetComponent<TextManager>();
		textManager.hide();
		
		Camera.main.SendMessage("MoveToNear");
		
		step = 1;
		
		ManagerBattlefield.Instance.NextState = GameState.GS_Game_Play;
	}

	void ReadFinish()
	{
	}
	
	public STEP Next_Step
	{
		set
		{
			m_nextStep = value;
		}
	}
	
	void Update()
	{
		if(m_nextStep != STEP.NONE)
		{
			switch(m_nextStep)
			{
			case STEP.NEXT:
				step++;
				var rows = CSVManager.GetInstance().GetCsv<TemplatePreview>();
				// Going past the last row clamps step and leaves m_nextStep at NONE, so m_step
				// becomes NONE below and the preview ends.
				if(step > rows.Count)
				{
					step = rows.Count;
					m_nextStep = STEP.NONE;
				}
				break;
			case STEP.FLEE:
				Core.MVC.NotifyManager.RaiseEvent(EventTypes.UnitMilitaryFlee);
				break;
			}
			m_step = m_nextStep;
			m_nextStep = STEP.NONE;
		}
		
		if(Time.time - _lastChangeTime < _interval)
		{
			return;
		}
		
		switch(m_step)
		{
		case STEP.NEXT:
		case STEP.START:
			TemplatePreview temp = CSVManager.GetInstance().GetData<TemplatePreview>(step);
			if(temp.auto > 0)
			{
				var textManager = gameObject.GetComponent<TextManager>();
				textManager.hide();
				
				if(temp.auto == 1)
				{
					//自动到下一步
					m_nextStep = STEP.NEXT;
				}
				else if(temp.auto == 2)
				{
					//等待事件
					m_nextStep = STEP.WAIT_EVENT;
				}
				else if(temp.auto == 3)
				{
					//逃跑
					m_nextStep = STEP.FLEE;
				}
				else if(temp.auto == 4)
				{
					//镜头第一次
					// Camera rows wait for the camera's move event, which queues the next step;
					// they spawn nothing and leave the timer unchanged.
					m_nextStep = STEP.WAIT_EVENT;
					Camera.main.SendMessage ("MoveToRight");
					break;
				}
				else if(temp.auto == 5)
				{
					//镜头第二次
					m_nextStep = STEP.WAIT_EVENT;
					Camera.main.SendMessage ("MovePreview");
					break;
				}
				
				var creates = temp.create.ToIntArray ();
				var position = temp.postion.ToIntArray ();
				// create holds id,count pairs, all placed at the first two values of postion; a
				// create of a,3,b,1 spawns three of a and one of b.
				for(int i=0; i<creates.Length && creates.Length >= 2; i+=2)
				{
					for(int j = 0; j < creates[i + 1]; ++j)
					{
						if(ConstantFun.IsMissile(creates[i]))
						{
							// The interval set by the last spawned item carries over to every
							// later row.
							_interval = 1f;
							ModelBattlefield.Instance.modelMilitary.CreateMissile(creates[i], new Vector3(position[0], position[1], 0));
						}
						else
						{
							ModelBattlefield.Instance.modelMilitary.CreateUnit(creates[i], new Vector3(position[0], position[1], 0));
							_interval = 0.5f;
						}
					}
				}
				
				_lastChangeTime = Time.time;
			}
			else
			{
				//将提示移动到建筑旁边
				GameObject building = GameObject.Find(temp.gameObject);
				
				var textManager = gameObject.GetComponent<TextManager>();
				textManager.showDialog(building, temp.talk, 50, 10, 15);
				m_nextStep = STEP.WAIT_INPUT;
				// Zero lets the step queued after input run without waiting.
				_lastChangeTime = 0;
			}
			break;
		default:
			break;
		}
	}
	
	public STEP Cur_Step
	{
		get
		{
			return m_step;	
		}
	}

}
