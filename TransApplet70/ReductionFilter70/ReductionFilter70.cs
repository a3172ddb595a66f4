namespace Peldador.TransApplet70.ReductionFilter70
{
    /// <summary>
    /// The reduction filter; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class ReductionFilter70
    {
        public ReductionFilter70()
        {
        }
    }
}
