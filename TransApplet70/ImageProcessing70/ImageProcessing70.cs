namespace Peldador.TransApplet70.ImageProcessing70
{
    /// <summary>
    /// The image processing filter; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class ImageProcessing70
    {
        public ImageProcessing70()
        {
        }
    }
}
