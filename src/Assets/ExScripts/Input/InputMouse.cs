/*
 * Emulates the touch pipeline with the left mouse button on a single slot. Update turns button and
 * cursor state into a TouchPhase and hold and release timers. Action then classifies the frame as
 * tap, double tap, drag or flick, and the three check methods raycast from the resulting position.
 * A release is spread over two updates: the release frame leaves Phase as Canceled, which is what
 * CheckTap keys on, and the next update moves it to Ended and clears the hold time.
 */
using UnityEngine;


namespace FennoRo.Input
{
	internal class InputMouse : InputWrapper
	{
		const int EFFECTIVE_TOUCH_NUM = 1;
		/// <summary>
		/// Off as it stood before this frame's Update; Action reads it to tell how long the button
		/// was up before a new press.
		/// </summary>
		float oldOff;
		/// <summary>
		/// Set on a release that ends a drag. CheckTap clears it when the release counts as a tap,
		/// and Action consumes it to run CheckFlick once.
		/// </summary>
		bool IsCheckFlick;

		public InputMouse()
		{
		}


		public override void Init()
		{
			touchArray = new InputObject[EFFECTIVE_TOUCH_NUM];
			for(int i=0; i<EFFECTIVE_TOUCH_NUM; i++) touchArray[i] = new InputObject(i);
		}

		public override void Update()
		{
			int no = 0;
			oldOff = touchArray[no].Off;
	
			//viewport外をタッチしていたらbreak
			if(UnityEngine.Input.GetMouseButtonDown(no)) touchArray[no].PosFirst = UnityEngine.Input.mousePosition;
			// PosFirst is refreshed only on the press frame, so a press that started outside the
			// main camera's pixel rect skips all updating until the next press inside it.
			if(!Camera.main.pixelRect.Contains(touchArray[no].PosFirst)){
                return;
            }

			//Pressed
			if (UnityEngine.Input.GetMouseButton(no)) {
				touchArray[no].On += Time.deltaTime;
				touchArray[no].Off = 0f;
				// Delta is the last accepted position minus the cursor, so it points opposite to
				// the movement.
				touchArray[no].PosDelta = new Vector3(touchArray[no].Pos.x-UnityEngine.Input.mousePosition.x, touchArray[no].Pos.y-UnityEngine.Input.mousePosition.y, 0f);
				// The squared comparison avoids a square root. With PressThreshold 25, a drift of
				// 10 px from the last accepted Pos is discarded and Pos stays put; once the cursor
				// is more than 25 px away, Pos jumps to it. Pos therefore moves in steps, which
				// CheckDrag's nonzero-distance test relies on.
				if(touchArray[no].PosDelta.sqrMagnitude <= (Parameter.PressThreshold*Parameter.PressThreshold)){
					touchArray[no].PosDelta = Vector3.zero;
					touchArray[no].LastUpdatePosInterval += Time.deltaTime;
				}
				else{
					touchArray[no].Pos = UnityEngine.Input.mousePosition;
					touchArray[no].LastUpdatePosDelta = touchArray[no].PosDelta;
					touchArray[no].LastUpdatePosInterval = 0f;
				}

				switch(touchArray[no].Phase){
				case TouchPhase.Began:
					touchArray[no].Phase = TouchPhase.Stationary; break;
				case TouchPhase.Moved:
					if(touchArray[no].PosDelta.sqrMagnitude < 0.0100f) touchArray[no].Phase = TouchPhase.Stationary; break;
				case TouchPhase.Stationary:
					if(touchArray[no].PosDelta.sqrMagnitude > 0.0100f) touchArray[no].Phase = TouchPhase.Moved; break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					// This is the press frame: Phase goes from Ended to Began here and becomes
					// Stationary on the next held frame, so Began lasts one frame.
					if(UnityEngine.Input.GetMouseButtonDown(0)){
						touchArray[no].State = TouchState.Press;
						touchArray[no].PosFirst = touchArray[no].Pos;
						touchArray[no].Phase = TouchPhase.Began;
					}
					break;
				default: break;
				}
			}
			//Other
			else{
				//RELEASED
				if(touchArray[no].Phase != TouchPhase.Canceled && touchArray[no].Phase != TouchPhase.Ended){
					// First released frame. Canceled marks it for CheckTap, and a Drag becomes
					// Drop and arms the flick check.
					touchArray[no].Phase = TouchPhase.Canceled;
					if(touchArray[no].State == TouchState.Drag){
						touchArray[no].State = TouchState.Drop;
						IsCheckFlick = true;
					}
					else if(touchArray[no].State == TouchState.Press){
						touchArray[no].State = TouchState.PressOut;
						IsCheckFlick = false;
					}
				}
				//Still
				else if(touchArray[no].Phase == TouchPhase.Canceled){
					touchArray[no].Phase = TouchPhase.Ended;
					// Hold time is kept through the release frame so CheckTap and CheckFlick can
					// read it, and only cleared here.
					touchArray[no].On = 0;
					touchArray[no].PosDelta = new Vector3(0f, 0f, 0f);
				}
				if(touchArray[no].Phase == TouchPhase.Ended){
					touchArray[no].Off += Time.deltaTime;
				}
			}
		}
		public override void Action()
		{
			int no = 0;
			//TAP, DOUBLETAP
			if(touchArray[no].Phase == TouchPhase.Began && touchArray[no].DoubleTapFlg && oldOff >= Parameter.DoubleTapInterval){
				// A new press after the button stayed up at least DoubleTapInterval drops the
				// pending double tap.
				touchArray[no].DoubleTapFlg = false;
			}
			if (touchArray[no].Phase == TouchPhase.Ended) {
				//Off
				//Doubleflg
				touchArray[no].State = TouchState.Nil;
				if(touchArray[no].Off >= Parameter.DoubleTapInterval){
					touchArray[no].DoubleTapFlg = false;
				}
			}
			//RELEASED
			CheckTap(no);
			CheckDrag(no);
			if(IsCheckFlick){
				IsCheckFlick = false;
				CheckFlick(no);
			}
		}
		// Flick
		void CheckFlick(int no)
		{
			Vector3 pos = touchArray[no].Pos - touchArray[no].PosFirst;
			// Passes only when the net movement from the press point is at most FlickDistance and
			// the hold lasted at most FlickTimeInterval.
			if (pos.magnitude <= Parameter.FlickDistance && touchArray[no].On <= Parameter.FlickTimeInterval) {
				touchArray[no].SetFlick(pos.magnitude, pos);
			}
		}
		// Tap
		void CheckTap(int no)
		{
			if(touchArray[no].Phase == TouchPhase.Canceled){
				float dist = Vector3.Distance(touchArray[no].Pos, touchArray[no].PosFirst);

				// A tap overrides the Drop or PressOut set by Update and cancels the flick check.
				// Example with the defaults: a release 20 px from the press point after 0.2 s is a
				// tap. A second such tap within 50 px of TapPosition becomes a double tap, and
				// TapPosition is zeroed so that a third tap starts over.
				if(dist < Parameter.TapDistance && touchArray[no].On <= Parameter.TapInterval){
					IsCheckFlick = false;
					if(touchArray[no].DoubleTapFlg){
						if((touchArray[no].TapPosition - touchArray[no].Pos).sqrMagnitude <= Parameter.DoubleTapDistance * Parameter.DoubleTapDistance){
							touchArray[no].SetDoubleTap();
							touchArray[no].TapPosition = Vector3.zero;
						}else{
							touchArray[no].SetTap();
							touchArray[no].TapPosition = touchArray[no].Pos;
						}
					}else{
						touchArray[no].SetTap();
						touchArray[no].TapPosition = touchArray[no].Pos;
					}
				}
			}
		}
		// Drag
		void CheckDrag(int no)
		{
			// Any nonzero distance means Pos has taken at least one step past PressThreshold, so
			// the press turns into a drag.
			if (touchArray[no].State == TouchState.Press) {
				float dist = Vector3.Distance(touchArray[no].Pos, touchArray[no].PosFirst);
				if(dist != 0f){
					touchArray[no].SetDrag(dist);
				}
			}
		}
		
