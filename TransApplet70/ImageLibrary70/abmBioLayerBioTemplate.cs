/*
 * Holds one library signature: an int attribute array whose length is fixed by the constructor,
 * plus the ID, folder, file name and region fields kept as the strings read from a library line.
 * ImageLibrary.parse fills it, and the scoring code reads attributes by index through get and
 * getM.
 */
using System;

namespace Peldador.TransApplet70.ImageLibrary70
{
    /// <summary>
    /// One signature as the engines compare it: its attributes and the image region they describe.
    /// </summary>
    public class abmBioLayerBioTemplate
    {
        private int[] data;
        private string dir = "";
        private string fileName = "";
        private string ID = "";
        private string imageX = "";
        private string imageY = "";
        private string imageW = "";
        private string imageH = "";

        public abmBioLayerBioTemplate(int n)
        {
            data = new int[n];
        }

        /// <summary>
        /// Returns the array itself, so changes made through it alter the template.
        /// </summary>
        public int[] getData() { return data; }
        public int get(int i) { return data[i]; }
        /// <summary>
        /// Copies exactly data.Length values, so extra values are ignored and a shorter array makes
        /// Array.Copy throw.
        /// </summary>
        public void set(int[] values) { Array.Copy(values, data, data.Length); }
        public int getM() { return data.Length; }

        public string getDir() { return dir; }
        public void setDir(string s) { dir = s; }
        public string getFileName() { return fileName; }
        public void setFileName(string s) { fileName = s; }
        public string getID() { return ID; }
        public void setID(string s) { ID = s; }
        public string getImageX() { return imageX; }
        public void setImageX(string s) { imageX = s; }
        public string getImageY() { return imageY; }
        public void setImageY(string s) { imageY = s; }
        public string getImageW() { return imageW; }
        public void setImageW(string s) { imageW = s; }
        public string getImageH() { return imageH; }
        public void setImageH(string s) { imageH = s; }
    }
}
