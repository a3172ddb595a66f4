/*
 * Tests FlvFinderInput80 on three empty .flv clips under clips in a fresh test folder. That folder
 * is made the current folder so the relative paths in list files resolve, and Dispose puts the old
 * current folder back. A setter whose check fails puts a message on the display, which then holds
 * only that message. After such a failure the matching getters return a prompt string instead of a
 * path.
 */
using System;
using System.IO;
using Peldador.TransApplet80.FlvFinderInput80;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The video finder's input layer, reached through its owner, on empty .flv files the tests
    /// make. List files name their clips relative to the current folder.
    /// </summary>
    public class InputTests : IDisposable
    {
        private readonly TestData t = new TestData();
        private readonly FlvFinderInput80 input;
        private readonly string cwd = Directory.GetCurrentDirectory();

        public InputTests()
        {
            input = new FlvFinderInput80(t.Display);
            Directory.CreateDirectory(t.File("clips"));
            foreach (string clip in new[] { "a", "b", "c" })
                t.Write(Path.Combine("clips", clip + ".flv"), "");
            Directory.SetCurrentDirectory(t.Dir);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(cwd);
        }

        /// <summary>
        /// Browses first, next, next, previous: with two entries next wraps to the first and
        /// previous back to the second. Returns the first two.
        /// </summary>
        private static string[] BrowseTwo(Func<string> first, Func<string> next, Func<string> previous)
        {
            // The second next returning the first entry again also fails any list with a third
            // entry.
            string one = first(), two = next();
            Assert.NotEqual(one, two);
            Assert.Equal(one, next());
            Assert.Equal(two, previous());
            return new[] { one, two };
        }

        [Fact]
        public void KeyFileIsSet()
        {
            string key = t.File(Path.Combine("clips", "a.flv"));
            input.setTrainFile(key);
            Assert.Equal(key, input.getTrainFileName());
        }

        [Fact]
        public void SearchFolderKeepsOnlyTheVideoFiles()
        {
            string dir = t.File("two");
            Directory.CreateDirectory(dir);
            t.Write(Path.Combine("two", "x.flv"), "");
            t.Write(Path.Combine("two", "y.flv"), "");
            // z.txt must be left out, since only .flv files are taken.
            t.Write(Path.Combine("two", "z.txt"), "");
            input.setSearchDir(dir);
            string[] found = BrowseTwo(input.getSearchDirFirst, input.getSearchDirNext, input.getSearchDirPrevious);
            // Sorted because the order in which folder entries are browsed is not what is checked.
            Array.Sort(found);
            Assert.Equal(new[] { Path.Combine(dir, "x.flv"), Path.Combine(dir, "y.flv") }, found);
        }

        [Fact]
        public void LongSearchFolderTakesTheVideoFilesOfItsSubFolders()
        {
            string dir = t.File("long");
            Directory.CreateDirectory(Path.Combine(dir, "one"));
            Directory.CreateDirectory(Path.Combine(dir, "two", "deep"));
            t.Write(Path.Combine("long", "one", "x.flv"), "");
            t.Write(Path.Combine("long", "two", "deep", "y.flv"), "");
            // Files are found at any depth below the folder, and non-.flv files are again skipped.
            t.Write(Path.Combine("long", "two", "z.txt"), "");
            input.setLongSearchDir(dir);
            string[] found = BrowseTwo(input.getFirstImageLongDir, input.getNextImageLongDir, input.getPreviousImageLongDir);
            Array.Sort(found);
            Assert.Equal(new[] { Path.Combine(dir, "one", "x.flv"), Path.Combine(dir, "two", "deep", "y.flv") }, found);
        }

        [Theory]
        [InlineData("plain", "clips\\a.flv\nclips\\missing.flv\nclips\\b.flv\n\nclips\\c.flv\n")]
        [InlineData("segmented", "clips\\a.flv\tA\t1\t2\t3\t4\nclips\\b.flv\tB\t5\t6\t7\t8\n\nclips\\c.flv\tC\t0\t0\t9\t9\n")]
        [InlineData("bio2", "clips\\a.flv\n.\\clips\\b.flv\n\nclips\\c.flv\n")]
        public void ListFileIsBrowsedFromItsFirstBlock(string kind, string text)
        {
            string list = t.Write(kind + ".txt", text);
            if (kind == "plain") input.setFileInput(list);
            if (kind == "segmented") input.setFileInputSegmented(list);
            if (kind == "bio2") input.setFileInputBio2(list);

            // All three list kinds are browsed with the same getters.
            string[] found = BrowseTwo(input.getFileInputFirst, input.getFileInputNext, input.getFileInputPrevious);
            // EndsWith, since only the clip names are checked, not the form of the returned path.
            Assert.EndsWith("a.flv", found[0]);
            Assert.EndsWith("b.flv", found[1]);
        }

        [Fact]
        public void BadInputLeavesItsStatusFalseWithAMessage()
        {
            input.setTrainFile("  ");
            Assert.Equal("Please Specify The Training Image!", input.getTrainFileName());
            Assert.Equal("Selected training image is empty!\n", t.Display.Text);

            // An existing .png file is refused as not an image.
            input.setTrainFile(t.Key);
            Assert.Equal("Please Specify The Training Image!", input.getTrainFileName());
            Assert.Equal("Selected file is not an image!\n", t.Display.Text);

            // The test folder's .flv files sit only in the clips sub-folder. This search does not
            // enter sub-folders, so it counts 0.
            input.setSearchDir(t.Dir);
            Assert.Equal("Please Specify The search Directory!", input.getSearchDirFirst());
            Assert.Equal("Search folder contains 0 images!\n", t.Display.Text);

            input.setLongSearchDir(t.File("nothing"));
            Assert.Equal("Please Specify The Sub-Directory!", input.getFirstImageLongDir());
            Assert.Equal("Selected directory does not exist!\n", t.Display.Text);

            input.setFileInput(t.File("missing.txt"));
            Assert.Equal("Please Specify The Input File!", input.getFileInputFirst());
            Assert.Equal("Selected input file does not exist!\n", t.Display.Text);

            // A segmented list whose only clip does not exist has no valid data, and it is read
            // through the same getFileInputFirst as the plain list.
            input.setFileInputSegmented(t.Write("bad.txt", "clips\\none.flv\tA\t1\t2\t3\t4\n"));
            Assert.Equal("Please Specify The Input File!", input.getFileInputFirst());
            Assert.Contains("input has no valid data!", t.Display.Text);
        }
    }
}
