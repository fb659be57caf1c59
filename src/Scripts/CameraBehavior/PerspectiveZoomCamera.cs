/*
 * Perspective zoom adapter that moves the camera rather than changing its field of view. The zoom
 * size follows the camera's z position, anchored at its position when constructed. Move advances
 * by Speed times frame time until the zoom ends. Unlike the orthographic version,
 * SetTargetMagnification replaces the target even mid-zoom.
 */
using UnityEngine;
using FennoRo.CameraParameter;

namespace FennoRo.CameraBehavior
{
	public class PerspectiveZoomCamera : IZoomCamera
	{
		private Camera camera;
		
        private ZoomCameraBehaviour zoom;

		public PerspectiveZoomCamera(Camera cam,ZoomParameter param)
		{
			// Mutates the passed parameter so the base position is the camera's starting position.
			param.BasePosition = cam.transform.position;
			zoom = new ZoomCameraBehaviour(param);
			this.camera = cam;
		}
		
		public void Update(float update)
		{
			zoom.Update(update);
			RivisionTranslate(update);
        }

		public void RivisionTranslate(float update)
		{
			Vector3 change = Vector3.zero;
			change.z = update;
			
			// For negative steps the x and y shift is the camera's offset from the base scaled by
			// step over z offset, so it slides along the line through the base; offset (2,0,−4)
			// with step −1 gives change (0.5,0,−1).
			if(update < 0)
			{
				Vector3 base_to_cam = camera.transform.position - zoom.GetBasePosition();
				change.x = base_to_cam.x * (update / base_to_cam.z);
				change.y = base_to_cam.y * (update / base_to_cam.z);
			}
			
			Debug.Log(change + ":" + zoom.GetBasePosition());
			
			// Translate without a space argument moves along the camera's local axes.
			camera.transform.Translate(change);
		}

		/// <summary>
		/// Move this instance.
		/// </summary>
		public void Move()
		{
			if(!zoom.IsEnd())
			{
				Update(zoom.Speed * Time.deltaTime);
			}
		}
		
		public void SetTargetMagnification(float magnification)
		{
			zoom.SetTargetMagnification(magnification);
		}
		
		public bool IsMagnificationMax()
		{
			return zoom.IsMagnificationMax;
		}
		
		public bool IsMagnificationMin()
		{
			return zoom.IsMagnificationMin;
		}
		
		public float GetMagnification()
		{
			return zoom.Magnification;
		}
		
		public bool IsEnd()
		{
			return zoom.IsEnd();
		}

		public void SetMagnification(float magnification)
		{
			//not use
		}
    }
}
