using System.IO;
using System.Linq;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    /// <summary>
    /// The long search folder: the video files of a folder and of all its sub-folders, one list a
    /// folder, browsed as one collapsed list.
    /// </summary>
    class abmInputLayerLongSearch
    {
        FlvFinderInput80 owner;

        public abmInputLayerLongSearch(FlvFinderInput80 owner1)
        {
            owner = owner1;
        }

        /// <summary>
        /// long search Dir is passed in; the status stays false unless the folders hold a video
        /// file.
        /// </summary>
        public void setLongSearchDir(string sDir1)
        {
            owner.abmil.setLongSearchDirNameStatus(false);

            // Trim throws if the argument is null, as in abmInputLayerSearch.
            string sTmp = sDir1.Trim();
            if (sTmp.Length == 0)
            {
                owner.ftbConsole.setText("Selected search is empty!\n");
                return;
            }

            // A leading ".\" is taken from the current directory, by the search layer's own step.
            sTmp = owner.abmil.abmsr.step3(sTmp);

            if (!Directory.Exists(sTmp))
            {
                owner.ftbConsole.setText("Selected directory does not exist!\n");
                return;
            }

            string[] dirs = new[] { sTmp }.Concat(Directory.GetDirectories(sTmp, "*", SearchOption.AllDirectories)).ToArray();
            string[][] lists = dirs.Select(d => Directory.GetFiles(d).Where(owner.abmif.imageStatus).ToArray()).ToArray();
            string[] all = owner.abmil.getListCollaped(lists);
            if (all.Length == 0)
            {
                owner.ftbConsole.setText("Search folder contains 0 images!\n");
                return;
            }

            owner.abmil.setLongSearchDirName(sTmp);
            owner.abmil.setLongSearchDirList(dirs);
            owner.abmil.setLongSeachDirFileList(lists);
            owner.abmil.setLongSeachDirFileListCollaped(all);
            owner.abmil.setLongSearchDirNameStatus(true);
            owner.ftbConsole.setText("Set long search directory.\n");
        }
    }
}
