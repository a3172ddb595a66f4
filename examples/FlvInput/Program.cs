using System;
using System.Windows.Forms;
using Peldador.TransApplet80.FlvFinderInput80;

// Sets a search folder and a list file of the video finder's input, and prints what browsing
// them returns: FlvInput.exe [folder] [list file], by default clips and list.txt.
class Program
{
    static void Main(string[] args)
    {
        RichTextBox display = new RichTextBox();
        FlvFinderInput80 input = new FlvFinderInput80(display);

        input.setSearchDir(args.Length > 0 ? args[0] : "clips");
        Console.Write(display.Text);
        Console.WriteLine(input.getSearchDirFirst() + "\n" + input.getSearchDirNext());

        input.setFileInput(args.Length > 1 ? args[1] : "list.txt");
        Console.Write(display.Text);
        Console.WriteLine(input.getFileInputFirst() + "\n" + input.getFileInputNext());
    }
}
