/*
 * Wraps a MatchingEngineBF and the MatchingEngineTrainingBF70 it is given, both writing to one
 * display, and exposes training, 1:N matching and N:M matching. findMatch1N signs the key image
 * through the shared signature filter, loads library a1File, runs the match and writes the
 * result's text to b1File. training and findMatchNM pass straight to the training object and the
 * engine. Batch70 calls training just before each match.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.MatchingEngineBF70;

namespace Peldador.TransApplet70.BioFilter70
{
    /// <summary>
    /// The BioFilter: a MatchingEngineBF with the training it owns.
    /// </summary>
    public class BioFilter
    {
        private ImageSignatureFilter signatureFilter;
        private RichTextBox display;
        private MessageWindow msg;
        private MatchingEngineBF engine;
        internal MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bfTraining;

        public BioFilter(ImageSignatureFilter signatureFilter1, RichTextBox display1)
        {
            signatureFilter = signatureFilter1;
            display = display1;
            msg = new MessageWindow(display1);
            engine = new MatchingEngineBF(display1);
            bfTraining = new MatchingEngineTrainingBF70.MatchingEngineTrainingBF70(display1);
            // The engine is handed the same object that training() trains, so both work on one
            // training instance.
            engine.setBFTraining(bfTraining);
        }

        public bool training(string a1_txt, string match_txt)
        {
            return bfTraining.train(a1_txt, match_txt);
        }

        public bool findMatch1N(string keyPath, string a1File, string b1File)
        {
            // The public overload supplies the matcher: it sets the engine's library to the one
            // just loaded, then matches the key signature against it.
            return findMatch1N(keyPath, a1File, b1File, (sig, lib) => { engine.setLibrary(lib); return engine.findMatch_BF(sig); });
        }

        /// <summary>
        /// Signs the key image, loads the library a1File and writes the result that match finds
        /// to b1File; false when the key image or the library cannot be read.
        /// </summary>
        internal bool findMatch1N(string keyPath, string a1File, string b1File,
            Func<ImageSignature, ImageLibrary, Results_1N.Results_1N> match)
        {
            ImageSignature sig = signatureFilter.getSignature(keyPath);
            // A status of 0 or below marks a signature that could not be made, so nothing is
            // loaded or written.
            if (sig.getStatus() <= 0)
            {
                msg.appendText("Key image, " + keyPath + ", cannot be read!\n");
                return false;
            }

            ImageLibrary lib = new ImageLibrary(display);
            // load already writes its own failure message, so none is added here.
            if (!lib.load(a1File))
                return false;

            abmFile f = new abmFile(msg);
            if (!f.open(b1File))
                return false;
            f.print(match(sig, lib).toString());
            // outputClose returns true only when the file was open and is now closed.
            return f.outputClose();
        }

        public bool findMatchNM(string a1File, string a2File, string b1File)
        {
            return engine.findMatchNM(a1File, a2File, b1File);
        }
    }
}
