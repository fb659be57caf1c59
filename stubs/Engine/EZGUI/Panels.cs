// Stand-in for EZ GUI: panels (UIPanelBase, UIPanel, UIBistateInteractivePanel), UIPanelManager and the transition
// data the game touches (EZTransitionList > EZTransition > EZAnimParams). Transitions end at once: bringing a panel
// in activates its GameObject recursively, dismissing it deactivates it; IsTransitioning is always false.
// UIPanelManager keeps the current panel and the breadcrumbs that MoveBack() walks.
using System.Collections.Generic;
using UnityEngine;

public class EZAnimParams
{
    public float duration = 0.5f;
}

public class EZTransition
{
    public EZAnimParams[] animParams = { new EZAnimParams() };
}

public class EZTransitionList
{
    public EZTransition[] list;

    public EZTransitionList(params EZTransition[] list)
    {
        this.list = list;
    }
}

public class UIPanelBase : MonoBehaviour
{
    public int index;
    public bool deactivateAllOnDismiss = true;
    protected EZTransitionList transitions = new EZTransitionList(
        new EZTransition(), new EZTransition(), new EZTransition(), new EZTransition());
    protected readonly List<GameObject> children = new List<GameObject>();
    protected bool showing = true;

    public EZTransitionList Transitions
    {
        get { return transitions; }
    }

    public bool IsTransitioning
    {
        get { return false; }
    }

    // Shown since it was last brought in (or since it was made), and active.
    public bool IsShowing
    {
        get { return showing && gameObject.activeInHierarchy; }
    }

    /// <summary>
    /// The mode only decides whether the panel is shown or hidden here, so the Back modes act like
    /// the Forward ones and the four entries of transitions are never played; in EZ GUI the mode
    /// picks which of the panel's transitions runs.
    /// </summary>
    public virtual void StartTransition(UIPanelManager.SHOW_MODE mode)
    {
        bool bringIn = mode == UIPanelManager.SHOW_MODE.BringInForward || mode == UIPanelManager.SHOW_MODE.BringInBack;
        showing = bringIn;
        if (bringIn)
        {
            gameObject.SetActiveRecursively(true);
        }
        else if (deactivateAllOnDismiss)
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    public virtual void BringIn()
    {
        StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
    }

    public virtual void Dismiss()
    {
        StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
    }

    public void AddChild(GameObject go)
    {
        if (go != null && !children.Contains(go))
        {
            children.Add(go);
            go.transform.parent = transform;
        }
    }

    public void RemoveChild(GameObject go)
    {
        children.Remove(go);
    }
}

public class UIPanel : UIPanelBase
{
}

public class UIBistateInteractivePanel : UIPanelBase
{
    public enum STATE
    {
        HIDDEN,
        SHOWING,
        IN_FOCUS
    }

    public STATE State
    {
        get { return IsShowing ? STATE.IN_FOCUS : STATE.HIDDEN; }
    }

    public void Reveal()
    {
        BringIn();
    }

    public void Hide()
    {
        Dismiss();
    }
}

public class UIPanelManager : MonoBehaviour
{
    public enum SHOW_MODE
    {
        BringInForward,
        BringInBack,
        DismissForward,
        DismissBack
    }

    public enum MENU_DIRECTION
    {
        Auto,
        Forwards,
        Backwards
    }

    public bool circular;
    protected readonly List<UIPanelBase> panels = new List<UIPanelBase>();
    protected readonly List<UIPanelBase> breadcrumbs = new List<UIPanelBase>();
    protected UIPanelBase curPanel;

    public UIPanelBase CurrentPanel
    {
        get { return curPanel; }
    }

    // A GameObject carrying a panel joins the manager (panels among its children are found when looked for).
    public void AddChild(GameObject go)
    {
        foreach (UIPanelBase p in go.GetComponents(typeof(UIPanelBase)))
        {
            if (!panels.Contains(p))
            {
                panels.Add(p);
            }
        }
    }

    public void RemoveChild(GameObject go)
    {
        panels.RemoveAll(p => p == null || p.gameObject == go);
        breadcrumbs.RemoveAll(p => p != null && p.gameObject == go);
        if (curPanel != null && curPanel.gameObject == go)
        {
            curPanel = null;
        }
    }

    private UIPanelBase Find(System.Predicate<UIPanelBase> match)
    {
        panels.RemoveAll(p => p == null);
        foreach (Transform child in transform)
        {
            AddChild(child.gameObject);
        }
        return panels.Find(match);
    }

    public void BringIn(UIPanelBase panel)
    {
        BringIn(panel, MENU_DIRECTION.Forwards);
    }

    public void BringIn(UIPanelBase panel, MENU_DIRECTION dir)
    {
        if (panel == null || panel == curPanel)
        {
            return;
        }
        bool back = dir == MENU_DIRECTION.Backwards;
        if (curPanel != null)
        {
            curPanel.StartTransition(back ? SHOW_MODE.DismissBack : SHOW_MODE.DismissForward);
        }
        curPanel = panel;
        if (!back)
        {
            breadcrumbs.Add(panel);
        }
        panel.StartTransition(back ? SHOW_MODE.BringInBack : SHOW_MODE.BringInForward);
    }

    public void BringIn(int panelIndex)
    {
        BringIn(Find(p => p.index == panelIndex));
    }

    public void BringIn(string panelName)
    {
        BringIn(Find(p => p.name == panelName));
    }

    /// <summary>
    /// Same as BringIn in this stub, since every transition here already ends at once; in EZ GUI
    /// the Immediate forms skip the transition that BringIn would play.
    /// </summary>
    public void BringInImmediate(UIPanelBase panel)
    {
        BringIn(panel);
    }

    public void BringInImmediate(int panelIndex)
    {
        BringIn(panelIndex);
    }

    public void BringInImmediate(string panelName)
    {
        BringIn(panelName);
    }

    public void Dismiss()
    {
        Dismiss(MENU_DIRECTION.Forwards);
    }

    public void Dismiss(MENU_DIRECTION dir)
    {
        if (curPanel != null)
        {
            curPanel.StartTransition(dir == MENU_DIRECTION.Backwards ? SHOW_MODE.DismissBack : SHOW_MODE.DismissForward);
        }
        curPanel = null;
        breadcrumbs.Clear();
    }

    // The panel with the next index (wrapping when circular); false when there is none.
    public bool MoveForward()
    {
        int current = curPanel != null ? curPanel.index : -1;
        var next = Find(p => p.index == current + 1);
        if (next == null && circular)
        {
            next = Find(p => p.index == 0);
        }
        if (next == null)
        {
            return false;
        }
        BringIn(next, MENU_DIRECTION.Forwards);
        return true;
    }

    // The panel brought in before the current one; false when there is none.
    public bool MoveBack()
    {
        breadcrumbs.RemoveAll(p => p == null);
        if (breadcrumbs.Count < 2)
        {
            return false;
        }
        breadcrumbs.RemoveAt(breadcrumbs.Count - 1);
        BringIn(breadcrumbs[breadcrumbs.Count - 1], MENU_DIRECTION.Backwards);
        return true;
    }
}
