/*
 * Immutable snapshot of touch 0 for one frame. InputProxy.Update fills it from the wrapper's
 * getters and passes the same instance to whichever gesture handler fires. Only the constructor
 * sets the properties. The two target lists, however, are the touch object's own List instances,
 * which the wrapper clears and refills every frame, so a handler that keeps them will see later
 * frames' contents.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FennoRo.Input
{
    //	現在のタッチ時の状態
    public class InputEvent
    {
        public InputEvent
            (
            Vector3 position,
            Vector3 positionFirst,
            Vector3 positionDelta,
            Vector3 moveDirection,
            float distance, //	総動距離
            GameObject hitTarget,
            List<GameObject> dragTargets,
            List<GameObject> drogTargets
            )
        {
            this.Position = position;
            this.PositionFirst = positionFirst;
            this.PositionDelta = positionDelta;
            this.MoveDirection = moveDirection;
            this.Distance = distance;
            this.HitTarget = hitTarget;
            this.DragTargets = dragTargets;
            this.DropTargets = drogTargets;
        }

        public Vector3 Position { get; private set; }           //	タッチ座標
        public Vector3 PositionFirst { get; private set; }      //	タッチ開始座標
        public Vector3 PositionDelta { get; private set; }      //	タッチ座標前フレームとの差分
        public Vector3 MoveDirection { get; private set; }      //	タッチ開始座標からの方向ベクトル(Normalized)
        public float Distance { get; private set; }             //	タッチ開始座標からのスカラー
        public GameObject HitTarget { get; private set; }       //	タッチ座標から初めにコライダーにヒットしたオブジェクト
        public List<GameObject> DragTargets { get; private set; }//	タッチ座標から垂直に触れずりオブジェクト列
        public List<GameObject> DropTargets { get; private set; }//	タッチ終了点から触れずりオブジェクト列
    }
}
