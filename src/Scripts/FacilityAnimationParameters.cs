/*
 * Carries an integer frame count and a float frame rate, both assigned straight from the
 * constructor's arguments.
 */
namespace FennoRo.Views
{
    public class FacilityAnimationParameters
    {
        public int Frames;
        public float Framerate;

        public FacilityAnimationParameters(int width, float commonInterval)
        {
            this.Frames = width;
            this.Framerate = commonInterval;
        }
    }
}
