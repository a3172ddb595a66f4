using System;
using System.IO;

namespace Peldador.TransApplet70.Helper70
{
    /// <summary>
    /// One output text file: open, print line by line, close. Failures are told through msg.
    /// </summary>
    public class abmFile
    {
        private MessageWindow msg;
        private StreamWriter writer;

        public abmFile(MessageWindow msg1)
        {
            msg = msg1;
        }

        public bool open(string fileName)
        {
            try
            {
                writer = new StreamWriter(fileName);
                return true;
            }
            catch (Exception e)
            {
                msg.appendText("Cannot open " + fileName + ": " + e.Message + "\n");
                return false;
            }
        }

        public void print(string s)
        {
            if (writer != null)
                writer.WriteLine(s);
        }

        /// <summary>
        /// True only when a file was open and is now closed.
        /// </summary>
        public bool outputClose()
        {
            if (writer == null)
                return false;
            writer.Close();
            writer = null;
            return true;
        }
    }
}
