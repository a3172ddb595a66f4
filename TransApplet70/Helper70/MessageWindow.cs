using System.Windows.Forms;

namespace Peldador.TransApplet70.Helper70
{
    /// <summary>
    /// Writes the components' messages into the display they share.
    /// </summary>
    public class MessageWindow
    {
        private RichTextBox display;

        public MessageWindow(RichTextBox display1)
        {
            display = display1;
        }

        public bool IsWindowsVersion { get; set; }

        public void appendText(string s)
        {
            display.AppendText(s);
        }

        public void setText(string s)
        {
            display.Text = s;
        }
    }
}
