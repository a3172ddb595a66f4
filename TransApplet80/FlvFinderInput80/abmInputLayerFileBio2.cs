using System;
using System.Windows.Forms;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    /// <summary>
    /// FileInput is an ASCII file containing multiple lines.  Each line is:
    /// the absolute path/name of the training image, 
    /// Bio Abm Id, x, y, w, and h of the biometrics object in that image.
    /// </summary>
    class abmInputLayerFileBio2 : abmInputLayerFileLow
    {
        FlvFinderInput80 owner;

        bool canPrint = false;


        /// <summary>
        /// This constructor defines the Parent object.
        /// </summary>
        /// <param name="owner1"></param>
        public abmInputLayerFileBio2(FlvFinderInput80 owner1) :
            base(owner1)
        {
            // The base class receives the same parent; this copy keeps it for the validation steps
            // in this class.
            owner = owner1;
        }

        /// <summary>
        /// input file is passed in.
        /// </summary>
        public void setFileInput(string sKeySegment1)
        {
            // Status starts true so each step below can only clear it; every later check reads
            // this one flag.
            owner.abmil.setFileInputNameStatus(true);
            owner.abmil.setFileInputPointer(0);

            // Trim throws if the argument is null, so the null test in step2 is never reached with
            // a null here.
            string sTmp = sKeySegment1.Trim();

            step2(sTmp);
            if (owner.abmil.getFileInputNameStatus() == false)
                return;

            // Only a leading ".\" is rewritten; other relative forms are left for File.Exists to
            // resolve against the current directory.
            sTmp = step3(sTmp);

            step4(sTmp);
            if (owner.abmil.getFileInputNameStatus() == false)
                return;

            step5(sTmp);

            // Steps 6 to 12 come from the base class and read the name stored by step5, so step5
            // must run first.
            step6_getContent(sTmp);
            if (owner.abmil.getFileInputNameStatus() == false)
                return;

            // the initial processing is done, proceed with reading

            step7_AssignLine(sTmp, NLines);
            if (owner.abmil.getFileInputNameStatus() == false)
                return;

            N = step8_readN();
            if (owner.abmil.getFileInputNameStatus() == false)
                return;

            step9_getBlockCount();
            if (owner.abmil.getFileInputNameStatus() == false)
                return;

            step10_getBlock();
            if (owner.abmil.getFileInputNameStatus() == false)
                return;


            step12_Restructure();

            if (owner.abmil.getFileInputNameStatus() == false)
                return;

            // canPrint is always false here, so the printout is skipped.
            if (canPrint)
                step11_print();

            // The list is handed over only after every step has kept the status true.
            owner.abmil.setFileInputNameStatus(true);
            owner.abmil.setFileInputList(blocks);
        }

        /// <summary>
        /// step 2: check if key segment is essentially empty
        /// </summary>
        /// <param name="sKeySegment1"></param>
        void step2(string sKeySegment1)
        {
            // Both tests run even after the first fails; the message is simply set again.
            if (sKeySegment1 == null)
            {
                owner.abmil.setFileInputNameStatus(false);
                owner.ftbConsole.setText("Selected input file does not exist!\n");
            }
            // After Trim, " " and "  " cannot occur; "nullnull" is rejected as an empty selection.
            if (sKeySegment1.CompareTo("") == 0 ||
                sKeySegment1.CompareTo(" ") == 0 ||
                sKeySegment1.CompareTo("  ") == 0 ||
                sKeySegment1.CompareTo("nullnull") == 0 ||
                sKeySegment1.Length == 0)
            {
                owner.abmil.setFileInputNameStatus(false);
                owner.ftbConsole.setText("Selected input file does not exist!\n");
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
            // Strings shorter than two characters cannot start with ".\" and Substring(0, 2) would
            // throw on them.
            if (sTmp.Length < 2)
                return sTmp;
            string sT1 = sTmp.Substring(0, 2);
            string sT2 = sTmp.Substring(2, sTmp.Length - 2);
            if (sT1.CompareTo(@".\") == 0)
            {
                string t = System.IO.Directory.GetCurrentDirectory();
                // For example ".\clips\a.txt" in "C:\work" becomes "C:\work\clips\a.txt".
                return t + @"\" + sT2;
            }
            return sKeySegment1;
        }

        /// <summary>
        /// step 4: check if file exist
        /// </summary>
        /// <param name="sTmp"></param>
        void step4(string sTmp)
        {
            if (System.IO.File.Exists(sTmp) == false)
            {
                owner.abmil.setFileInputNameStatus(false);
                owner.ftbConsole.setText("Selected input file does not exist!\n");
            }
        }

        /// <summary>
        /// step 5: update file
        /// </summary>
        /// <param name="sTmp"></param>
        void step5(string sTmp)
        {
            owner.abmil.setFileInputName(sTmp);
            owner.abmil.setFileInputNameStatus(true);
            owner.ftbConsole.setText("Set input file.\n");
        }
   }
}
