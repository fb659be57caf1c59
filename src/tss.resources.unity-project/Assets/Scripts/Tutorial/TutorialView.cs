/*
 * Displays one tutorial guide (arrow, text balloon, goddess balloon or finger) at a given
 * position. The public Show overloads funnel into a private Show. It hides every part, enables and
 * sizes the one for the type, sets the guide layer, places the object and optionally starts a move
 * coroutine. The goddess balloon and finger are instantiated from their prefabs on first use and
 * reused afterwards. Hide destroys the whole guide.
 */
using UnityEngine;
using System.Collections;
using FennoRo.ViewModels;

public class TutorialView : MonoBehaviour
{
    [SerializeField] private SimpleSprite arrow;
    [SerializeField] private exSpriteBorder balloon;
    [SerializeField] private GameObject goddessBalloon;
    [SerializeField] private GameObject finger;

    /// <summary>
    /// These sizes apply when a Show call supplies no size: the arrow is 44×44, the balloon 228×46
    /// and the goddess balloon 348×46.
    /// </summary>
    private Vector2 ArrowDefaultSize = new Vector2(44.0f, 44.0f);
    private Vector2 BalloonDefaultSize = new Vector2(228.0f, 46.0f);
    private Vector2 GoddessBalloonDefaultSize = new Vector2(348.0f, 46.0f);
    private GameObject _goddessBalloon;
    private GameObject _finger;

    void Awake()
    {
        // Renames the instance so spawned copies are called "TutorialGuide" rather than the
        // "(Clone)" name that Instantiate gives.
        name = "TutorialGuide";
    }

    public void Show(TutorialType guideType, string guideText, Vector3 pos)
    {
        // This overload passes no size or layer, so the default size is used and child layers are
        // left unchanged.
        Show(guideType, null, null, guideText, pos, null);
    }

    public void Show(Tutorial tutorial, Vector3 pos)
    {
        Show(tutorial.Type, tutorial.Size, tutorial.Layer, tutorial.Text, pos, null);
    }

    public void Show(Tutorial tutorial, Vector3 pos, System.Func<GameObject, IEnumerator> moveFunc)
    {
        Show(tutorial.Type, tutorial.Size, tutorial.Layer, tutorial.Text, pos, moveFunc);
    }

