using System;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    /// <summary>
    /// This class is to parse a text line into:
    /// (a) path, (b) name, (c) ID, (d) x, (e) y, (f) w, and (g) h
    /// This should be the direct parent class of "objecAbm"
    /// This parent class is also useful in parsing the internet image path
    /// eventually this should replace "PathXYWH"
    /// </summary>

    class pathNameIDXYWH1
    {
        bool fileExist;
        string path = "";
        string name = "";
        string absolutePath = "";
        string ID = "";
        string x = "0";
        string y = "0";
        string w = "0";
        string h = "0";
        string line = "";
        string noFile = "NoFile";
        string message = "";

        public pathNameIDXYWH1()
        {
        }

        /// <summary>
        /// initiate the below public fields before procesing the argument
        /// </summary>
        private void init()
        {
            path = noFile;
            name = noFile;
            absolutePath = noFile;
            ID = "NA";
            x = "0";
            y = "0";
            w = "0";
            h = "0";
        }

        /// <summary>
        /// receives a text line and start process..
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        protected bool setData(string s)
        {
            // The whole line is treated as a file path; no tab fields are read by this class.
            line = s;
            //
            bool i = process();
            return i;
        }

        /// <summary>
        /// perform steps 1 - 7 with return limits 1+1 + 3 exit points.
        /// </summary>
        /// <returns></returns>
        protected bool process()
        {
            try
            {
                // Reset first so a failed line leaves "NoFile"/"NA" and zero coordinates, not the
                // previous line's values.
                init();
                //
                absolutePath = line.Trim();
                // If the file is missing, path and name keep their "NoFile" values from init.
                fileExist = System.IO.File.Exists(absolutePath);
                if (fileExist == false)
                {
                    return false;
                }
                path = this.getDirectory(absolutePath);
                name = this.getFileName(absolutePath);
                //psuedo the ID - this can be changed in the future
                int k = name.LastIndexOf('.');
                // For example "clip01.flv" gives the ID "clip01"; a name with no dot is the ID whole.
                ID = k < 0 ? name : name.Substring(0, k); //take away extension

            }
            catch (Exception e)
            {
                // The exception text is kept only in a private field and is overwritten by the
                // next one.
                this.appendText( e.ToString()+"\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// path is the term that is used in this system in place of
        /// director, i.e., C:\Peldador\Data\ including last delimiter
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        protected string getDirectory(string s)
        {
            if (fileExist == false)
            {
                return noFile;
            }

            System.IO.FileInfo a = new System.IO.FileInfo(s);
            // The trailing separator is added so a file name can be appended directly.
            return a.DirectoryName + "\\";
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        protected string getFileName(string s)
        {
            if (fileExist == false)
            {
                return noFile;
            }
            System.IO.FileInfo a = new System.IO.FileInfo(s);
            return a.Name;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <returns></returns>
        protected bool getFileExist()
        {
            return fileExist;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <returns></returns>
        protected string getX()
        {
            return x;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <returns></returns>
        protected string getY()
        {
            return y;
        }
        /// <summary>
        /// rtrn description
        /// </summary>
        /// <returns></returns>
        protected string getW()
        {
            return w;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <returns></returns>
        protected string getH()
        {
            return h;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <returns></returns>
        protected string getID()
        {
            return ID;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <returns></returns>
        protected string getAbsolutePath()
        {
            return absolutePath;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <returns></returns>
        protected string getName()
        {
            return name;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <returns></returns>
        protected string getPath()
        {
            return path;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <param name="s"></param>
        private void appendText(string s)
        {
            message= s;
        }
        /// <summary>
        /// rtrn description
        /// </summary>
        /// <param name="s"></param>
        private void setText(string s)
        {
            message= s;
        }

    }
}
