using System.Collections.Generic;

namespace Peldador.TransApplet70.ImageLibrary70
{
    /// <summary>
    /// Indexed view of a library's secondary store, under the names its callers use.
    /// </summary>
    public class abmBioLayerBioTemplateArray2 : abmBioLayerBioTemplateArray
    {
        public abmBioLayerBioTemplateArray2(List<abmBioLayerBioTemplate> templates1) : base(templates1)
        {
        }

        public int getNumberOfElement() { return getN(); }
        public abmBioLayerBioTemplate getSignature(int i) { return get(i); }
    }
}
