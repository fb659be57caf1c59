/*
 * Each frame, Update reads touch input, turns it into camera motion, and then moves and clamps the
 * camera. HitCheck resets to Standby when no touch is active, and switches from Standby to Stop
 * when the touch hits an object on the stop-control layer; Stop skips SetMove. SetMove maps drags,
 * releases, pinches and presses onto the slide and zoom helpers. Move applies any scripted easing,
 * then slide, then zoom, and FixCameraPosition keeps the view inside the movement range. State
 * changes go through ChangeState and raise CameraStateChanged.
 */
using UnityEngine;
using System;
using FennoRo;
using FennoRo.Input;
using FennoRo.CameraParameter;
using FennoRo.CameraBehavior;
/// <summary>
/// Attached to the camera, just updates the target position(or radian) when necessary.
/// </summary>
public class CameraController : MonoBehaviour 
{
	const int touchNumber = 0;

	public enum CameraStates
	{
		None = -1,
		Standby = 0,
		Stop = 1,
		Slide = 2,
		Zoom = 3
	}

	public event Action<CameraStates> CameraStateChanged;

	[SerializeField]
	private InputProxy	input;

	[SerializeField]
	private int stopControlLayerNumber = 8;
	
	[SerializeField]
	private Camera	targetCamera;
	
	private float  			_worldWidth;
	private float  			_worldHeight;
	private Vector3			_worldCenterPosition = Vector3.zero;
	/// <summary>
	/// Set to 480 in Awake; FixCameraPosition uses it, not the movement-range width, as the
	/// unzoomed view width.
	/// </summary>
	private static float 	_pixelWidth = 0;
	
	private IZoomCamera zoomCamera;
	private SlideCamera slideCamera;
	
	[SerializeField]
	private ZoomParameter zoomParameter = new ZoomParameter();
	private CameraStates state;
	/// <summary>
	/// Orthographic size captured in Awake; its ratio to the current size scales the visible area
	/// as the camera zooms.
	/// </summary>
	private float        cameraSize;
	private bool        isSlide    = false;
	private float       SlideMilliSec          = 0f;
	private float       StartSlideDeltaTime    = 0f;
	private Vector3     SlideStartPos          = Vector3.zero;
	private Vector3     SlideTargetPos         = Vector3.zero;

	[SerializeField]
	private SlideParameter slideParameter = new SlideParameter();

	public Vector3 WorldCenterPosition
	{
		get
		{
			return _worldCenterPosition;
		}
	}

	public float WorldHeight
	{
		get
		{
			return _worldHeight;
		}
	}
	
	public float WorldWidth
	{
		get
		{
			return _worldWidth;
		}
	}
	
	public void SetCameraMovementRange(float width, float height, Vector3 center)
	{
		_worldWidth			= width;
		_worldHeight		= height;
		_worldCenterPosition= center;
	}
	
	public bool IsMagnificationMin
	{
		get
		{
			return this.zoomCamera.IsMagnificationMin();
		}	
	}
	
	void Awake()
	{
		_pixelWidth = 480.0f;
		
		_worldWidth			= _pixelWidth * 2.0f;
		_worldHeight		= 320.0f; 
		
		// The zoom helper is picked by projection; a perspective camera zooms relative to the
		// position it has at Awake.
		if(this.targetCamera.orthographic)
		{
			this.zoomCamera = new OrthographicZoomCamera(this.targetCamera, this.zoomParameter);
		}
		else
		{
			this.zoomParameter.BasePosition = this.transform.position;
			this.zoomCamera = new PerspectiveZoomCamera(this.targetCamera, this.zoomParameter);
		}
		this.slideCamera = new SlideCamera(this.slideParameter);

		cameraSize = this.camera.orthographicSize; 
		 
	}
	
	void Update()
	{
		HitCheck();
		if(state != CameraStates.Stop)
		{
			SetMove();
		}
		Move();
	}
	
	public  CameraStates CurrentCameraState
    {
        get
        {
            return this.state;
        }
        // The setter raises CameraStateChanged on every assignment; ChangeState filters out
        // repeats.
        private set
        {
            this.state = value;
            if (this.CameraStateChanged != null) this.CameraStateChanged(this.CurrentCameraState);
        }
    }
 
	
	private void ChangeState( CameraStates newState)
	{
		if(this.state != newState)
		{
			this.state = newState;
			this.CurrentCameraState = this.state;
		}
	}
	
