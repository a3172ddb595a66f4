/*
 * Sits between callers and MatchingEngineBFObject: it stores the match settings, the query
 * signature and the master library, checks them, and hands each match request to its
 * MatchingEngineBFObject. Every match method runs in the same order: engine.METrain.setScale, then
 * check, then meo.setTrainingInput with the scaled radius, relativeRadius and type arrays plus
 * lowCut, highCut and the output type. Only when that call succeeds does it run the 1:N, 1:1,
 * diagnosis or N:M match on meo. 1:N hits are read afterwards through getOutput, 1:1 results are
 * returned directly, and N:M results go to a file that is then opened through abmbilFile. Failures
 * found here are written as text through the engine rather than thrown.
 */
using System;


using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.Helper70;

using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;

namespace Peldador.TransApplet70.MatchingEngineBF70
{
    /// <summary>
    /// Summary description for MatchingEngineBFLayer.
    /// </summary>
    public class MatchingEngineBFLayer : MatchingEngineBFLow
    {
        /// <summary>
        /// Scorer constructed with this layer; MatchingEngineBFObject scores pairs through
        /// engine.meLayer.abmbilnsc.getScore, so this scorer is the one used whenever this layer is
        /// the engine's meLayer.
        /// </summary>
        internal abmBioLayerBioScore abmbilnsc;

        /// <summary>
        /// Holds the training input, the isVersion2007 switch and the result list; each match
        /// method below configures it with setTrainingInput and then delegates to it.
        /// </summary>
        MatchingEngineBFObject meo;

        internal abmBioLayerBioFile abmbilFile;

        public MatchingEngineBFLayer(MatchingEngineBF engine1) : base(engine1)
        {
            meo = new MatchingEngineBFObject(engine1);
            // Back-reference the object uses to reach this layer, for example Compare1 reads
            // me.imgLib through it.
            meo.me = this;

            abmbilFile = new abmBioLayerBioFile(engine.msg);
            abmbilnsc = new abmBioLayerBioScore(this);
        }

        /// <summary>
        /// lowCut and highCut are passed unchanged into each setTrainingInput call; these setters
        /// store any value without a range check.
        /// </summary>
        internal int getLowCut() { return lowCut; }
        internal void setLowCut(int x) { lowCut = x; }

        internal int getLHighCut() { return highCut; }
        internal void setHighCut(int x) { highCut = x; }

        /// <summary>
        /// Accepts 0, 1 or 2 and turns any other value into 0, so 5 becomes 0 and reports Text
        /// Output; 1 and 2 both report Html Output. The stored value goes to setTrainingInput as
        /// the output type.
        /// </summary>
        public void setNeuralOutputType(int x)
        {
            if ((x == 0) || (x == 1) || (x == 2))
                iOutputType = x;
            else
                iOutputType = 0;

            if (iOutputType == 0)
                appendText("NeuralFilter: Text Output\n");
            else
                appendText("NeuralFilter: Html Output!\n");
        }

        public int getNeuralOutputType()
        { return iOutputType; }

        /// <summary>
        /// Clamps only from below: -5 becomes 0, while any positive value, however large, is kept.
        /// </summary>
        public void setThreshold(int x)
        {
            if (x < 0)
                iCutOff = 0;
            else
                iCutOff = x;
        }

        public int getThreshold()
        { return iCutOff; }

        /// <summary>
        /// Clamps into 0 to 100: -3 gives 0, 150 gives 100, and 40 stays 40.
        /// </summary>
        public void setSensitivity(int x)
        {
            if (x < 0)
                sensitivity = 0;
            else
                if (x > 100)
                sensitivity = 100;
            else
                sensitivity = x;
        }

        public int getSensitivity()
        { return sensitivity; }

        /// <summary>
        /// Clamps into 0 to 50: 80 gives 50 and -1 gives 0.
        /// </summary>
        public void setBlurring(int x)
        {
            if (x < 0)
                blurring = 0;
            else
                if (x > 50)
                blurring = 50;
            else
                blurring = x;
        }

        public int getBlurring()
        { return blurring; }

