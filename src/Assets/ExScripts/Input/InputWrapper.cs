/*
 * Base class for the input back ends. InputProxy calls Init, then SetParameter, then each frame
 * Update, Action, HitCheck, DragObjectCheck and DropObjectCheck; all of these are no-ops here for
 * subclasses to override. The getters read the slot array that a subclass's Init allocates, and an
 * index past the subclass's slot count throws IndexOutOfRangeException. Each Is method compares
 * one slot's State with a single gesture value.
 */
using UnityEngine;

namespace FennoRo.Input
{
	// INPUT設定ラッパークラス 抽象
	public class InputWrapper
	{
		public InputParameter Parameter;
		/// <summary>
		/// Allocated by the subclass Init, with one slot for the mouse and two for touch.
		/// </summary>
		protected InputObject[] touchArray;
		
		// パラメータ設定
		public void SetParameter(InputParameter param)
		{
			this.Parameter = param;
		}
		public virtual void Init(){}
		public virtual void Update(){}
		public virtual void Action(){}
		public virtual void HitCheck(System.Collections.Generic.List<Camera> cameras){}

		public virtual void DragObjectCheck(System.Collections.Generic.List<Camera> cameras){}
		public virtual void DropObjectCheck(System.Collections.Generic.List<Camera> cameras){}

		InputObject getTouch(int no)
		{
			return touchArray[no];
		}
		public Vector3 GetPos(int no)
		{
			return getTouch(no).Pos;
		}
		public Vector3 GetPosFirst(int no)
		{
			return getTouch(no).PosFirst;
		}
		public Vector3 GetPosDelta(int no)
		{
			return getTouch(no).PosDelta;
		}
		public Vector3 GetMoveVec(int no)
		{
			return getTouch(no).MoveVec;
		}
		public float GetDist(int no)
		{
			return getTouch(no).Dist;
		}
		public TouchState GetState(int no)
		{
			return getTouch(no).State;
		}
		public TouchPhase GetPhase(int no)
		{
			return getTouch(no).Phase;
		}
		public float GetOn(int no)
		{
			return getTouch(no).On;
		}
		public float GetOff(int no)
		{
			return getTouch(no).Off;
		}

		public GameObject GetHitTarget(int no)
		{
			return getTouch(no).HitTarget;
		}
		public System.Collections.Generic.List<GameObject> GetDragTargets(int no)
		{
			// Returns the slot's own list, not a copy; the next DragObjectCheck clears and refills
			// it.
			return getTouch(no).DragTargets;
		}
		public System.Collections.Generic.List<GameObject> GetDropTargets(int no)
		{
			return getTouch(no).DropTargets;
		}

		public Vector3 GetLastUpdatePosDelta(int no)
		{
			return getTouch(no).LastUpdatePosDelta;
		}

		public float GetLastUpdatePosInterval(int no)
		{
			return getTouch(no).LastUpdatePosInterval;
		}

		public bool IsTap(int no)
		{
			return getTouch(no).State == TouchState.Tap;
		}
		public bool IsDoubleTap(int no)
		{
			return getTouch(no).State == TouchState.DoubleTap;
		}
		public bool IsDrag(int no)
		{
			return getTouch(no).State == TouchState.Drag;
		}
		public bool IsFlick(int no)
		{
			return getTouch(no).State == TouchState.Flick;
		}
		public bool IsPinchIn(int no)
		{
			return getTouch(no).State == TouchState.PinchIn;
		}
		public bool IsPinchOut(int no)
		{
			return getTouch(no).State == TouchState.PinchOut;
		}
	}
}
