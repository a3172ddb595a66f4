/*
 * Exposes the image-matching entry points through one engine object that forwards the cut,
 * threshold, sensitivity, blurring, relative-score and output-type settings and the searches to a
 * MatchingEngineLayer. The engine reports through a MessageWindow wrapped around a RichTextBox.
 * Its constructor builds the display, the message window and then the layer, and every other call
 * relies on that order. The searches return Results_1N objects bound to the display: an empty one
 * when the signature status or the layer search fails, otherwise the layer output passed through
 * sort. MatchingEngineData and MatchingEngineLow hold per-engine matching state with defaults and
 * create an image library on the engine's display.
 */
using System.Windows.Forms;

using System.Drawing.Printing;

namespace Peldador.TransApplet70.MatchingEngine70
{
    using Peldador.TransApplet70.Helper70;
    using Peldador.TransApplet70.ImageSignature70;
    using Peldador.TransApplet70.MatchingEngineTraining70;
    using Peldador.TransApplet70.MatchingEngineTrainingBF70;
    using Peldador.TransApplet70.ImageLibrary70;
    using Peldador.TransApplet70.Results_1N;

    /// <summary>
    /// Summary description for MatchingEngine.
    /// </summary>
    public class MatchingEngineData
    {
        internal const int NumberOfNeuralFilter = 6;

        protected bool hasLibrary = false;
        protected bool hasSignature = false;

        internal ImageLibrary imgLib;
        internal ImageSignature imgSig;

        /// <summary>
        /// lowCut starts at 0 and highCut at 10000, so the initial cut range is 0 to 10000 until a
        /// caller changes it.
        /// </summary>
        internal int lowCut;
        internal int highCut = 10000;

        internal int iOutputType = 0;

        internal int iCutOff = 0;
        internal int blurring;
        internal int sensitivity;
        internal int useRelativeScore = 0;

        internal bool canPrint = false;


        //Matching
        protected MatchingEngine engine;

        /// <summary>
        /// Reads engine.display while building the image library, so a null engine throws here
        /// before any field is set.
        /// </summary>
        public MatchingEngineData(MatchingEngine engine1)
        {
            engine = engine1;
            imgLib = new ImageLibrary(engine.display);
        }

        public bool HasSignature
        {
            get { return this.hasSignature; }
            set { this.hasSignature = value; }
        }

        public bool HasLibrary
        {
            get { return this.hasLibrary; }
            set { this.hasLibrary = value; }
        }
    }
    //  End of Class

    // *******************************

    public class MatchingEngineLow : MatchingEngineData
    {
        public MatchingEngineLow(MatchingEngine engine1) : base(engine1)
        {
        }
    }
    // End of Class


    /// <summary>
    /// Selects comparison method here and call in Interface.cs.         
    /// </summary>      
    public class MatchingEngine : I_MatchingEngine
    {
        /// <summary>
        /// These are stored only through setNFTraining and setBFTraining, which leave them
        /// unchanged when given null.
        /// </summary>
        internal MatchingEngineTraining70 nfTraining;
        internal MatchingEngineTrainingBF70 bfTraining;
      
        internal RichTextBox display;
        internal MessageWindow msg;

        internal MatchingEngineLayer meLayer;

        internal bool canPrint = false;

        public MatchingEngine(RichTextBox display1)
        {
            // The display and msg are assigned before the layer receives this, so both already
            // exist if the layer reads them from the engine while it is being constructed.
            display = display1;

            msg = new MessageWindow( display);
            
            meLayer = new MatchingEngineLayer(this);
        }

        public string[] getNeuralFilterNames()
        {
            return this.meLayer.NeuralFilterNames;
        }

        //  12/20/2009
        public int getLowCut() { return this.meLayer.getLowCut(); }
        /// <summary>
        /// Each getter and setter here forwards straight to meLayer and keeps no local copy, so the
        /// layer holds the only values.
        /// </summary>
        public void setLowCut(int x)
        {
            this.meLayer.setLowCut(x);
        }

