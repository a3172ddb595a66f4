/*
 * Builds a MatchingEngineBFLayer for the engine it is given and keeps references to both for
 * internal use.
 */
namespace Peldador.TransApplet70.MatchingEngineBF70
{
	/// <summary>
	/// Summary description for matchingEngineBFTrain.
	/// </summary>
	public class MatchingEngineBFTrain
	{
        internal MatchingEngineBF engine;
        internal MatchingEngineBFLayer meLayer;
		public MatchingEngineBFTrain(MatchingEngineBF engine1)
		{
            engine = engine1;
            meLayer = new MatchingEngineBFLayer(engine);
        }
    }
}
