/// <summary>
/// Shows a dialog panel with a message, one or two buttons and an optional scrolling list, and
/// places it in front of the GUI camera, or the main camera if there is none. Awake creates the
/// background and lays the panel out at Middle size. Callers may then pick a size with
/// SetDialogSize, where Auto picks one from the message's line count, and fill the dialog with one
/// of the SetDialogData overloads. Filling sets the button texts and positions, sizes the modal
/// collider, adds list items and moves the dialog onto the camera's layer and position. A tap on a
/// button reaches OnButtonInput, which calls the ICommonDialogButton stored on that button.
/// CommonListItemButton builds a single sized list button from a prefab.
/// </summary>
public class CommonDialogWindow : UnityEngine.MonoBehaviour {
    private const float buttonOffsetX = 48f;
    private const float viewAreaOffsetX = 40f;
    /// <summary>
    /// Taken from the panel height to get the scroll list's viewable height, as viewAreaOffsetX is
    /// taken from the width.
    /// </summary>
    private const float viewAreaOffsetY = 104f;
    private const float buttonOffsetY = 80f;
    private const float textPadding = 50f;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject backgroundPrefab;
    [UnityEngine.SerializeField]
    private CommonUIScrollList scrollList;
    [UnityEngine.SerializeField]
    private UnityEngine.Transform leftButton;
    [UnityEngine.SerializeField]
    private UnityEngine.Transform rightButton;
    [UnityEngine.SerializeField]
    private UIListItemContainer dialogText;
    private string defaultLeftButtonText;
    private string defaultRightButtonText;
    private string defaultConfirmationText;
    private CommonPanelBackground background;
    private UnityEngine.Vector3 panelSize;
    private UnityEngine.Camera commonDialogCamera;
    [UnityEngine.SerializeField]
    private bool defaultModal = true;
    private System.Collections.Generic.List<IUIListObject> uiObjectList = new System.Collections.Generic.List<IUIListObject>();
    /// <summary>
    /// Indexed by the numeric value of DialogSize, so its order must match Small, Middle, Large and
    /// Wide. Auto has no entry and must be resolved to a real size before Initialize uses this
    /// table.
    /// </summary>
    private UnityEngine.Vector2[] dialogSizeFormat = new UnityEngine.Vector2[]{new UnityEngine.Vector2(272f, 160f), new UnityEngine.Vector2(272f, 218f), new UnityEngine.Vector2(272f, 260f), new UnityEngine.Vector2(360f, 260f)};
    /// <summary>
    /// Line limits checked in order by SetDialogSize for Auto: up to 3 lines gives Small, up to 7
    /// Middle, up to 10 Large. Wide is never picked this way.
    /// </summary>
    private CommonDialogWindow.DialogLine2Size[] dialogLine2Size = new CommonDialogWindow.DialogLine2Size[]{new CommonDialogWindow.DialogLine2Size(CommonDialogWindow.DialogSize.Small, 3), new CommonDialogWindow.DialogLine2Size(CommonDialogWindow.DialogSize.Middle, 7), new CommonDialogWindow.DialogLine2Size(CommonDialogWindow.DialogSize.Large, 10)};
    /// <summary>
    /// Read by OnButtonInput, so when it is false, taps are ignored even though the buttons are
    /// still shown.
    /// </summary>
    private bool _isButtonEnable = true;
    public CommonDialogWindow() {
    }
    public CommonDialogWindow.DialogSize dialogWindowSize {
        get;
        set;
    }
    /// <summary>
    /// Only GameObjects that carry a MonoBehaviour get the new layer, including obj itself if it
    /// has one; objects without a script keep their layer.
    /// </summary>
    public void Setlayer(int layernum, UnityEngine.GameObject obj) {
        UnityEngine.MonoBehaviour[] behaviours = obj.GetComponentsInChildren<UnityEngine.MonoBehaviour>();
        foreach (UnityEngine.MonoBehaviour behaviour in behaviours) {
            behaviour.gameObject.layer = layernum;
        }
    }
    /// <summary>
    /// Tries GUICamera on the GUI layer first, then MainCamera on the Default layer, and does
    /// nothing if neither exists. The dialog takes the camera's x and y, and z plus 10 for errors
    /// or plus 40 otherwise, so an error dialog sits closer to the camera along z.
    /// </summary>
    public void AdjustScreen(bool isError) {
        UnityEngine.GameObject cameraObject = UnityEngine.GameObject.Find("GUICamera");
        int layer = UnityEngine.LayerMask.NameToLayer("GUI");
        if (cameraObject == null) {
            cameraObject = UnityEngine.GameObject.Find("MainCamera");
            layer = UnityEngine.LayerMask.NameToLayer("Default");
        }
        if (cameraObject == null) {
            return;
        }
        Setlayer(layer, base.gameObject);
        UnityEngine.Vector3 cameraPosition = cameraObject.transform.position;
        int depth = isError ? 10 : 40;
        base.transform.position = new UnityEngine.Vector3(cameraPosition.x, cameraPosition.y, cameraPosition.z + depth);
    }
    /// <summary>
    /// The background is created and found here so that Initialize can read and set its Width and
    /// Height. The auto-property dialogWindowSize starts at Small, so Initialize(Middle) sees a
    /// change and builds the full layout.
    /// </summary>
    private void Awake() {
        UnityEngine.GameObject cameraObject = UnityEngine.GameObject.Find("GUICamera");
        if (cameraObject == null) {
            cameraObject = UnityEngine.GameObject.Find("MainCamera");
        }
        commonDialogCamera = cameraObject.camera;
        UnityEngine.GameObject backgroundObject = UnityEngine.Object.Instantiate(backgroundPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
        backgroundObject.transform.parent = base.transform;
        background = base.GetComponentInChildren<CommonPanelBackground>();
        background.CloseButton.Hide(true);
        Initialize(CommonDialogWindow.DialogSize.Middle);
    }
    private void Initialize(CommonDialogWindow.DialogSize dialogSize) {
        Initialize(dialogSize, CommonDialogWindow.AlignmentType.Center);
    }
    /// <summary>
    /// The size-dependent layout is rebuilt only when the size changes; the alignment part below
    /// runs on every call.
    /// </summary>
    private void Initialize(CommonDialogWindow.DialogSize dialogSize, CommonDialogWindow.AlignmentType alignmentType) {
        if (dialogWindowSize != dialogSize) {
            dialogWindowSize = dialogSize;
            background.Width = dialogSizeFormat[(int)dialogSize].x;
            background.Height = dialogSizeFormat[(int)dialogSize].y;
            float width = background.Width;
            float height = background.Height;
            panelSize = new UnityEngine.Vector3(width, height, 0.01f);
            // Example for Middle (272 by 218): the viewable area is 232 by 114, the Buttons child
            // goes to y = -(218 - 80) / 2 = -69, and the text wraps at 222.
            scrollList.viewableArea = new UnityEngine.Vector2(width - viewAreaOffsetX, height - viewAreaOffsetY);
            scrollList.SetViewableAreaPixelDimensions(commonDialogCamera, (int)(width - viewAreaOffsetX), (int)(height - viewAreaOffsetY));
            base.transform.FindChild("Buttons").localPosition = new UnityEngine.Vector3(0f, -(height - buttonOffsetY) / 2f, -0.1f);
            dialogText.spriteText.maxWidth = width - textPadding;
        }
        // The cast maps AlignmentType to SpriteText.Alignment_Type by numeric value.
        dialogText.spriteText.SetAlignment((SpriteText.Alignment_Type)alignmentType);
        // For Left, the text moves to the left edge of the view area, e.g. x = -(272 - 40) / 2 =
        // -116 for a width of 272, and is anchored at its upper left. Center and Right both keep
        // the text centered at the origin.
        if (alignmentType == CommonDialogWindow.AlignmentType.Left) {
            dialogText.spriteText.transform.localPosition = new UnityEngine.Vector3(-((background.Width - viewAreaOffsetX) / 2f), 0f, 0f);
            dialogText.spriteText.SetAnchor(SpriteText.Anchor_Pos.Upper_Left);
        } else {
            dialogText.spriteText.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
            dialogText.spriteText.SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
        }
    }
    /// <summary>
    /// Clears the list items so a dialog that is shown again does not keep items from its last use.
    /// </summary>
    private void OnDisable() {
        RemoveItems();
    }
    public void SetDialogSize(CommonDialogWindow.DialogSize size) {
        SetDialogSize(size, null, CommonDialogWindow.AlignmentType.Center);
    }
    public void SetDialogSize(CommonDialogWindow.DialogSize size, CommonDialogWindow.AlignmentType alignmentType) {
        SetDialogSize(size, null, alignmentType);
    }
    /// <summary>
    /// Auto with a null message becomes Small. Otherwise the message is split on '\n' and the size
    /// table is walked. For 5 lines, Small is passed (5 &gt; 3) and Middle is kept (5 &lt;= 7). For
    /// more than 10 lines the loop ends on its last entry, so the size is Large.
    /// </summary>
    public void SetDialogSize(CommonDialogWindow.DialogSize size, string message, CommonDialogWindow.AlignmentType alignmentType) {
        if (size == CommonDialogWindow.DialogSize.Auto) {
            size = CommonDialogWindow.DialogSize.Small;
            if (message != null) {
                string[] lines = message.Split(new char[]{'\n'});
                for (int i = 0; i < dialogLine2Size.Length; i++) {
                    size = dialogLine2Size[i].dialogSize;
                    if (lines.Length <= dialogLine2Size[i].lineCount) {
                        break;
                    }
                }
            }
        }
        Initialize(size, alignmentType);
    }
    /// <summary>
    /// Makes the panel and its children active first. This can re-enable a left button hidden by an
    /// earlier single-button call, which is why HideButton runs again in that mode. A null text
    /// falls back to the Accept or Decline term, and a null message leaves the text empty. A
    /// non-null message is shown behind the colour tag. Modal uses the panelSize set by Initialize.
    /// AdjustScreen runs last so that the newly activated children get the camera's layer too.
    /// </summary>
    public void _SetDialogData(string confirmationText, string rightText, string leftText, bool modal, bool SingleButton, bool isError) {
        UIBistateInteractivePanel panel = base.GetComponent<UIBistateInteractivePanel>();
        panel.gameObject.SetActiveRecursively(true);
        defaultConfirmationText = string.Empty;
        defaultLeftButtonText = TermDefinition.Instance.Accept;
        rightButton.GetComponent<UIButton>().Text = rightText != null ? rightText : defaultLeftButtonText;
        Modal(modal);
        if (SingleButton) {
            SetButtonPosition(rightButton, 0f);
            HideButton(leftButton);
        } else {
            SetButtonPosition(rightButton, buttonOffsetX);
            SetButtonPosition(leftButton, -48f);
            defaultRightButtonText = TermDefinition.Instance.Decline;
            leftButton.GetComponent<UIButton>().Text = leftText != null ? leftText : defaultRightButtonText;
        }
        dialogText.Text = confirmationText != null ? "[#24162A]" + confirmationText : defaultConfirmationText;
        AdjustScreen(isError);
    }
    /// <summary>
    /// right must not be null because its Text is read directly. A null left means single-button
    /// mode. The ICommonDialogButton is stored in each UIButton's data, where OnButtonInput finds
    /// it again. With no left button, the hidden left button keeps whatever delegate and data it
    /// had before.
    /// </summary>
    public void SetDialogData(string confirmationText, CommonDialogWindow.ICommonDialogButton right, CommonDialogWindow.ICommonDialogButton left, bool modal, bool isError) {
        _SetDialogData(confirmationText, right.Text, left != null ? left.Text : string.Empty, modal, left == null, isError);
        rightButton.GetComponent<UIButton>().SetInputDelegate(OnInput("se_ok"));
        rightButton.GetComponent<UIButton>().data = right;
        if (left != null) {
            leftButton.GetComponent<UIButton>().SetInputDelegate(OnInput("se_cancel"));
            leftButton.GetComponent<UIButton>().data = left;
        }
    }
    public void SetDialogData(string confirmationText, CommonDialogWindow.ICommonDialogButton right, CommonDialogWindow.ICommonDialogButton left) {
        SetDialogData(confirmationText, right, left, defaultModal, false);
    }
    /// <summary>
    /// Items from the last call are removed first. The caller's list object itself becomes
    /// uiObjectList, so a later RemoveItems also clears that list. Items are added after
    /// SetDialogData so they pick up the layer AdjustScreen has just set.
    /// </summary>
    public void SetDialogData(string confirmationText, System.Collections.Generic.List<IUIListObject> list, CommonDialogWindow.ICommonDialogButton right, CommonDialogWindow.ICommonDialogButton left, bool isError) {
        RemoveItems();
        SetDialogData(confirmationText, right, left, defaultModal, isError);
        if (list != null) {
            uiObjectList = list;
            AddItems(uiObjectList);
        }
    }
    /// <summary>
    /// Only the direct children of each item get the dialog's layer; the item's own object and
    /// deeper children keep theirs.
    /// </summary>
    private void AddItems(System.Collections.Generic.List<IUIListObject> list) {
        foreach (IUIListObject item in list) {
            foreach (UnityEngine.Transform child in item.transform) {
                child.gameObject.layer = base.gameObject.layer;
            }
            scrollList.AddItem(item);
        }
    }
    /// <summary>
    /// Returns early when there is nothing to remove; otherwise each item is removed from the
    /// scroll list before the tracked list is emptied.
    /// </summary>
    private void RemoveItems() {
        if (uiObjectList.Count <= 0) {
            return;
        }
        foreach (IUIListObject item in uiObjectList) {
            scrollList.RemoveItem(item, true);
        }
        uiObjectList.Clear();
    }
    public void SetDialogData(string confirmationText, CommonDialogWindow.ICommonDialogButton right, bool modal) {
        SetDialogData(confirmationText, right, null, modal, false);
    }
    public void SetDialogData(string confirmationText, CommonDialogWindow.ICommonDialogButton right) {
        SetDialogData(confirmationText, right, null, defaultModal, false);
    }
    /// <summary>
    /// Sets each control directly and leaves IsButtonEnable as it is, so the two can disagree.
    /// </summary>
    public void EnableButton(bool isEnableRightButton, bool isEnableLeftButton) {
        leftButton.GetComponent<UIButton>().controlIsEnabled = isEnableLeftButton;
        rightButton.GetComponent<UIButton>().controlIsEnabled = isEnableRightButton;
    }
    public void EnableButton(bool isEnableRightButton) {
        rightButton.GetComponent<UIButton>().controlIsEnabled = isEnableRightButton;
    }
    /// <summary>
    /// Keeps the button's y, sets its x and z, and shows it again, since a button hidden earlier
    /// may be reused.
    /// </summary>
    private void SetButtonPosition(UnityEngine.Transform button, float x) {
        UnityEngine.Vector3 position = button.localPosition;
        position.x = x;
        position.z = -0f;
        button.localPosition = position;
        button.GetComponent<UIButton>().Hide(false);
    }
    private void HideButton(UnityEngine.Transform button) {
        button.gameObject.SetActiveRecursively(false);
        button.GetComponent<UIButton>().Hide(true);
    }
    /// <summary>
    /// When modal, the collider is stretched to 4800 by 3200, far larger than any panel, so it
    /// covers the area around the dialog. When not modal it matches the panel size set by
    /// Initialize.
    /// </summary>
    private void Modal(bool sw) {
        UnityEngine.BoxCollider boxCollider = base.GetComponent<UnityEngine.BoxCollider>();
        UnityEngine.Vector3 colliderSize = boxCollider.size;
        colliderSize.x = sw ? 4800f : panelSize.x;
        colliderSize.y = sw ? 3200f : panelSize.y;
        boxCollider.size = colliderSize;
        background.Modal = sw;
    }
    public bool IsButtonEnable {
        get {
            return _isButtonEnable;
        }
        // Besides gating taps, the setter turns each button's control on or off. The left button
        // is checked for null first; the right one is not.
        set {
            _isButtonEnable = value;
            ChangeButtonColor(rightButton, value);
            if (leftButton != null) {
                ChangeButtonColor(leftButton, value);
            }
        }
    }
    private static void ChangeButtonColor(UnityEngine.Transform buttton, bool isEnable) {
        buttton.GetComponent<UIButton>().controlIsEnabled = isEnable;
    }
    private EZInputDelegate OnInput(string soundName) {
        return new EZInputDelegate(OnButtonInput);
    }
    /// <summary>
    /// Acts only on TAP events and only while IsButtonEnable is true. The ICommonDialogButton comes
    /// from the data of the tapped object's UIButton, and its Func is called with its own Data.
    /// </summary>
    private void OnButtonInput(ref POINTER_INFO ptr) {
        if (IsButtonEnable && ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            CommonDialogWindow.ICommonDialogButton button = ptr.targetObj.gameObject.GetComponent<UIButton>().data as CommonDialogWindow.ICommonDialogButton;
            if (button != null) {
                button.Func(button.Data);
            }
        }
    }
    private struct DialogLine2Size {
        public CommonDialogWindow.DialogSize dialogSize;
        public int lineCount;
        public DialogLine2Size(CommonDialogWindow.DialogSize dialogSize, int lineCount) {
            this.dialogSize = dialogSize;
            this.lineCount = lineCount;
        }
    }
    /// <summary>
    /// A plain holder for the text, callback and data; data defaults to null.
    /// </summary>
    public class ButtonStruct : CommonDialogWindow.ICommonDialogButton {
        public ButtonStruct(string text, System.Action<string> func, string data = null) {
            Text = text;
            Func = func;
            Data = data;
        }
        public string Text {
            get;
            set;
        }
        public string Data {
            get;
            set;
        }
        public System.Action<string> Func {
            get;
            set;
        }
    }
    public class ButtonBlockSendMessage : CommonDialogWindow.ICommonDialogButton {
        public string sendMessage;
        private UnityEngine.GameObject controller;
        public ButtonBlockSendMessage(string text, string sendMessage, string data, UnityEngine.GameObject controller) {
            Text = text;
            this.sendMessage = sendMessage;
            Data = data;
            // The callback ignores its argument and sends the current Data property to controller.
            // It uses the constructor's sendMessage value, so changing the public field later does
            // not change the message sent.
            Func = new System.Action<string>((string x) => {
                controller.SendMessage(sendMessage, Data);
            } );
        }
        public string Text {
            get;
            set;
        }
        public string Data {
            get;
            set;
        }
        public System.Action<string> Func {
            get;
            set;
        }
    }
    public enum AlignmentType : int {
        Left = 0,
        Center = 1,
        Right = 2,
    }
    /// <summary>
    /// Small to Wide index the size table; Auto only tells SetDialogSize to choose one of those
    /// from the message.
    /// </summary>
    public enum DialogSize : int {
        Small = 0,
        Middle = 1,
        Large = 2,
        Wide = 3,
        Auto = 4,
    }
    public interface ICommonDialogButton {
        string Text {
            get;
            set;
        }
        string Data {
            get;
            set;
        }
        System.Action<string> Func {
            get;
            set;
        }

    }
}

/// <summary>
/// Creates one list button from the normal or radio prefab as a child of this object, then sizes it
/// and places its single-line text.
/// </summary>
public class CommonListItemButton : UnityEngine.MonoBehaviour {
    private const float textOffsetX = 12f;
    private const float textPaddingX = 30f;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject normalButtonPrefab;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject radioButtonPrefab;
    [UnityEngine.SerializeField]
    private bool useParentForGrouping;
    [UnityEngine.SerializeField]
    private int groupId;
    [UnityEngine.SerializeField]
    private UnityEngine.Vector2 size = new UnityEngine.Vector2(180f, 38f);
    public CommonListItemButton() {
    }
    public CommonUIRadioBtn RadioButton {
        get;
        set;
    }
    public CommonUIButton NormalButton {
        get;
        set;
    }
    /// <summary>
    /// Uses the serialized size field; the overload below uses its size parameter in its place.
    /// </summary>
    public CommonListItemButton Create(CommonListItemButton.ButtonType type) {
        Create(type, size, UnityEngine.TextAnchor.MiddleLeft);
        return this;
    }
    public CommonListItemButton Create(CommonListItemButton.ButtonType type, UnityEngine.Vector2 size) {
        Create(type, size, UnityEngine.TextAnchor.MiddleLeft);
        return this;
    }
    /// <summary>
    /// A radio button joins the configured groupId unless it is set to group by its parent. Only
    /// the horizontal part of the anchor matters: the text is always vertically centered. Example
    /// for width 180: left anchors put the text at x = -(90 - 12) = -78, right anchors at 78, and
    /// the text wraps at 180 - 30 = 150.
    /// </summary>
    public CommonListItemButton Create(CommonListItemButton.ButtonType type, UnityEngine.Vector2 size, UnityEngine.TextAnchor anchor) {
        UnityEngine.GameObject buttonObject = null;
        switch (type) {
        case CommonListItemButton.ButtonType.Normal:
            buttonObject = UnityEngine.Object.Instantiate(normalButtonPrefab) as UnityEngine.GameObject;
            NormalButton = buttonObject.GetComponent<CommonUIButton>();
            break;
        case CommonListItemButton.ButtonType.Radio:
            buttonObject = UnityEngine.Object.Instantiate(radioButtonPrefab) as UnityEngine.GameObject;
            RadioButton = buttonObject.GetComponent<CommonUIRadioBtn>();
            if (!useParentForGrouping) {
                RadioButton.useParentForGrouping = false;
                RadioButton.SetGroup(groupId);
            } else {
                RadioButton.useParentForGrouping = true;
            }
            break;
        }
        buttonObject.transform.parent = base.transform;
        AutoSpriteControlBase control = buttonObject.GetComponent<AutoSpriteControlBase>();
        control.SetSize(size.x, size.y);
        float textX = 0f;
        switch (anchor) {
        case UnityEngine.TextAnchor.UpperLeft:
        case UnityEngine.TextAnchor.MiddleLeft:
        case UnityEngine.TextAnchor.LowerLeft:
            control.spriteText.anchor = SpriteText.Anchor_Pos.Middle_Left;
            textX = -(size.x / 2f - textOffsetX);
            break;
        case UnityEngine.TextAnchor.UpperCenter:
        case UnityEngine.TextAnchor.MiddleCenter:
        case UnityEngine.TextAnchor.LowerCenter:
            control.spriteText.anchor = SpriteText.Anchor_Pos.Middle_Center;
            textX = 0f;
            break;
        case UnityEngine.TextAnchor.UpperRight:
        case UnityEngine.TextAnchor.MiddleRight:
        case UnityEngine.TextAnchor.LowerRight:
            control.spriteText.anchor = SpriteText.Anchor_Pos.Middle_Right;
            textX = size.x / 2f - textOffsetX;
            break;
        }
        control.spriteText.transform.localPosition = new UnityEngine.Vector3(textX, 0f, -0.1f);
        control.spriteText.maxWidth = size.x - textPaddingX;
        control.spriteText.multiline = false;
        return this;
    }
    public enum AnchorPos : int {
        Middle_Left = 0,
        Middle_Center = 1,
        Middle_Right = 2,
    }
    public enum ButtonType : int {
        Normal = 0,
        Radio = 1,
    }
}