        //  Optional
        // 12/20/2009 the usage of highCut is for an additional setting of maximum value for high Cut
        public int getHighCut() { return this.meLayer.getLHighCut(); }
        /// <summary>
        /// The matching getter reads through the layer's getLHighCut, so getHighCut and setHighCut
        /// meet only inside the layer.
        /// </summary>
        public void setHighCut(int x)
        {
            this.meLayer.setHighCut(x);
        }

        public void setNeuralOutputType(int x)
        {
            this.meLayer.setNeuralOutputType(x);
        }

        public int getNeuralOutputType()
        {
            return this.meLayer.getNeuralOutputType();
        }

        // 12/20/2009
        public void setThreshold(int x)
        {
            this.meLayer.setThreshold(x);
        }

        public int getThreshold()
        {
            return this.meLayer.getThreshold();
        }

        // 12/20/2009
        public void setSensitivity(int x)
        {
            this.meLayer.setSensitivity(x);
        }

        public int getSensitivity()
        {
            return this.meLayer.getSensitivity();
        }

        //12/20/2009
        public void setBlurring(int x)
        {
            this.meLayer.setBlurring(x);
        }

        public int getBlurring()
        {
            return this.meLayer.getBlurring();
        }

        public void setUseRelativeScore(int x)
        {
            this.meLayer.setUseRelativeScore(x);
        }

        public int getUseRelativeScore()
        {
            return this.meLayer.getUseRelativeScore();
        }


        // 10/10/2009 change status
        public bool setLibrary(ImageLibrary lib)
        {
            // Returns the layer's result unchanged; the engine keeps no reference to the library.
            return meLayer.setLibrary(lib);
        }


        // 10/11/2009 change status
        public bool setSignature(ImageSignature sig)
        {
            return meLayer.setSignature(sig);
        }

        //  this one is for MatchingEngine_Data
        public bool setNFTraining(MatchingEngineTraining70 nfTraining1)
        {
            // A null argument returns false and keeps any training object set earlier.
            if (nfTraining1 == null)
            {
                return false;
            }
            nfTraining = nfTraining1;
            return true;
        }


        public bool setBFTraining(MatchingEngineTrainingBF70 bfTraining1)
        {
            if (bfTraining1 == null)
            {
                return false;
            }
            bfTraining = bfTraining1;
            return true;
        }

        //  one to one matching
        public Results_1N findMatch11(
            ImageSignature sig1,
            ImageSignature sig2)
        {
            return meLayer.findMatch11(sig1, sig2);
        }

        // 9/26/07
        public Results_1N findMatch()
        {
            // The empty result is made first, so a failed search still returns an object bound to
            // the display rather than null.
            Results_1N output = new Results_1N(this.display);

            bool test = meLayer.findMatch();
            if (!test)
            {
                return output;
            }

            // Only a successful layer search reaches this point; the caller gets whatever sort
            // returns for the layer output.
            output = meLayer.getOutput();
            return output.sort();
        }


        // 10/11/2009
        public Results_1N findMatch(ImageSignature sig)
        {
            Results_1N output = new Results_1N(this.display);

            // A status of zero or below returns the empty result without running the layer search;
            // a null sig throws here.
            if (sig.getStatus() <= 0)
            {
                return output;
            }

            bool test = meLayer.findMatch(sig);
            if (!test)
            {
                return output;
            }

            output = meLayer.getOutput();
            return output.sort();
        }

        public bool findMatchNM(
            string a1,
            string a2,
            string b1)
        {
            return meLayer.findMatchNM(a1, a2, b1);
        }

        public bool findMatchNM(
            string a1,
            ImageLibrary l,
            string b1)
        {
            return meLayer.findMatchNM(a1, l, b1);
        }

        public bool IsWindowsVersion
        {
            // Both accessors pass straight through to the message window, so the flag lives only
            // there.
            get { return msg.IsWindowsVersion; }
            set { msg.IsWindowsVersion = value; }
        }

        // the low level
        internal void appendText(string s)
        {
            // Gives the data objects a way to write to the same message window as the engine.
            msg.appendText(s);
        }

        // the low level
        internal void setText(string s)
        {
            msg.setText(s);
        }
    }
    //  End of Class
}
