using System;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    /// <summary>
    /// This class is to parse a tab-delimited line of text into:
    /// (a) path, (b) name, (c) ID, (d) x, (e) y, (f) w, and (g) h
    /// </summary>
    class pathNameIDXYWH
    {
        int x;
        int y;
        int w;
        int h;
        bool fileExist;
        string path = "";
        string name = "";
        string absolutePath = "";
        string ID = "";

        string line = "";
        char delimiter = '\t';

        string noFile = "NoFile";

        string message = "";
        
        /// <summary>
        /// The constructor 
        /// </summary>
        public pathNameIDXYWH()
        {
        }
        /// <summary>
        /// setData with exiting
        /// copy the \.\ to absolute path
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public bool setData( string s)
        {
            line = s;
            string t = line;
            // A line of exactly ".\" is left unchanged because the test needs more than two
            // characters.
            if (t.Length > 2)
            {
                string tmp1 = t.Substring(0, 2);
                if (tmp1.CompareTo(@".\") == 0)
                {
                    // This local x hides the field x only inside this block.
                    string x = System.IO.Directory.GetCurrentDirectory();
                    string tmp2 = t.Substring(2, t.Length - 2);
                    // For example ".\a.flv\tid\t1\t2\t3\t4" in "C:\work" becomes
                    // "C:\work\a.flv\tid\t1\t2\t3\t4".
                    line = x + @"\" + tmp2;
                }
            }
           //
            bool b = process();
            return b;
        }

        /// <summary>
        /// the logic is to break up line into
        /// path/name.ext (a) \t
        /// name.txt (b) \t
        /// x, (c) \t
        /// y, (d) \t
        /// w (e) \t
        /// h (f)
        /// </summary>
        /// <returns></returns>
        bool process()
        {
            // a stays 0, so each "b < a" test only catches a missing tab (IndexOf returning -1).
            int a = 0;
            int b = 0;

            string t;
            string s = line;
            try
            {
                // initiate before each process should
                // be done offline e.g., process in traindata
                // should be started from init
                // but for the genric process here, it is here
                init();

                //(a) begin step 1: path/name
                b = s.IndexOf(delimiter);
                if (b < a)
                    return false;
                // With a = 0, Substring(a, b) takes the first b characters, the text before the
                // first tab.
                t = s.Substring(a, b);

                //  (b) begin step 2: Abm name
                s = s.Substring(b + 1);
                absolutePath = t.Trim();
                fileExist = System.IO.File.Exists(absolutePath);

                // A missing file stops parsing before the ID or coordinates are read.
                if (fileExist == false)
                    return false;
                path = getDirectory(absolutePath);
                name = getFileName(absolutePath);

                //(c) begin step 3: , delimiter, must be found without failure
                b = s.IndexOf(delimiter);
                if (b < a)
                    return false;
                // The second field is the ID; a line needs five tabs in all to reach h.
                t = s.Substring(0, b);
    
              //  (d) begin step 4: Abm ID
                s = s.Substring(b + 1);
                ID = t.Trim();

                //(e) begin step 5: , delimiter, must be found without failure
                b = s.IndexOf(delimiter);
                if (b < a)
                    return false;

                t = s.Substring(0, b);
      
                //(f) begin step 6: x coordinate
                s = s.Substring(b + 1);
                try
                {
                    // Parse fails on empty or non-numeric text and on values outside the Int32
                    // range; the line is then rejected.
                    x = Int32.Parse(t.Trim());
                }
                catch
                {
                    return false;
                }
            
                //(g) begin step 7: , delimiter, must be found without failure
                b = s.IndexOf(delimiter);
                if (b < a)
                    return false;
                t = s.Substring(0, b);
             
                //(h) begin step 8: y coordinate
                s = s.Substring(b + 1);
                try
                {
                    y = Int32.Parse(t.Trim());
                }
                catch
                {
                    return false;
                }
            

                //(i) begin step 9: , delimiter, must be found without failure
                b = s.IndexOf(delimiter);
                if (b < a)
                    return false;
                t = s.Substring(0, b);

                //(h) begin step 8: w - width
                s = s.Substring(b + 1);
                try
                {
                    w = Int32.Parse(t.Trim());
                }
                catch
                {
                    return false;
                }

                // (k) begin step 9: 
                t = s;
              
                //(l) begin step 8: h - height
                try
                {
                    // For example "C:\a.flv\tA1\t10\t20\t30\t40" gives ID "A1", x 10, y 20, w 30,
                    // h 40.
                    h = Int32.Parse(t.Trim());
                }
                catch
                {
                    return false;
                }
            }
            catch
            {
                // Only the last tab position is kept, in a private field.
                this.appendText(" a = " + a + " b = " + b + "\n");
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
        string getDirectory(string s)
        {
            if (fileExist == false)
            {
                return noFile;
            }

            System.IO.FileInfo a = new System.IO.FileInfo(s);
            // The trailing separator is added so a file name can be appended directly.
            return a.DirectoryName +"\\";
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        string getFileName(string s)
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
        void init()
        {
            fileExist = false;
            path = noFile;
            name = noFile;
            absolutePath = noFile;
            ID= "NA";
            x = 0;
            y = 0;
            w=0;
            h=0;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        public bool getFileExist()
        {
            return fileExist;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        public int getX()
        {
            return x;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        public int getY()
        {
            return y;
        }
        /// <summary>
        /// rtrn description
        /// </summary>
        public int getW()
        {
            return w;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        public int getH()
        {
            return h;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        public string getID()
        {
            return ID;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        public string getAbsolutePath()
        {
            return absolutePath;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        public string getName()
        {
            return name;
        }

        /// <summary>
        /// rtrn description
        /// </summary>
        public string getPath()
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
