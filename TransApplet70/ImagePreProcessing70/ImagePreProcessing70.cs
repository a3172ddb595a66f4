using System.Windows.Forms;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    /// <summary>
    /// The image pre-processing filter; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class ImagePreProcessing70
    {
        private RichTextBox display;

        public ImagePreProcessing70(RichTextBox display1)
        {
            display = display1;
        }
    }
}
