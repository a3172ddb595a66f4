/*
 * Checks the pieces the engines rest on: the range rules of both engines' settings, a search with
 * untrained filters, loading a library file and the signature built from a bitmap. Each test makes
 * its own display, so the messages it checks are its own.
 */
using System.Drawing;
using System.Windows.Forms;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.MatchingEngine70;
using Peldador.TransApplet70.MatchingEngineBF70;
using Peldador.TransApplet70.SignatureGenerator70;
using Xunit;
using TrainingBF = Peldador.TransApplet70.MatchingEngineTrainingBF70.MatchingEngineTrainingBF70;
using TrainingNF = Peldador.TransApplet70.MatchingEngineTraining70.MatchingEngineTraining70;

namespace Tests
{
    public class SupportTests
    {
        [Theory, InlineData(true), InlineData(false)]
        public void EngineSettingsKeepTheRangesTheirCommentsGive(bool bioFilter)
        {
            RichTextBox d = new RichTextBox();
            // dynamic lets one body drive both engine classes through their same-named setters and
            // getters.
            dynamic e = bioFilter ? (object)new MatchingEngineBF(d) : new MatchingEngine(d);

            // Sensitivity is clamped to 0 to 100 and blurring to 0 to 50. An out-of-range flag,
            // such as relative score 2 or output type 3, falls back to 0 instead of to the nearest
            // bound.
            e.setSensitivity(150); Assert.Equal(100, e.getSensitivity());
            e.setSensitivity(-5); Assert.Equal(0, e.getSensitivity());
            e.setSensitivity(40); Assert.Equal(40, e.getSensitivity());
            e.setBlurring(60); Assert.Equal(50, e.getBlurring());
            e.setBlurring(-1); Assert.Equal(0, e.getBlurring());
            e.setUseRelativeScore(1); Assert.Equal(1, e.getUseRelativeScore());
            e.setUseRelativeScore(2); Assert.Equal(0, e.getUseRelativeScore());
            e.setNeuralOutputType(2); Assert.Equal(2, e.getNeuralOutputType());
            e.setNeuralOutputType(3); Assert.Equal(0, e.getNeuralOutputType());
            e.setThreshold(-1); Assert.Equal(0, e.getThreshold());
            e.setThreshold(70); Assert.Equal(70, e.getThreshold());
        }

        [Theory, InlineData(true), InlineData(false)]
        public void SearchWithNoTrainingSaysSoAndFindsNothing(bool bioFilter)
        {
            TestData t = new TestData();
            ImageLibrary lib = new ImageLibrary(t.Display);
            Assert.True(lib.load(t.Library));
            ImageSignature key = new SignatureGenerator().getSignature(t.Key);

            string found;
            if (bioFilter)
            {
                MatchingEngineBF e = new MatchingEngineBF(t.Display);
                // A training object that was never trained is set, so the engine has one to use
                // but it holds nothing.
                e.setBFTraining(new TrainingBF(t.Display));
                e.setLibrary(lib);
                found = e.findMatch_BF(key).toString();
            }
            else
            {
                MatchingEngine e = new MatchingEngine(t.Display);
                e.setNFTraining(new TrainingNF(t.Display));
                e.setBFTraining(new TrainingBF(t.Display));
                e.setLibrary(lib);
                found = e.findMatch(key).toString();
            }

            // No training gives an empty result rather than an exception, with the reason on the
            // display.
            Assert.Equal("", found);
            Assert.Contains(bioFilter ? "BioFilter is not Trained!" : "Neural Filter is not Trained!", t.Display.Text);
        }

        [Fact]
        public void LibraryLoadsItsFileAndRefusesAMissingOrBrokenOne()
        {
            TestData t = new TestData();
            ImageLibrary lib = new ImageLibrary(t.Display);
            Assert.True(lib.load(t.Library));
            // The library holds the three images with 19 values per signature, and get1 places the
            // twin at index 1, the second place.
            Assert.Equal(3, lib.getPrimaryLibraryLimit());
            Assert.Equal(19, lib.getList().getM());
            Assert.Equal("twin", lib.get1().get(1).getID());

            Assert.False(lib.load(t.File("none.txt")));
            Assert.Contains("none.txt, does not exist!", t.Display.Text);
            // The last field, x, is not a number, which makes the line invalid.
            Assert.False(lib.load(t.Write("broken.txt", "id\tdir/\tname.png\t0\t0\t4\t4\tx\n")));
            Assert.Contains("has an invalid line", t.Display.Text);
            // Neither failed load replaces the library loaded first.
            Assert.Equal(3, lib.getPrimaryLibraryLimit());
        }

        [Fact]
        public void SignatureOfABitmapHoldsTheMeanGreyOfEachCell()
        {
            SignatureGenerator gen = new SignatureGenerator();
            using (Bitmap b = new Bitmap(8, 8))
            {
                // Column 0 of the grid white, the rest grey 100, and one red pixel (grey 76) in cell 1.
                for (int y = 0; y < 8; y++)
                    for (int x = 0; x < 8; x++)
                        b.SetPixel(x, y, x < 2 ? Color.White : Color.FromArgb(100, 100, 100));
                b.SetPixel(2, 0, Color.Red);

                // The 8 by 8 image is cut into a 4 by 4 grid of 2 by 2 cells, listed row by row.
                // Grid column 0 is white, 255, and cell 1 averages (76 + 3 x 100) / 4 = 94. The
                // first value, 2214, is the sum of the 16 cell means (4 x 255 + 94 + 11 x 100).
                // The last two give the image's 8 by 8 size.
                ImageSignature sig = gen.getSignature(b);
                Assert.Equal(1, sig.getStatus());
                Assert.Equal(new[] { 2214, 255, 94, 100, 100, 255, 100, 100, 100, 255, 100, 100, 100, 255, 100, 100, 100, 8, 8 },
                    sig.getSignatureAttributes());
                // The width comes back as a string.
                Assert.Equal("8", sig.getImageW());
            }

            using (Bitmap narrow = new Bitmap(3, 8))
            {
                ImageSignature sig = gen.getSignature(narrow);
                Assert.Equal(0, sig.getStatus());
                Assert.Empty(sig.getSignatureAttributes());
            }
        }
    }
}