        /// <summary>
        /// Only 0 and 1 are kept; every other value, whether -2 or 2, becomes 0 rather than the
        /// nearest bound.
        /// </summary>
        public void setUseRelativeScore(int x)
        {
            if (x < 0)
                useRelativeScore = 0;
            else
                if (x > 1)
                useRelativeScore = 0;
            else
                useRelativeScore = x;
        }

        public int getUseRelativeScore()
        { return useRelativeScore; }

        public bool openFile(string s) { return abmbilFile.openFile(s); }

        public bool isTrained() { return engine.METrain.isTrained(); }

        /// <summary>
        /// A null signature clears HasSignature but leaves the previous imgSig in place;
        /// findMatch() without arguments then refuses to run because it tests HasSignature.
        /// </summary>
        public bool setSignature(ImageSignature imgSig1)
        {
            if (imgSig1 == null)
            {
                HasSignature = false;
                return false;
            }
            imgSig = imgSig1;
            HasSignature = true;
            return HasSignature;
        }

        /// <summary>
        /// On null only the message is written: imgLib and HasLibrary keep their earlier values, so
        /// a library set before stays usable.
        /// </summary>
        public bool setLibrary(ImageLibrary imgLib1)
        {
            if (imgLib1 == null)
            {
                setText("Set Library fails!\n");
                return false;
            }

            imgLib = imgLib1;
            HasLibrary = true;
            return HasLibrary;
        }

