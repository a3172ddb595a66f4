using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    /// <summary>
    /// Owner of the input layer: the layer and its sub-layers reach the image format, the
    /// messages and each other through it.
    /// </summary>
    public class FlvFinderInput80
    {
        internal abmInputLayerImageFormat abmif;
        internal MessageWindow f;
        internal MessageWindow ftbConsole;
        internal abmInputLayer abmil;

        public FlvFinderInput80(RichTextBox display)
        {
            abmif = new abmInputLayerImageFormat();
            f = new MessageWindow(display);
            ftbConsole = new MessageWindow(display);
            // Made last: the sub-layers it builds are handed this owner.
            abmil = new abmInputLayer(this);
        }

    }
}
