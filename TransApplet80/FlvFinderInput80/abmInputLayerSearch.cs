using System;
using System.Windows.Forms;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    class abmInputLayerSearch
    {
        FlvFinderInput80 owner;

        /// <summary>
        /// This constructor defines the Parent object.
        /// </summary>
        /// <param name="owner1"></param>
        public abmInputLayerSearch(FlvFinderInput80 owner1)
        {
            owner = owner1;
        }

        /// <summary>
        /// search Dir is passed in.
        /// </summary>
        public void setSearchDir(string sKeySegment1)
        {
            // Status starts true so each step can only clear it; the early returns read this flag.
            owner.abmil.setSearchDirNameStatus(true);
            owner.abmil.setSearchDirPointer(0);

            // Trim throws if the argument is null before step2 can test for null.
            string sTmp = sKeySegment1.Trim();

            step2(sTmp);
            if (owner.abmil.getSearchDirNameStatus() == false)
                return;

            sTmp = step3(sTmp);
            // A directory ending in a separator still passes Directory.Exists.
            step4(sTmp);

            if (owner.abmil.getSearchDirNameStatus() == false)
                return;

            // The name is stored before the folder contents are checked, so it stays set even if
            // no video file is found.
            step5(sTmp);
            // step6 stores the unfiltered file list; step7 replaces it with the filtered one.
            step6(sTmp);
            if (owner.abmil.getSearchDirNameStatus() == false)
                return;

            step7(sTmp);
        }

        /// <summary>
        /// step 2: check if key segment is essentially empty
        /// </summary>
        /// <param name="sKeySegment1"></param>
        void step2(string sKeySegment1)
        {
            if (sKeySegment1 == null)
            {
                owner.abmil.setSearchDirNameStatus(false);
                owner.ftbConsole.setText("Selected search is empty!\n");
            }
            if (sKeySegment1.CompareTo("") == 0 ||
                sKeySegment1.CompareTo(" ") == 0 ||
                sKeySegment1.CompareTo("  ") == 0 ||
                sKeySegment1.CompareTo("nullnull") == 0 ||
                sKeySegment1.Length == 0)
            {
                owner.abmil.setSearchDirNameStatus(false);
                // This message names the training image although the search directory is being
                // checked.
                owner.ftbConsole.setText("Selected training image is empty!\n");
            }
        }

        /// <summary>
        /// step 3: Convert Relative to absolute path
        /// by simple concatenation
        /// </summary>
        /// <param name="sKeySegment1"></param>
        internal string step3(string sKeySegment1)
        {
            string sTmp = sKeySegment1;
            if (sTmp.Length < 2)
                return sTmp;
            string sT1 = sTmp.Substring(0, 2);
            string sT2 = sTmp.Substring(2, sTmp.Length - 2);
            if (sT1.CompareTo(@".\") == 0)
            {
                string t = System.IO.Directory.GetCurrentDirectory();
                return t + @"\" + sT2;
            }
            return sKeySegment1;
        }

        /// <summary>
        /// step 4: check if dir exist
        /// </summary>
        /// <param name="sTmp"></param>
        void step4(string sTmp)
        {
            if (System.IO.Directory.Exists(sTmp) == false)
            {
                owner.abmil.setSearchDirNameStatus(false);
                owner.ftbConsole.setText("Selected directory does not exist!\n");
            }
        }

        /// <summary>
        /// step 5: update dir
        /// </summary>
        /// <param name="sTmp"></param>
        void step5(string sTmp)
        {
            owner.abmil.setSearchDirName(sTmp);
            owner.abmil.setSearchDirNameStatus(true);
            owner.ftbConsole.setText("Set search directory.\n");
        }

        /// <summary>
        /// step 6: check if there are image files
        /// </summary>
        /// <param name="sTmp"></param>
        void step6(string sTmp)
        {
            // GetFiles lists only the top folder, not subfolders.
            string[] sList = System.IO.Directory.GetFiles(sTmp);
            if (sList.Length == 0)
            {
                owner.abmil.setSearchDirNameStatus(false);
                owner.ftbConsole.setText("Search folder contains 0 images!\n");
                return;
            }
            owner.abmil.setSeachDirList(sList);
        }

        /// <summary>
        /// check if the file is an image:
        /// Step 1: if it is an imge, and
        /// Step 2: if it exists
        /// </summary>
        /// <param name="sTmp"></param>
        bool checkFile(string sTmp)
        {
            // Only the file extension is checked; the content is not read.
            if (owner.abmif.imageStatus(sTmp) == false)
            {
                return false;
            }
            //
            if (System.IO.File.Exists(sTmp) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// step 7: keep only the image files
        /// </summary>
        /// <param name="sTmp"></param>
        void step7(string sTmp)
        {
            // The folder is read again, so files added or removed since step6 are seen here.
            string[] sList = System.IO.Directory.GetFiles(sTmp);

            int i1 = 0;
            // First pass counts the matches so the result array can be sized exactly.
            for (int i=0;i< sList.Length;i++)
            {
                if (checkFile(sList[i]) == true)
                    i1 = i1 + 1;
            }
            if (i1 == 0)
            {
                owner.abmil.setSearchDirNameStatus(false);
                owner.ftbConsole.setText("Search folder contains 0 images!\n");
                return;
            }

            //
            string[] sL2 = new string[i1];
            // Second pass fills the array; checkFile must give the same answers as in the first
            // pass or the index overruns or leaves nulls.
            i1 = 0;
            for (int i = 0; i < sList.Length; i++)
            {
                if (checkFile(sList[i]) == true)
                {
                    sL2[i1] = sList[i];
                    i1 = i1 + 1;
                }       
            }
            owner.abmil.setSeachDirList(sL2);
        }
    }
}
