namespace Peldador.TransApplet70.ImagePacket70
{
    /// <summary>
    /// The image packet the filters share; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class ImagePacket70
    {
        public ImagePacket70()
        {
        }
    }
}
