/*
 * Disposable animated object exposing liveness, position, and left/right and up/down facing.
 */
namespace FennoRo.Models
{
	public interface IAnimationObject : System.IDisposable
	{
		bool IsAlive { get; }
		void SetPosition(float x, float y);
		void SetDirection(bool isRight, bool isUp);
	}
}
