/*
 * Checks a training image path given as text and, if it passes, records it as the training file on
 * the owner's shared abmil object. setKeySegment runs the steps in order: trim the text, reject
 * blank input, expand a leading ".\" against the current directory, test the image format and
 * existence, then store the name. Each step reports failure only by clearing the train-file status
 * flag on owner.abmil and writing to the console. The caller therefore tests that flag after each
 * step and stops at the first failure.
 */
using System;
using System.Windows.Forms;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    class abmInputLayerTrain
    {
        FlvFinderInput80 owner;

        /// <summary>
        /// This constructor defines the Parent object.
        /// </summary>
        /// <param name="owner1"></param>
        public abmInputLayerTrain(FlvFinderInput80 owner1)
        {
            owner = owner1;
        }

        /// <summary>
        /// key segment is passed in.
        /// </summary>
        public void setKeySegment(string sKeySegment1)
        {
            // The flag is reset to true first so that a failure left by an earlier call does not
            // stop this one.
            owner.abmil.setTrainFileNameStatus(true);

            string sTmp = sKeySegment1.Trim();

            step2(sTmp);
            if (owner.abmil.getTrainFileNameStatus() == false)
                return;

            sTmp = step3(sTmp);
            step4(sTmp);

            if (owner.abmil.getTrainFileNameStatus() == false)
                return;

            step5(sTmp);
        }

        /// <summary>
        /// step 2: check if key segment is essentially empty
        /// </summary>
        /// <param name="sKeySegment1"></param>
        void step2(string sKeySegment1)
        {
            if (sKeySegment1 == null)
            {
                owner.abmil.setTrainFileNameStatus(false);
                owner.ftbConsole.setText("Selected training image is empty!\n");
            }
            // Rejects the empty string and the literal "nullnull" as well as blank text.
            if (sKeySegment1.CompareTo("") == 0 ||
                sKeySegment1.CompareTo(" ") == 0 ||
                sKeySegment1.CompareTo("  ") == 0 ||
                sKeySegment1.CompareTo("nullnull") == 0 ||
                sKeySegment1.Length == 0)
            {
                owner.abmil.setTrainFileNameStatus(false);
                owner.ftbConsole.setText("Selected training image is empty!\n");
            }
        }

        /// <summary>
        /// step 3: Convert Relative to absolute path
        /// by simple concatenation
        /// </summary>
        /// <param name="sKeySegment1"></param>
        string step3(string sKeySegment1)
        {
            string sTmp = sKeySegment1;
            if (sTmp.Length < 2)
                return sTmp;
            string sT1 = sTmp.Substring(0, 2);
            string sT2 = sTmp.Substring(2, sTmp.Length - 2);
            // For example ".\clip.flv" with current directory C:\Data becomes C:\Data\clip.flv.
            // Text shorter than two characters, or without that prefix, comes back unchanged.
            if (sT1.CompareTo(@".\") == 0)
            {
                string t = System.IO.Directory.GetCurrentDirectory();
                return t + @"\" + sT2;
            }
            return sKeySegment1;
        }

        /// <summary>
        /// step 4: check if image exist
        /// </summary>
        /// <param name="sTmp"></param>
        void step4(string sTmp)
        {
            // Both checks run even when the first fails, so either one alone clears the status.
            if (owner.abmif.imageStatus(sTmp) == false)
            {
                owner.abmil.setTrainFileNameStatus(false);
                owner.ftbConsole.setText("Selected file is not an image!\n");
            }
            //
            if (System.IO.File.Exists(sTmp) == false)
            {
                owner.abmil.setTrainFileNameStatus(false);
                owner.ftbConsole.setText("Selected training image does not exist!\n");
            }
        }

        /// <summary>
        /// step 5: update trainFile
        /// </summary>
        /// <param name="sTmp"></param>
        void step5(string sTmp)
        {
            owner.abmil.setTrainFileName(sTmp);
            owner.abmil.setTrainFileNameStatus(true);
            owner.ftbConsole.setText("Set training image.\n");
        }
    }
}
