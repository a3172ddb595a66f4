using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;

namespace Peldador.TransApplet70.MatchingEngineTraining70
{
    /// <summary>
    /// NeuralFilter training: learns from pairs of signatures that show the same thing how far
    /// each feature may differ at each level of its value.
    /// </summary>
    public class MatchingEngineTraining70
    {
        private RichTextBox display;
        private abmBioLayerNeuralGapArray abmtga;
        private abmBioLayerNeuralGapArray abmtga1;

        public MatchingEngineTraining70(RichTextBox display1)
        {
            display = display1;
        }

        /// <summary>
        /// Learns the gaps and the relative gaps of the pairs that matchFile names in the library
        /// file a1File; false when there is no pair.
        /// </summary>
        public bool train(string a1File, string matchFile)
        {
            List<abmBioLayerBioTemplate[]> pairs = ImageLibrary.readPairs(a1File, matchFile, display);
            if (pairs == null)
                return false;

            int n = pairs[0][0].getM();
            abmBioLayerNeuralGapArray gaps = new abmBioLayerNeuralGapArray(n);
            abmBioLayerNeuralGapArray relativeGaps = new abmBioLayerNeuralGapArray(n);
            foreach (abmBioLayerBioTemplate[] p in pairs)
                for (int k = 0; k < n; k++)
                {
                    int a = p[0].get(k), b = p[1].get(k);
                    gaps.add(k, (a + b) / 2, Math.Abs(a - b));
                    relativeGaps.add(k, (a + b) / 2, MatchingEngineTrainingBF70.MatchingEngineTrainingBF70.relativeGap(a, b));
                }

            abmtga = gaps;
            abmtga1 = relativeGaps;
            return true;
        }

        public abmBioLayerNeuralGapArray getAbmtga() { return abmtga; }
        public abmBioLayerNeuralGapArray getAbmtga1() { return abmtga1; }

        public bool isTrained() { return abmtga != null; }

        /// <summary>
        /// 0 when trained, -1 when not.
        /// </summary>
        public int check() { return isTrained() ? 0 : -1; }
    }
}
