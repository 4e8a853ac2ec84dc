/*
 * The battle grid: cells of one unit from the world origin, Width x Height of them (the castle stands
 * on row 0, from x 45 on); a point outside them (the ground below row 0 included) has no cell. Each
 * cell lists the blocks registered on it. A monitor calls its action once, when the last of its cells
 * is emptied; a monitor with a point off the grid stands on the ground and never fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModelGrid
{
	public const int Width = 128;
	public const int Height = 64;

	private class Monitor
	{
		public List<SingleGridInfo> cells = new List<SingleGridInfo>();
		public Action action;
	}

	private SingleGridInfo[,] _cells = new SingleGridInfo[Width, Height];
	private List<Monitor> _monitors = new List<Monitor>();

	public ModelGrid()
	{
		for (int x = 0; x < Width; x++)
		{
			for (int y = 0; y < Height; y++)
			{
				_cells[x, y] = new SingleGridInfo();
			}
		}
	}

	public static Vector3 PointToPos(int x, int y)
	{
		return new Vector3(x, y, 0);
	}

	private SingleGridInfo GetCell(int x, int y)
	{
		if (x < 0 || x >= Width || y < 0 || y >= Height)
		{
			return null;
		}
		return _cells[x, y];
	}

	public SingleGridInfo GetGridInfoByPos(Vector3 pos)
	{
		return GetCell(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y));
	}

	public bool IsNonemptyGridAround(Vector3 pos, int radius)
	{
		int cx = Mathf.FloorToInt(pos.x);
		int cy = Mathf.FloorToInt(pos.y);
		for (int x = cx - radius; x <= cx + radius; x++)
		{
			for (int y = cy - radius; y <= cy + radius; y++)
			{
				SingleGridInfo cell = GetCell(x, y);
				if (cell != null && !cell.IsEmpty())
				{
					return true;
				}
			}
		}
		return false;
	}

	public void AddGridMonitor(List<Vector3> points, Action action)
	{
		Monitor monitor = new Monitor();
		monitor.action = action;
		foreach (Vector3 point in points)
		{
			SingleGridInfo cell = GetGridInfoByPos(point);
			if (cell == null)
			{
				return;
			}
			monitor.cells.Add(cell);
		}
		_monitors.Add(monitor);
	}

	public void AddItemAt(GridItemInfo item, Vector3 pos)
	{
		SingleGridInfo cell = GetGridInfoByPos(pos);
		if (cell != null)
		{
			cell.ItemList.Add(item);
		}
	}

	public void RemoveItemAt(GridItemInfo item, Vector3 pos)
	{
		SingleGridInfo cell = GetGridInfoByPos(pos);
		if (cell == null || !cell.ItemList.Remove(item) || !cell.IsEmpty())
		{
			return;
		}
		foreach (Monitor monitor in _monitors.ToArray())
		{
			if (monitor.cells.Contains(cell) && monitor.cells.TrueForAll(c => c.IsEmpty()))
			{
				_monitors.Remove(monitor);
				monitor.action();
			}
		}
	}
}
