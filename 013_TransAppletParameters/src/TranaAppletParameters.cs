namespace Peldador.TransApplet70.TransAppletParameters
{
    /// <summary>
    /// The parameters of one batch job: filled by the batch.
    /// </summary>
    public class TranaAppletParameters
    {
    }
}
