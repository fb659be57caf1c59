/*
 * Moves a card thumbnail with the finger or mouse during a drag, and animates it back when asked.
 * CardDragStart uses either a private copy of the thumbnail or the card itself and hides its
 * button. Update then makes the card follow the pointer every frame until the touch is dropped.
 * CardDragReverse switches to easing the card from its current position toward targetPos, and the
 * drag ends on arrival. While dragging, the card briefly grows and shrinks back in scale.
 */
using UnityEngine;


public class CardDragView : MonoBehaviour
{
	// カードを選択したときに出てくるプレハブを定義する
	[SerializeField]
	private GameObject cardThumbnailPrefab;

	// セットしたいスロットのカードを格納する
	private GameObject dragCardGameObject;
	[SerializeField]
	private float fitSpeed = 0.4f;
	/// <summary>
	/// 0 makes the card follow the pointer; 1 eases it toward targetPos.
	/// </summary>
	private int state = 0;
	/// <summary>
	/// Progress of the scale animation from 0 to 1, in steps of 0.2 per update.
	/// </summary>
	private float dir = 0.0f;
	private CardMoveStruct cardMoveStruct = new CardMoveStruct();
	private Vector2 cardSize = new Vector2();

	public class CardMoveStruct
	{
		public GameObject gameObject;
		public Vector3 startPos;
		public Vector3 targetPos;
		public float delta;
	}

	public bool isDrag { get; private set;}
	void Awake()
	{
		// One hidden copy is made up front and reused for every drag that asks for a copy.
		dragCardGameObject = Instantiate(cardThumbnailPrefab) as GameObject;
		dragCardGameObject.SetActiveRecursively(false);
		this.isDrag = false;
	}

	void Update()
	{
		UpdateCardDrag();
	}

	public GameObject CardDragStart(GameObject card,bool isCreate,bool isUnion,bool isDuel)
	{
		state = 0;
		cardMoveStruct.delta = 0.0f;
		isDrag = true;
		if(isCreate)
		{
			cardMoveStruct.gameObject = dragCardGameObject;
			var createCard = cardMoveStruct.gameObject.GetComponent<CardThumbnailView>();
			var nowCard = card.GetComponent<CardThumbnailView>();
			createCard.SetData(nowCard.ViewModel,isUnion,true,!isDuel);

			dragCardGameObject.SetActiveRecursively(true);
		}
		else
		{
			cardMoveStruct.gameObject = card;
		}
		var t = cardMoveStruct.gameObject.transform;
		var button = t.FindChild("Button").GetComponent<UIButton>();
		button.Hide(true);

		var illust = t.FindChild("Illust").GetComponent<SimpleSprite>();
		cardSize.x = illust.width;
		cardSize.y = illust.height;

		dir = 0.0f;

		// One update here places the card at the pointer in the same frame the drag starts.
		UpdateCardDrag();

		return cardMoveStruct.gameObject;
	}

	public void CardDragDestroy()
	{
		dragCardGameObject.SetActiveRecursively(false);
		isDrag = false;
	}

	public void CardDragEnd()
	{
		if(cardMoveStruct.gameObject)
		{
			cardMoveStruct.gameObject = null;
		}
		isDrag = false;
	}

	public void CardDragReverse()
	{
		cardMoveStruct.startPos = cardMoveStruct.gameObject.transform.position;
		state = 1;	// カードを戻す状態に変更
	}

	public void UpdateCardDrag()
	{
		if(cardMoveStruct.gameObject && isDrag)
		{
			GameObject moveObject = cardMoveStruct.gameObject;
			switch(state)
			{
			case 0:
				InputProxy ip = InputProxy.GetInstance();
				if(ip.GetState(0) != FennoRo.Input.TouchState.Drop)
				{
					Vector3? nullablePos = GetPosition();
					if(nullablePos.HasValue == false)
						break;
					Vector3 pos = nullablePos.Value;
					pos = Camera.main.ScreenToWorldPoint(pos);
					// A fixed depth keeps the dragged card in front of the list.
					pos.z = -50.0f;
					cardMoveStruct.gameObject.transform.position = pos;
				}
				else
				{
					// カードを離した
					isDrag = false;
				}
				break;
			case 1:
				UpdateCardMove(cardMoveStruct);
				break;
			}

			if(isDrag == true)
			{
				dir += 0.2f;
				if(dir > 1.0f)
				{
					dir = 1.0f;
				}
				// Example: dir 0.2 gives scale 1 + sin(0.2π)·0.2 ≈ 1.12, dir 0.5 gives 1.2, and
				// dir 1.0 gives 1.0 again. The card grows and settles over five updates.
				float scale = 1.0f + (float)System.Math.Sin(Mathf.PI*dir*180/180) * 0.2f;
				cardMoveStruct.gameObject.transform.localScale= new Vector3(scale,scale,1.0f);
			}
			else
			{
				// Once the drag stops, the scale resets to 1.
				moveObject.transform.localScale= new Vector3(1.0f,1.0f,1.0f);
			}
		}
	}

	public void UpdateCardMove(CardMoveStruct moveStruct)
	{
		float min = 1.0f;
		Vector3 diff = moveStruct.targetPos - moveStruct.startPos;
        // Example with fitSpeed 0.4: delta 0.4 covers sin(0.2π) ≈ 59% of the way and 0.8 covers
        // about 95%. At 1.2 the limit of 1 is exceeded, so the card snaps to targetPos and the
        // drag ends on the third update.
        moveStruct.delta += fitSpeed;
		if(moveStruct.delta > min)
		{
			moveStruct.gameObject.transform.position = moveStruct.targetPos;
			moveStruct.delta = min;
			CardDragEnd();
		}
		else
        {
			diff.x *= (float)System.Math.Sin(Mathf.PI*moveStruct.delta * 90/180);
			diff.y *= (float)System.Math.Sin(Mathf.PI*moveStruct.delta * 90/180);
			moveStruct.gameObject.transform.position = moveStruct.startPos + diff;
        }
	}
	
	private Vector3? GetPosition()
	{
		if( (Application.platform == RuntimePlatform.IPhonePlayer)
		 || (Application.platform == RuntimePlatform.Android) )
		{
			// On phones with no active touch this returns null, and the card stays where it is for
			// that frame.
			if(Input.touchCount > 0)
				return Input.GetTouch(0).position;
			else
				return null;
		}
		else
		{
			return Input.mousePosition;
		}
	}
}
