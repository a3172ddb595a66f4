using System.Windows.Forms;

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

        public abmBioLayerNeuralGapArray getAbmtga() { return abmtga; }
        public abmBioLayerNeuralGapArray getAbmtga1() { return abmtga1; }

        public bool isTrained() { return abmtga != null; }

        /// <summary>
        /// 0 when trained, -1 when not.
        /// </summary>
        public int check() { return isTrained() ? 0 : -1; }
    }
}
