namespace Peldador.TransApplet70.TransAppletParameters
{
    /// <summary>
    /// The parameters of one batch job: its execution code and its files.
    /// </summary>
    public class TranaAppletParameters
    {
        public int executionCode;
        public string searchDir = "";
        public string keyImage = "";
        public string a1File = "";
        public string a2File = "";
        public string b1File = "";
        public string matchFile = "";
    }
}
