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
        FlvFinderInput80 p1;

        public abmInputLayerLongSearch(FlvFinderInput80 a1)
        {
            p1 = a1;
        }

        /// <summary>
        /// long search Dir is passed in; the status stays false unless the folders hold a video
        /// file.
        /// </summary>
        public void setLongSearchDir(string sDir1)
        {
            p1.abmil.setLongSearchDirNameStatus(false);

            // Trim throws if the argument is null, as in abmInputLayerSearch.
            string sTmp = sDir1.Trim();
            if (sTmp.Length == 0)
            {
                p1.ftbConsole.setText("Selected search is empty!\n");
                return;
            }

            // A leading ".\" is taken from the current directory, by the search layer's own step.
            sTmp = p1.abmil.abmsr.step3(sTmp);

            if (!Directory.Exists(sTmp))
            {
                p1.ftbConsole.setText("Selected directory does not exist!\n");
                return;
            }

            string[] dirs = new[] { sTmp }.Concat(Directory.GetDirectories(sTmp, "*", SearchOption.AllDirectories)).ToArray();
            string[][] lists = dirs.Select(d => Directory.GetFiles(d).Where(p1.abmif.imageStatus).ToArray()).ToArray();
            string[] all = p1.abmil.getListCollaped(lists);
            if (all.Length == 0)
            {
                p1.ftbConsole.setText("Search folder contains 0 images!\n");
                return;
            }

            p1.abmil.setLongSearchDirName(sTmp);
            p1.abmil.setLongSearchDirList(dirs);
            p1.abmil.setLongSeachDirFileList(lists);
            p1.abmil.setLongSeachDirFileListCollaped(all);
            p1.abmil.setLongSearchDirNameStatus(true);
            p1.ftbConsole.setText("Set long search directory.\n");
        }
    }
}
