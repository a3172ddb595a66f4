using System.Windows.Forms;
using Peldador.TransApplet70.ImageSignatureFilter70;

namespace Peldador.TransApplet70.UnsupervisedFilter70
{
    /// <summary>
    /// The unsupervised filter; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class UnsupervisedFilter
    {
        private ImageSignatureFilter signatureFilter;
        private RichTextBox display;

        public UnsupervisedFilter(ImageSignatureFilter signatureFilter1, RichTextBox display1)
        {
            signatureFilter = signatureFilter1;
            display = display1;
        }
    }
}
