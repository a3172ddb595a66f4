/*
 * Trains both engine kinds on the test library and match file. Then it checks one-to-one matches,
 * key-against-library searches, library-against-library runs, diagnosis logging, training values
 * and error messages. The match file pairs key with twin and also key with an ID missing from the
 * library, and training still succeeds, so one usable pair is enough. The Neural filter engine is
 * given both trainings, the BioFilter engine only its own. Results are read back through their
 * toString text, one tab-separated row per match.
 */
using System.IO;
using System.Linq;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.MatchingEngine70;
using Peldador.TransApplet70.MatchingEngineBF70;
using Peldador.TransApplet70.SignatureGenerator70;
using Xunit;
using TrainingBF = Peldador.TransApplet70.MatchingEngineTrainingBF70.MatchingEngineTrainingBF70;
using TrainingNF = Peldador.TransApplet70.MatchingEngineTraining70.MatchingEngineTraining70;

namespace Tests
{
    /// <summary>
    /// Both engines, trained on the key and its twin: the key finds itself and its twin, never the
    /// unlike image.
    /// </summary>
    public class MatchingTests
    {
        private readonly TestData t = new TestData();
        private readonly SignatureGenerator gen = new SignatureGenerator();
        private readonly MatchingEngineBF bf;
        private readonly MatchingEngine nf;

        public MatchingTests()
        {
            TrainingBF trainingBF = new TrainingBF(t.Display);
            Assert.True(trainingBF.train(t.Library, t.Match));
            TrainingNF trainingNF = new TrainingNF(t.Display);
            Assert.True(trainingNF.train(t.Library, t.Match));

            bf = new MatchingEngineBF(t.Display);
            bf.setBFTraining(trainingBF);
            nf = new MatchingEngine(t.Display);
            nf.setNFTraining(trainingNF);
            nf.setBFTraining(trainingBF);
        }

        /// <summary>
        /// The IDs of a result's rows, after checking that the scores come highest first.
        /// </summary>
        private static string[] IDs(Peldador.TransApplet70.Results_1N.Results_1N r)
        {
            // Each row's first field is the ID and its fourth the score. Blank lines are dropped,
            // so an empty result gives no rows.
            string[][] rows = r.toString().Split('\n').Where(l => l != "").Select(l => l.Split('\t')).ToArray();
            long[] scores = rows.Select(f => long.Parse(f[3])).ToArray();
            // Fails unless the scores already run from highest to lowest; equal scores are
            // allowed.
            Assert.Equal(scores.OrderByDescending(s => s), scores);
            return rows.Select(f => f[0]).ToArray();
        }

        private ImageLibrary Library(string file)
        {
            ImageLibrary lib = new ImageLibrary(t.Display);
            Assert.True(lib.load(file));
            return lib;
        }

        /// <summary>
        /// A library whose one template is shorter than the trained ones.
        /// </summary>
        private ImageLibrary ShortLibrary()
        {
            // Its template has fewer values than the 19 of the trained library, which the engines
            // report as a mismatch.
            return Library(t.Write("short.txt", "s\td/\ts.png\t0\t0\t4\t4\t10\n"));
        }

        private void AssertNMFilesWritten(string b1)
        {
            Assert.Contains("twin.png", File.ReadAllText(b1));
            Assert.Contains("<img", File.ReadAllText(t.File("b1.html")));
            Assert.Contains("<A HREF", File.ReadAllText(t.File("b1.htm")));
            Assert.Matches("</body>\\s*</html>\\s*$", File.ReadAllText(t.File("b1.html")));
            Assert.Matches("</body>\\s*</html>\\s*$", File.ReadAllText(t.File("b1.htm")));
            Assert.Contains("Total Number of Matches", t.Display.Text);
        }

