/*
 * Shows one league match row with ally name, foe name and score. Awake remembers the starting
 * local position of the "Texts" child. OnDisable restores that position and sets the tint alpha of
 * every child SpriteText to zero, so the row returns in place and invisible until something
 * re-tints it. SetData also dims the ally and foe names to half-alpha grey, but only when this
 * object is named "TeamResult".
 */
using UnityEngine;

public class LeagueTeamResultView : MonoBehaviour
{
    [SerializeField]
	private SpriteText ally;
    [SerializeField]
    private SpriteText foe;
    [SerializeField]
    private SpriteText result;

    private Transform _texts;
    private Vector3 _textPosition = Vector3.zero;
    private void Awake()
    {
        _texts = transform.FindChild("Texts");
        _textPosition = _texts.localPosition;
    }

	public void SetData(string allyName, string foeName, string score)
    {
        ally.Text = allyName;
        foe.Text = foeName;
        result.Text = score;
        if (this.name == "TeamResult")
        {
            ally.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
            foe.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
        }
    }
    void OnDisable()
    {
        _texts.localPosition = _textPosition;
        foreach (Transform text in _texts.transform)
        {
            SpriteText spriteText = text.GetComponent<SpriteText>();
            if (spriteText != null)
            {
                spriteText.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0f));
            }
        }
    }
}
