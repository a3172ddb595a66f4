using System.Windows.Forms;

namespace Peldador.TransApplet70.Input70
{
    /// <summary>
    /// The input component; Dos70 builds it, and nothing of it is called yet.
    /// </summary>
    public class Input70
    {
        private RichTextBox display;

        public Input70(RichTextBox display1)
        {
            display = display1;
        }
    }
}
