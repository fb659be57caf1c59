/*
 * Moves a transform either by a decaying force (a flick) or, when no force is active, by a
 * one-call slide vector. SetForce caps the force's length at SlideForceMax. Each Move translates
 * by the force, multiplies it by SlideEasing and zeroes it once its squared length drops under
 * 0.1. With easing 0.4, a force of 10 moves 10, 4, 1.6, 0.64 and then stops.
 */
using UnityEngine;
using FennoRo.CameraParameter;

namespace FennoRo.CameraBehavior
{
	public class SlideCamera
	{
		private SlideParameter parameter;
		
		private Vector3 slideVector;
		
		private Vector3 slideForce;
		
		public SlideCamera(float easing,float force_max)
		{
			parameter = new SlideParameter();
			parameter.SlideForceMax = force_max;
			parameter.SlideEasing = easing;
		}
		
		public SlideCamera (SlideParameter param)
		{
			this.parameter = param;
		}
		
		public void SetSlide(Vector3 vector, float force, float easing)
		{
			slideVector = vector;
			parameter.SlideEasing = easing;
		}
		
		public void Move(Transform transform, float magnification)
		{
			if(slideForce != Vector3.zero)
			{
				transform.Translate(slideForce);
				slideForce *= parameter.SlideEasing;
				
				if(slideForce.sqrMagnitude < 0.1f)
				{
					slideForce = Vector3.zero;
				}
			}
			else
			{
				transform.Translate(slideVector);
			}
			
			// Clearing x and y means a SetMove value is applied for only one Move call.
			slideVector.x = 0;
			slideVector.y = 0;
		}
		
		public void SetMove(float x, float y, Vector3 _slideForce)
		{
			this.slideVector.x = x;
			this.slideVector.y = y;
			this.slideVector.z = 0;
		}
		
		public void SetForce(Vector3 _slideForce)
		{
			this.slideForce = _slideForce;
			
			if(slideForce.sqrMagnitude > parameter.SlideForceMax * parameter.SlideForceMax)
			{
				slideForce = slideForce.normalized * parameter.SlideForceMax;
			}
		}
	}
}
