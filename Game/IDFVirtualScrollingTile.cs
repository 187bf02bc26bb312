/*
 * Declares a tile contract: an item index, a callback taking a backing list item, and access to
 * its dfPanel.
 */
using UnityEngine;

public interface IDFVirtualScrollingTile
{

	int VirtualScrollItemIndex { get; set; }

	void OnScrollPanelItemVirtualize( object backingListItem );

	dfPanel GetDfPanel();

}
