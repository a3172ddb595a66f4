using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Peldador.TransApplet70.SignatureGenerator70;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Input the tests make: a folder with three drawn images (a key, its near twin and an unlike
    /// image), their signature library and a match file that pairs the key with its twin.
    /// </summary>
    public class TestData
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "dos70-" + Guid.NewGuid().ToString("N"));
        public readonly RichTextBox Display = new RichTextBox();
        public string Key, Twin, Unlike, Library, Match;

        public TestData()
        {
            Directory.CreateDirectory(Dir);
            Key = Draw("key", Color.White, Color.Black, false, 4);
            Twin = Draw("twin", Color.White, Color.Black, false, 5);
            Unlike = Draw("unlike", Color.Black, Color.White, true, 20);
            Library = File("a1.txt");
            new SignatureGenerator().getLibrary(new[] { Key, Twin, Unlike }, Library);
            Match = Write("match.txt", "key\ttwin\nkey\tnobody\n");
        }

        public string File(string name) { return Path.Combine(Dir, name); }

        public string Write(string name, string text)
        {
            System.IO.File.WriteAllText(File(name), text);
            return File(name);
        }

        /// <summary>
        /// A 40 x 40 image: a filled square (or circle) of side 16 at (at, at) on a background.
        /// </summary>
        public string Draw(string name, Color background, Color shape, bool circle, int at)
        {
            string path = File(name + ".png");
            using (Bitmap b = new Bitmap(40, 40))
            {
                using (Graphics g = Graphics.FromImage(b))
                using (Brush brush = new SolidBrush(shape))
                {
                    g.Clear(background);
                    if (circle)
                        g.FillEllipse(brush, at, at, 16, 16);
                    else
                        g.FillRectangle(brush, at, at, 16, 16);
                }
                b.Save(path);
            }
            return path;
        }
    }
}
