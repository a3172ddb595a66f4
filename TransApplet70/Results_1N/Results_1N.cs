using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Results_1N
{
    /// <summary>
    /// The rows of a match result, kept as parallel columns that the add calls fill one by one.
    /// </summary>
    public class Results_1N
    {
        // The columns in the order of a result line: ID, path, name, score, x, y, w, h.
        private List<string>[] columns = new List<string>[8];

        public Results_1N()
        {
            for (int c = 0; c < columns.Length; c++)
                columns[c] = new List<string>();
        }

        /// <summary>
        /// The engines hand in their display; a result writes nothing to it.
        /// </summary>
        public Results_1N(RichTextBox display1) : this()
        {
        }

        public void addImageID(string s) { columns[0].Add(s); }
        public void addImagePath(string s) { columns[1].Add(s); }
        public void addImageName(string s) { columns[2].Add(s); }
        public void addScore(string s) { columns[3].Add(s); }
        public void addX(string s) { columns[4].Add(s); }
        public void addY(string s) { columns[5].Add(s); }
        public void addW(string s) { columns[6].Add(s); }
        public void addH(string s) { columns[7].Add(s); }

        public void clear()
        {
            foreach (List<string> c in columns)
                c.Clear();
        }

        /// <summary>
        /// A new result with the rows by score, highest first; equal scores keep their order.
        /// </summary>
        public Results_1N sort()
        {
            Results_1N r = new Results_1N();
            foreach (int i in Enumerable.Range(0, columns[3].Count).OrderByDescending(i => long.Parse(columns[3][i])))
                for (int c = 0; c < columns.Length; c++)
                    r.columns[c].Add(columns[c][i]);
            return r;
        }

        /// <summary>
        /// One line a row: ID, path, name, score, x, y, w, h, split by tabs.
        /// </summary>
        public string toString()
        {
            return string.Join("\n", Enumerable.Range(0, columns[3].Count)
                .Select(i => string.Join("\t", columns.Select(c => c[i]))));
        }
    }
}
