using System.Collections.Generic;

namespace Peldador.TransApplet70.ImageLibrary70
{
    /// <summary>
    /// The 2007 library layout: a cursor that walks the entries from Reset to EndOfList.
    /// </summary>
    public class SignatureList
    {
        private List<abmBioLayerBioTemplate> templates;
        private int current;

        public SignatureList(List<abmBioLayerBioTemplate> templates1)
        {
            templates = templates1;
        }

        public long getN() { return templates.Count; }
        public long getNUsed() { return templates.Count; }

        /// <summary>
        /// Length of the first entry, 0 when the list is empty.
        /// </summary>
        public int getM() { return templates.Count == 0 ? 0 : templates[0].getM(); }

        public void Reset() { current = 0; }
        public abmBioLayerBioTemplate CurrentItem() { return templates[current]; }
        public bool EndOfList() { return current >= templates.Count; }
        public void Advance() { current++; }
    }
}