        /// <summary>
        /// Checks training, then presence of a library, then a nonzero signature count, writing the
        /// first failing reason to the engine text and returning false.
        /// </summary>
        private bool check_Train_Lib()
        {
            if (!isTrained())
            {
                engine.appendText("BioFilter is not Trained!\n");
                return false;
            }

            if (!HasLibrary)
            {
                engine.appendText("No Master Image Library!\n");
                return false;
            }

            int iSignatureNum = 0;

            // The count depends on the library format: with isVersion2007 it is the
            // SignatureList's used count, otherwise the primary plus secondary limits, e.g. 300 +
            // 0 = 300 passes while 0 + 0 fails.
            if (meo.isVersion2007)
                iSignatureNum = (int)imgLib.getList().getNUsed();
            else
                iSignatureNum = imgLib.getPrimaryLibraryLimit() + imgLib.getSecondaryLibraryLimit();

            if (iSignatureNum == 0)
            {
                engine.appendText("Master Image Library is empty!\n");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rescales the training data and, when canPrint is set, prints the scaled arrays through
        /// checkTrain; it returns true in either case.
        /// </summary>
        internal bool test()
        {
            engine.METrain.setScale();

            if (canPrint == true)
                appendText("===================================\n");

            checkTrain();

            return true;
        }

        /// <summary>
        /// Runs 1:N on the signature stored by an earlier setSignature or findMatch(sig); a missing
        /// signature gives false with no message.
        /// </summary>
        public bool findMatch()
        {
            bool bFlag = check_Train_Lib();
            if (!bFlag || !HasSignature)
                return false;

            return match_1ToN(imgSig);
        }

        /// <summary>
        /// 1:1 needs no library, so only the two signatures and the training state are checked; a
        /// failure here returns null, whereas match_1To1 returns a new Results_1N on its own
        /// failures.
        /// </summary>
        public Results_1N.Results_1N findMatch11(ImageSignature sig, ImageSignature sig1)
        {
            if (canPrint == true)
                engine.appendText("Step 1. Check signature.\n");

            if (sig == null)
            {
                engine.appendText("Invalid Image Signature!\n");
                return null;
            }

            if (sig1 == null)
            {
                engine.appendText("Invalid Image Signature!\n");
                return null;
            }

            if (canPrint == true)
                engine.appendText("Step 2. Check trained.\n");

            if (!isTrained())
            {
                engine.appendText("BioFilter is not Trained!\n");
                return null;
            }

            return match_1To1(sig, sig1);
        }


        //The following could be used to match a score of two signature to check information lost, etc
        public long findMatch11_Diagnosis(ImageSignature sig, ImageSignature sig1, int iLevel)
        {
            return match_1To1_Diagnosis(sig, sig1, iLevel);
        }

        public bool findMatch(ImageSignature sig)
        {
            if (canPrint == true)
                engine.appendText("Step 1. Check signature.\n");

            // Storing the signature here lets a later findMatch() without arguments reuse it.
            bool bFlag = setSignature(sig);

            if (!bFlag)
            {
                engine.appendText("Invalid Image Signature!\n");
                return false;
            }

            if (canPrint == true)
                engine.appendText("Step 2. Check library.\n");

            bFlag = check_Train_Lib();
            if (!bFlag)
                return false;

            if (canPrint == true)
                engine.appendText("Step 3. matching.\n");

            return match_1ToN(sig);
        }

        public Results_1N.Results_1N getOutput()
        {
            return meo.getOutput();
        }

        /// <summary>
        /// Keeps a negative code from engine.METrain.check and turns every other value into 0.
        /// </summary>
        private int check()
        {
            int z = engine.METrain.check();
            if (z < 0)
                return z;
            return 0;
        }


        /// <summary>
        /// iNum comes from the type array, so radius and relativeRadius are read with the same
        /// count and must be at least that long.
        /// </summary>
        private bool checkTrain()
        {
            int iNum = engine.METrain.getAbmbilsw_Scaled().type.Length;

            if (canPrint == true)
            {
                for (int i = 0; i < iNum; i++)
                    appendText(" " + engine.METrain.getAbmbilsw_Scaled().radius[i]);

                appendText("\n");

                for (int j = 0; j < iNum; j++)
                    appendText(" " + engine.METrain.getAbmbilsw_Scaled().relativeRadius[j]);

                appendText("\n");

                for (int k = 0; k < iNum; k++)
                    appendText(" " + engine.METrain.getAbmbilsw_Scaled().type[k]);

                appendText("\n");
            }

            return true;
        }

        /// <summary>
        /// Returns false when the training input is rejected or meo throws; true means meo finished
        /// the scan, and the hits are then read through getOutput.
        /// </summary>
        public bool match_1ToN(ImageSignature sig)
        {
            // setScale runs first so getAbmbilsw_Scaled returns arrays scaled for this match
            // before they are handed to meo.
            engine.METrain.setScale();

            check();

            // The two leading zeros and the three scaled arrays go to meo with lowCut, highCut and
            // the output type; the same call is repeated in each match method.
            bool bFlag = meo.setTrainingInput(0, 0,
                engine.METrain.getAbmbilsw_Scaled().radius,
                engine.METrain.getAbmbilsw_Scaled().relativeRadius,
                engine.METrain.getAbmbilsw_Scaled().type,
                lowCut, highCut, getNeuralOutputType());

            if (!bFlag)
            {
                // check is called again so the message carries the training code, e.g. a code of
                // -2 gives "Please train the BioFilter, -2".
                appendText("Please train the BioFilter, " + check() + "\n");
                return false;
            }

            try
            {
                bFlag = meo.match_1ToN(sig);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }

            return bFlag;
        }

        /// <summary>
        /// Returns a new Results_1N when the training input is rejected or meo throws, otherwise
        /// the result list that meo filled.
        /// </summary>
        public Results_1N.Results_1N match_1To1(ImageSignature sig, ImageSignature sig1)
        {
            bool bFlag;
            Results_1N.Results_1N result = null;

            engine.METrain.setScale();

            check();

            bFlag = meo.setTrainingInput(0, 0,
                engine.METrain.getAbmbilsw_Scaled().radius,
                engine.METrain.getAbmbilsw_Scaled().relativeRadius,
                engine.METrain.getAbmbilsw_Scaled().type,
                lowCut, highCut, getNeuralOutputType());

            if (!bFlag)
            {
                appendText("Please train the BioFilter!\n");
                return new Results_1N.Results_1N();
            }

            try
            {
                result = meo.match_1To1(sig, sig1);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return new Results_1N.Results_1N();
            }

            return result;
        }

        //The following could be used to match a score of two signature to check information lost, etc

        public long match_1To1_Diagnosis(ImageSignature sig, ImageSignature sig1, int iLevel)
        {
            // Returns meo's diagnosis value, or -1 when the training input is rejected or meo
            // throws; iLevel is passed through unchanged.
            bool bFlag;

            long l = 0;

            engine.METrain.setScale();

            check();

            bFlag = meo.setTrainingInput(0, 0,
                engine.METrain.getAbmbilsw_Scaled().radius,
                engine.METrain.getAbmbilsw_Scaled().relativeRadius,
                engine.METrain.getAbmbilsw_Scaled().type,
                lowCut, highCut, getNeuralOutputType());

            if (!bFlag)
            {
                appendText("Please train the BioFilter!\n");

                return -1;
            }

            try
            {
                l = meo.match_1To1_Diagnosis(sig, sig1, iLevel);

            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");

                return -1;
            }

            return l;
        }

        /// <summary>
        /// Matches the entries of the two libraries through meo, which writes the results to
        /// outputFile; on success the file is then opened.
        /// </summary>
        public bool match_NToM(ImageLibrary a1_lib, ImageLibrary a2_lib, string outputFile)
        {
            bool bFlag;

            engine.METrain.setScale();

            check();

            bFlag = meo.setTrainingInput(0, 0,
                engine.METrain.getAbmbilsw_Scaled().radius,
                engine.METrain.getAbmbilsw_Scaled().relativeRadius,
                engine.METrain.getAbmbilsw_Scaled().type,
                lowCut, highCut, getNeuralOutputType());

            if (!bFlag)
            {
                appendText("Please train the BioFilter!\n");
                return false;
            }

            try
            {
                bFlag = meo.match_NToM(a1_lib, a2_lib, outputFile);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }

            if (!bFlag)
                return false;

            // The result of openFile does not change the return value; once matching succeeded the
            // method returns true.
            openFile(outputFile);

            return true;
        }

        /// <summary>
        /// Loads two libraries from the named text files with engine.display, refuses either one
        /// that fails to load or has no signatures, then runs match_NToM on them.
        /// </summary>
        public bool findMatchNM(string a1_txt, string a2_txt, string outputFile)
        {
            ImageLibrary a1_lib = new ImageLibrary(engine.display);
            ImageLibrary a2_lib = new ImageLibrary(engine.display);

            bool bFlag = a1_lib.load(a1_txt);

            if (!bFlag)
            {
                appendText("Input file, " + a1_txt + " fails!\n");
                return false;
            }

            bFlag = a2_lib.load(a2_txt);

            if (!bFlag)
            {
                appendText("Input file, " + a2_txt + " fails!\n");
                return false;
            }

            int iSignatureNum = 0;

            // Same count rule as check_Train_Lib, applied to each loaded library in turn so the
            // message names the empty file.
            if (meo.isVersion2007)
                iSignatureNum = (int)a1_lib.getList().getNUsed();
            else
                iSignatureNum = a1_lib.getPrimaryLibraryLimit() + a1_lib.getSecondaryLibraryLimit();

            if (iSignatureNum == 0)
            {
                appendText("Input file, " + a1_txt + " has no data!\n");
                return false;
            }

            if (meo.isVersion2007)
                iSignatureNum = (int)a2_lib.getList().getNUsed();
            else
                iSignatureNum = a2_lib.getPrimaryLibraryLimit() + a2_lib.getSecondaryLibraryLimit();

            if (iSignatureNum == 0)
            {
                appendText("Input file, " + a2_txt + " has no data!\n");
                return false;
            }

            bFlag = match_NToM(a1_lib, a2_lib, outputFile);


            // Dropping the references and forcing a collection lets the two loaded libraries be
            // reclaimed before the method returns.
            a1_lib = null;
            a2_lib = null;

            System.GC.Collect();

            return bFlag;
        }

        /// <summary>
        /// Both helpers forward to the engine, so the layer's messages share the engine's text
        /// output.
        /// </summary>
        internal void appendText(string s)
        {
            engine.appendText(s);
        }

        internal void setText(string s)
        {
            engine.setText(s);
        }

    }
}
