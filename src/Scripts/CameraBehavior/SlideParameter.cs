/*
 * Serializable default tuning values, read by SlideCamera for easing and the force cap.
 */
using UnityEngine;
using System;

namespace FennoRo.CameraParameter
{
	[Serializable]
	public class SlideParameter
	{
		public float SlideEasing = 0.4f;

		public float SlideForceMax = 30f;
		
		public float DragForce = 100.0f;

		public float slidePossibleTime = 0.05f;
	}
}
