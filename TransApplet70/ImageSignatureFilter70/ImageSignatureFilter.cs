/*
 * Signature making comes from SignatureGenerator; this class only keeps the display, image packet
 * and three filters passed in. Batch70 and BioFilter call getLibrary and getSignature on it, which
 * come from the base.
 */
using System.Windows.Forms;
using Peldador.TransApplet70.SignatureGenerator70;

namespace Peldador.TransApplet70.ImageSignatureFilter70
{
    /// <summary>
    /// The signature generator as Dos70 builds it, on the image packet and filters it shares.
    /// </summary>
    public class ImageSignatureFilter : SignatureGenerator
    {
        /// <summary>
        /// These fields are private and nothing in this class reads them after the constructor.
        /// </summary>
        private RichTextBox display;
        private ImagePacket70.ImagePacket70 imagePacket;
        private ImagePreProcessing70.ImagePreProcessing70 imagePreProcessingFilter;
        private ImageProcessing70.ImageProcessing70 imageProcessingFilter;
        private ReductionFilter70.ReductionFilter70 reductionFilter;

        public ImageSignatureFilter(RichTextBox display1, ImagePacket70.ImagePacket70 imagePacket1,
            ImagePreProcessing70.ImagePreProcessing70 imagePreProcessingFilter1,
            ImageProcessing70.ImageProcessing70 imageProcessingFilter1, ReductionFilter70.ReductionFilter70 reductionFilter1)
        {
            display = display1;
            imagePacket = imagePacket1;
            imagePreProcessingFilter = imagePreProcessingFilter1;
            imageProcessingFilter = imageProcessingFilter1;
            reductionFilter = reductionFilter1;
        }
    }
}
