namespace FennoRo.Views
{
    public class FacilityAnimationParameters
    {
        public int Frames;
        public float Framerate;

        public FacilityAnimationParameters(int frames, float framerate)
        {
            this.Frames = frames;
            this.Framerate = framerate;
        }
    }
}
