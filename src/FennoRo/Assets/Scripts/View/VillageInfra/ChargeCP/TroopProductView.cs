/*
 * Drives the servant production panel for one card. Show resets the amount to 1 and fills the card
 * and troop labels; when at least one troop can be produced it activates the panel, and for a
 * positive-cost card it brings the panel in. The slider, the numeric input field and the confirm
 * button all feed UpdateProductStatus, which recomputes mana, time and the before/after stat
 * columns. Confirming opens a yes/no dialog, and Yes reports mana and amount through the owner's
 * product delegate. Mana follows City.ResourceUpdated, and tutorial pointer changes are raised as
 * events only in the Deck scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FennoRo.Constant;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Infrastructure;
using FennoRo.ViewModels;

public class TroopProductView : GameEventDrivenBehavior
{
    [SerializeField]
    private CommonPanelBackground background;
    [SerializeField]
    private SpriteText cardName;
    [SerializeField]
    private SpriteText currentServantsLabel;
    [SerializeField]
    private SpriteText currentServantsText;
    [SerializeField]
    private SpriteText totalServantsLabel;
    [SerializeField]
    private SpriteText totalServantsText;
    [SerializeField]
    private SpriteText unDeploymentText;
    [SerializeField]
    private SpriteText productionAmountLabel;
    [SerializeField]
    private SpriteText maxProductionText;
    [SerializeField]
    private SpriteText requiredManaLabel;
    [SerializeField]
    private SpriteText requiredManaText;
    [SerializeField]
    private SpriteText currentManaLabel;
    [SerializeField]
    private SpriteText currentManaText;
    [SerializeField]
    private SpriteText productionTimeLabel;
    [SerializeField]
    private SpriteText productionTimeText;
    [SerializeField]
    private UIButton productionButton;
    [SerializeField]
    private UIButton cancelButton;
    [SerializeField]
    private UITextField productionInputField;
    [SerializeField]
    private GameObject sliderPrefab;
    [SerializeField]
    private GameObject columnPrefab;

    /// <summary>
    /// Raised by SetTutorial with the tutorial to point at (null clears it) and a local position,
    /// and only while the loaded scene is Deck.
    /// </summary>
    public event Action<Tutorial, Vector3> TroopProductionTutorialChanged;
    
    public delegate void CancelButtonDelegate();
    /// <summary>
    /// Set by the owner; invoked when the panel is cancelled or closed, or when Show finds that
    /// nothing can be produced.
    /// </summary>
    private CancelButtonDelegate cancelButtonDelegate;
    
    public delegate void TroopButtonDelegate(int useMana, int productNum);
    /// <summary>
    /// Set by the owner; invoked from the dialog's Yes button with the mana and amount computed at
    /// confirm time.
    /// </summary>
    private TroopButtonDelegate productButtonDelegate;
    
    /// <summary>
    /// Current amount, kept in sync by the slider handler and OnProductionCommit.
    /// </summary>
    private int _productAmount;
    /// <summary>
    /// _requiredMana and _productionTime are totals for the current amount; UpdateProductStatus
    /// writes them and the confirm message reads them.
    /// </summary>
    private int _requiredMana;
    private int _productionTime;
    private int _selectedCardId;
    /// <summary>
    /// Element of the selected card, used as a 1-based index into the user's training time
    /// reduction list.
    /// </summary>
    private int _selectCardElement;
    /// <summary>
    /// Cached in Show; OnProductionCommit clamps against this value, while the slider handler reads
    /// the maximum fresh from the model.
    /// </summary>
    private int _maxProduction;
    
    /// <summary>
    /// Row indices shared by affectedStatusColumnList and affectedStatusNameList, so both lists
    /// must keep this order.
    /// </summary>
    private const int ColumnPowerIndex = 0;
    private const int ColumnMaxHpIndex = 1;
    private const int ColumnAttackIndex = 2;
    private const int ColumnDestructionIndex = 3;
    
    private const int ProductionMaxDigit = 5;
    private const int ProductAmountMin = 1;
    
    /// <summary>
    /// Card ids of the deck being edited; non-null only after Show was given an editing list, and
    /// cleared again when the object is disabled.
    /// </summary>
    private List<int?> editingCardList = null;
    
    private bool isEditing = false;
    
    private Vector3 sliderPosition = new Vector3(0, 32, -0.2f);
    private UISlider slider;
    
    private List<StatusParameterColumn> affectedStatusColumnList;
    
    /// <summary>
    /// Rebuilt on each Show; SetAffectedStatus indexes it in parallel with the column list.
    /// </summary>
    private List<string> affectedStatusNameList;

    void Awake()
    {
        // Hides the panel at once. Because the object is inactive, Start first runs only after
        // Show activates it, so Start's UpdateProductStatus call already sees a selected card and
        // the status name list.
        gameObject.SetActiveRecursively(false);

        // Creating the children in Awake means the slider exists before Start wires its delegate.
        CreateComponents();

        productionInputField.type = TouchScreenKeyboardType.NumbersAndPunctuation;
    }

    protected override void SubscribeModel(FennoRo.Models.GameModel.ChildModels model)
    {
        // This subscription is what connects OnResourceUpdated to mana changes.
        model.City.ResourceUpdated += OnResourceUpdated;
    }

    protected override void UnsubscribeModel(FennoRo.Models.GameModel.ChildModels model)
    {
        model.City.ResourceUpdated -= OnResourceUpdated;
    }

    void Start()
    {
        SetGame(FennoRo.Models.GameModel.Current);

        slider.SetValueChangedDelegate(OnSliderChanged);

        cancelButton.SetInputDelegate(CancelButtonCallBack);

        productionButton.SetInputDelegate(ProductButtonCallBack);
        // The background close button behaves exactly like the cancel button.
        background.CloseButton.SetInputDelegate(CancelButtonCallBack);

        // Committing the text field re-clamps the amount through the IKeyFocusable overload of
        // OnProductionCommit.
        productionInputField.SetCommitDelegate(OnProductionCommit);
        
        ////////////////////////////////////////////////////////////////////////////////////////////////
        // Labelのテキストをセット
        ////////////////////////////////////////////////////////////////////////////////////////////////        
        background.Title                = TermDefinition.Instance.ProduceServant;
        currentServantsLabel.Text       = "[#24162A]" + TermDefinition.Instance.CurrentServants;
        totalServantsLabel.Text         = "[#24162A]" + TermDefinition.Instance.TotalServants;
        unDeploymentText.Text           = "[#24162A]" + TermDefinition.Instance.UnDeployment;
        productionAmountLabel.Text      = TermDefinition.Instance.ProductionServants;
        requiredManaLabel.Text          = TermDefinition.Instance.RequiredMana;
        currentManaLabel.Text           = TermDefinition.Instance.CurrentMana;
        productionTimeLabel.Text        = TermDefinition.Instance.ProductionTime;
        productionButton.Text           = TermDefinition.Instance.Confirm;
        cancelButton.Text               = TermDefinition.Instance.Back;
        
        productionInputField.maxLength  = ProductionMaxDigit;
        
        // Fills the computed fields for the minimum amount once the labels are set.
        UpdateProductStatus(ProductAmountMin);
    }
    
    /// <summary>
    /// Instantiates the slider and four status columns under this transform; the columns stack
    /// downward in 17-unit steps at y -25, -42, -59 and -76.
    /// </summary>
    private void CreateComponents()
    {
        GameObject sliderObject = Instantiate(sliderPrefab) as GameObject;
        sliderObject.transform.parent = transform;
        sliderObject.transform.localPosition = sliderPosition;

        slider = sliderObject.GetComponent<UISlider>();
        slider.defaultValue = 0;

        const int columnNumber = 4;

        float addPositionY = -25;

        affectedStatusColumnList = new List<StatusParameterColumn>();
        
        for (int i = 0; i < columnNumber; i++)
        {
            GameObject columnObject = Instantiate(columnPrefab) as GameObject;
            columnObject.transform.parent = transform;
            columnObject.transform.localPosition = new Vector3(0, addPositionY, -0.2f);
            StatusParameterColumn column = columnObject.GetComponent<StatusParameterColumn>();
            column.Width = 260;
            affectedStatusColumnList.Add(column);
            addPositionY -= 17;
        }
    }

    void OnDisable(){
        // Drops the editing list when the panel is disabled; Show sets it again through
        // CheckEditing.
        editingCardList                 = null;
    }
    

    // Show
    public void Show(int cardId)
    {
	    // Opens the panel outside deck editing, so troop totals come from the card's deployed
	    // unit.
	    Show(cardId, null);
    }
    
    /// <summary>
    /// Accept handler of the cannot-produce dialog: it notifies the owner of cancellation, then
    /// closes the dialog.
    /// </summary>
    private void CancelProduct(string s)
    {
        if (cancelButtonDelegate != null)
            cancelButtonDelegate();
        GameModel.Current.CloseDialog();
    }

    public void Show(int cardId, List<int?> editingList)
    {
        // The order must match the Column*Index constants.
        affectedStatusNameList = new List<string>()
        {
            TermDefinition.Instance.CombatPower, TermDefinition.Instance.MaxHP, TermDefinition.Instance.Attack,
            TermDefinition.Instance.DestroyPower
        };

        // Per-open state is reset before anything below reads it.
        _productAmount                      = ProductAmountMin;
        _requiredMana                       = 0;
        _productionTime                     = 0;
        
        _selectedCardId                     = cardId;
        var cardPair                        = GameModel.Current.Card.Cards.GetCardAndMaster(cardId);
        _selectCardElement                  = cardPair.Master.Element;
        cardName.Text                       = "[#24162A]" + cardPair.Master.CharacterName;
        
        CheckEditing(editingList);
        
        // When no troop can be produced, only a dialog is shown and the panel stays inactive;
        // accepting it goes to CancelProduct.
        if(GameModel.Current.Card.GetMaxTroopCount(_selectedCardId) == 0){
            var buttonStruct = new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, CancelProduct, string.Empty);
            GameModel.Current.ShowDialog(TermDefinition.Instance.TroopCantProduct, buttonStruct);
            return;
        }
        
        gameObject.SetActiveRecursively(true);
    
        UpdateTroopsCountText(cardId);
    
        productionInputField.Text                       = ProductAmountMin.ToString();
        
        // Cached maximum, used later by OnProductionCommit for clamping.
        _maxProduction                                  = GameModel.Current.Card.GetMaxTroopCount(_selectedCardId);
        maxProductionText.Text                          = "[#FFFFFF]/" + _maxProduction;
        
        // The remaining setup, including BringIn, runs only for cards with a positive cost; for
        // cost 0 or less the object is active but the panel is not brought in.
        if (cardPair.Master.Cost > 0)
        {
            currentServantsText.Text                    =
                "[#24162A]" + GameModel.Current.Card.Cards.GetById(cardId).TroopCount;
            
            var modelCard                               = GameModel.Current.Card;
    
            // These current values appear on both sides of each column until UpdateProductStatus
            // at the end of this block replaces them with troop-bonus before and after values.
            int beforeCombatPower                       = modelCard.GetCombatPower(cardId, true);
            int beforeMaxHp                             = (int)modelCard.GetCardParameter(cardId, CardCharacterMaster.CardParameter.MAX_HP, true);
            int beforeAttack                            = (int)modelCard.GetCardParameter(cardId, CardCharacterMaster.CardParameter.ATTACK, true);
            int beforeDestruction                       = (int)modelCard.GetCardParameter(cardId, CardCharacterMaster.CardParameter.DESTROY, true);
    
            SetAffectedStatus(ColumnPowerIndex, beforeCombatPower, beforeCombatPower);
            SetAffectedStatus(ColumnMaxHpIndex, beforeMaxHp, beforeMaxHp);
            SetAffectedStatus(ColumnAttackIndex, beforeAttack, beforeAttack);
            SetAffectedStatus(ColumnDestructionIndex, beforeDestruction, beforeDestruction);
    
            CheckPressProductButton(_productAmount);

            // A slider at 0 matches the reset amount of 1.
            slider.Value                                = 0;
            
            UpdateProductStatus(_productAmount);

            GetComponent<UIPanel>().BringIn();
            // The tutorial pointer is set after a 0.1 second delay through LateSetTutorial.
            StartCoroutine(LateSetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DecisionIndicator), new Vector3(42, -72, -61)));
        }
    }

    // Hide
    public void Hide()
    {
        GetComponent<UIPanel>().Dismiss();
    }


    private void CancelButtonCallBack(ref POINTER_INFO ptr)
    {
	    // Acts only on the release event.
	    if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE) {
		    // Moves the tutorial pointer to the selection indicator before hiding.
		    SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.SelectionIndicator), new Vector3(38f, -58f, -51f)) ;
		    Hide();
		    if (cancelButtonDelegate != null)
			    cancelButtonDelegate();
			}
    }

    private void ProductButtonCallBack(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            // Re-clamps the typed text first, so the confirm message uses a valid amount and
            // freshly computed mana and time.
            OnProductionCommit(productionInputField.Text);

            var yesButton = new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, YesButtonCallBack, string.Empty);
            var noButton = new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, NoButtonCallBack, string.Empty);

            // Arguments are mana, amount and time in that order; time is in seconds, e.g. 3 troops
            // at 60 seconds each give a 180 second span.
            var message = string.Format(TermDefinition.Instance.TroopConfirm, _requiredMana, _productAmount,
                Constants.getTimeSpanString(new TimeSpan(0, 0, _productionTime)));
	        GameModel.Current.ShowDialog(message, yesButton, noButton);
	        SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.ConfirmButtonIndicator), new Vector3(42, -28));
        }
    }

    public void SetCancelButtonDelegate(CancelButtonDelegate callbackmethod)
    {
        cancelButtonDelegate = callbackmethod;
    }

    public void SetProductButtonDelegate(TroopButtonDelegate callbackmethod)
    {
        productButtonDelegate = callbackmethod;
    }

    private void OnSliderChanged(IUIObject obj)
    {
        // Maps the slider value 0..1 linearly onto 1..max with truncation, e.g. max 10 and value
        // 0.5 give (int)(9 * 0.5) + 1 = 5.
        var maxProduction = GameModel.Current.Card.GetMaxTroopCount(_selectedCardId);
        _productAmount = (int) ((maxProduction - 1) * slider.Value) + 1;
        if (slider.Value != 0 && _productAmount < ProductAmountMin && maxProduction > 0)
            _productAmount = ProductAmountMin;
        UpdateProductStatus(_productAmount);
    }

    /// <summary>
    /// Recomputes every derived number for an amount: the field text, then mana and time as
    /// per-troop cost times amount, then the stat columns and the button state.
    /// </summary>
    private void UpdateProductStatus(int productAmount)
    {
        int maxProduction = GameModel.Current.Card.GetMaxTroopCount(_selectedCardId);
        productionInputField.Text = productAmount.ToString();

        maxProductionText.text = "/" + maxProduction;
        
        var modelCard = GameModel.Current.Card;
        var cardPair = modelCard.Cards.GetCardAndMaster(_selectedCardId);
        
        // E.g. 4 troops at 25 mana each require 100 mana.
        _requiredMana = productAmount * GameModel.Current.Card.GetRequiredMana(cardPair.Master);
        requiredManaText.Text = _requiredMana.ToString();

        _productionTime = productAmount * GameModel.Current.Card.GetRequiredTime(cardPair.Master);
        
        // Time is cut by the user's percentage for the card's element, indexed by Element - 1,
        // e.g. 400 seconds with 25 gives a reduction of 100 and 300 seconds; the int cast
        // truncates the reduction.
        var reductionNum =  _productionTime * (float)GameModel.Current.User.ReduceTimeRequiredTrainElement[_selectCardElement - 1] * .01f;
        _productionTime -= (int)reductionNum;
        productionTimeText.Text = Constants.getTimeSpanString(new TimeSpan(0, 0, _productionTime));
        
        
        // Before uses the card's existing troops and after adds the pending amount, so each column
        // previews the bonus gain, e.g. 5 existing plus 3 gives 8.
        int existingTroopCount = cardPair.Card.TroopCount;
        int beforeCombatPower = modelCard.GetTroopBonusCombatPower(cardPair, existingTroopCount);
        int beforeMaxHp = (int)modelCard.GetTroopBonusParameter(cardPair, CardCharacterMaster.CardParameter.MAX_HP, existingTroopCount);
        int beforeAttack = (int)modelCard.GetTroopBonusParameter(cardPair, CardCharacterMaster.CardParameter.ATTACK, existingTroopCount);
        int beforeDestruction = (int)modelCard.GetTroopBonusParameter(cardPair, CardCharacterMaster.CardParameter.DESTROY, existingTroopCount);

        int addedTroopCount = existingTroopCount + productAmount;
        int afterCombatPower = modelCard.GetTroopBonusCombatPower(cardPair, addedTroopCount);
        int afterMaxHp = (int)modelCard.GetTroopBonusParameter(cardPair, CardCharacterMaster.CardParameter.MAX_HP, addedTroopCount);
        int afterAttack = (int)modelCard.GetTroopBonusParameter(cardPair, CardCharacterMaster.CardParameter.ATTACK, addedTroopCount);
        int afterDestruction = (int)modelCard.GetTroopBonusParameter(cardPair, CardCharacterMaster.CardParameter.DESTROY, addedTroopCount);
        
        SetAffectedStatus(ColumnPowerIndex, beforeCombatPower, afterCombatPower);
        SetAffectedStatus(ColumnMaxHpIndex, beforeMaxHp, afterMaxHp);
        SetAffectedStatus(ColumnAttackIndex, beforeAttack, afterAttack);
        SetAffectedStatus(ColumnDestructionIndex, beforeDestruction, afterDestruction);
        
        // Disables the confirm button for amounts of 0 or less.
        CheckPressProductButton(productAmount);
    }

    private void SetAffectedStatus(int index, int before, int after)
    {
        affectedStatusColumnList[index].SetData(affectedStatusNameList[index], before,
            after);
    }

    private void OnProductionCommit(IKeyFocusable field)
    {
        // Takes the field's content and continues with the string overload.
        OnProductionCommit(field.Content);
    }

    private void OnProductionCommit(string fieldString)
    {
	    // Uses the maximum cached in Show, not a fresh read.
	    var maxProduction = _maxProduction;
        int inputAmount;
        // Unparsable text becomes 0, which the clamp below raises to 1.
        if (!int.TryParse(fieldString, out inputAmount))
            inputAmount = 0;
        // Clamps to the range 1..max, e.g. 0 gives 1 and 12 with max 10 gives 10; with max 0 the
        // Min wins and the result is 0.
        var newProductAmount = Math.Min(Math.Max(ProductAmountMin, inputAmount), maxProduction);
        // Inverse of the slider mapping: amount 5 of max 10 gives (5 - 1) / 9, about 0.44; a max
        // of 1 or less pins the slider at 0, which also avoids a division by zero.
        slider.Value = maxProduction > ProductAmountMin
            ? (float) (newProductAmount - ProductAmountMin) / (maxProduction - ProductAmountMin)
            : 0;
	    
	    _productAmount = newProductAmount;
	    productionInputField.commitOnLostFocus = false;
	    // Writes the clamped value back to the field through CommonUITextField.
	    productionInputField.GetComponent<CommonUITextField>().SetText(Math.Min(_productAmount, maxProduction).ToString());
        UpdateProductStatus(_productAmount);
    }

    void OnResourceUpdated(ResourceStatus resource)
    {
        // Null updates are ignored.
        if (resource == null) return;

        // Current mana is evaluated at the model's current time.
        currentManaText.Text = resource.GetCurrentMana(GameModel.Current.Now) + "";
    }
    
    private void CheckPressProductButton(int productNum){
        // Toggles the button only when its state actually changes.
        if(productNum <= 0){
            if (productionButton.controlIsEnabled)
                productionButton.controlIsEnabled = false;
        }else{
            if(!productionButton.controlIsEnabled)
                productionButton.controlIsEnabled = true;
        }
    }

    /// <summary>
    /// Clears the tutorial pointer, reports the confirmed mana and amount to the owner, then hides
    /// the panel and closes the dialog.
    /// </summary>
    private void YesButtonCallBack(string a)
    {
        SetTutorial(null, Vector3.zero);
        if (productButtonDelegate != null){
            productButtonDelegate(_requiredMana, _productAmount);
        }
        Hide();
	    GameModel.Current.CloseDialog();
    }

    private void NoButtonCallBack(string a)
    {
	    GameModel.Current.CloseDialog();
	    // Declining keeps the panel open and restores the decision-button tutorial pointer.
	    SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DecisionIndicator), new Vector3(42, -72, -61));
    }
    private void CheckEditing(List<int?> editingList){
        if(editingList != null){
            isEditing = true;
            editingCardList = editingList;
        }else{
            isEditing = false;
            editingCardList = null;
        }
    }
    
    private void UpdateTroopsCountText(int cardId){
        if(isEditing){
            // Find returns null for an absent id, so the equality test is false for cards outside
            // the editing list: listed cards show the editing village's total and the others show
            // the undeployed label.
            var find = editingCardList.Find(x => x == cardId);
            if(find == cardId){
                totalServantsText.Hide(false);
                totalServantsText.Text = "[#24162A]" + GameModel.Current.Card.Units.GetTotalVillageTroopCount(GameModel.Current.Card.EditingVillageId);
                unDeploymentText.Hide(true);
            }else{
                totalServantsText.Hide(true);
                unDeploymentText.Hide(false);
            }
        }else{
            // Outside editing, a deployed unit shows its village's total, and a card with no unit
            // shows the undeployed label.
            var unit = GameModel.Current.Card.Units.GetByCardId(cardId);
            if(unit != null){
                totalServantsText.Hide(false);
                var villageId = GameModel.Current.Card.Units.GetByCardId(_selectedCardId).VillageId;
                totalServantsText.Text = "[#24162A]" + GameModel.Current.Card.Units.GetTotalVillageTroopCount(villageId);
                unDeploymentText.Hide(true);
            }else{
                totalServantsText.Hide(true);
                unDeploymentText.Hide(false);
            }
        }
    }
    IEnumerator LateSetTutorial(Tutorial tutorial, Vector3 pos){
        // Waits 0.1 seconds of scaled time before raising the tutorial event.
        yield return new WaitForSeconds(.1f);
        SetTutorial(tutorial, pos);
    }
    void SetTutorial(Tutorial tutorial, Vector3 pos){
	    // Tutorial changes are raised only in the scene named Deck; elsewhere they are dropped.
	    if (Application.loadedLevelName == "Deck") {
		    var handler = TroopProductionTutorialChanged;
		    if (handler != null)
			    handler(tutorial, pos);
	    }
    }
}