	/// <summary>
	/// Stop lasts until the touch ends, because the next frame with no touch returns to Standby and
	/// SetMove is skipped meanwhile.
	/// </summary>
	private void HitCheck()
	{
		if(this.input.GetState(touchNumber) == TouchState.Nil)
		{
			ChangeState(CameraStates.Standby);
		}
		else if(this.input.GetHitTarget(touchNumber) != null)
		{	if(stopControlLayerNumber == this.input.GetHitTarget(touchNumber).layer)
			{
				if(this.state== CameraStates.Standby)
				{
					ChangeState(CameraStates.Stop);
				}
			}
		}
		
	}
	
	private void SetMove()
	{
		switch(input.GetState(touchNumber))
		{
		case TouchState.Drag:
			Drag();
			break;
			
		case TouchState.Drop:
			Drop();
			break;
			
		case TouchState.Flick:
			break;
			
		case TouchState.DoubleTap:
			break;
			
		case TouchState.PinchIn:
		case TouchState.PinchOut:
			Pinch();
			break;
			
		// A press with no movement zeroes the slide force, halting any inertia.
		case TouchState.Press:
			this.slideCamera.SetForce(Vector3.zero);
			break;
			
		default:
			ChangeState( CameraStates.Standby);
			break;
		}
	}
	
	private void Drag()
	{
		this.ChangeState(CameraStates.Slide);
		
		// Screen positions before and after this frame's delta are converted to world space, so
		// the drag follows the finger at any zoom; a DragForce of 100 makes the factor 1.
		Vector3 lastWorldPos	= this.camera.ScreenToWorldPoint(input.GetPos(touchNumber)-input.GetPosDelta(0));
		Vector3 nowWorldPos		= this.camera.ScreenToWorldPoint(input.GetPos(touchNumber));
		Vector3 worldMoveVec	= nowWorldPos - lastWorldPos;
		
		worldMoveVec *= this.slideParameter.DragForce * 0.01f;
		this.slideCamera.SetMove(worldMoveVec.x, worldMoveVec.y, Vector3.zero);
	}
	
	private void Drop()
	{
		float interval = input.GetLastUpdatePosInterval(touchNumber);//0と1は手の番号

		// Only a release soon after the last movement counts as a flick. The velocity is divided
		// by magnification, so at 2x it is halved.
		if(interval < slideParameter.slidePossibleTime)
		{
			ChangeState( CameraStates.Slide);
			Vector3	velocity	= input.GetLastUpdatePosDelta(touchNumber);
			this.slideCamera.SetForce(velocity * (1.0f / (this.zoomCamera.GetMagnification())));
		}
	}
	
	private void Flick()
	{
		ChangeState( CameraStates.Slide);
	}
	
	private void DoubleTap()
	{
		this.ChangeState(CameraStates.Zoom);
		
		// Toggles: at maximum magnification it targets the minimum, otherwise the maximum.
		if(this.zoomCamera.IsMagnificationMax() == true)
		{
			this.zoomCamera.SetTargetMagnification(zoomParameter.MagnificationMin);
		}
		else
		{
			this.zoomCamera.SetTargetMagnification(zoomParameter.MagnificationMax);	
		}
	
	}
	
	private void Pinch()
	{
		if (this.state != CameraStates.Zoom)
		{
			zoomParameter.LastPinchDistance	= input.GetDist(touchNumber);
		}
		ChangeState(CameraStates.Zoom);
		
		float	pinchDistanceVector	= input.GetDist(touchNumber);
		// Magnification grows by the pinch distance over 100, times PinchZoomForce; a distance of
		// 50 with a force of 0.2 adds 0.1.
		float	addMagnification = (pinchDistanceVector/100) * this.zoomParameter.PinchZoomForce;
		zoomParameter.LastPinchDistance    = pinchDistanceVector;
		
		this.zoomCamera.SetMagnification(this.zoomCamera.GetMagnification() + addMagnification);
	}
	
