/*
 * Serializable zoom settings: the magnification range, the animation time in seconds, and base and
 * target positions whose z values define zoom sizes.
 */
using UnityEngine;
using System;

namespace FennoRo.CameraParameter
{
	[Serializable]
	public class ZoomParameter
	{
		public float PinchZoomForce = 0.1f;

        public float MoveTime = 0.2f;

		public float MagnificationMax = 2.0f;
		
		public float MagnificationMin = 1.0f;
		
		public Vector3 BasePosition = new Vector3(0,0,0);
		
		public Vector3 TargetPosition = new Vector3(0,0,0);

		public float LastPinchDistance { get; set; }
	}
}
