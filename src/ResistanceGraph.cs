/*
 * Draws a radar chart of element resistance values. SetData places an element icon and a value
 * label for each entry around a circle and fills a base polygon mesh. When any combined bonus
 * value exists, it also fills a second polygon. It then sets the advantage and weak element icons
 * from master data. Each enable starts a 200 millisecond grow-in of both graph sprites, advanced
 * frame by frame in Update, and icons from a previous SetData are destroyed before new ones are
 * made.
 */
using FennoRo.Models;
using FennoRo.Constant;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ResistanceGraph : MonoBehaviour {

	private const float startAngle = 90;
	private const float scale = 0.73f;
	private const float iconPosition = 72;
	private const float valueOffset = 20;
	private const int valueMax = 100;
	/// <summary>
	/// Maps each slot, counted from the top, to an index into the input lists and icon UVs. Slot 0,
	/// at 90 degrees, shows entry 4. There are six slots.
	/// </summary>
	private static readonly int[] ElementPositionTuneValues = {
		4, 0, 1, 5, 3, 2
	};

	[SerializeField]
	private GameObject iconObject;
	[SerializeField]
	private GameObject elementValuePrefab;
	[SerializeField]
	private MeshFilter graphBaseMeshFilter;
	[SerializeField]
	private MeshFilter graphBonusMeshFilter;
	[SerializeField]
	private SimpleSprite baseSprite;
	[SerializeField]
	private SimpleSprite bonusSprite;
	[SerializeField]
	private GameObject advantageElementObject;
	[SerializeField]
	private GameObject weakElementObject;

	private GameObject chartObject;
	private SimpleSprite advantageIcon;
	private SpriteText advantageText;
	private SimpleSprite weakIcon;
	private SpriteText weakText;

	private List<GameObject> icons;
    /// <summary>
    /// DateTime.MinValue means no grow-in is running.
    /// </summary>
    private DateTime EnableTime = DateTime.MinValue;

	private void Awake() {
		baseSprite.transform.localPosition += new Vector3(0, 0, -1);
		chartObject = transform.FindChild("Chart").gameObject;
		advantageIcon = advantageElementObject.GetComponentInChildren<SimpleSprite>();
		advantageText = advantageElementObject.GetComponentInChildren<SpriteText>();
		weakIcon = weakElementObject.GetComponentInChildren<SimpleSprite>();
		weakText = weakElementObject.GetComponentInChildren<SpriteText>();
		advantageText.Text = TermDefinition.Instance.AdvantageElementLabel;
		weakText.Text = TermDefinition.Instance.WeakElementLabel;	
	}

    private void OnEnable()
    {
        EffectStart();
    }

    public void EffectStart()
    {
        EnableTime = DateTime.Now;
        LocalScale(new Vector3(0f, 0f, 0f));
    }

    /// <summary>
    /// While the grow-in runs, scale is elapsed time over 200 ms; for example, 50 ms gives 0.25.
    /// After that, the scale is set to 1 and the timer is reset to idle.
    /// </summary>
    private void Update()
    {
        if (EnableTime == DateTime.MinValue)
        {
            return;
        }

        TimeSpan timeSpan = DateTime.Now - EnableTime;

        if (timeSpan.TotalMilliseconds < 200)
        {
            float progress = (float)timeSpan.TotalMilliseconds / 200.0f;
            LocalScale(new Vector3(progress, progress, progress));
        }
        else
        {
            if (baseSprite.transform.localScale.x != 1.0f)
            {
                LocalScale(new Vector3(1.0f, 1.0f, 1.0f));
                EnableTime = DateTime.MinValue;
            }

        }
    }

    private void LocalScale(Vector3 vec)
    {
        baseSprite.transform.localScale = vec;
        bonusSprite.transform.localScale = vec;
    }

    /// <summary>
    /// The element lookups return 1-based values, hence the minus 1 before indexing the UV table.
    /// </summary>
    public void SetData(Constants.ElementType element, IEnumerable<int?> baseStatus, IEnumerable<int?> status)
	{
		SetElementData(baseStatus, status);
		MasterData master = GameModel.Current.Master;
		advantageIcon.SetUVs(Constants.ElementIconUVs[(int)(master.GetAdvantageElement(element) - 1)]);
		weakIcon.SetUVs(Constants.ElementIconUVs[(int)(master.GetWeakElement(element) - 1)]);
	}

	/// <summary>
	/// Integer division gives the angle step: six entries give 60 degrees, placing slots at 90,
	/// 150, 210 and so on.
	/// </summary>
	private void SetElementData(IEnumerable<int?> baseStatusList, IEnumerable<int?> bonusStatusList)
	{
		bool hasBonus = false;
		int elementCount = baseStatusList.Count();
		int?[] bStatus = new int?[elementCount];
		int?[] status = new int?[elementCount];
		int offset = 0;

		DeleteIcon();
		icons = new List<GameObject>();
		float angle = 360 / elementCount;
		for(int i=0; i<elementCount; i++)
		{
			int tunePos = ElementPositionTuneValues[i];
			int? bStatusValue = baseStatusList.ElementAt(tunePos);
			int? bonusStatusValue = bonusStatusList != null ? bonusStatusList.ElementAt(tunePos) : null;
			// The combined value is base plus bonus, capped at valueMax. Base 80 with bonus 30
			// gives 100, and base 40 with bonus 10 gives 50. If either value is null the result is
			// null, and the base value is shown instead.
			int? statusValue = ( (bonusStatusValue.HasValue && ((bonusStatusValue + bStatusValue) > valueMax)) ? valueMax : ( (bonusStatusValue.HasValue && bStatusValue.HasValue ) ? bonusStatusValue + bStatusValue : null));

			GameObject obj = Instantiate(iconObject) as GameObject;
			icons.Add(obj);
			SimpleSprite sprite = obj.GetComponent<SimpleSprite>();
			Vector3 vec = Rotate2D(iconPosition, startAngle + angle * i);
			vec.z = iconObject.transform.localPosition.z;
			obj.layer = LayerMask.NameToLayer("GUI");
			obj.transform.parent = chartObject.transform;
			obj.transform.localPosition = vec;
			sprite.SetUVs(Constants.ElementIconUVs[offset + tunePos]);

			GameObject valueObj	= Instantiate(elementValuePrefab) as GameObject;
			icons.Add(valueObj);
			valueObj.transform.parent = chartObject.transform;
			// Labels sit 20 units outward from their icon: above it for icons in the upper half,
			// below it otherwise, and slightly forward in z.
			valueObj.transform.localPosition = vec + new Vector3(0, vec.y > 0 ? valueOffset : -20, -0.1f);
			SpriteText text = valueObj.GetComponentInChildren<SpriteText>();

			bStatus[i] = bStatusValue;

			if (statusValue.HasValue)
			{
				hasBonus = true;
				text.Text = ("[#AA14D0]" + statusValue);
				status[i] = statusValue;
			}
			else
			{
				text.Text = ("[#24162A]" + bStatusValue);
				status[i] = bStatusValue;
			}
		}
		// The bonus polygon appears when any slot had a combined value. Its other slots fall back
		// to base values.
		if (hasBonus)
		{
			bonusSprite.Hide(false);
			SetMesh(graphBonusMeshFilter, status);
		}
		else
		{
			bonusSprite.Hide(true);
		}
		SetMesh(graphBaseMeshFilter, bStatus);
	}

	/// <summary>
	/// Destroys the previous call's icons and labels, so repeated SetData calls don't pile them up.
	/// </summary>
	private void DeleteIcon()
	{
		if (icons != null)
		{
			foreach(GameObject obj in icons)
			{
				Destroy(obj);
			}
		}
		icons = null;
	}

	/// <summary>
	/// Builds a triangle fan. Vertex 0 is the centre, and vertex i sits at radius value times 0.73
	/// on the angle of slot i-1; a null value counts as 1. Triangle (0, i+1, i) joins neighbours,
	/// and the last one, (0, 1, n), closes the ring, so with six values it is (0, 1, 6). A new Mesh
	/// is assigned on each call.
	/// </summary>
	private void SetMesh(MeshFilter meshFilter, IEnumerable<int?> status)
	{

		meshFilter.sharedMesh = new Mesh();
		Mesh mesh = meshFilter.sharedMesh;

		float angle = 360 / status.Count();	
		List<Vector3> vertices	= new List<Vector3>();
		List<int> triangles	= new List<int>();
		int i = 1;

		vertices.Add(new Vector3(0, 0, 0));

		foreach (int? k in status)
		{
			int _status = k.HasValue ? k.Value : 1;
			vertices.Add(Rotate2D(_status * scale, startAngle + angle * (i - 1)));
			triangles.AddRange((i == status.Count()) ? new int[] {0, 1, i} : new int[] {0, i + 1, i} );
			i = i + 1;
		}
		mesh.vertices = vertices.ToArray();
		mesh.triangles = triangles.ToArray();		
	}

	/// <summary>
	/// Converts polar to Cartesian in the chart plane, with z set to 0.
	/// </summary>
	private Vector3 Rotate2D(float len, float angle)
	{
		float radian = angle * Mathf.Deg2Rad;
		float x = Mathf.Cos(radian) * len;
		float y = Mathf.Sin(radian) * len;
		return new Vector3(x, y, 0);
		
	}
}
