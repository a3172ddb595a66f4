/*
 * Wraps the given list without copying it, so later changes to that list show through getN and
 * get.
 */
using System.Collections.Generic;

namespace Peldador.TransApplet70.ImageLibrary70
{
    /// <summary>
    /// Indexed view of a library's primary store.
    /// </summary>
    public class abmBioLayerBioTemplateArray
    {
        private List<abmBioLayerBioTemplate> templates;

        public abmBioLayerBioTemplateArray(List<abmBioLayerBioTemplate> templates1)
        {
            templates = templates1;
        }

        public int getN() { return templates.Count; }
        public abmBioLayerBioTemplate get(int i) { return templates[i]; }
    }
}
