/*
 * Tracks a zoom as a size value plus a magnification, where magnification is (BasePosition.z −
 * TargetPosition.z) divided by the current size. SetTargetMagnification clamps the goal, derives a
 * signed per-second Speed that covers the size change in MoveTime, and starts the zoom. Callers
 * then feed Update step sizes until IsEnd turns true, and Update snaps to the goal on the last
 * step. SetMagnification jumps straight to a size without animating.
 */
using UnityEngine;
using System;
using FennoRo.CameraParameter;

namespace FennoRo.CameraBehavior
{
	public class ZoomCameraBehaviour
	{
        private bool isZoom;

		private float targetMagnification;
		
		private ZoomParameter param;

        public ZoomCameraBehaviour(ZoomParameter _param)
		{
			param = _param;
			Magnification = 1.0f;
			CurrentSize = _param.BasePosition.z;
		}
		
		public float Magnification { get; protected set; }
		
		public float CurrentSize { get; protected set; }
		
		public float Speed { get; protected set; }
		
		/// <summary>
		/// Reading this clamps Magnification down to the maximum before comparing, so the getter
		/// itself can change Magnification.
		/// </summary>
		public bool IsMagnificationMax
		{
			get
			{
				if(Magnification > param.MagnificationMax)
				{
					Magnification = param.MagnificationMax;
				}
				
				return Magnification == param.MagnificationMax;
			}
		}
		
		public bool IsMagnificationMin
		{
			get
			{
				if(Magnification < param.MagnificationMin)
				{
					Magnification = param.MagnificationMin;
				}
				
				return Magnification == param.MagnificationMin;
			}
		}
		
		public float GetSizeMax()
		{
			return param.BasePosition.z;
		}
		
		public Vector3 GetBasePosition()
		{
			return param.BasePosition;
		}
		
		public void SetTargetMagnification(float magnification)
		{
			magnification = Mathf.Clamp(magnification,param.MagnificationMin,param.MagnificationMax);
			targetMagnification = magnification;
			// Example: BasePosition.z 10, TargetPosition.z 0, current size 10 and goal 2 give a
			// goal size of 5 and a distance of −5; with MoveTime 0.2, Speed is −25.
			Speed = GetDistanceToTargetMagnification() / param.MoveTime;
			isZoom = true;
		}
		
		public float GetDistanceToTargetMagnification()
		{
			float distance = param.TargetPosition.z - param.BasePosition.z;
			float size_gol = -(distance) / targetMagnification;

			float gol_distance = size_gol - this.CurrentSize;
			
			return gol_distance;
		}
		
		
		public void Update(float update)
		{
			if(!isZoom) return;

			float size_gol = (param.BasePosition.z - param.TargetPosition.z) / targetMagnification;
			
			CurrentSize += update;
			float distance_now = param.BasePosition.z - param.TargetPosition.z;
			Magnification = (float)(distance_now / CurrentSize);
			
			// Finishes once the goal is closer than one step, so the last step lands exactly on
			// the goal size.
			if(Math.Abs(size_gol - CurrentSize) < Math.Abs(update))
			{
				Magnification = targetMagnification;
				CurrentSize = size_gol; 
				isZoom = false;
			}
		}
		
		public bool IsEnd()
		{
			return !isZoom;
		}
		

		public void SetMagnification(float magnification)
		{
			magnification = Mathf.Clamp(magnification,param.MagnificationMin,param.MagnificationMax);
			CurrentSize = (param.BasePosition.z - param.TargetPosition.z) / magnification;
			Magnification = (float)(magnification);
		}
	}
}
