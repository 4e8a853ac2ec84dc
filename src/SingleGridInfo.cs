/* One cell of the battle grid and the blocks standing on it. */
using System.Collections.Generic;

public class SingleGridInfo
{
	private List<GridItemInfo> _itemList = new List<GridItemInfo>();

	public List<GridItemInfo> ItemList
	{
		get { return _itemList; }
	}

	public bool IsEmpty()
	{
		return _itemList.Count == 0;
	}
}
