/*
 * Builds the text of status and help messages in two separate ways that share no state. setMassage
 * and appendMassage build a free-form message in a StringBuilder, which the parameterless
 * getMessage reads back. getMessage(i, x, s) instead picks canned text by a numeric code and keeps
 * it in a string field. Many codes are declared below, but only the ones handled by the switch
 * produce text.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    class abmInputLayerMessage
    {
        /// <summary>
        /// Codes 101 to 105 name settings; among the codes in the 200s and 300s, only C_B_inputHelp
        /// has a case in getMessage(i, x, s).
        /// </summary>
        const int C_trainFileName = 101;
        const int C_searchDirName = 102;
        const int C_fileInputName = 103;

        //this is now obsolete
        const int C_dirType = 104;

        //this is now obsolete
        const int C_fileType = 105;

        const int C_seachDirList = 201;
        const int C_longSeachDirList = 202;
        const int C_fileInputList = 203;

        const int C_T_likeSeg = 301;
        const int C_T_fromD = 302;
        const int C_T_fileinput = 303;

        const int C_B_browseSelD = 304;
        const int C_B_browseLikeSeg = 305;
        const int C_B_fileinput = 306;
        const int C_B_trainShow = 307;

        //this is now obsolete
        const int C_B_dirType = 308;

        const int C_B_inputHelp = 309;

        const int C_B_dirShowFirst = 310;
        const int C_B_dirShowNext = 311;

        //this is now obsolete
        const int C_B_fileexetype = 312;

        const int C_B_fileShowFirst = 313;
        const int C_B_fileShowNext = 314;
        const int C_B_fileDisplay = 315;

        /// <summary>
        /// Holds the last text chosen by getMessage(i, x, s). A code without a case leaves it
        /// unchanged, so that call returns the previous message, or an empty string before any
        /// match.
        /// </summary>
        string theMessage = "";
        /// <summary>
        /// Starts empty, so getMessage() returns an empty string until something is set or
        /// appended.
        /// </summary>
        StringBuilder theBuffer = new StringBuilder();

        /// <summary>
        /// initiate the information on Buttons, 
        /// and labels, including built-in messages
        /// </summary>
        public abmInputLayerMessage()
        {
        }

        /// <summary>
        /// set message
        /// </summary>
        public void setMassage(string s)
        {
            theBuffer = null;
            // Replaces the whole buffer, discarding any text appended before.
            theBuffer = new StringBuilder(s);
        }
        /// <summary>
        /// add message
        /// </summary>
        public void appendMassage(string s)
        {
            theBuffer.Append(s);
        }
        /// <summary>
        /// rtrn message
        /// </summary>
        public string getMessage()
        {
            return theBuffer.ToString();
        }
        /// <summary>
        /// rtrn message
        /// </summary>
        public string getMessage(int i, int x, int s)
        {
            // For example getMessage(101, 0, 5) yields "Set Training File Name: 5", because string
            // concatenation turns the int s into text.
            int k = i;
            switch (k)
            {
                case C_trainFileName:
                    theMessage = "Set Training File Name: " + s;
                    break;
                case C_searchDirName:
                    theMessage = "Set Search Directory Name: " + s;
                    break;

                case C_fileInputName:
                    theMessage = "Set Input Filer Name: " + s;
                    break;

                case C_dirType:
                    
                        // Only x equal to 1 selects Long; every other value, including 0 and
                        // negatives, selects Short.
                        if (x == 1)
                    {
                        theMessage = "Set Search Directory Type: Long";
                     }
                    else
                    {
                        theMessage = "Set Search Directory Type: Short";
                    }
                    break;
                case C_fileType:
                    if (x == 1)
                    {
                        theMessage = "Set File Input Type: First vs. Rest";
                    }
                    else
                    {
                        theMessage = "Set File Input Type: Everyone vs. Everyone";
                    }
                    break;

                case C_B_inputHelp:
                    theMessage = "To enter training image (jpg/gif): "+
                       "\n\t click KeySegment button."+
                       "\nTo enter search data: "+
                       "\n\t (1) Directory Input (Click Search Dir Button);"+
                       "\n\t (2) File Input (Click File Input Button)."+
                       "\nDirectory Input Type: " +
                       "\n\t (1) Short: Search single directory;"+
                       "\n\t (2) Long: Search All sub-directories;"+
                       "\nFile Input Type:  " +
                       "\n\t (1) First matches the rest;" +
                       "\n\t (2) Everyone matches everyone\n.";
                    break;
                default: break;
            }
            return theMessage;
        }

    }
}
