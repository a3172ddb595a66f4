using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Peldador.TransApplet70.ImageLibrary70;

namespace Peldador.TransApplet70.MatchingEngineTrainingBF70
{
    /// <summary>
    /// BioFilter training: learns from pairs of signatures that show the same thing how far each
    /// feature may differ.
    /// </summary>
    public class MatchingEngineTrainingBF70
    {
        private RichTextBox display;
        private abmBioLayerScaleWeight learned;
        private abmBioLayerScaleWeight scaled = new abmBioLayerScaleWeight();

        public MatchingEngineTrainingBF70(RichTextBox display1)
        {
            display = display1;
        }

        /// <summary>
        /// Learns, for each feature k, the largest gap |a_k - b_k| and the largest relative gap of
        /// the pairs that matchFile names in the library file a1File; false when there is no pair.
        /// </summary>
        public bool train(string a1File, string matchFile)
        {
            List<abmBioLayerBioTemplate[]> pairs = ImageLibrary.readPairs(a1File, matchFile, display);
            if (pairs == null)
                return false;

            int n = pairs[0][0].getM();
            abmBioLayerScaleWeight w = new abmBioLayerScaleWeight { radius = new int[n], relativeRadius = new int[n], type = new int[n] };
            foreach (abmBioLayerBioTemplate[] p in pairs)
                for (int k = 0; k < n; k++)
                {
                    int a = p[0].get(k), b = p[1].get(k);
                    w.radius[k] = Math.Max(w.radius[k], Math.Abs(a - b));
                    w.relativeRadius[k] = Math.Max(w.relativeRadius[k], relativeGap(a, b));
                }

            learned = w;
            return true;
        }

        /// <summary>
        /// 200 |a - b| / (a + b), the gap in percent of the mean; 0 when the sum is 0.
        /// </summary>
        internal static int relativeGap(int a, int b)
        {
            return a + b == 0 ? 0 : 200 * Math.Abs(a - b) / (a + b);
        }

        public bool isTrained() { return learned != null; }

        /// <summary>
        /// 0 when trained, -1 when not.
        /// </summary>
        public int check() { return isTrained() ? 0 : -1; }

        /// <summary>
        /// Makes the scaled weights, a copy of the learned ones.
        /// </summary>
        public void setScale()
        {
            scaled = new abmBioLayerScaleWeight();
            if (learned == null)
                return;
            scaled.radius = (int[])learned.radius.Clone();
            scaled.relativeRadius = (int[])learned.relativeRadius.Clone();
            scaled.type = (int[])learned.type.Clone();
        }

        public abmBioLayerScaleWeight getAbmbilsw_Scaled() { return scaled; }
    }
}
