/*
 * Tracks up to two fingers from Unity's touch API and turns them into the same gesture states the
 * mouse wrapper produces, plus pinch in and pinch out. Update copies each touch's phase and
 * position into slot i and keeps the previous position and idle time in oldInfo. It also decides
 * PressOut, Flick or Drop on the release frame. Action then checks tap and drag per slot and
 * finally pinch across both slots. Slots with no matching touch are reset to Nil each frame.
 */
using UnityEngine;


namespace FennoRo.Input
{
    internal class InputTouch : InputWrapper
    {
        const int EffectiveTouchNum = 2;
        const int EffectivePinchNum = 2;

        /// <summary>
        /// Previous-frame values per slot. This is an array of structs, so oldInfo[i].Init() and
        /// property writes on oldInfo[i] change the element in place.
        /// </summary>
        TouchOldInfo[] oldInfo = new TouchOldInfo[EffectiveTouchNum];

        internal struct TouchOldInfo
        {
            public float OldOff { get; set; }
            public Vector3 OldPos { get; set; }
            public Vector3 OldFirstPos { get; set; }
            public void Init()
            {
                OldOff = 0f;
                var v = new Vector3(0f, 0f, 0f);
                OldPos = v;
                OldFirstPos = v;
            }
            public void SetOldData(float off, Vector3 pos, Vector3 posFirst)
            {
                OldOff = off;
                OldPos = pos;
                OldFirstPos = posFirst;
            }
        }

        public InputTouch()
        {
        }


        public override void Init()
        {
            touchArray = new InputObject[EffectiveTouchNum];
            for(int i=0; i<EffectiveTouchNum; ++i){
                touchArray[i] = new InputObject(i);
                oldInfo[i].Init();
            }
        }

        // TOUCH DOWN
        void ClearTouchStatus(int no)
        {
            var touch = UnityEngine.Input.GetTouch(no);
            touchArray[no].Pos = touch.position;
            // A new touch always starts as Press with zeroed timers and a zero delta, whatever the
            // slot held before.
            touchArray[no].State = TouchState.Press;
            touchArray[no].PosFirst = touchArray[no].Pos;
            // This overwrites the OldPos that Update captured just before, so a fresh finger's
            // first pinch measurement starts from its own position rather than a stale one.
            oldInfo[no].OldPos = touchArray[no].Pos;
            touchArray[no].PosDelta = Vector3.zero;
            touchArray[no].On = 0f;
            touchArray[no].Off = 0f;
        }

        public override void Update()
        {
            int touchNum = GetMaxTouch();
            
            for(int i=0; i<EffectiveTouchNum; ++i){
                touchArray[i].IsReleaseFrame = false;
                // Captured before this frame's changes. OldPos feeds CheckPinch, and OldOff tells
                // Action how long the slot was idle before a new touch.
                oldInfo[i].OldPos = touchArray[i].Pos;
                oldInfo[i].OldOff = touchArray[i].Off;
                if(i<touchNum){
                    var touch = UnityEngine.Input.GetTouch(i);
                    touchArray[i].Phase = touch.phase;

                    if(touch.phase == TouchPhase.Began) ClearTouchStatus(i);

                    touchArray[i].PosDelta = new Vector3(touchArray[i].Pos.x-touch.position.x, touchArray[i].Pos.y-touch.position.y, 0f);
                    // Unlike the mouse wrapper, this compares the plain magnitude. A move of at
                    // most PressThreshold from the last accepted Pos is discarded, so Pos moves in
                    // steps.
                    if(touchArray[i].PosDelta.magnitude <= Parameter.PressThreshold){
                        touchArray[i].PosDelta = Vector3.zero;
                        touchArray[i].LastUpdatePosInterval += Time.deltaTime;
                    }
                    else{
                        touchArray[i].Pos = touch.position;
                        touchArray[i].LastUpdatePosDelta = touchArray[i].PosDelta;
                        touchArray[i].LastUpdatePosInterval = 0f;
                    }
                    // Release frame. A Press that never moved becomes PressOut. Otherwise
                    // CheckFlick is tried first, and only a drag that is not a flick becomes Drop.
                    // CheckFlick runs before On is cleared, so it reads the full hold time.
                    if(touch.phase == TouchPhase.Ended)
                    {
                        touchArray[i].IsReleaseFrame = true;
                        if(touchArray[i].State == TouchState.Press){
                            touchArray[i].State = TouchState.PressOut;
                        } else {
                            var isFlick = CheckFlick(i);
                            if(!isFlick && touchArray[i].State == TouchState.Drag){
                                touchArray[i].State = TouchState.Drop;
                            }
                        }
                        oldInfo[i].OldFirstPos = touchArray[i].PosFirst;
                        touchArray[i].On = 0;
                    } else {
                        touchArray[i].On += Time.deltaTime;
                    }
                }else{
                    // No touch for this slot: the idle timer grows and the state returns to Nil.
                    touchArray[i].PosDelta = Vector3.zero;
                    touchArray[i].Off += Time.deltaTime;
                    touchArray[i].State = TouchState.Nil;
                }
            }
        }
        public override void Action()
        {
            // Slots are handled one by one. The pinch check runs after the loop and overrides both
            // slots' states whenever two fingers are down.
            for(int i=0; i<EffectiveTouchNum; ++i){
                //TAP と DOUBLETAP同時行動
                if(touchArray[i].Phase == TouchPhase.Began && touchArray[i].DoubleTapFlg && oldInfo[i].OldOff >= Parameter.DoubleTapInterval){
                    // A new touch after the slot was idle at least DoubleTapInterval drops the
                    // pending double tap.
                    touchArray[i].DoubleTapFlg = false;
                }

                if (touchArray[i].Phase == TouchPhase.Ended) {
                    //Off
                    //Doubleflg
                    if(touchArray[i].Off >= Parameter.DoubleTapInterval){
                        touchArray[i].DoubleTapFlg = false;
                    }
                }

                // CheckTap may replace the PressOut, Flick or Drop that Update set on the same
                // release frame.
                CheckTap(i);
                CheckDrag(i);
            }
            //PINCH
            CheckPinch();
        }
        // Flick
        bool CheckFlick(int no)
        {
            var pos = touchArray[no].Pos - touchArray[no].PosFirst;

            // Returns the result so Update can skip Drop when the release is a flick.
            if (pos.magnitude <= Parameter.FlickDistance && touchArray[no].On <= Parameter.FlickTimeInterval ) {
                touchArray[no].SetFlick(pos.magnitude, pos);
                return true;
            }
            return false;
        }