		public override void HitCheck(System.Collections.Generic.List<Camera> cameras)
		{
			int no = 0;
			touchArray[no].HitTarget = null;
			// Cameras are tried in list order, and the first one whose ray hits a collider
			// supplies the target.
			if (touchArray[no].State != TouchState.Nil) {
				foreach(Camera cam in cameras){
					Ray ray = cam.ScreenPointToRay(touchArray[no].Pos);
					RaycastHit hit;
					if(Physics.Raycast(ray, out hit)){
						touchArray[no].HitTarget = hit.transform.gameObject;
						break;
					}
				}
			}
		}
		
		public override void DragObjectCheck(System.Collections.Generic.List<Camera> cameras)
		{
			int no = 0;
			// Cleared every frame so the list holds only this frame's hits. Hits from each camera
			// are appended, so an object seen by two cameras appears twice.
			touchArray[no].DragTargets.Clear();
			if (touchArray[no].State == TouchState.Drag) {
				foreach(Camera cam in cameras){
					Ray ray = cam.ScreenPointToRay(touchArray[no].Pos);
					RaycastHit[] hits = Physics.RaycastAll(ray);
					foreach(RaycastHit hit in hits){
						touchArray[no].DragTargets.Add(hit.transform.gameObject);
					}
				}
			}
		}
		
		public override void DropObjectCheck(System.Collections.Generic.List<Camera> cameras)
		{
			int no = 0;
			// Drop is set on the release frame and reset to Nil on the next Ended frame, so these
			// targets are filled for at most one frame.
			touchArray[no].DropTargets.Clear();
			if (touchArray[no].State == TouchState.Drop) {
				foreach(Camera cam in cameras){
					Ray ray = cam.ScreenPointToRay(touchArray[no].Pos);
					RaycastHit[] hits = Physics.RaycastAll(ray);
					foreach(RaycastHit hit in hits){
						touchArray[no].DropTargets.Add(hit.transform.gameObject);
					}
				}
			}
		}

	}
}
