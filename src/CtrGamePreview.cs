/*
 * Moves the preview battle on. The intro's talk event turns the camera to the left and, once it is
 * there, starts the scripted rows; a finished camera move lets the row that waits for it go on; the
 * flee row sends the units back to that row's postion, and the first unit home ends the preview.
 */
using System.Collections.Generic;
using Core.CSV;
using Core.MVC;
using UnityEngine;

public class CtrGamePreview : Controller
{
	private bool _ended;

	public override void RegistEventHandle()
	{
		_ended = false;
		AddEventHandler(EventTypes.UnitStartTalk, StartTalkHandler);
		AddEventHandler(EventTypes.UnitMilitaryFlee, MilitaryFleeHandler);
		AddEventHandler(EventTypes.UnitFleeFinish, FleeFinishHandler);
		AddEventHandler(EventTypes.CameraMoveToLeft, CameraMoveToLeftHandler);
		AddEventHandler(EventTypes.CameraMoveToRight, CameraMoveHandler);
		AddEventHandler(EventTypes.CameraMoveToFarthest, CameraMoveHandler);
	}

	private void StartTalkHandler(params object[] objs)
	{
		Camera.main.SendMessage("MoveToLeft");
	}

	private void CameraMoveToLeftHandler(params object[] objs)
	{
		PreviewManager.GetInstance().Next_Step = PreviewManager.STEP.START;
	}

	private void CameraMoveHandler(params object[] objs)
	{
		PreviewManager.GetInstance().Next_Step = PreviewManager.STEP.NEXT;
	}

	private void MilitaryFleeHandler(params object[] objs)
	{
		foreach (KeyValuePair<object, TemplatePreview> kv in CSVManager.GetInstance().GetCsv<TemplatePreview>())
		{
			if (kv.Value.auto == 3)
			{
				int[] pos = kv.Value.postion.ToIntArray();
				ManagerBattlefield.Instance.MilitaryFlee(new Vector3(pos[0], pos[1], 0));
				return;
			}
		}
	}

	private void FleeFinishHandler(params object[] objs)
	{
		// Every fleeing unit reports; the first one ends the preview.
		if (_ended)
		{
			return;
		}
		_ended = true;
		UIManager.GetInstance().ShowWindow(WindowID.WindowID_PreviewEnd);
	}
}
