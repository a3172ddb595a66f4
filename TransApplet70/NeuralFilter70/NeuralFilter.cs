using System.Windows.Forms;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.MatchingEngine70;

namespace Peldador.TransApplet70.NeuralFilter70
{
    /// <summary>
    /// The NeuralFilter: a MatchingEngine with the neural training it owns and the BioFilter's
    /// training.
    /// </summary>
    public class NeuralFilter
    {
        private BioFilter bioFilter;
        private MatchingEngine engine;
        private MatchingEngineTraining70.MatchingEngineTraining70 nfTraining;

        /// <summary>
        /// The key image is signed by the BioFilter's signature filter, the same one Dos70 hands in.
        /// </summary>
        public NeuralFilter(ImageSignatureFilter signatureFilter1, BioFilter bioFilter1, RichTextBox display1)
        {
            bioFilter = bioFilter1;
            engine = new MatchingEngine(display1);
            nfTraining = new MatchingEngineTraining70.MatchingEngineTraining70(display1);
            engine.setNFTraining(nfTraining);
            engine.setBFTraining(bioFilter1.bfTraining);
        }

        /// <summary>
        /// Trains the BioFilter, then the neural training.
        /// </summary>
        public bool training(string a1_txt, string match_txt)
        {
            return bioFilter.training(a1_txt, match_txt) && nfTraining.train(a1_txt, match_txt);
        }

        public bool findMatch1N(string keyPath, string a1File, string b1File)
        {
            return bioFilter.findMatch1N(keyPath, a1File, b1File, (sig, lib) => { engine.setLibrary(lib); return engine.findMatch(sig); });
        }

        public bool findMatchNM(string a1File, string a2File, string b1File)
        {
            return engine.findMatchNM(a1File, a2File, b1File);
        }
    }
}