        [Fact]
        public void BioFilterMatchesOneToOne()
        {
            // Key against twin gives one row with the twin's ID, while key against the unlike
            // image gives no row at all.
            string[] twin = IDs(bf.findMatch11_BF(gen.getSignature(t.Key), gen.getSignature(t.Twin)));
            Assert.Equal(new[] { "twin" }, twin);
            Assert.Empty(IDs(bf.findMatch11_BF(gen.getSignature(t.Key), gen.getSignature(t.Unlike))));
        }

        [Fact]
        public void BioFilterFindsTheTwinInTheLibrary()
        {
            bf.setLibrary(Library(t.Library));
            // The key finds itself first and its twin second; the unlike image is absent.
            Assert.Equal(new[] { "key", "twin" }, IDs(bf.findMatch_BF(gen.getSignature(t.Key))));

            // Stores the twin's signature so findMatch_BF can run without an argument, and from
            // the twin the order flips.
            bf.setSignature(gen.getSignature(t.Twin));
            Assert.Equal(new[] { "twin", "key" }, IDs(bf.findMatch_BF()));

            // A failed search leaves no earlier result behind.
            bf.setLibrary(ShortLibrary());
            Assert.Empty(IDs(bf.findMatch_BF(gen.getSignature(t.Key))));
            Assert.Contains("Image Template MisMatch", t.Display.Text);
        }

        [Fact]
        public void BioFilterMatchesTwoLibraryFiles()
        {
            // An output name with no extension still gets its .htm file.
            Assert.True(bf.findMatchNM(t.Library, t.Library, t.File("nodot")));
            Assert.True(File.Exists(t.File("nodot.htm")));

            string b1 = t.File("b1.txt");
            Assert.True(bf.findMatchNM(t.Library, t.Library, b1));
            AssertNMFilesWritten(b1);
            // The text written to b1 also appears on the display.
            Assert.Contains(File.ReadAllText(b1), t.Display.Text);
        }

        [Fact]
        public void BioFilterDiagnosisLogsTheFailingIndex()
        {
            MatchingEngineBFDiagonosis diagnosis = new MatchingEngineBFDiagonosis(gen, bf.meLayer);
            // The key and the unlike image give 0, and the index where the check first fails is
            // logged.
            Assert.Equal(0, diagnosis.runDiagonosis(t.Key, t.Unlike));
            Assert.Contains("Dimension: 19 19 19", t.Display.Text);
            Assert.Contains("index = 0", t.Display.Text);
        }

        [Fact]
        public void NeuralFilterMatchesOneToOne()
        {
            // The same one-to-one checks as for the BioFilter engine, now through the Neural
            // filter engine.
            Assert.Equal(new[] { "twin" }, IDs(nf.findMatch11(gen.getSignature(t.Key), gen.getSignature(t.Twin))));
            Assert.Empty(IDs(nf.findMatch11(gen.getSignature(t.Key), gen.getSignature(t.Unlike))));
        }

        [Fact]
        public void NeuralFilterFindsTheTwinInTheLibrary()
        {
            nf.setLibrary(Library(t.Library));
            Assert.Equal(new[] { "key", "twin" }, IDs(nf.findMatch(gen.getSignature(t.Key))));

            nf.setSignature(gen.getSignature(t.Twin));
            Assert.Equal(new[] { "twin", "key" }, IDs(nf.findMatch()));

            // As with the BioFilter engine, a failed search returns an empty result, not the twin
            // search before it.
            nf.setLibrary(ShortLibrary());
            Assert.Empty(IDs(nf.findMatch(gen.getSignature(t.Key))));
            Assert.Contains("Image Template MisMatch", t.Display.Text);
        }

        [Fact]
        public void NeuralFilterMatchesTwoLibraryFiles()
        {
            string b1 = t.File("b1.txt");
            Assert.True(nf.findMatchNM(t.Library, t.Library, b1));
            AssertNMFilesWritten(b1);
        }

