using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    /// <summary>
    /// Owner of the input layer: the layer and its sub-layers reach the image format, the
    /// messages and each other through it, and its public methods hand on the layer's jobs.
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

        public void setTrainFile(string s) { abmil.abmtr.setKeySegment(s); }
        public void setSearchDir(string s) { abmil.abmsr.setSearchDir(s); }
        public void setLongSearchDir(string s) { abmil.abmls.setLongSearchDir(s); }
        public void setFileInput(string s) { abmil.abmfi.setFileInput(s); }
        public void setFileInputSegmented(string s) { abmil.abmfiseg.setFileInput(s); }
        public void setFileInputBio2(string s) { abmil.abmfi2.setFileInput(s); }

        public string getTrainFileName() { return abmil.getTrainFileName(); }
        public string getSearchDirFirst() { return abmil.getSearchDirFirst(); }
        public string getSearchDirNext() { return abmil.getSearchDirNext(); }
        public string getSearchDirPrevious() { return abmil.getSearchDirPrevious(); }
        public string getFirstImageLongDir() { return abmil.getFirstImageLongDir(); }
        public string getNextImageLongDir() { return abmil.getNextImageLongDir(); }
        public string getPreviousImageLongDir() { return abmil.getPreviousImageLongDir(); }
        public string getFileInputFirst() { return abmil.getFileInputFirst(); }
        public string getFileInputNext() { return abmil.getFileInputNext(); }
        public string getFileInputPrevious() { return abmil.getFileInputPrevious(); }
    }
}
