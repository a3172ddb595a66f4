/*
 * Keeps the display, image packet, reduction filter, signature filter, BioFilter and NeuralFilter
 * that its constructor receives, and no member of the class reads them back.
 */
using System.Windows.Forms;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.NeuralFilter70;

namespace Peldador.TransApplet70.NeuralNet70
{
    /// <summary>
    /// The neural net filter; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class NeuralNet70
    {
        private RichTextBox display;
        private ImagePacket70.ImagePacket70 imagePacket;
        private ReductionFilter70.ReductionFilter70 reductionFilter;
        private ImageSignatureFilter signatureFilter;
        private BioFilter bioFilter;
        private NeuralFilter neuralFilter;

        /// <summary>
        /// Stores each argument in its field as given, with no null check, so a null argument
        /// leaves that field null.
        /// </summary>
        public NeuralNet70(RichTextBox display1, ImagePacket70.ImagePacket70 imagePacket1, ReductionFilter70.ReductionFilter70 reductionFilter1, ImageSignatureFilter signatureFilter1, BioFilter bioFilter1, NeuralFilter neuralFilter1)
        {
            display = display1;
            imagePacket = imagePacket1;
            reductionFilter = reductionFilter1;
            signatureFilter = signatureFilter1;
            bioFilter = bioFilter1;
            neuralFilter = neuralFilter1;
        }
    }
}
