/*
 * The castle editor, as its scene joins it: ManagerEdit builds the view, model and CtrEdit;
 * MilitaryMenu, UIEditScene and the camera with ManagerEditCamera sit on objects built here; the
 * mouse arrives as the host delivers it to the camera, and the buildings come from their prefabs.
 * Castle 9999 has no table row, so it starts empty and its save file is this test's own.
 */
using System;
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
    private readonly GameObject _camera;

    public EditorTests()
    {
        LoadTables();
        DeleteSaves();
        _result = Add<UILabel>(Make("UI/Result"));
        _result.text = string.Empty;
        Add<ManagerEdit>(new GameObject("Edit"));
        _camera = new GameObject("Camera");
        _camera.tag = "MainCamera";
        Add<Camera>(_camera);
        _camera.transform.position = new Vector3(15, 4, -30);
        Add<ManagerEditCamera>(_camera);
        Frames(1);
    }

    private static ViewEditRoom[] Views()
    {
        return GameObject.Find("ViewEidtCastle").GetComponentsInChildren<ViewEditRoom>();
    }

    public override void Dispose()
    {
        DeleteSaves();
        base.Dispose();
    }

    private static void DeleteSaves()
    {
        File.Delete(ModelEditCastle.SavePath(NewCastle.ToString()));
        File.Delete(ModelEditCastle.SavePath("1000"));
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

    // Presses the middle of a grid point and drags by whole grid steps (in small moves), then lets go.
    private void Drag(int x, int y, int dx, int dy)
    {
        Mouse("OnMouseDown", x + 0.5f, y + 0.5f);
        for (int i = 1; i <= 4; i++)
        {
            Mouse("OnMouseDrag", x + 0.5f + (dx + 0.2f * Math.Sign(dx)) * i / 4, y + 0.5f + (dy + 0.2f * Math.Sign(dy)) * i / 4);
        }
        Mouse("OnMouseUp", x + dx, y + dy);
    }

    // Puts the mouse over an editor grid point and sends the camera the host's mouse message.
    private void Mouse(string message, float x, float y)
    {
        Camera cam = _camera.GetComponent<Camera>();
        Vector3 origin = cam.ScreenToWorldPoint(new Vector3(0, 0, 30));
        float unit = cam.ScreenToWorldPoint(new Vector3(1, 0, 30)).x - origin.x;
        Vector3 world = ViewEditRoom.PointToPos(0, 0) + new Vector3(x, y);
        Input.mousePosition = new Vector3((world.x - origin.x) / unit, (world.y - origin.y) / unit);
        _camera.SendMessage(message);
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
        MilitaryMenu menu = Add<MilitaryMenu>(menuObj);
        menu.itemPrefab = prefab;
        menu.itemGrid = Add<UIGrid>(Make("Grid", menuObj));
        // The scene's buttons and castle id input.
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
        // The first item is the first attacker of the unit table.
        MilitaryItem item = menu.itemGrid.transform.GetChild(0).GetComponent<MilitaryItem>();
        Assert.Equal("icon_PenguinWarrior", item.icon.spriteName);
        const int penguin = 10010001;

        // Load castle 1000 by id: the table row's buildings at their grid points, its counts in the menu.
        scene.input.label.text = "1000";
        Click(scene.btnLoadCastal);
        Assert.Equal("20000@0,0 10000@4,0 10001@8,0 20010@0,4 10002@4,4 20050@8,4", Layout());
        Assert.Equal(ViewEditRoom.PointToPos(8, 4), Views()[5].transform.position);
        Assert.Equal("Building/Prefab/TimboTower", Model.rooms[5].prefabPath);
        Assert.Equal("5", item.count.text);
        Assert.Equal(5, Model.inventory[penguin]);

        // Pressed by its middle, the crystal room is dragged to free ground, then onto the room beside it
        // (refused), and the Delete key removes it with its view. Each part of its art (two textures, as a
        // scene gives them) is tinted by the drag in its own texture.
        Texture[] art = { new Texture(), new Texture() };
        MeshRenderer[] parts = new MeshRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            parts[i] = Add<MeshRenderer>(Make("Part" + i, Views()[4].gameObject));
            parts[i].sharedMaterial = new Material(Shader.Find("Diffuse"));
            parts[i].sharedMaterial.mainTexture = art[i];
        }
        Drag(6, 6, 8, -4);
        Assert.Equal("20000@0,0 10000@4,0 10001@8,0 20010@0,4 10002@12,0 20050@8,4", Layout());
        ViewEditRoom crystal = Views()[4];
        Assert.Equal(ViewEditRoom.PointToPos(12, 0), crystal.transform.position);
        Assert.Equal("数据已保存", Save());
        Drag(13, 1, -4, 0);
        Assert.Equal("建筑摆放不合理，无法保存数据", Save());
        Assert.Equal(new[] { Color.red, Color.red }, new[] { parts[0].sharedMaterial.color, parts[1].sharedMaterial.color });
        Assert.Equal(art, new[] { parts[0].sharedMaterial.mainTexture, parts[1].sharedMaterial.mainTexture });
        Input.SetKey(KeyCode.Delete, true);
        Frames(2);
        Input.SetKey(KeyCode.Delete, false);
        Assert.Equal("20000@0,0 10000@4,0 10001@8,0 20010@0,4 20050@8,4", Layout());
        Assert.True(crystal == null);

        // Counts: a click adds one, a click with Ctrl held takes one away.
        Click(item.gameObject);
        Click(item.gameObject);
        Input.SetKey(KeyCode.LeftControl, true);
        Frames(1);
        Click(item.gameObject);
        Input.SetKey(KeyCode.LeftControl, false);
        Frames(1);
        Assert.Equal("6", item.count.text);
        Assert.Equal(6, Model.inventory[penguin]);

        // Clean: no building, every count 0.
        Click(scene.btnClean);
        Frames(1);
        Assert.Empty(Model.rooms);
        Assert.Empty(Views());
        Assert.Equal("0", item.count.text);
        Assert.Equal(0, Model.inventory[penguin]);

        // A new castle: a gold mine placed on the core room is refused, and so is one floating.
        NotifyManager.RaiseEvent(EventTypes.LoadCastle, NewCastle);
        NotifyManager.RaiseEvent(EditorEvents.ClickBuildingIcon, (int)RoomIDs.BuildingBase);
        NotifyManager.RaiseEvent(EditorEvents.ClickBuildingIcon, (int)RoomIDs.GoldCollection);
        Assert.Equal("建筑摆放不合理，无法保存数据", Save());
        Drag(0, 0, 2, 1);
        Assert.Equal("10000@0,0 10003@2,1", Layout());
        Assert.Equal("建筑摆放不合理，无法保存数据", Save());
        Assert.False(File.Exists(ModelEditCastle.SavePath(NewCastle.ToString())));
        // Standing on the core room with 3 units it saves.
        Drag(2, 1, -2, 3);
        Click(item.gameObject);
        Click(item.gameObject);
        Click(item.gameObject);
        Assert.Equal("数据已保存", Save());
        Frames(31);
        Assert.Equal(string.Empty, _result.text);

        // Load it back after a clean: the saved layout and counts.
        Click(scene.btnClean);
        scene.input.label.text = NewCastle.ToString();
        Click(scene.btnLoadCastal);
        Assert.Equal("10000@0,0 10003@0,4", Layout());
        Assert.Equal("3", item.count.text);

        // Clearing the game record empties PlayerPrefs; the saved castle stays.
        PlayerPrefs.SetInt("50000", 10);
        Click(scene.btnClear);
        Assert.False(PlayerPrefs.HasKey("50000"));
        Assert.True(File.Exists(ModelEditCastle.SavePath(NewCastle.ToString())));

        // Pan: a drag to the right from empty ground moves the camera left, as far as the bound for its depth.
        Mouse("OnMouseDown", -20, 0);
        Mouse("OnMouseDrag", -19, 0);
        Assert.Equal(14f, _camera.transform.position.x, 3);
        Mouse("OnMouseDrag", 2000, 0);
        Mouse("OnMouseUp", 2000, 0);
        Assert.Equal(-49.3f + 1.02f * 30, _camera.transform.position.x, 3);
    }

    [Fact]
    public void LayoutNeedsOneCoreAndASaveKeepsTheRowsOtherColumns()
    {
        // No core room, then two: refused. A castle unit may stand anywhere.
        NotifyManager.RaiseEvent(EventTypes.LoadCastle, NewCastle);
        Assert.Equal("建筑摆放不合理，无法保存数据", Save());
        NotifyManager.RaiseEvent(EditorEvents.ClickBuildingIcon, (int)RoomIDs.BuildingBase);
        NotifyManager.RaiseEvent(EditorEvents.ClickBuildingIcon, (int)RoomIDs.BuildingBase);
        Drag(0, 0, 4, 0);
        Assert.Equal("建筑摆放不合理，无法保存数据", Save());
        NotifyManager.RaiseEvent(EditorEvents.EditDeleteBuiding);
        NotifyManager.RaiseEvent(EditorEvents.ClickBuildingIcon, 10030001);
        NotifyManager.RaiseEvent(EditorEvents.EditDragBuiding, new Vector3(3, 5));
        Assert.Equal("Military/Prefab/GeBulin", Model.rooms[1].prefabPath);
        Assert.Equal("数据已保存", Save());

        // Castle 1000 saved as loaded is the table's own header and row, rewards and goals included.
        NotifyManager.RaiseEvent(EventTypes.LoadCastle, 1000);
        Assert.Equal("数据已保存", Save());
        string[] table = Resources.Load<TextAsset>("Config/TemplateCastleMap").text.Split('\n');
        string[] saved = File.ReadAllText(ModelEditCastle.SavePath("1000")).Split('\n');
        Assert.Equal(table[0].TrimEnd('\r'), saved[0]);
        Assert.Equal(table[1].TrimEnd('\r'), saved[1]);
    }
}
