/*
 * Scene component that owns the platform input wrapper and drives it once per frame in a fixed
 * order. It then reports touch 0 through C# events and exposes the wrapper's getters to other
 * scripts through a static instance. Awake picks the mouse wrapper in the editors and web players,
 * and the touch wrapper on iPhone and Android.
 */
using UnityEngine;
using System.Collections.Generic;

using FennoRo.Input;

public class InputProxy : MonoBehaviour
{
	//パラメータ読み込み用
	[SerializeField]
	InputParameter parameter;
	
	/// <summary>
	/// Set by Awake, so with several instances the last one to wake is the one returned.
	/// </summary>
	static InputProxy iproxy;
	
	static bool debugDisp = true;

	InputWrapper inputObj = null;

	//	viewport外からのタッチはキャンセルする
    bool _isOutsideViewPort = false;
    
    [SerializeField]
    List<Camera> cameraList = new List<Camera>();

    public static InputProxy GetInstance() { return iproxy; }

    /// <summary>
    /// While set, Update skips the whole pipeline, so all touch state stays frozen until it is
    /// cleared.
    /// </summary>
    public bool IsOutsideViewPort { set { _isOutsideViewPort = value; } }
    
    public event InputEventHandler OnTap;           //タップイベント
    public event InputEventHandler OnDoubleClick;   //ダブルタップイベント
    public event InputEventHandler OnFlick;         //フリックイベント
    public event InputEventHandler OnDrag;          //ドラッグイベント
    public event InputEventHandler OnPinchIn;       //ピンチインイベント
    public event InputEventHandler OnPinchOut;      //ピンチアウトイベント
    
    void Awake()
	{
		iproxy = this;

		// On any other platform inputObj stays null, so the Init call throws; the catch logs it,
		// and Update then does nothing.
		if(inputObj==null){
			try{
				switch(Application.platform){
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
				case RuntimePlatform.WindowsEditor:
					debugDisp = true;
					inputObj = new InputMouse();
					break;
				case RuntimePlatform.IPhonePlayer:
				case RuntimePlatform.Android:
					inputObj = new InputTouch();
					break;
				}


				inputObj.Init();
				// Parameter must be set before the first Update, because the wrappers read their
				// thresholds from it.
				inputObj.SetParameter(parameter);
			}catch{
				Debug.Log("InputProxy::Awake():illegal allocate error");
			}
		}

        // テスト用
        if(cameraList.Count <=0) cameraList.Add(Camera.mainCamera);
	}

	void Update()
	{
		// Order matters. Action classifies what Update recorded, and the raycast checks read the
		// State that Action leaves, so the hit, drag and drop targets match this frame's gesture.
		if(this.inputObj!=null && !_isOutsideViewPort){
			inputObj.Update();
			inputObj.Action();
            inputObj.HitCheck(cameraList);
			inputObj.DragObjectCheck(cameraList);
			inputObj.DropObjectCheck(cameraList);
            
            //	入力コールバック逐次呼び出し
            var inputEvent = new InputEvent
                (
                GetPos(0),
                GetPosFirst(0),
                GetPosDelta(0),
                GetMoveVec(0),
                GetDist(0),
                GetHitTarget(0),
                GetDragTargets(0),
                GetDropTargets(0)
                );
            
            // Each test reads a different State value of touch 0, so at most one handler fires per
            // frame, and the second finger's gestures raise no event.
            if (IsTap() && OnTap != null) OnTap(inputEvent);
            if (IsDoubleTap() && OnDoubleClick != null) OnDoubleClick(inputEvent);
            if (IsDrag() && OnDrag != null) OnDrag(inputEvent);
            if (IsFlick() && OnFlick != null) OnFlick(inputEvent);
            if (IsPinchIn() && OnPinchIn != null) OnPinchIn(inputEvent);
            if (IsPinchOut() && OnPinchOut != null) OnPinchOut(inputEvent);
		}
	}

	public TouchPhase GetPhase(int no)
	{
		return inputObj.GetPhase(no);
	}
	public TouchState GetState(int no)
	{
		return inputObj.GetState(no);
	}
	
	public Vector3 GetPos(int no)
	{
		return inputObj.GetPos(no);
	}

	public Vector3 GetPosFirst(int no)
	{
		return inputObj.GetPosFirst(no);
	}

	public Vector3 GetPosDelta(int no)
	{
		return inputObj.GetPosDelta(no);
	}

	public Vector3 GetLastUpdatePosDelta(int no)
	{
		return inputObj.GetLastUpdatePosDelta(no);
	}

	public float GetLastUpdatePosInterval(int no)
	{
		return inputObj.GetLastUpdatePosInterval(no);
	}

	public Vector3 GetMoveVec(int no)
	{
		return inputObj.GetMoveVec(no);
	}

	public float GetDist(int no)
	{
		return inputObj.GetDist(no);
	}

	public float GetTouchOn(int no)
	{
		return inputObj.GetOn(no);
	}
	public float GetTouchOff(int no)
	{
		return inputObj.GetOff(no);
	}


	public GameObject GetHitTarget(int no)
	{
		return inputObj.GetHitTarget(no);
	}

	public List<GameObject> GetDragTargets(int no)
	{
		return inputObj.GetDragTargets(no);
	}

	public List<GameObject> GetDropTargets(int no)
	{
		return inputObj.GetDropTargets(no);
	}
	

	public bool IsTap()
	{
		return inputObj.IsTap(0);
	}
	public bool IsDoubleTap()
	{
		return inputObj.IsDoubleTap(0);
	}
	public bool IsDrag()
	{
		return inputObj.IsDrag(0);
	}
	public bool IsFlick()
	{
		return inputObj.IsFlick(0);
	}
	
	public bool IsPinchIn()
	{
		return inputObj.IsPinchIn(0);
	}
	
	public bool IsPinchOut()
	{
		return inputObj.IsPinchOut(0);
	}

	/// <summary>
	/// This only stores the flag; Awake also forces it on in the editor and web player cases.
	/// </summary>
	public void DebugDisp(bool sw)
	{
		debugDisp = sw;
	}

	public bool GetDebugDisp()
	{
		return debugDisp;
	}
}
