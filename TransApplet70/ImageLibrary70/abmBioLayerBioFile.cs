using System.IO;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.ImageLibrary70
{
    /// <summary>
    /// Shows a text file, such as a generated result, in the display.
    /// </summary>
    public class abmBioLayerBioFile
    {
        private MessageWindow msg;

        public abmBioLayerBioFile(MessageWindow msg1)
        {
            msg = msg1;
        }

        public bool openFile(string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            msg.appendText(File.ReadAllText(fileName));
            return true;
        }
    }
}
