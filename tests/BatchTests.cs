/*
 * Runs Dos70 batch jobs from tab-separated batch files written to a fresh temporary folder, either
 * through a loaded Dos70 or through Program.Main with the console captured. Each line is one job,
 * numbered from 1. Its fields come in this order: execution code, search folder, key image,
 * library file, second library file, output file and match file. Code 1 writes a folder's
 * signature library. Codes 2 and 4 match a key against a library, and 3 and 5 match a library
 * against a library.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Dos = Peldador.TransApplet70.Dos70.Dos70;
using Program = Peldador.TransApplet70.Dos70.Program;

namespace Tests
{
    /// <summary>
    /// Batch jobs run by Dos70 as its start runs them, on batch files the tests write.
    /// </summary>
    public class BatchTests
    {
        private readonly TestData t = new TestData();

        /// <summary>
        /// A batch file of these jobs, loaded in a new Dos70.
        /// </summary>
        private Dos Load(params string[] jobs)
        {
            Dos dos = new Dos();
            Assert.True(dos.setFilePath(t.Write("batch.txt", string.Join("\n", jobs))));
            Assert.True(dos.load());
            return dos;
        }

        /// <summary>
        /// Runs Program.Main as the command line would and returns its exit code with everything it
        /// printed. The finally block restores the old writer even if Main throws. Console.Out is
        /// process-wide, so this relies on tests not running in parallel.
        /// </summary>
        private static int Start(string[] args, out string printed)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                return Program.Main(args);
            }
            finally
            {
                Console.SetOut(console);
                printed = output.ToString();
            }
        }

        [Fact]
        public void StartWritesTheSignatureLibraryOfAFolder()
        {
            string a1 = t.File("library.txt");
            // Code 1, with the test folder to search and a1 as the library to write.
            string batch = t.Write("batch.txt", "1\t" + t.Dir + "\t\t" + a1 + "\t\t\t\n");
            Assert.Equal(0, Start(new[] { batch, "1" }, out string printed));
            Assert.Contains("Signature library done.", printed);
            // The folder also holds text files, but the library gets one row per image, identified
            // by its file name without extension.
            Assert.Equal(new[] { "key", "twin", "unlike" }, File.ReadAllLines(a1).Select(l => l.Split('\t')[0]));
        }

        [Theory, InlineData(2), InlineData(4)]
        public void OneToManyFindsTheTwinAndNotTheUnlikeImage(int code)
        {
            string b1 = t.File("b1.txt");
            Dos dos = Load(code + "\t\t" + t.Key + "\t" + t.Library + "\t\t" + b1 + "\t" + t.Match);
            Assert.True(dos.ImageFinderForDos(1), dos.toString());
            string[] ids = File.ReadAllLines(b1).Select(l => l.Split('\t')[0]).ToArray();
            Assert.Contains("twin", ids);
            Assert.DoesNotContain("unlike", ids);
        }

        [Theory, InlineData(3), InlineData(5)]
        public void ManyToManyWritesItsThreeFiles(int code)
        {
            string b1 = t.File("b1.txt");
            Dos dos = Load(code + "\t\t\t" + t.Library + "\t" + t.Library + "\t" + b1 + "\t" + t.Match);
            Assert.True(dos.ImageFinderForDos(1), dos.toString());
            Assert.Contains("twin.png", File.ReadAllText(b1));
            // Beside b1.txt the job writes b1.htm and b1.html, named by swapping the output file's
            // extension.
            Assert.True(File.Exists(t.File("b1.htm")));
            Assert.True(File.Exists(t.File("b1.html")));
        }

        [Fact]
        public void SavedJobIsOpenedAgain()
        {
            Dos dos = Load("1\tdir\t\tlib.txt\t\t\t");
            Assert.Equal(t.File("batch.txt"), dos.getFilePath());
            Assert.True(dos.open(1));
            dos.tranAppletPara.executionCode = 4;
            dos.tranAppletPara.keyImage = "key.png";
            dos.tranAppletPara.matchFile = "match.txt";
            Assert.True(dos.save(2));
            // With two jobs saved, job 4 lies past the next free number, 3, and is refused.
            Assert.False(dos.save(4));

            Dos again = new Dos();
            again.setFilePath(dos.getFilePath());
            Assert.True(again.load());
            Assert.True(again.open(2));
            Assert.Equal(4, again.tranAppletPara.executionCode);
            // searchDir and a1File were never changed after open(1), so job 2 carries them over
            // from job 1.
            Assert.Equal("dir", again.tranAppletPara.searchDir);
            Assert.Equal("key.png", again.tranAppletPara.keyImage);
            Assert.Equal("lib.txt", again.tranAppletPara.a1File);
            Assert.Equal("match.txt", again.tranAppletPara.matchFile);
        }

        [Fact]
        public void BadJobsAndArgumentsAreRefused()
        {
            Dos dos = Load("9\t\t\t\t\t\t", "1\t" + t.Dir + "\t\t\t\t\t",
                "2\t\t\t" + t.Library + "\t\t" + t.File("b1.txt") + "\t" + t.Match);
            Assert.False(dos.ImageFinderForDos(4));
            Assert.Contains("Batch job 4 does not exist!", dos.toString());
            Assert.False(dos.ImageFinderForDos(1));
            Assert.Contains("Unknown execution code, 9!", dos.toString());

            // Job 2 (code 1 with no library file) and job 3 (code 2 with no key image) both fail.
            // Both messages are printed, so the run goes on after a failed job, and exit code 1
            // reports the failure. Job 3 writes no output file.
            Assert.Equal(1, Start(new[] { t.File("batch.txt"), "2", "3" }, out string printed));
            Assert.Contains("Signature library failed.", printed);
            Assert.Contains("Key image, , cannot be read!", printed);
            Assert.False(File.Exists(t.File("b1.txt")));

            Assert.Equal(2, Start(new string[0], out printed));
            Assert.StartsWith("Usage: Dos70.exe <batch file> <job>...", printed);
        }
    }
}
