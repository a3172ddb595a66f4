/*
 * Runs the matching engine's comparisons, writes each recorded match into the shared output object
 * and logs progress through appendText. The 1:N search converts the query signature into a
 * template and checks it against the first library template. It then clears output and scores
 * every library template that compareRecord accepts, recording those at or above the engine
 * threshold; isVersion2007 chooses between the array-based and the list-based library walk. The
 * 1:1 calls convert both signatures and score a single pair. The N:M call opens a result file plus
 * .htm and .html companions, runs the double-loop comparison and closes all three files. Output,
 * the bound arrays and the file writers come from the base class, so consecutive calls share them.
 */
using System;
using System.Drawing;
using System.Text;

using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.SignatureGenerator70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.MatchingEngineTraining70;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.MatchingEngine70
{
	/// <summary>
	/// Matching front end: runs 1:N library search, 1:1 and N:M comparisons, and writes each
	/// recorded match into output through outputRecord.
	/// </summary>
	public class MatchingEngineObject:MatchingEngineObjectLow
	{
		public MatchingEngineObject(MatchingEngine engine1)
			: base(engine1)
		{
		}
		/// <summary>
		/// Main Matching Function
		/// </summary>
		public bool match_1ToN(ImageSignature sig)
		{
            // Both searches catch their own errors, so this catch only covers what is thrown
            // outside them; it logs the exception and reports false.
            try
            {
                bool isMatch;
                if (isVersion2007)
                {
                    isMatch = neuralFilterMatch_1ToN_2007(sig);
                }
                else
                {
                    isMatch = neuralFilterMatch_1ToN(sig);
                }
                // A full collection is forced after every search that returns normally, so its
                // cost is paid on each call.
                System.GC.Collect();
                return isMatch;
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }
		}
		/// <summary>
		/// Main Function of Matching 1: N
		/// </summary>
		public bool neuralFilterMatch_1ToN(ImageSignature sig)
		{
            int i;
			int j;
			int TotalScore = 0;
			
			abmBioLayerBioTemplate c2;
            // iPosition is raised before each stage so the catch block can report where the throw
            // happened: 1 conversion, 2 conversion check, 3 library check, 4 fetching the template
            // array, 5 template test, 6 clearing output, 7 scoring.
            int iPosition = 0;
            try
            {
                iPosition = 1;
                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return false;
                }
                abmBioLayerBioTemplate	c1 = getAbmBioLayerBioTemplate(sig);

                iPosition = 2;
                if (c1 == null)
                {
                    appendText("Signature convertion fails! \n");
                    return false; 
                }
                appendText("" + c1.getDir() +
                   c1.getFileName() + "\n");

                iPosition = 3;
                if (engine.meLayer.imgLib == null)
                {
                    appendText("No Image Library! \n");
                    return false; ;
                }

                iPosition = 4;
                abmBioLayerBioTemplateArray c2s = engine.meLayer.imgLib.get1();
                if (c2s == null)
                {
                    appendText("Image Library fails! \n");
                    return false;
                }

                if (canPrint)
                {
                    appendText("" + "2. Lib: " + c2s.getN() + "\n");
                }

                // j counts the recorded matches across both stores.
                j = 0;
                iPosition = 5;
                // Compatibility is checked only once, against the first template of get1; no
                // further template is tested, including those from get2.
                bool isMatch = testTemplateVsLib(c1, c2s.get(0));
                if (!isMatch)
                {
                    this.setText("Image Template MisMatch in 1: N Matching:\n");
                    this.appendText("1 Length: " + c1.getData().Length + "\n");
                    this.appendText("N Length: " + c2s.get(0).getData().Length + "\n");
                    this.appendText("Training Length: " + bound_type.Length + "\n");
                    return false;
                }

                iPosition = 6;
                // Output is cleared only after every check has passed, so an early false return
                // leaves the previous search's records in place.
                output.clear();
                int num = c2s.getN();
                iPosition = 7;
                for (i = 0; i < num; i++)
                {
                    c2 = c2s.get(i);

                    if (compareRecord(c1, c2))
                    {
                        // A template must first pass compareRecord and then score at least
                        // engine.getThreshold() to be recorded; a score equal to the threshold
                        // counts as a match.
                        int matchingscore = engine.meLayer.abmbilnsc.getScore(c1, c2, this.bound, this.abmtga);
                        if (matchingscore >= engine.getThreshold())
                        {
                            j++;

                            outputRecord(c2.getDir(), c2.getFileName(), c2.getID(), matchingscore,
                                c2.getImageX(), c2.getImageY(), c2.getImageW(), c2.getImageH());
                            appendText(c2.getID() + " "
                                + c2.getFileName() + "\n"
                                + matchingscore + "\n");
                        }
                    }
                }
                // The second store is optional: when get2 returns null, only matches from the
                // first store are counted.
                abmBioLayerBioTemplateArray2 c22 = engine.meLayer.imgLib.get2();
                if (c22 != null)
                {
                    int num2 = c22.getNumberOfElement();
                    for (i = 0; i < num2; i++)
                    {
                        c2 = c22.getSignature(i);
                        if (compareRecord(c1, c2))
                        {
                            int matchingscore = engine.meLayer.abmbilnsc.getScore(c1, c2, this.bound, this.abmtga);
                            if (matchingscore >= engine.getThreshold())
                            {
                                j++;
                                outputRecord(c2.getDir(), c2.getFileName(), c2.getID(), matchingscore,
                                    c2.getImageX(), c2.getImageY(), c2.getImageW(), c2.getImageH());
                                appendText(c2.getID() + " "
                                    + c2.getFileName() + "\n"
                                    + matchingscore + "\n");
                            }

                        }
                    }
                }
                // TotalScore ends up equal to j, the number of records added to output by this
                // call.
                TotalScore += j;
                appendText("Total Number of Matches = " + TotalScore + "\n");
            }
            catch (Exception e)
            {
                appendText("Error Position: " + iPosition + "\n" + e.ToString() + "\n");
                return false;
            }

					
			// Returns true whenever the search completed, even with zero matches; false means it
			// could not run.
			return true;
		}

		/// <summary>
		/// Uses the same checks and scoring as neuralFilterMatch_1ToN, but walks a single
		/// SignatureList with a cursor instead of two indexed stores, and reports the N length from
		/// getM.
		/// </summary>
		public bool neuralFilterMatch_1ToN_2007(ImageSignature sig)
		{
            int j;
            int TotalScore =0;
            abmBioLayerBioTemplate c2;
            int iPosition = 0;
            try
            {
                iPosition = 1;
                if (sig == null) {
                    appendText("No Signature! \n");
                    return false;
                }
                abmBioLayerBioTemplate c1 = getAbmBioLayerBioTemplate(sig);
                iPosition = 2;
                if (c1 == null) {
                    appendText("Signature convertion fails! \n");
                    return false; ;
                }
                appendText("" + c1.getDir() + c1.getFileName() + "\n");

                iPosition = 3;
                if (engine.meLayer.imgLib == null)
                {
                    appendText("No Image Library! \n");
                    return false; ;
                }

                iPosition = 4;
                SignatureList c2s = engine.meLayer.imgLib.getList();
                if (c2s == null)
                {
                    appendText("Image Library fails! \n");
                    return false; ;
                }

                if (canPrint)
                {
                    appendText("" + "2. Lib: " + c2s.getN() + "\n");
                }

                j = 0;
                bool isMatch;

                iPosition = 5;
                // The cursor is reset so the compatibility test sees the first item.
                c2s.Reset();
                isMatch = testTemplateVsLib(c1, c2s.CurrentItem());
                if (!isMatch)
                {
                    this.setText("Image Template MisMatch in 1: N Matching:\n");
                    this.appendText("1 Length: " + c1.getData().Length + "\n");
                    this.appendText("N Length: " + c2s.getM() + "\n");
                    this.appendText("Training Length: " + bound_type.Length + "\n");
                    return false; ;
                }

                iPosition = 6;
                output.clear();
                // Reset again so the loop starts at the first item, which is then scored like
                // every other item.
                c2s.Reset();
  
                while (!c2s.EndOfList())
                {
                    c2 = c2s.CurrentItem();

                    if (compareRecord(c1, c2))
                    {
                        int matchingscore = engine.meLayer.abmbilnsc.getScore(c1, c2, this.bound, this.abmtga);

                        if (matchingscore >= engine.getThreshold())
                        {
                            j++;

                            outputRecord(c2.getDir(), c2.getFileName(), c2.getID(), matchingscore,
                                c2.getImageX(), c2.getImageY(), c2.getImageW(), c2.getImageH());

                            appendText(c2.getID() + " "
                                + c2.getFileName() + "\n"
                                + matchingscore + "\n");
                        }

                    }
                    // Advance has to run on every pass, matched or not, or EndOfList never becomes
                    // true.
                    c2s.Advance();
                }
                TotalScore += j;

                appendText("Total Number of Matches = " + TotalScore + "\n");
            }
            catch (Exception e)
            {
                appendText("Error Position: " + iPosition + "\n" + e.ToString() + "\n");
                return false; ;
            }
					
			return true;
		}

		/// <summary>
		/// Returns the shared output object, so a later match call overwrites the result the caller
		/// is holding.
		/// </summary>
		public Results_1N.Results_1N match_1To1(ImageSignature sig, ImageSignature sig1)
		{
			// The long score is discarded; callers read the single record, if there is one, from
			// output.
			match_1To1_long(sig, sig1);
			return this.output;
		}

		//This is for single comparison
		internal long match_1To1_long(ImageSignature sig, ImageSignature sig1)
		{
            // Clearing first means output is empty after any failure or rejection, and otherwise
            // holds at most one record.
            output.clear();
            try
            {
                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return -1;
                }

                if (sig1 == null)
                {
                    appendText("No Signature! \n");
                    return -1;
                }

                abmBioLayerBioTemplate c1 = getAbmBioLayerBioTemplate(sig);
                if (c1 == null)
                {
                    appendText("Signature convertion fails! \n");
                    return -1;
                }

                appendText("" + c1.getDir() + c1.getFileName() + "\n");
                abmBioLayerBioTemplate c1_0 = c1;
                abmBioLayerBioTemplate c2 = getAbmBioLayerBioTemplate(sig1);
                // Stays 0 when compareRecord rejects the pair, and then nothing is recorded; an
                // empty output is what tells this case apart from a below-threshold score.
                long matchingscore = 0;

                if (compareRecord(c1_0, c2))
                {
                    matchingscore = engine.meLayer.abmbilnsc.getScore(c1_0, c2, this.bound, this.abmtga);
                    if (matchingscore >= engine.getThreshold())
                    {
                        appendText(c2.getID() + " "
                            + c2.getFileName() + "\n"
                            + matchingscore + "\n");
                    }
                    else
                    {
                        // A score below the threshold is still recorded in output, but with score
                        // 0, so 1:1 output always holds the pair whenever compareRecord accepts
                        // it.
                        matchingscore = 0;
                    }
                    outputRecord(c2.getDir(), c2.getFileName(), c2.getID(), matchingscore,
                        c2.getImageX(), c2.getImageY(), c2.getImageW(), c2.getImageH());
                }

                // -1 means a missing or unconvertible input or an exception, 0 means the pair was
                // rejected or fell below the threshold, and any other value is a score that passed
                // the threshold.
                return matchingscore;
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return -1;
            }
		}
		/// <summary>
		/// return number at different level. Used for diagnosis.
		/// </summary>
		public long match_1To1_Diagnosis(ImageSignature sig, ImageSignature sig1, int iLevel)
		{
            // Unlike match_1To1_long, this leaves output untouched and returns
            // compareRecord_Diagnosis's value for iLevel directly, with -1 for a missing or
            // unconvertible input or an exception.
            try
            {
                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return -1;
                }

                if (sig1 == null)
                {
                    appendText("No Signature! \n");
                    return -1;
                }

                abmBioLayerBioTemplate c1 = getAbmBioLayerBioTemplate(sig);
                if (c1 == null)
                {
                    appendText("Signature convertion fails! \n");
                    return -1;
                }

                abmBioLayerBioTemplate c1_0 = c1;
                abmBioLayerBioTemplate c2 = getAbmBioLayerBioTemplate(sig1);

                if (c2 == null)
                {
                    appendText("Signature convertion fails! \n");
                    return -1;
                }

                return compareRecord_Diagnosis(c1_0, c2, iLevel);
            }
            catch (Exception e)
            {
                this.appendText(e.ToString() + "\n");
                return -1;
            }
		}
		/// <summary>
		/// Output matching record. 
		/// </summary>
		private void outputRecord(string matchingDir, string matchingFileName, string matchingID, long matchingScore,
			string x,string y, string w, string h)
		{
			// Every call adds the eight values of one match in the same order; the score is stored
			// as its decimal string.
			output.addImagePath(matchingDir);
			output.addImageName(matchingFileName);
			output.addImageID(matchingID);
			output.addScore("" + matchingScore);
			// Concatenating with an empty string turns a null coordinate into an empty string.
			output.addX("" + x);
			output.addY("" + y);
			output.addW("" + w);
			output.addH("" + h);
		}
		
		public Results_1N.Results_1N getOutput()
		{
			// Returns this.output, which each search clears and refills.
			return this.output;
		}

		/// <summary>
		/// Convert ImageSignature to BioLayerBiotemplate
		/// </summary>
		private abmBioLayerBioTemplate getAbmBioLayerBioTemplate(ImageSignature sig)
		{
			// Reading Length throws if the signature has no attribute array, and every caller runs
			// this inside a try block. The template is sized to the attribute count and carries
			// the signature's path, name, ID and box strings.
			int[] sigAtts = sig.getSignatureAttributes();
			string path = sig.getImagePath();
			string name = sig.getImageName();
			string id = sig.getID();
			string x = sig.getImageX();
			string y = sig.getImageY();
			string w = sig.getImageW();
			string h = sig.getImageH();
			abmBioLayerBioTemplate output = new abmBioLayerBioTemplate(sigAtts.Length);
			output.set(sigAtts);
			output.setDir(path);
			output.setFileName(name);
			output.setID(id);
			output.setImageX(x);
			output.setImageY(y);
			output.setImageW(w);
			output.setImageH(h);
			return output;
		}

        /// <summary>
        /// Match N: M
        /// </summary>
        /// <param name="a1_lib"></param>
        /// <param name="a2_lib"></param>
        /// <param name="fnb"></param>
        /// <returns></returns>
        public bool match_NToM(ImageLibrary a1_lib, ImageLibrary a2_lib, string fnb)
        {
            // The log is replaced and sb is set to an empty StringBuilder before any file is
            // opened.
            setText("Neural Filter Matching:\n Query Set + Target Set...\n");
            sb = new StringBuilder();
            // If open fails part way, close still runs on all three writers; its result is not
            // used on the failure paths.
            bool isOpen = this.open(fnb);
            if (!isOpen)
            {
                isOpen = this.close();
                return false;
            }

            bool isNeuralFilter;
            if (isVersion2007)
            {
                isNeuralFilter = this.Compare_doubleLoop_2007( a1_lib, a2_lib);
            }
            else
            {
                isNeuralFilter = this.Compare_doubleLoop(a1_lib, a2_lib);
            }
            if (!isNeuralFilter)
            {
                isOpen = this.close();
                return false;
            }
            this.appendText(fnb + " generated!\n");
            // Success needs both the comparison and the closing of all three files.
            isOpen = this.close();
            if (!isOpen)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// open
        /// </summary>
        private bool open(string fnb)
        {
            bool isOpen = abmf.open(fnb);
            if (!isOpen)
            {
                return false;
            }

            // The base name drops everything from the last dot: "out/run.txt" yields "out/run.htm"
            // and "out/run.html". With no dot the whole name is kept, so "run" yields "run.htm".
            int len = fnb.LastIndexOf(".");
            if (len < 0)
            {
                len = fnb.Length;
            }

            string fnb1 = fnb.Substring(0, len) + ".htm";
            isOpen = abmf1.open(fnb1);
            if (!isOpen)
            {
                return false;
            }

            // Both HTML files get their opening tags here; close writes the matching closing tags.
            abmf1.print("<html>");
            abmf1.print("<body>");

            string fnb2 = fnb.Substring(0, len) + ".html";
            isOpen = abmf2.open(fnb2);
            if (!isOpen)
            {
                return false;
            }

            abmf2.print("<html>");
            abmf2.print("<body>");

            return true;
        }
        /// <summary>
        /// Open
        /// </summary>
        private bool open_old(string fnb)
        {
            bool isOpen = abmf.open(fnb);
            if (!isOpen)
            {
                return false;
            }
            // Only when the engine's neural output type is 1 does the single file get HTML opening
            // tags; close_old adds the closing tags under the same test.
            if (engine.getNeuralOutputType() == 1)
            {
                abmf.print("<html>");
                abmf.print("<body>");
            }
            return true;
        }
        /// <summary>
        /// close
        /// </summary>
        private bool close()
        {
            // All three writers are closed even if an earlier close fails, because each result is
            // stored before it is tested.
            bool b = abmf.outputClose();

            abmf1.print("</body>");
            abmf1.print("</html>");

            bool b1 = abmf1.outputClose();

            abmf2.print("</body>");
            abmf2.print("</html>");

            bool b2 = abmf2.outputClose();

            // True only when all three closes succeeded.
            if (b && b1 && b2)
                return b2;
            else
                return false;
        }
        /// <summary>
        /// Close
        /// </summary>
        private bool close_old()
        {
            if (engine.getNeuralOutputType() == 1)
            {
                abmf.print("</body>");
                abmf.print("</html>");
            }
            return abmf.outputClose();
        }
	}
}
