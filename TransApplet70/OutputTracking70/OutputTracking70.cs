namespace Peldador.TransApplet70.OutputTracking70
{
    /// <summary>
    /// The tracking output; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class OutputTracking70
    {
        public OutputTracking70()
        {
        }
    }
}
