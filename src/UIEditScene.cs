/*
 * Connects the editor toolbar buttons in Start. Save and clean raise editor events, and clean also
 * resets the inventory counts to six zeros. Exit asks for the battle-prep scene, and load raises
 * LoadCastle with the number typed in the input.
 */
using UnityEngine;
using Core.MVC;

public class UIEditScene : MonoBehaviour
{
    public GameObject btnSave;
    public GameObject btnExit;
    public GameObject btnClean;
    public GameObject btnLoadCastal;
    public GameObject btnClear;
    public UIInput input;
	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(btnSave).onClick = SaveClick;
        UIEventListener.Get(btnClean).onClick = CleanClick;
        UIEventListener.Get(btnExit).onClick = ExitClick;
        UIEventListener.Get(btnLoadCastal).onClick = LoadCastal;
        UIEventListener.Get(btnClear).onClick = ClearGameRecord;
	}

    void SaveClick(GameObject obj)
    {
        NotifyManager.RaiseEvent(EditorEvents.EditSave);
    }

    void CleanClick(GameObject obj)
    {
        NotifyManager.RaiseEvent(EditorEvents.EditClear);
        ModelEditCastle.Instance.InitInventoryNum("0;0;0;0;0;0");
    }

    void ExitClick(GameObject obj)
    {
        NotifyManager.RaiseEvent(EventTypes.ChangeSceneBegin, SceneNames.SceneBattlePre);
    }

    void LoadCastal(GameObject obj)
    {
        int id;
        // Non-numeric input raises no event.
        if (int.TryParse(input.label.text, out id))
        {
            NotifyManager.RaiseEvent(EventTypes.LoadCastle, id);
        }
    }

    void ClearGameRecord(GameObject gameObj)
    {
        // Deletes every PlayerPrefs entry, including the star records and item counters other
        // screens keep there.
        PlayerPrefs.DeleteAll();
        Debug.Log("清除成功");
    }
}