        // Tap
        void CheckTap(int no)
        {
            // Keyed on IsReleaseFrame, which Update sets only on the Ended frame. While
            // DoubleTapFlg is set, a release close to the previous TapPosition becomes a double
            // tap; otherwise it is a tap that re-arms the flag.
            if(touchArray[no].IsReleaseFrame){
                float dist = Vector3.Distance(touchArray[no].Pos, touchArray[no].PosFirst);
                if(dist < Parameter.TapDistance && touchArray[no].On <= Parameter.TapInterval){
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
            if (touchArray[no].State == TouchState.Press) {
                float dist = Vector3.Distance(touchArray[no].Pos, touchArray[no].PosFirst);
                // Pos moves only past PressThreshold, so a nonzero distance means at least one
                // accepted step.
                if(dist != 0f){
                    touchArray[no].SetDrag(dist);
                }
            }
        }
        // Pinch
        void CheckPinch()
        {
            if(UnityEngine.Input.touchCount >= EffectivePinchNum){
                float oldDist = Vector3.Distance(oldInfo[0].OldPos, oldInfo[1].OldPos);
                float newDist = Vector3.Distance(touchArray[0].Pos, touchArray[1].Pos);
                // Change in finger spacing since last frame. Example: slots 100 px apart last
                // frame and 80 px apart now give -20, a pinch in; a change of 0 also counts as a
                // pinch in.
                float dist = newDist - oldDist;
                if(dist <= 0f){
                    // Both slots get the same Dist and the same MoveVec, the world direction from
                    // slot 1 toward slot 0.
                    touchArray[0].SetPinchIn(dist, touchArray[0].Pos, touchArray[1].Pos);
                    touchArray[1].SetPinchIn(dist, touchArray[0].Pos, touchArray[1].Pos);
                }else{
                    touchArray[0].SetPinchOut(dist, touchArray[0].Pos, touchArray[1].Pos);
                    touchArray[1].SetPinchOut(dist, touchArray[0].Pos, touchArray[1].Pos);
                }
            }
        }

        int GetMaxTouch()
        {
            int touchNum = UnityEngine.Input.touchCount;
            // Fingers beyond the second are ignored.
            if(touchNum >  EffectiveTouchNum) touchNum = EffectiveTouchNum;
            return touchNum;
        }

        public override void HitCheck(System.Collections.Generic.List<Camera> cameras)
        {
            for(int i=0; i<EffectiveTouchNum; ++i){
                touchArray[i].HitTarget = null;
                if (touchArray[i].State != TouchState.Nil) {
                    // Only cameras whose viewport contains the point are raycast, and the first
                    // camera in list order that hits a collider supplies the target.
                    foreach(Camera cam in cameras){
                        // viewport内にポイントがあるか
                        if(!cam.pixelRect.Contains(touchArray[i].Pos)){
                            continue;
                        }

                        Ray ray = cam.ScreenPointToRay(touchArray[i].Pos);
                        RaycastHit hit;
                        if(Physics.Raycast(ray, out hit)){
                            touchArray[i].HitTarget = hit.transform.gameObject;
                            break;
                        }
                    }    
                }
            }
        }
        
        public override void DragObjectCheck(System.Collections.Generic.List<Camera> cameras)
        {
            for(int i=0; i<EffectiveTouchNum; ++i){
                // Cleared every frame. Hits from each camera are appended, so an object seen by
                // two cameras appears twice.
                touchArray[i].DragTargets.Clear();
                if (touchArray[i].State == TouchState.Drag) {
                    foreach(Camera cam in cameras){
                        Ray ray = cam.ScreenPointToRay(touchArray[i].Pos);
                        RaycastHit[] hits = Physics.RaycastAll(ray);
                        foreach(RaycastHit hit in hits){
                            touchArray[i].DragTargets.Add(hit.transform.gameObject);
                        }
                    }
                }
            }
        }
        
        public override void DropObjectCheck(System.Collections.Generic.List<Camera> cameras)
        {
            for(int i=0; i<EffectiveTouchNum; ++i){
                // Drop is set only on the release frame, and the slot turns Nil once the touch is
                // gone, so drop targets are filled for a single frame.
                touchArray[i].DropTargets.Clear();
                if (touchArray[i].State == TouchState.Drop) {
                    foreach(Camera cam in cameras){
                        Ray ray = cam.ScreenPointToRay(touchArray[i].Pos);
                        RaycastHit[] hits = Physics.RaycastAll(ray);
                        foreach(RaycastHit hit in hits){
                            touchArray[i].DropTargets.Add(hit.transform.gameObject);
                        }
                    }
                }
            }
        }
    }
}
