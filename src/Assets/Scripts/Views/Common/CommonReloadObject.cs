/*
 * Creates an error message and a reload button at fixed positions when the scene starts; tapping
 * the button reloads the current scene through the model's scene changer.
 */
using FennoRo.Models;
using UnityEngine;

/// <summary>
/// 共通リロードオブジェクト
/// </summary>
public class CommonReloadObject : MonoBehaviour {
    /// <summary>
    /// メッセージPrefab
    /// </summary>
    [SerializeField]
    private GameObject message;

    /// <summary>
    /// リロードボタンPrefab
    /// </summary>
    [SerializeField]
    private GameObject reloadButton;

    /// Use this for initialization
    private void Start() {
        // These world positions place the message above the button, both at z -1.
        GameObject instMessage = (GameObject)Instantiate(this.message, new Vector3(0, 60, -1), Quaternion.identity);
        GameObject instReloadButton = (GameObject)Instantiate(this.reloadButton, new Vector3(0, -20, -1), Quaternion.identity);
        instMessage.GetComponent<SpriteText>().SetCharacterSize(18);
        instMessage.GetComponent<SpriteText>().Text = "[#FF3C3C]" + TermDefinition.Instance.ErrorText;
        instReloadButton.GetComponent<UIButton>().Text = TermDefinition.Instance.ReloadText;
        instReloadButton.GetComponent<UIButton>().SetInputDelegate(this.BtnTapped);
    }

    /// <summary>
    /// ボタン押下
    /// </summary>
    /// <param name="ptr"></param>
    private void BtnTapped(ref POINTER_INFO ptr) {
        // Only tap events reload; other pointer events are ignored.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            GameModel.Current.SceneChanger.Reload();
        }
    }
}
