/*
 * Shows the details of a selected initial card with a fading card image and next and back buttons.
 * SetData fills in the image and text. The buttons call the MoveForward and MoveBack actions that
 * other code assigns, and the back button also hides the conversation window.
 */
using UnityEngine;
using System;
using FennoRo.Models;

public class InitialCardDetailView : MonoBehaviour
{
    // カードのprefab
    [SerializeField]
    private GameObject initialCardPrefab;

    // 次へボタン
    [SerializeField]
    private UIButton nextButton;

    // 別カードを選択するボタン
    [SerializeField]
    private UIButton backButton;

    // カード詳細テキスト
    [SerializeField]
    private SpriteText cardDetailText;

    //ゲーム開始の会話をする為のGameObject
    [SerializeField]
    private ConversationView conversationView;

    //カード情報生成用
    private GameObject cardObj;
    /// <summary>
    /// Local position of the card object, which is also scaled by 1.4 in x and y.
    /// </summary>
    private Vector3 initilaCardPosition = new Vector3(-150, -66, -1);

    public Action MoveForward;

    public Action MoveBack;

    void Start()
    {
        this.nextButton.Text = TermDefinition.Instance.Next;
        this.backButton.Text = TermDefinition.Instance.SelectAnother;
        this.nextButton.SetInputDelegate(this.OnNextButton);
        this.backButton.SetInputDelegate(this.OnBackButton);
    }

    void OnEnable()
    {
        // Logs the event each time the view is enabled.
        GameModel.Current.KpiDriver.LogEvent("InitialCardDetail");
    }

    public void SetData(string cardName, string cardDetail, Rect uvs)
    {
        //一度も表示していないときは基するcardObjが空になっているので詰める
        if (cardObj == null)
        {
            // The card object is created once and reused, so later calls only swap its sprite and
            // text.
            cardObj = Instantiate(this.initialCardPrefab) as GameObject;
            cardObj.transform.parent = this.transform;
            cardObj.transform.localPosition = this.initilaCardPosition;
            cardObj.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
        }

        var card = cardObj.GetComponentInChildren<SimpleSprite>();
        card.SetUVs(uvs);
        this.cardDetailText.Text = cardName + "\n\n" + cardDetail;
        var effect = cardObj.GetComponent<InitialCardAnimationView>();
        // Alpha is reset to 0 before the fade-in, so every new selection fades in from
        // transparent.
        effect.SetMaterialAlpha(0f);
        effect.PlayFadeInCard();
    }

    // 次へボタン
    private void OnNextButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            //InitialCardBar.cs側の(OnChoiceCard)に繋がる
            if (MoveForward != null)
                MoveForward();
        }
    }

    // 別カードを選択するボタン
    private void OnBackButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            //InitialCardBar.cs側の(QuitDetail)に繋がる
            if (MoveBack != null)
                MoveBack();

            //会話窓非表示にする
            conversationView.gameObject.SetActiveRecursively(false);
        }
    }
}
