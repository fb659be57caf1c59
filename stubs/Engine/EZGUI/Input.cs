// Stand-in for EZ GUI (Above and Beyond Software): the input side - POINTER_INFO with its INPUT_EVENT, the delegate
// types the game binds to, the IEZDragDrop / IUIObject / IUIListObject / IKeyFocusable interfaces, and UIManager
// (the instance that holds blockInput). No pointer or ray casting exists: the host taps controls with Tap().
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public delegate void EZValueChangedDelegate(IUIObject obj);

public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);

public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        NO_CHANGE,
        PRESS,
        RELEASE,
        TAP,
        MOVE,
        MOVE_OFF,
        RELEASE_OFF,
        DRAG
    }

    public Camera camera;
    public int id;
    public INPUT_EVENT evt;
    public Vector3 devicePos;
    public Vector3 origPos;
    public Vector3 inputDelta;
    public bool isTap;
    public bool callerIsControl;
    public bool active;
    public IUIObject targetObj;

    // The pointer the stand-in delivers for a host tap: one touch on the given control (at the origin unless the host says).
    public static POINTER_INFO For(IUIObject target, INPUT_EVENT evt)
    {
        var ptr = new POINTER_INFO();
        ptr.evt = evt;
        ptr.isTap = evt == INPUT_EVENT.TAP;
        ptr.active = evt != INPUT_EVENT.RELEASE;
        ptr.targetObj = target;
        return ptr;
    }
}

public interface IEZDragDrop
{
    object Data { get; set; }
    GameObject gameObject { get; }
    Transform transform { get; }
}

public interface IUIObject : IEZDragDrop
{
    bool controlIsEnabled { get; set; }
    void OnInput(ref POINTER_INFO ptr);
    void SetInputDelegate(EZInputDelegate del);
    void AddInputDelegate(EZInputDelegate del);
}

public interface IUIListObject : IUIObject
{
    int Index { get; set; }
    string Text { get; set; }
    UIScrollList List { get; set; }
    void Hide(bool tf);
    bool IsHidden();
}

public interface IKeyFocusable
{
    string Content { get; }
    void Commit();
}

// Input plumbing shared by the controls and list item containers.
internal static class EZInput
{
    // The three events of a tap; false when the control would not take input.
    internal static bool Tap(IUIObject target, bool hidden, Vector3 devicePos = default(Vector3))
    {
        var behaviour = target as MonoBehaviour;
        if (behaviour == null || !target.controlIsEnabled || hidden || !behaviour.gameObject.active)
        {
            return false;
        }
        foreach (var evt in new[] { POINTER_INFO.INPUT_EVENT.PRESS, POINTER_INFO.INPUT_EVENT.TAP, POINTER_INFO.INPUT_EVENT.RELEASE })
        {
            var ptr = POINTER_INFO.For(target, evt);
            ptr.devicePos = ptr.origPos = devicePos;
            target.OnInput(ref ptr);
        }
        return true;
    }

    // EZ GUI hands the input of a control that sits in a list item container to the container as well.
    internal static void ToContainer(MonoBehaviour control, ref POINTER_INFO ptr)
    {
        var parent = control.transform.parent;
        var container = parent == null ? null : parent.GetComponentInParent<UIListItemContainer>();
        if (container != null && !ReferenceEquals(container, control))
        {
            var copy = ptr;
            copy.callerIsControl = true;
            container.OnInput(ref copy);
        }
    }
}

public class UIManager : MonoBehaviour
{
    private static UIManager s_instance;

    public bool blockInput;

    public static UIManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = (UIManager)FindObjectOfType(typeof(UIManager));
            }
            if (s_instance == null)
            {
                s_instance = new GameObject("UIManager").AddComponent<UIManager>();
            }
            return s_instance;
        }
    }

    protected virtual void Awake()
    {
        s_instance = this;
    }

    public void LockInput()
    {
        blockInput = true;
    }

    public void UnlockInput()
    {
        blockInput = false;
    }
}
