/*
 * Fills a scroll view with item clones laid out by a UIGrid, tells every item how far it sits from
 * the view's center while scrolling, and can jump the view to a chosen item. InitItemListWithCount
 * fetches the grid that CheckPlace divides by, so it has to run first. Scroll-bar updates drive
 * CheckPlace while the view is presented, and spring-panel finishes are forwarded to each dynamic
 * item.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseScrollViewController : BaseViewController {

    public UIScrollView uiScrollView;
    public Transform scrollViewRoot;
    public BaseScrollViewItem baseItem;
    public int itemCount;
    public BaseScrollViewItem[] staticItems;
	public bool scollviewIsMoving = false;
    
    protected List<BaseScrollViewItem> items;
    private UIGrid grid;

    protected override void Update() {
		base.Update();
    }

    #region event register
    void OnEnable() {
        uiScrollView.onUpdateScrollBarPos += OnUpdateScrollBarPos;
        uiScrollView.onSpringPanelFinished += OnSpringPanelFinished;
    }

    void OnDisable() {
        uiScrollView.onUpdateScrollBarPos -= OnUpdateScrollBarPos;
        uiScrollView.onSpringPanelFinished -= OnSpringPanelFinished;
    }
    #endregion

    #region scroll view
    virtual public void OnUpdateScrollBarPos() {
		if(presented){
        	CheckPlace();
		}
    }

    virtual public void OnSpringPanelFinished() {
        // Nothing is forwarded before the item list exists, and static items never receive this
        // event.
        if (items == null) {
            return;
        }
        foreach (var item in items) {
            item.OnSpringPanelFinished();
        }
    }
    #endregion

    #region item utilities
    virtual public void InitItemListWithCount(int count) {
        // Static items are activated even when count is zero. The base item is activated before
        // cloning, the list from ControlListCount replaces items, and the grid is repositioned
        // before the items get their indexes.
        ActivateStaticItems();
        grid = scrollViewRoot.GetComponent<UIGrid>();
        if (count == 0) {
            return;
        }
        baseItem.gameObject.SetActive(true);
        items = TankWorldBase.ControlListCount<BaseScrollViewItem>(items, count, baseItem, scrollViewRoot);
        grid.Reposition();

        for (int i = 0, imax = items.Count; i < imax; i++) {
            items[i].InitWithIndex(i);
        }
    }

    //index + staticitems count
    public void LocateAtIndexItem(int index) {
        // Clamping keeps a too-large index on the last item, so index 12 with 5 items locates item
        // 4.
        int dstIndex = Mathf.Clamp(index, 0, items.Count - 1);
        LocateAtPoint(items[dstIndex].transform.position);
    }

    public void LocateAtStaticIndexItem(int index) {
        Vector3 dstVector3 = Vector3.zero;
        // Out-of-range indexes and empty slots are ignored.
        if (index >= staticItems.Length || staticItems[index] == null) {
            return;
        }
        dstVector3 = staticItems[index].transform.position;
        LocateAtPoint(dstVector3);
    }

    public void ActivateStaticItems() {
        if (staticItems.Length > 0) {
            foreach (var item in staticItems) {
                if (item != null) {
                    item.gameObject.SetActive(true);
                }
            }
        }
    }

    protected void CheckPlace() {
        float currentIndex = 0;

        if (uiScrollView.movement == UIScrollView.Movement.Horizontal) {
            // Turns the scroll offset into a fractional cell index. The x offset is negated
            // because scrolling forward moves the view left. For example, x of -250 with cellWidth
            // 100 gives index 2.5.
            float currentX = -uiScrollView.transform.localPosition.x;
            currentIndex = currentX / grid.cellWidth;
        } else {
            float currentY = uiScrollView.transform.localPosition.y;
            currentIndex = currentY / grid.cellHeight;
        }

        // Static items come first, so index i counts static items before list items. At index 2.5,
        // items 2 and 3 each get a delta of 0.5.
        List<BaseScrollViewItem> selectionItems = new List<BaseScrollViewItem>();
        if (staticItems != null) {
            selectionItems.AddRange(staticItems);
        }
        if (items != null) {
            selectionItems.AddRange(items);
        }

        // No item is checked until the dynamic list exists, even if static items are present.
        if (items != null) {
            for (int i = 0, imax = selectionItems.Count; i < imax; i++) {
                if (selectionItems[i] == null) {
                    continue;
                }
				
                float delta = Mathf.Abs(currentIndex - i);
                selectionItems[i].CheckCloseToCenter(delta);
            }
        }
	}
    #endregion utilities


    void LocateAtPoint(Vector3 point) {
        //transform point from uiroot to uicamera
        //and set the panel in contraint
		UIPanel panel = uiScrollView.panel;
        // Moves the panel so the point lands at its origin, keeping the axes the view cannot
        // scroll. Shifting clipOffset by the opposite amount keeps the clip region over the
        // intended content.
        Vector3 targetPos = -panel.cachedTransform.InverseTransformPoint(point);
        if(!uiScrollView.canMoveHorizontally){
            targetPos.x = panel.cachedTransform.localPosition.x;
        }
        if(!uiScrollView.canMoveVertically){
            targetPos.y = panel.cachedTransform.localPosition.y;
        }
		
		Vector3 oldPos = panel.transform.localPosition;
		panel.transform.localPosition = targetPos;
		Vector3 delta = targetPos - oldPos;
		Vector2 clipOffset = panel.clipOffset;
		clipOffset.x -= delta.x;
		clipOffset.y -= delta.y;
		panel.clipOffset = clipOffset;
    }
}

/// <summary>
/// Base for scroll view entries. CheckCloseToCenter receives the distance in cells from the center
/// index, and each subclass supplies InitWithIndex.
/// </summary>
public abstract class BaseScrollViewItem : TankWorldBase{
	virtual public void CheckCloseToCenter(float i){
	}
	
    virtual public void OnSpringPanelFinished() {
    }

	public abstract void InitWithIndex(int index);
	
    virtual public void OnWillBeCenter() {
    }
}