    private void Show(TutorialType guideType, Vector2? guideSize, TutorialLayerName? guideLayer, string guideText, Vector3 pos,
        System.Func<GameObject, IEnumerator> moveFunc)
    {
        // Every part is switched off first, so only the part chosen below stays visible when the
        // same view is reused with another type.
        arrow.gameObject.SetActiveRecursively(false);
        balloon.gameObject.SetActiveRecursively(false);
        if (_goddessBalloon)
            _goddessBalloon.SetActiveRecursively(false);
        if (_finger)
            _finger.SetActiveRecursively(false);

        switch (guideType)
        {
            case TutorialType.Arrow:
                arrow.gameObject.SetActiveRecursively(true);
                if (guideSize != null)
                    arrow.SetSize(((Vector2)guideSize).x, ((Vector2)guideSize).y);
                else
                    arrow.SetSize(ArrowDefaultSize.x, ArrowDefaultSize.y);
                arrow.animation.Play();
                break;
            case TutorialType.Balloon:
                balloon.gameObject.SetActiveRecursively(true);
                if (guideSize != null)
                {
                    balloon.width = ((Vector2)guideSize).x;
                    balloon.height = ((Vector2)guideSize).y;
                }
                else
                {
                    balloon.width = BalloonDefaultSize.x;
                    balloon.height = BalloonDefaultSize.y;
                }
                if (string.IsNullOrEmpty(guideText) == false)
                {
                    // Text is set only when non-empty; an empty value keeps whatever the balloon
                    // showed before.
                    balloon.GetComponentInChildren<SpriteText>().Text = "[#24162A]" + guideText;
                }
                break;
            case TutorialType.Goddess:
                if (_goddessBalloon == null)
                {
                    _goddessBalloon = Instantiate(goddessBalloon) as GameObject;
                    _goddessBalloon.transform.parent = transform;
                    _goddessBalloon.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                }
                _goddessBalloon.SetActiveRecursively(true);
                SimpleSprite goddessBalloonSprite = _goddessBalloon.transform.FindChild("Balloon").GetComponent<SimpleSprite>();
                if (guideSize != null)
                {
                    goddessBalloonSprite.SetSize(((Vector2)guideSize).x, ((Vector2)guideSize).y);
                }
                else
                {
                    goddessBalloonSprite.SetSize(GoddessBalloonDefaultSize.x, GoddessBalloonDefaultSize.y);
                }
                if (string.IsNullOrEmpty(guideText) == false)
                {
                    // The goddess balloon runs its timed text and animation on its own component,
                    // so the StopAllCoroutines call below does not cut it short.
                    _goddessBalloon.GetComponent<GoddessBalloonView>().SetTutorial(guideText);
                }
                break;
            case TutorialType.Finger:
                if (_finger == null)
                {
                    _finger = Instantiate(finger) as GameObject;
                    _finger.transform.parent = transform;
                    _finger.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                }
                _finger.SetActiveRecursively(true);
                break;
        }

        // Only direct children get the layer, which is looked up by the enum value's name.
        if (guideLayer != null)
            SetGuideLayers((TutorialLayerName)guideLayer);

        GameObject guiobj = GameObject.Find("GUICamera");
        if (guiobj == null)
            guiobj = GameObject.Find("MainCamera");
        float zpos;
        // A z of zero means no depth was given, so the guide is placed at the camera's z plus 30.
        // The GUI camera is used, or the main camera if there is none; a camera at z = -100 puts
        // the guide at z = -70.
        if (pos.z == 0)
            zpos = guiobj.transform.position.z + 30f;
        else
            zpos = pos.z;
        transform.position = new Vector3(pos.x, pos.y, zpos);

        if (moveFunc != null)
        {
            // Only one move coroutine runs at a time; a new Show with a move function replaces the
            // previous one.
            StopAllCoroutines();
            StartCoroutine(moveFunc(gameObject));
        }
    }

    private IEnumerator Move()
    {
        bool touch = false;
        bool hide = true;
		float dx = 1.0f;
        float outPos = 180.0f - balloon.transform.position.y;
        Vector3 ps = balloon.transform.localPosition;
        ps.y = outPos;
        balloon.transform.localPosition = ps;

        while (true)
        {
            touch = IsTouch();
            if (touch == hide)
            {
                yield return null;
                continue;
            }

			hide = touch;
			while (true)
			{
				bool moveEnd = false;
				Vector3 pos = balloon.transform.localPosition;
				
				dx = touch ? dx + 0.1f : dx - 0.1f;
				if (dx > 1.0f || dx < 0.0f)
				{
					dx = dx > 1.0f ? 1.0f : 0.0f;
					moveEnd = true;
				}
				pos.y = (float)System.Math.Sin(System.Math.PI * dx * 90 / 180) * outPos;
				balloon.transform.localPosition = pos;
				if (moveEnd)
				{
					yield return new WaitForSeconds(hide ? 2.0f : 0.0f);
					break;
				}
				yield return null;
			}
        }
    }

    private bool IsTouch()
    {
        bool bTouch = false;

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            bTouch = (Input.touchCount > 0);
        }
        else
        {
            bTouch = Input.GetMouseButton(0);
        }

        return bTouch;
    }

    private void SetGuideLayers(TutorialLayerName layer)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.layer = LayerMask.NameToLayer(layer.ToString());
        }
    }

    public void Hide()
    {
        // The arrow's animation is stopped only while the arrow is active. The whole guide object
        // is then destroyed, including any instantiated goddess balloon and finger children.
        if (arrow.gameObject.active)
            arrow.animation.Stop();
        Destroy(gameObject);
    }
}