        [Fact]
        public void NeuralFilterMatchesALibraryFileWithALibraryInMemory()
        {
            string b1 = t.File("b1.txt");
            // The second library may also be an ImageLibrary already in memory, with the same
            // three files written.
            Assert.True(nf.findMatchNM(t.Library, Library(t.Library), b1));
            AssertNMFilesWritten(b1);
        }

        [Fact]
        public void NeuralFilterDiagnosisLogsTheFailingIndex()
        {
            MatchingEngineDiagonosis diagnosis = new MatchingEngineDiagonosis(gen, nf.meLayer);
            Assert.Equal(0, diagnosis.runDiagonosis(t.Key, t.Unlike));
            Assert.Contains("Dimension: 19 19 19", t.Display.Text);
            Assert.Contains("index = 0", t.Display.Text);
        }

        [Fact]
        public void TrainingsLearnTheLargestGapsOfThePairs()
        {
            // Four one-value templates: p1 is 10 and p2 is 14, q1 is 100 and q2 is 120, with p
            // paired to p and q to q.
            string lib = t.Write("one.txt", "p1\td/\tp1.png\t0\t0\t4\t4\t10\np2\td/\tp2.png\t0\t0\t4\t4\t14\n"
                + "q1\td/\tq1.png\t0\t0\t4\t4\t100\nq2\td/\tq2.png\t0\t0\t4\t4\t120\n");
            string match = t.Write("pq.txt", "p1\tp2\nq1\tq2\n");
            TrainingBF trainingBF = new TrainingBF(t.Display);
            Assert.True(trainingBF.train(lib, match));
            trainingBF.setScale();
            // After setScale the radius is the larger gap, 20 (120 minus 100). The relative radius
            // is the larger relative gap, 33 (4 of mean 12), not the 18 of the q pair.
            Assert.Equal(new[] { 20 }, trainingBF.getAbmbilsw_Scaled().radius);
            Assert.Equal(new[] { 33 }, trainingBF.getAbmbilsw_Scaled().relativeRadius);

            // Points (12, gap 4, relative 33) and (110, gap 20, relative 18).
            TrainingNF trainingNF = new TrainingNF(t.Display);
            Assert.True(trainingNF.train(lib, match));
            // At x 11, below the first point, and at x 50, between the points, the curve gives the
            // p pair's gap of 4. Only at 110 does it give 20.
            Assert.Equal(4, trainingNF.getAbmtga().getYMax(0, 11));
            Assert.Equal(4, trainingNF.getAbmtga().getYMax(0, 50));
            Assert.Equal(20, trainingNF.getAbmtga().getYMax(0, 110));
            // At 200, past both points, the relative curve gives 33, the p pair's value, not the
            // 18 of the nearer q pair.
            Assert.Equal(33, trainingNF.getAbmtga1().getYMax(0, 200));
        }

        [Fact]
        public void ErrorPathsFailWithTheirMessage()
        {
            string strangers = t.Write("strangers.txt", "key\tnobody\nnobody\ttwin\n");
            // Neither pair in strangers.txt has both IDs in the library, so both trainings fail.
            Assert.False(new TrainingBF(t.Display).train(t.Library, strangers));
            Assert.False(new TrainingNF(t.Display).train(t.Library, strangers));
            Assert.Contains("strangers.txt, has no pair", t.Display.Text);

            string missing = t.File("missing.png");
            // A missing key image makes either diagnosis return -1.
            Assert.Equal(-1, new MatchingEngineBFDiagonosis(gen, bf.meLayer).runDiagonosis(missing, t.Unlike));
            Assert.Equal(-1, new MatchingEngineDiagonosis(gen, nf.meLayer).runDiagonosis(missing, t.Unlike));

            string none = t.File("none.txt");
            // A missing library file fails the run whether it is given first or second.
            Assert.False(bf.findMatchNM(none, t.Library, t.File("b1.txt")));
            Assert.False(nf.findMatchNM(t.Library, none, t.File("b1.txt")));
            Assert.Contains("Input file, " + none + " fails!", t.Display.Text);
        }
    }
}
