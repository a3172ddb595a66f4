namespace Peldador.TransApplet70.MatchingEngineTrainingBF70
{
    /// <summary>
    /// The BioFilter's weights for each feature k: the largest gap radius[k], the largest relative
    /// gap relativeRadius[k] and the comparison type[k]. Null until trained.
    /// </summary>
    public class abmBioLayerScaleWeight
    {
        public int[] radius;
        public int[] relativeRadius;
        public int[] type;
    }
}
