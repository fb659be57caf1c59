/*
 * Serializable tuning values for gesture detection, editable through InputProxy's serialized
 * field. Distances are in pixels and intervals in seconds.
 */
using System;

namespace FennoRo.Input
{
    [Serializable]
    public class InputParameter
    {
		public float PressThreshold = 25f;			// 誤差補正
		public float TapInterval = 0.5f;			// タップ時間(秒)
		public float TapDistance = 50f;				// タップ距離(ピクセル)
		public float DoubleTapInterval = 0.3f;		// ダブルタップ時間(秒)
		public float DoubleTapDistance = 50f;		// ダブルタップ距離(ピクセル)
		public float FlickDistance = 70f;			// フリック距離(ピクセル)
		public float FlickTimeInterval = 0.3f;		// フリック時間(秒)
    }
    
}
