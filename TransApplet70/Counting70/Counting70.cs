using System.Windows.Forms;

namespace Peldador.TransApplet70.Counting70
{
    /// <summary>
    /// The counting component; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class Counting70
    {
        private RichTextBox display;
        private ImageProcessing70.ImageProcessing70 imageProcessingFilter;
        private ReductionFilter70.ReductionFilter70 reductionFilter;

        public Counting70(RichTextBox display1, ImageProcessing70.ImageProcessing70 imageProcessingFilter1, ReductionFilter70.ReductionFilter70 reductionFilter1)
        {
            display = display1;
            imageProcessingFilter = imageProcessingFilter1;
            reductionFilter = reductionFilter1;
        }
    }
}
