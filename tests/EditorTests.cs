/*
 * Job 17, the castle editor, as its scene joins it: ManagerEdit builds the view, model and CtrEdit;
 * MilitaryMenu, UIEditScene and ManagerEditCamera sit on objects built here; input arrives as the
 * EditorEvents a scene raises. Castle 9999 has no table row, so it starts empty and its save file
 * is this test's own.
 */
using System.Collections.Generic;
using System.IO;
using Core.CSV;
using Core.MVC;
using UnityEngine;
using Xunit;

public class EditorTests : TestBase
{
    private const int NewCastle = 9999;

    private readonly UILabel _result;

    public EditorTests()
    {
        LoadTables();
        File.Delete(ModelEditCastle.SavePath(NewCastle.ToString()));
        _result = Add<UILabel>(Make("UI/Result"));
        _result.text = string.Empty;
        Add<ManagerEdit>(new GameObject("Edit"));
        Frames(1);
    }

    public override void Dispose()
    {
        File.Delete(ModelEditCastle.SavePath(NewCastle.ToString()));
        base.Dispose();
    }

    private static ModelEditCastle Model
    {
        get { return ModelEditCastle.Instance; }
    }

    private static string Layout()
    {
        List<string> list = new List<string>();
        foreach (ModelEditRoom room in Model.rooms)
        {
            list.Add(room.id + "@" + room.gridX + "," + room.gridY);
        }
        return string.Join(" ", list.ToArray());
    }

    // Clicks a grid point and drags what is there by whole grid steps (in small moves), then lets go.
    private static void Drag(int x, int y, int dx, int dy)
    {
        NotifyManager.RaiseEvent(EditorEvents.EditSelectBuiding, ViewEditRoom.PointToPos(x, y) + new Vector3(0.5f, 0.5f));
        for (int i = 0; i < 4; i++)
        {
            NotifyManager.RaiseEvent(EditorEvents.EditDragBuiding, new Vector3(dx * 0.25f, dy * 0.25f));
        }
        NotifyManager.RaiseEvent(EditorEvents.EditDragEnd);
    }

    private string Save()
    {
        _result.text = string.Empty;
        NotifyManager.RaiseEvent(EditorEvents.EditSave);
        return _result.text;
    }

    [Fact]
    public void EditorLoadsEditsSavesAndPans()
    {
        // The unit menu: an item prefab with its count and icon, laid out in a grid.
        GameObject menuObj = new GameObject("Menu");
        Add<UIScrollView>(menuObj);
        GameObject prefab = new GameObject("Item");
        MilitaryItem itemOfPrefab = Add<MilitaryItem>(prefab);
        itemOfPrefab.count = Add<UILabel>(Make("Count", prefab));
        itemOfPrefab.icon = Add<UISprite>(Make("Icon", prefab));
        prefab.SetActive(false);
        MilitaryMenu menu = menuObj.AddComponent<MilitaryMenu>();
        menu.itemPrefab = prefab;
        menu.itemGrid = Add<UIGrid>(Make("Grid", menuObj));
        // The scene's buttons.
        GameObject ui = Make("UI");
        UIEditScene scene = Add<UIEditScene>(ui);
        scene.btnSave = Make("Save", ui);
        scene.btnExit = Make("Exit", ui);
        scene.btnClean = Make("Clean", ui);
        scene.btnLoadCastal = Make("Load", ui);
        scene.btnClear = Make("Clear", ui);
        scene.input = Add<UIInput>(Make("Input", ui));
        scene.input.label = Add<UILabel>(Make("Input/Label", ui));
        Frames(1);

        // Load castle 1000 by id: the table row's buildings at its grid points, its counts in the menu.
        scene.input.label.text = "1000";
        Click(scene.btnLoadCastal);
        TemplateCastleMap map = CSVManager.GetInstance().GetData<TemplateCastleMap>(1000);
        Assert.Equal(map.buildingId.Split(';').Length, Model.rooms.Count);
        ModelEditRoom first = Model.rooms[0];
        Assert.Equal(map.gridX.Split(';')[0], first.gridX.ToString());
        int[] inventory = map.inventory.ToIntArray();
        MilitaryItem item = menu.itemGrid.transform.GetChild(0).GetComponent<MilitaryItem>();
        int unit = inventory[0];
        Assert.Equal(inventory[1], Model.inventory[unit]);

        // Move a building one step right and delete it.
        int x = first.gridX;
        int y = first.gridY;
        Drag(x, y, 1, 0);
        Assert.Equal(x + 1, first.gridX);
        Assert.Equal(y, first.gridY);
        NotifyManager.RaiseEvent(EditorEvents.EditDeleteBuiding);
        Assert.DoesNotContain(first, Model.rooms);

        // Counts: a click adds one, a click with Ctrl held takes one away.
        // TODO item id
        Click(item.gameObject);
        Click(item.gameObject);
        Input.SetKey(KeyCode.LeftControl, true);
        Frames(1);
        Click(item.gameObject);
        Input.SetKey(KeyCode.LeftControl, false);
        Frames(1);

        // Clean: no building, every count 0.
        Click(scene.btnClean);
        Assert.Empty(Model.rooms);
        Assert.Equal("0", item.count.text);

        // A new castle: a core room and a room on top of it, with 3 units.
        NotifyManager.RaiseEvent(EventTypes.LoadCastle, NewCastle);
        NotifyManager.RaiseEvent(EditorEvents.ClickBuildingIcon, (int)RoomIDs.BuildingBase);
        NotifyManager.RaiseEvent(EditorEvents.ClickBuildingIcon, (int)RoomIDs.GoldCollection);
        Assert.Equal("建筑摆放不合理，无法保存数据", Save());      // the two overlap
        Drag(0, 0, 0, 1);
        Drag(0, 1, 2, 0);
        Assert.Equal("建筑摆放不合理，无法保存数据", Save());      // the room floats
        Assert.False(File.Exists(ModelEditCastle.SavePath(NewCastle.ToString())));
        Drag(2, 1, -2, 0);
        for (int i = 0; i < 3; i++)
        {
            Click(item.gameObject);
        }
        Assert.Equal("数据已保存", Save());
        Frames(31);
        Assert.Equal(string.Empty, _result.text);

        // Load it back after a clear: the saved layout and counts.
        NotifyManager.RaiseEvent(EditorEvents.EditClear);
        NotifyManager.RaiseEvent(EventTypes.LoadCastle, NewCastle);
        Assert.Equal("10000@0,0 10003@0,1", Layout());
        Assert.Equal("3", item.count.text);

        // Clearing the game record empties PlayerPrefs; the saved castle stays.
        PlayerPrefs.SetInt("50000", 10);
        Click(scene.btnClear);
        Assert.False(PlayerPrefs.HasKey("50000"));
        Assert.True(File.Exists(ModelEditCastle.SavePath(NewCastle.ToString())));

        // Pan: a drag to the right moves the camera left, as far as the bound for its depth.
        GameObject cam = new GameObject("Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        cam.transform.position = new Vector3(0, 0, -30);
        Add<ManagerEditCamera>(cam);
        Frames(1);
        NotifyManager.RaiseEvent(EditorEvents.CameraMove, new Vector2(50, 0));
        Assert.True(cam.transform.position.x < 0);
        NotifyManager.RaiseEvent(EditorEvents.CameraMove, new Vector2(100000, 0));
        Assert.Equal(-49.3f + 1.02f * 30, cam.transform.position.x, 3);
    }
}
