/*
 * Per-finger record shared by the mouse and touch wrappers. They write position, timers, phase and
 * gesture state into it each frame, and the Set methods switch State and fill Dist and MoveVec for
 * the gesture found. The target lists are created once and reused; the wrappers clear and refill
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FennoRo.Input
{
	public class InputObject
	{
		public List<GameObject> DragTargets;
		public List<GameObject> DropTargets;

		public InputObject(int id)
		{
			DragTargets = new List<GameObject>();
			DropTargets = new List<GameObject>();

			Id = id;
			Vector3 v = new Vector3(0f, 0f, 0f);
			Pos = v;
			PosFirst = v;
			PosDelta = v;
			LastUpdatePosDelta = v;
			// Pos is zero at this point, so MoveVec starts as the zero vector.
			MoveVec = Pos;
			Dist = 0f;
			On = Off = 0f;
			State = TouchState.Nil;
			// Starting at Ended lets the mouse wrapper treat the first button press like any later
			// one.
			Phase = TouchPhase.Ended;
			DoubleTapFlg = false;
			HitTarget = null;
		}
		public int Id { get; set; }						// Touch Number 
		public Vector3 Pos { get; set; }				// Position
		public Vector3 PosFirst { get; set; }			// Position(TouchDown)
		public Vector3 PosDelta { get; set; }			// Delta
		public Vector3 MoveVec { get; set; }			// Direction
		public float Dist {get; set;}					// Distance
		public float On { get; set; }					// Time(During PRESS)
		public float Off { get; set; }					// Time(RELEASED)
		public TouchState State { get; set; }			// TouchState(TAP/DOUBLETAP/DRAG/FLICK/PRESSOUT/DROP/PINCHIN/PINCHOUT/NIL)
		public TouchPhase Phase { get; set; }			// TouchPhase(Canceled/Began/End/Moved/Stationary)
		public bool DoubleTapFlg { get; set; }			// TAPフラグ(フリックで外れる)
		public Vector3 TapPosition { get; set; }		// Position(TapUp)
		public GameObject HitTarget { get; set; }		// HitObject
		public Vector3 LastUpdatePosDelta { get; set; }
		public float LastUpdatePosInterval { get; set; }
		public bool IsReleaseFrame{get; set;}			// 指を離したフレームフラグ

		/// <summary>
		/// Projects both screen points into world space at a depth equal to the main camera's
		/// absolute z, then stores the unit vector pointing from pe to pb.
		/// </summary>
		public void CalcMoveVec(Vector3 pb, Vector3 pe)
		{
			Vector3 vb = pb;
			vb.z = Mathf.Abs(Camera.main.transform.position.z);
			Vector3 wvb = Camera.main.ScreenToWorldPoint(vb);
			Vector3 ve = pe;
			ve.z = Mathf.Abs(Camera.main.transform.position.z);
			Vector3 wve = Camera.main.ScreenToWorldPoint(ve);
			MoveVec = Vector3.Normalize(wvb - wve);
		}
		public void SetTap(){
			State = TouchState.Tap;
			// Arms the double-tap check for the next tap.
			DoubleTapFlg = true;
		}
		public void SetDoubleTap(){
			State = TouchState.DoubleTap;
			DoubleTapFlg = false;
		}
		public void SetDrag(float dist){
			State = TouchState.Drag;
			DoubleTapFlg = false;
			Dist = dist;
			// Pos is passed first, so MoveVec points from the press point toward the current
			// position, in world space.
			CalcMoveVec(Pos, PosFirst);
		}
		public void SetFlick(float dist, Vector3 direction){
			State = TouchState.Flick;
			Dist = dist;
			// Unlike drag and pinch, the flick direction stays in screen space.
			MoveVec = direction.normalized;
		}
		public void SetPinchIn(float dist, Vector3 pb, Vector3 pe){
			State = TouchState.PinchIn;
			Dist = dist;
			// Dist is the change in finger spacing, so it is zero or negative for a pinch in.
			CalcMoveVec(pb, pe);
		}
		public void SetPinchOut(float dist, Vector3 pb, Vector3 pe){
			State = TouchState.PinchOut;
			Dist = dist;
			CalcMoveVec(pb, pe);
		}
	}
}
