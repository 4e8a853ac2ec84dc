/*
 * Builds the castle editor on Start: first a view given ModelEditCastle, then the model's Init,
 * then a CtrEdit. OnDestroy destroys the model and releases the controller.
 */
using UnityEngine;
using Core.CSV;

public class ManagerEdit : MonoBehaviour {

	private static ManagerEdit _instance;
	
	public static ManagerEdit Instance { get { return _instance; } }
	
	private CtrEdit _ctrEdit;
	
	void Start () {
		_instance = this;
		
		_instance.Init();
	}
	
	public void Init()
	{
		//View
		GameObject viewEditCastle= new GameObject("ViewEidtCastle");
		ViewEditCastle vc = viewEditCastle.AddComponent<ViewEditCastle>();
		vc.Init(ModelEditCastle.Instance);
		
		//Model
		ModelEditCastle.Instance.Init();
		
		//Controller
		_ctrEdit = new CtrEdit();
		_ctrEdit.Init();
	}
	
	void OnDestroy()
	{
		ModelEditCastle.Instance.Destroy();
		_ctrEdit.Release();
	}
}
