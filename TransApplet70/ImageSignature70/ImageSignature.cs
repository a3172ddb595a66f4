using System.Linq;

namespace Peldador.TransApplet70.ImageSignature70
{
    /// <summary>
    /// The signature of an image region: a status above 0 when valid, and its attributes.
    /// SignatureGenerator fills the fields.
    /// </summary>
    public class ImageSignature
    {
        internal int status;
        internal int[] attributes = new int[0];
        internal string path = "";
        internal string name = "";
        internal string ID = "";
        internal string x = "0";
        internal string y = "0";
        internal string w = "0";
        internal string h = "0";

        public int getStatus() { return status; }
        public int[] getSignatureAttributes() { return attributes; }

        /// <summary>
        /// The image's folder, with its trailing separator.
        /// </summary>
        public string getImagePath() { return path; }
        public string getImageName() { return name; }
        public string getID() { return ID; }
        public string getImageX() { return x; }
        public string getImageY() { return y; }
        public string getImageW() { return w; }
        public string getImageH() { return h; }

        /// <summary>
        /// ID, path, name, x, y, w, h, status and the attributes on one line, split by tabs.
        /// </summary>
        public string toString() { return join(new[] { ID, path, name, x, y, w, h, "" + status }); }

        /// <summary>
        /// The signature's line of a library file: as toString, without the status.
        /// </summary>
        internal string toLibraryLine() { return join(new[] { ID, path, name, x, y, w, h }); }

        private string join(string[] fields)
        {
            return string.Join("\t", fields.Concat(attributes.Select(a => "" + a)));
        }
    }
}
