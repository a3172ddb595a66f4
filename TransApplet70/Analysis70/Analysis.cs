using System.Windows.Forms;

namespace Peldador.TransApplet70.Analysis70
{
    /// <summary>
    /// The analysis component; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class Analysis
    {
        private RichTextBox display;

        public Analysis(RichTextBox display1)
        {
            display = display1;
        }
    }
}
