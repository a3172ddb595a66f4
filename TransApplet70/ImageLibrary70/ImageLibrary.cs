using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.ImageLibrary70
{
    /// <summary>
    /// A signature library, read from a file with one line a signature:
    /// ID, path, name, x, y, w, h and the attributes, split by tabs.
    /// </summary>
    public class ImageLibrary
    {
        private MessageWindow msg;
        private List<abmBioLayerBioTemplate> templates = new List<abmBioLayerBioTemplate>();

        public ImageLibrary(RichTextBox display)
        {
            msg = new MessageWindow(display);
        }

        /// <summary>
        /// Replaces the content with the file's; false, with the content kept, when the file is
        /// missing or a line does not parse. Blank lines are skipped.
        /// </summary>
        public bool load(string fileName)
        {
            if (!File.Exists(fileName))
            {
                msg.appendText("Library file, " + fileName + ", does not exist!\n");
                return false;
            }

            List<abmBioLayerBioTemplate> list = new List<abmBioLayerBioTemplate>();
            foreach (string line in File.ReadAllLines(fileName))
            {
                if (line.Trim().Length == 0)
                    continue;

                abmBioLayerBioTemplate t = parse(line);
                if (t == null)
                {
                    msg.appendText("Library file, " + fileName + ", has an invalid line: " + line + "\n");
                    return false;
                }
                list.Add(t);
            }

            templates = list;
            return true;
        }

        private static abmBioLayerBioTemplate parse(string line)
        {
            string[] f = line.Split('\t');
            if (f.Length < 8)
                return null;

            int[] a = new int[f.Length - 7];
            for (int i = 0; i < a.Length; i++)
                if (!int.TryParse(f[7 + i], out a[i]))
                    return null;

            abmBioLayerBioTemplate t = new abmBioLayerBioTemplate(a.Length);
            t.set(a);
            t.setID(f[0]);
            t.setDir(f[1]);
            t.setFileName(f[2]);
            t.setImageX(f[3]);
            t.setImageY(f[4]);
            t.setImageW(f[5]);
            t.setImageH(f[6]);
            return t;
        }

        public SignatureList getList() { return new SignatureList(templates); }
        public abmBioLayerBioTemplateArray get1() { return new abmBioLayerBioTemplateArray(templates); }

        /// <summary>
        /// There is no secondary store.
        /// </summary>
        public abmBioLayerBioTemplateArray2 get2() { return null; }

        public int getPrimaryLibraryLimit() { return templates.Count; }
        public int getSecondaryLibraryLimit() { return 0; }

        /// <summary>
        /// The pairs of signatures that a match file names, one "ID1 tab ID2" a line, in the library
        /// file a1File; lines with an ID the library lacks are skipped. Null, with a message, when
        /// a file cannot be read or no pair is left. Both trainings learn from these pairs.
        /// </summary>
        internal static List<abmBioLayerBioTemplate[]> readPairs(string a1File, string matchFile, RichTextBox display)
        {
            ImageLibrary lib = new ImageLibrary(display);
            if (!lib.load(a1File))
                return null;

            Dictionary<string, abmBioLayerBioTemplate> byID = new Dictionary<string, abmBioLayerBioTemplate>();
            foreach (abmBioLayerBioTemplate t in lib.templates)
                byID[t.getID()] = t;

            List<abmBioLayerBioTemplate[]> pairs = new List<abmBioLayerBioTemplate[]>();
            if (File.Exists(matchFile))
            {
                foreach (string line in File.ReadAllLines(matchFile))
                {
                    string[] ids = line.Split('\t');
                    if (ids.Length >= 2 && byID.TryGetValue(ids[0].Trim(), out abmBioLayerBioTemplate a)
                        && byID.TryGetValue(ids[1].Trim(), out abmBioLayerBioTemplate b))
                        pairs.Add(new[] { a, b });
                }
            }

            if (pairs.Count == 0)
            {
                lib.msg.appendText("Match file, " + matchFile + ", has no pair of " + a1File + "!\n");
                return null;
            }
            return pairs;
        }
    }
}
