using System.Windows.Forms;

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