	private void Move()
	{
		if(isSlide)
		{
			EasingCamera();
		}
		this.slideCamera.Move(this.transform, this.zoomCamera.GetMagnification());
		this.zoomCamera.Move();
		
		this.FixCameraPosition();
	}
	public void SetMagnification(float magnification)
	{
		this.zoomCamera.SetMagnification(magnification);
	}
	// カメラ可動エリアを固定する
	private void FixCameraPosition()
	{
		// The view size shrinks as the camera zooms in. With a starting size of 160 and a current
		// size of 80 the ratio is 2, so x = 480 / 2 = 240 and, with the default height, y = 320 /
		// 2 = 160.
		float x = _pixelWidth / (this.cameraSize / this.camera.orthographicSize); 
		float y = _worldHeight / (this.cameraSize / this.camera.orthographicSize);
		
		Vector3	cameraHalfWorldSize	= Vector3.zero;	// カメラ位置の端からカメラの描画領域の高さ、幅を半分にしたもの
		cameraHalfWorldSize.x	= x / 2.0f;
		cameraHalfWorldSize.y	= y / 2.0f;
		
		Vector3	worldHalfSize		= Vector3.zero;	// 移動範囲の高さ、幅を半分にしたもの
		worldHalfSize.x		= WorldWidth / 2.0f;					
		worldHalfSize.y		= WorldHeight / 2.0f;
		
		Vector3	cameraLeftTopPos	= Vector3.zero;	// カメラ位置の左上
		Vector3	cameraRightDownPos	= Vector3.zero;	// カメラ位置の右下のポジション
		
		Vector3	moveableLeftTopPositionPos	= Vector3.zero;	// moveableRectの左上のポジション
		Vector3	moveableRightDownPos		= Vector3.zero;	// moveableRectの右下のポジション
		
		moveableLeftTopPositionPos.x = WorldCenterPosition.x - worldHalfSize.x;
		moveableLeftTopPositionPos.y = WorldCenterPosition.y + worldHalfSize.y;
		
		moveableRightDownPos.x		= WorldCenterPosition.x + worldHalfSize.x;
		moveableRightDownPos.y		= WorldCenterPosition.y - worldHalfSize.y;
		
		cameraLeftTopPos.x	= this.camera.transform.position.x - cameraHalfWorldSize.x;
		cameraLeftTopPos.y	= this.camera.transform.position.y + cameraHalfWorldSize.y;

		cameraRightDownPos.x	= this.camera.transform.position.x + cameraHalfWorldSize.x;
		cameraRightDownPos.y	= this.camera.transform.position.y - cameraHalfWorldSize.y;

		Vector3	cameraTransformPos	= this.camera.transform.position;

		// A range narrower than the view pins the view's left edge to the range's left edge;
		// otherwise each edge that crosses the range is pushed back. With the defaults (centre 0,
		// width 960) and x = 240, the camera x stays within -360 to 360.
		if(WorldWidth < x)
		{
			cameraTransformPos.x = moveableLeftTopPositionPos.x + cameraHalfWorldSize.x;
		}
		else
		{
			if(cameraLeftTopPos.x < moveableLeftTopPositionPos.x)
			{
				cameraTransformPos.x = moveableLeftTopPositionPos.x + cameraHalfWorldSize.x;
			}
			if(cameraRightDownPos.x > moveableRightDownPos.x)
			{
				cameraTransformPos.x = moveableRightDownPos.x - cameraHalfWorldSize.x;
			}
		}
		
		// Vertically the top is the higher y, so a range shorter than the view pins the view's top
		// edge to the range's top.
		if(WorldHeight < y)
		{
			cameraTransformPos.y = moveableLeftTopPositionPos.y - cameraHalfWorldSize.y;
		}
		else
		{
			if(cameraLeftTopPos.y > moveableLeftTopPositionPos.y)
			{
				cameraTransformPos.y = moveableLeftTopPositionPos.y - cameraHalfWorldSize.y;
			}
			if(cameraRightDownPos.y < moveableRightDownPos.y)
			{
				cameraTransformPos.y = moveableRightDownPos.y + cameraHalfWorldSize.y;
			}
		}
		this.camera.transform.position = cameraTransformPos;
	}
	public void SetEasingCamera(Vector3 targetPos , float msec)
	{
		// A request made while an easing is running is ignored.
		if(!isSlide)
		{
			this.ChangeState(CameraStates.Slide);
			isSlide              = true;
			SlideMilliSec        = msec;
			SlideTargetPos   	 = targetPos;
			StartSlideDeltaTime	 = 0f;
			SlideStartPos        = this.transform.position;
		
		
		}
	

	}
	
	private void EasingCamera()
	{
		// Elapsed time is kept in milliseconds; past the duration the camera snaps to the target
		// and easing ends.
		StartSlideDeltaTime += Time.deltaTime *1000;
		if(StartSlideDeltaTime > SlideMilliSec)
		{
			isSlide  = false;
			this.transform.position = SlideTargetPos;
			return;
		}
		
		// sin(rate × 90°) gives an ease-out: halfway through, rate 0.5 yields sin 45° ≈ 0.707, so
		// about 71% of the distance is covered.
		float rate = StartSlideDeltaTime/ SlideMilliSec ;
		float rad = (90 * rate)*Mathf.PI/180; 
		float coe = Mathf.Sin(rad);
		
		Vector3	newpos = (SlideTargetPos - SlideStartPos) *coe;
		this.transform.position = SlideStartPos+newpos;
	}
}
