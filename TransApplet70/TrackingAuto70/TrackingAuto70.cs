using System.Windows.Forms;

namespace Peldador.TransApplet70.TrackingAuto70
{
    /// <summary>
    /// The automatic tracking component; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class TrackingAuto70
    {
        private ImageProcessing70.ImageProcessing70 imageProcessingFilter;
        private ReductionFilter70.ReductionFilter70 reductionFilter;
        private OutputTracking70.OutputTracking70 outputTracking;
        private RichTextBox display;

        public TrackingAuto70(ImageProcessing70.ImageProcessing70 imageProcessingFilter1, ReductionFilter70.ReductionFilter70 reductionFilter1, OutputTracking70.OutputTracking70 outputTracking1, RichTextBox display1)
        {
            imageProcessingFilter = imageProcessingFilter1;
            reductionFilter = reductionFilter1;
            outputTracking = outputTracking1;
            display = display1;
        }
    }
}
