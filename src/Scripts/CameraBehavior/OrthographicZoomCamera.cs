/*
 * Orthographic zoom adapter that drives the camera's orthographicSize through a
 * ZoomCameraBehaviour. The zoom size is the orthographic size, so zooming to magnification m sets
 * the size to (starting size − TargetPosition.z) / m. Move advances by Speed times frame time
 * until the zoom ends.
 */
using UnityEngine;
using FennoRo.CameraParameter;

namespace FennoRo.CameraBehavior
{
	public class OrthographicZoomCamera : IZoomCamera
	{
		private Camera camera;

        private ZoomCameraBehaviour zoom;

		public OrthographicZoomCamera(Camera cam,ZoomParameter param)
		{
			// Writes into the passed parameter object itself, so the starting orthographic size
			// becomes the base size.
			param.BasePosition.z = cam.orthographicSize;
			zoom = new ZoomCameraBehaviour(param);
			this.camera = cam;
		}
		
		public void Update(float update)
		{
			zoom.Update(update);
			camera.orthographicSize = zoom.CurrentSize;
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
			// A new target is ignored while a zoom is still running.
			if(zoom.IsEnd())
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
			zoom.SetMagnification(magnification);
			camera.orthographicSize = zoom.CurrentSize;
		}
	}
}
