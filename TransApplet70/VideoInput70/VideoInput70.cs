namespace Peldador.TransApplet70.VideoInput70
{
    /// <summary>
    /// The video input component; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class VideoInput70
    {
        public VideoInput70()
        {
        }
    }
}
