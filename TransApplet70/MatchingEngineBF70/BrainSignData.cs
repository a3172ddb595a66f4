namespace Peldador.TransApplet70.MatchingEngineBF70
{
	/// <summary>
	/// Summary description for brainSignData.
	/// </summary>
	public class BrainSignData
	{
        /// <summary>
        /// The constructor is private, so no code outside this class can create an instance.
        /// </summary>
        BrainSignData()
		{
		}
	}
}
