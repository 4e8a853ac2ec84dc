/*
 * The castle being edited: its castle-map row, the buildings on the editor grid (each a ModelEditRoom
 * that ViewEditCastle builds a view for), the selected one and the attacker's inventory.
 * A layout is valid when no two buildings share a grid point, each stands on the ground row (y 0) or
 * above another building of its column, and exactly one is the core room; castle units are not checked.
 * Save writes a valid castle into its row and, as a castle-map table text (header and that row), to
 * <persistentDataPath>/TemplateCastleMap<id>.csv; Load reads that file into the table before it lays
 * out the row. An id with no row loads as an empty castle under that id (0 before any load).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Core.CSV;
using Core.MVC;
using UnityEngine;

public class ModelEditCastle : Model
{
    private static ModelEditCastle _instance;

    // The buildings and castle units on the grid.
    public List<ModelEditRoom> rooms;
    // The attacker's inventory: unit id -> count.
    public Dictionary<int, int> inventory;

    // A building covers BuildingSize x BuildingSize grid points from its own (rooms are 4 cells wide).
    private const int BuildingSize = 4;

    private TemplateCastleMap _castleMap;
    private ModelEditRoom _selected;

    private bool _dragging;
    private int _dragX;
    private int _dragY;
    private Vector3 _dragDelta;

    public static ModelEditCastle Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ModelEditCastle();
            }
            return _instance;
        }
    }

    public void Init()
    {
        _castleMap = EmptyMap("0");
        rooms = new List<ModelEditRoom>();
        inventory = new Dictionary<int, int>();
        _selected = null;
        _dragging = false;
    }

    public void Destroy()
    {
        rooms = null;
        _selected = null;
        inventory = null;
    }

    public static string SavePath(string id)
    {
        return Path.Combine(Application.persistentDataPath, "TemplateCastleMap" + id + ".csv");
    }

    public void Load(int id)
    {
        Clear();
        string path = SavePath(id.ToString());
        if (File.Exists(path))
        {
            CSVManager.GetInstance().ReadCsv<TemplateCastleMap>(File.ReadAllText(path));
        }
        _castleMap = CSVManager.GetInstance().GetData<TemplateCastleMap>(id);
        if (_castleMap == null)
        {
            _castleMap = EmptyMap(id.ToString());
        }

        string[] buildingIDs = ToolExtensionMethod.ToStringArray(_castleMap.buildingId);
        int[] positionXS = ToolExtensionMethod.ToIntArray(_castleMap.gridX);
        int[] positionYS = ToolExtensionMethod.ToIntArray(_castleMap.gridY);
        for (int i = 0; i < buildingIDs.Length; ++i)
        {
            AddBuilding(buildingIDs[i], positionXS[i], positionYS[i]);
        }
        InitInventoryNum(_castleMap.inventory);
    }

    // Places a new building on grid point (0, 0) and selects it, so that a drag moves it.
    public void CreateBuilding(string id)
    {
        _selected = AddBuilding(id, 0, 0);
        _dragging = false;
        _selected.Select();
        _selected.MoveTo(0, 0, CanStand(_selected, 0, 0));
    }

    private ModelEditRoom AddBuilding(string id, int x, int y)
    {
        ModelEditRoom room = new ModelEditRoom();
        room.Init(id, x, y);
        rooms.Add(room);
        Refresh(EditEvents.CreateBuilding, room);
        return room;
    }

    public bool IsSelected
    {
        get { return _selected != null; }
    }

    // Selects the last placed building whose area holds the grid point, else a castle unit on it, else none.
    public void Select(int x, int y)
    {
        _selected = null;
        _dragging = false;
        foreach (ModelEditRoom room in rooms)
        {
            int size = room.isBuilding ? BuildingSize : 1;
            if (x >= room.gridX && x < room.gridX + size && y >= room.gridY && y < room.gridY + size
                && (room.isBuilding || _selected == null))
            {
                _selected = room;
            }
        }
        if (_selected != null)
        {
            _selected.Select();
        }
    }

    // Moves the selected building by the whole grid steps of the world deltas summed since the drag began.
    public void Drag(Vector3 delta)
    {
        if (_selected == null)
        {
            return;
        }
        if (!_dragging)
        {
            _dragging = true;
            _dragX = _selected.gridX;
            _dragY = _selected.gridY;
            _dragDelta = Vector3.zero;
        }
        _dragDelta += delta;
        Vector2i step = ViewEditRoom.DeltaPosToGridDeltaPos(_dragDelta);
        int x = _dragX + step.x;
        int y = _dragY + step.y;
        _selected.MoveTo(x, y, CanStand(_selected, x, y));
    }

    public void DragEnd()
    {
        _dragging = false;
    }

    public void DeleteSelected()
    {
        if (_selected == null)
        {
            return;
        }
        rooms.Remove(_selected);
        _selected.DestroySelf();
        _selected = null;
        _dragging = false;
    }

    public void Clear()
    {
        foreach (ModelEditRoom room in rooms)
        {
            room.DestroySelf();
        }
        rooms.Clear();
        _selected = null;
        _dragging = false;
    }

    // Shows the counts ("unitId;count;...") in the MilitaryMenu, which hands them back through SetMilitaryList.
    public void InitInventoryNum(string counts)
    {
        RaiseEvent(EditorEvents.EditInventoryNum, counts);
    }

    public void SetInventory(string counts)
    {
        int[] values = counts.ToIntArray();
        inventory.Clear();
        for (int i = 0; i + 1 < values.Length; i += 2)
        {
            inventory[values[i]] = values[i + 1];
        }
    }

    public void SetMilitaryList(Dictionary<int, MilitaryItem> militaryList)
    {
        inventory.Clear();
        foreach (KeyValuePair<int, MilitaryItem> kv in militaryList)
        {
            int count;
            int.TryParse(kv.Value.count.text, out count);
            inventory[kv.Key] = count;
        }
    }

    private bool CanStand(ModelEditRoom room, int x, int y)
    {
        if (!room.isBuilding)
        {
            return true;
        }
        bool supported = y == 0;
        foreach (ModelEditRoom other in rooms)
        {
            if (other == room || !other.isBuilding || other.gridX != x)
            {
                continue;
            }
            if (other.gridY == y)
            {
                return false;
            }
            if (other.gridY < y)
            {
                supported = true;
            }
        }
        return supported;
    }

    private bool IsValid()
    {
        int cores = 0;
        foreach (ModelEditRoom room in rooms)
        {
            if (!CanStand(room, room.gridX, room.gridY))
            {
                return false;
            }
            if (ConstantFun.IsCoreRoom(int.Parse(room.id)))
            {
                cores++;
            }
        }
        return cores == 1;
    }

    public void Save()
    {
        bool valid = IsValid();
        if (valid)
        {
            List<string> ids = new List<string>();
            List<string> xs = new List<string>();
            List<string> ys = new List<string>();
            foreach (ModelEditRoom room in rooms)
            {
                ids.Add(room.id);
                xs.Add(room.gridX.ToString());
                ys.Add(room.gridY.ToString());
            }
            List<string> counts = new List<string>();
            foreach (KeyValuePair<int, int> kv in inventory)
            {
                if (kv.Value > 0)
                {
                    counts.Add(kv.Key + ";" + kv.Value);
                }
            }
            _castleMap.buildingId = string.Join(";", ids.ToArray());
            _castleMap.gridX = string.Join(";", xs.ToArray());
            _castleMap.gridY = string.Join(";", ys.ToArray());
            _castleMap.inventory = string.Join(";", counts.ToArray());
            File.WriteAllText(SavePath(_castleMap.id), ToCsv(_castleMap));
        }
        Refresh(EditEvents.SaveResult, valid);
    }

    // The table's header and the row, a value holding a comma or quote quoted as ReadCsv reads it.
    private static string ToCsv(TemplateCastleMap map)
    {
        FieldInfo[] fields = typeof(TemplateCastleMap).GetFields();
        string[] names = new string[fields.Length];
        string[] values = new string[fields.Length];
        for (int i = 0; i < fields.Length; ++i)
        {
            names[i] = fields[i].Name;
            values[i] = Convert.ToString(fields[i].GetValue(map));
            if (values[i].IndexOf(',') >= 0 || values[i].IndexOf('"') >= 0)
            {
                values[i] = "\"" + values[i].Replace("\"", "\"\"") + "\"";
            }
        }
        return string.Join(",", names) + "\n" + string.Join(",", values) + "\n";
    }

    private static TemplateCastleMap EmptyMap(string id)
    {
        TemplateCastleMap map = new TemplateCastleMap();
        map.id = id;
        map.buildingId = map.gridX = map.gridY = map.inventory = string.Empty;
        return map;
    }
}
