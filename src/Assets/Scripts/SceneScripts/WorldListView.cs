/*
 * Builds the scrolling world list by instantiating one item per world, labeled with its name, then
 * scrolls to the current world and enables snapping so the snapped item can be polled as the
 * selection.
 */
using UnityEngine;
using FennoRo.RPC;
using System.Collections.Generic;

public class WorldListView : MonoBehaviour {
    [SerializeField] private UIScrollList scrollList;
    [SerializeField] private GameObject worldListItemPrefab;

    public void SetData(List<GameWorld> worldList)
    {
        int currentIndex = 0;
        for (int i = 0; i < worldList.Count; i++)
        {
            GameObject itemGameObject = Instantiate(worldListItemPrefab) as GameObject;
            UIListItemContainer item = itemGameObject.GetComponent<UIListItemContainer>();
            item.Text = worldList[i].WorldName;
            // If several worlds have CurrentFlg, the last one wins; if none does, index 0 is used.
            if (worldList[i].CurrentFlg) {
                currentIndex = i;
            }
            scrollList.AddItem(item);
        }
        scrollList.ScrollToItem(currentIndex, 0);
        scrollList.snap = true;
    }
}
