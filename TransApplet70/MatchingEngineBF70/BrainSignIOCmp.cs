namespace Peldador.TransApplet70.MatchingEngineBF70
{
	/// <summary>
	/// Summary description for BrainSignIOCmp.
	/// </summary>
	public class BrainSignIOCmp
	{
        /// <summary>
        /// The constructor is private, so no code outside this class can create an instance.
        /// </summary>
        BrainSignIOCmp()
		{
		}
	}
}
