/*
 * Performs the matching itself on templates built from each ImageSignature's attribute array plus
 * its path, name, ID and box strings. A 1:N query is length-checked against the first library
 * entry and bound_type, then every library template that passes compareRecord and scores at least
 * engine.getThreshold() is appended to output; the library is walked either as arrays from get1
 * and get2 or, when isVersion2007 is set, as a SignatureList cursor. 1:1 matching scores one pair
 * into output, and N:M matching writes hits into a text file and two HTML files that open and
 * close handle together. The layer calls setTrainingInput before each of these, and the length
 * checks compare against bound_type.
 */
using System;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Results_1N;
using System.Text;

namespace Peldador.TransApplet70.MatchingEngineBF70
{
    /// <summary>
    /// Summary description for matchingEngineBFObject.
    /// </summary>
    public class MatchingEngineBFObject : MatchingEngineBFObjectLow
    {
        /// <summary>
        /// Set to the current query template by match_1To1_long, match_1To1_Diagnosis and Compare1,
        /// so it holds the last query between calls.
        /// </summary>
        internal abmBioLayerBioTemplate x;

        internal abmBioLayerBioTemplateArray y;
        internal abmBioLayerBioTemplateArray2 y2;
        internal abmBioLayerBioTemplateArray y1;

        /// <summary>
        /// Set to true and not changed in this class, so the library size line is printed on each
        /// 1:N run.
        /// </summary>
        private bool canPrint = true;

        public MatchingEngineBFObject(MatchingEngineBF engine1) : base(engine1) { }

        /// <summary>
        /// testTemplateVsLib
        /// </summary>
        private bool testTemplateVsLib(abmBioLayerBioTemplate trainTemplate, abmBioLayerBioTemplate libTemplate)
        {
            // True only when the query, the library entry and bound_type all have the same length:
            // 64, 64, 64 passes, while 64, 64, 60 fails and the caller prints all three lengths.
            int trainLength = trainTemplate.getData().Length;
            int libLength = libTemplate.getData().Length;
            int boundLength = bound_type.Length;

            return (trainLength == libLength) && (trainLength == boundLength);
        }

        /// <summary>
        /// match_1ToN
        /// </summary>
        public bool match_1ToN(ImageSignature sig)
        {
            // Chooses the list-based scan when isVersion2007 is set and the array-based scan
            // otherwise, then forces a garbage collection; any exception is written out and gives
            // false.
            try
            {
                bool r;

                if (isVersion2007)
                    r = neuralFilterMatch_1ToN_2007(sig);
                else
                    r = neuralFilterMatch_1ToN(sig);

                System.GC.Collect();

                return r;
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }
        }

        /// <summary>
        /// neuralFilterMatch_1ToN
        /// </summary>
        public bool neuralFilterMatch_1ToN(ImageSignature sig)
        {
            // Scans the library arrays for matches to one signature. Only the first entry of get1
            // is length-checked, so the rest of the library is scanned on the assumption that it
            // has the same layout.
            int i, count;
            int sum = 0;
            abmBioLayerBioTemplate temp;
            // checkpoint records how far the method got and is printed as Error Position on an
            // exception, e.g. 5 means the failure came during the length check against the first
            // library entry.
            int checkpoint = 0;

            try
            {
                checkpoint = 1;

                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return false;
                }

                // Converts the signature into a template; the path and name printed next come from
                // the signature's image path and name.
                abmBioLayerBioTemplate testTemplate = getAbmBioLayerBioTemplate(sig);

                checkpoint = 2;

                if (testTemplate == null)
                {
                    appendText("Signature convertion fails! \n");
                    return false;
                }

                appendText("" + testTemplate.getDir() + testTemplate.getFileName() + "\n");
                checkpoint = 3;

                if (engine.meLayer.imgLib == null)
                {
                    appendText("No Image Library! \n");
                    return false;
                }

                checkpoint = 4;

                // get1 gives the primary template array; the optional second array from get2 is
                // scanned afterwards.
                abmBioLayerBioTemplateArray libTemplates = engine.meLayer.imgLib.get1();

                if (libTemplates == null)
                {
                    appendText("Image Library fails! \n");
                    return false;
                }

                if (canPrint == true)
                    appendText("2. Lib: " + libTemplates.getN() + "\n");

                count = 0;

                checkpoint = 5;

                bool flag1 = testTemplateVsLib(testTemplate, libTemplates.get(0));

                if (!flag1)
                {
                    setText("Image Template MisMatch in 1: N Matching:\n");
                    appendText("1 Length: " + testTemplate.getData().Length + "\n");
                    appendText("N Length: " + libTemplates.get(0).getData().Length + "\n");
                    appendText("Training Length: " + bound_type.Length + "\n");

                    return false;
                }

                checkpoint = 6;

                // Results are cleared before the scan, so output only ever holds hits from this
                // query.
                output.clear();

                int Nnum = libTemplates.getN();

                checkpoint = 7;

                for (i = 0; i < Nnum; i++)
                {
                    temp = libTemplates.get(i);

                    // A template is scored only after compareRecord accepts the pair, and kept
                    // when the score reaches the threshold inclusively: with a threshold of 70, a
                    // score of 70 is recorded and 69 is not.
                    if (compareRecord(testTemplate, temp))
                    {
                        int matchingScore = engine.meLayer.abmbilnsc.getScore(testTemplate, temp, bound);

                        if (matchingScore >= engine.getThreshold())
                        {
                            count++;

                            // Each hit is recorded in output and echoed as ID, file name and
                            // score.
                            outputRecord(temp.getDir(), temp.getFileName(), temp.getID(), matchingScore,
                                temp.getImageX(), temp.getImageY(), temp.getImageW(),
                                temp.getImageH());


                            appendText(temp.getID() + " " + temp.getFileName() + "\n" + matchingScore + "\n");
                        }
                    }
                }

                // get2 may return null, in which case only the first array is searched; otherwise
                // its hits are added to the same count and output.
                abmBioLayerBioTemplateArray2 tArr2 = engine.meLayer.imgLib.get2();

                if (tArr2 != null)
                {
                    int iNumT2 = tArr2.getNumberOfElement();

                    for (i = 0; i < iNumT2; i++)
                    {
                        temp = tArr2.getSignature(i);

                        if (compareRecord(testTemplate, temp))
                        {
                            int matchingScore = engine.meLayer.abmbilnsc.getScore(testTemplate, temp, bound);

                            if (matchingScore >= engine.getThreshold())
                            {
                                count++;

                                outputRecord(temp.getDir(), temp.getFileName(), temp.getID(), matchingScore,
                                    temp.getImageX(), temp.getImageY(), temp.getImageW(),
                                    temp.getImageH());


                                appendText(temp.getID() + " " + temp.getFileName() + "\n" + matchingScore + "\n");
                            }
                        }
                    }
                }

                // count covers both arrays, e.g. 3 hits in the first and 2 in the second report a
                // total of 5.
                sum += count;

                appendText("Total Number of Matches = " + sum + "\n");
            }
            catch (Exception ex)
            {
                appendText("Error Position: " + checkpoint + "\n" + ex.ToString() + "\n");
                return false;
            }

            return true;
        }

        /// <summary>
        /// neuralFilterMatch_1ToN_2007
        /// </summary>
        public bool neuralFilterMatch_1ToN_2007(ImageSignature sig)
        {
            // Same filter as neuralFilterMatch_1ToN, but the library is walked as one
            // SignatureList through its cursor instead of two arrays.
            int count;
            int sum = 0;
            abmBioLayerBioTemplate temp;
            int checkpoint = 0;

            try
            {
                checkpoint = 1;

                if (sig == null)
                {
                    appendText("No Signature! \n");
                    return false;
                }

                abmBioLayerBioTemplate testTemplate = getAbmBioLayerBioTemplate(sig);

                checkpoint = 2;

                if (testTemplate == null)
                {
                    appendText("Signature convertion fails! \n");
                    return false;
                }

                appendText("" + testTemplate.getDir() + testTemplate.getFileName() + "\n");
                checkpoint = 3;

                if (engine.meLayer.imgLib == null)
                {
                    appendText("No Image Library! \n");
                    return false;
                }

                checkpoint = 4;

                SignatureList libTemplates = engine.meLayer.imgLib.getList();

                if (libTemplates == null)
                {
                    appendText("Image Library fails! \n");
                    return false;
                }

                if (canPrint == true)
                    appendText("2. Lib: " + libTemplates.getN() + "\n");

                count = 0;

                checkpoint = 5;
                // The cursor is reset so CurrentItem returns the first entry for the length check.
                libTemplates.Reset();

                bool flag1 = testTemplateVsLib(testTemplate, libTemplates.CurrentItem());

                if (!flag1)
                {
                    setText("Image Template MisMatch in 1: N Matching:\n");
                    appendText("1 Length: " + testTemplate.getData().Length + "\n");
                    // For this list the N length is reported from getM rather than from the
                    // entry's data.
                    appendText("N Length: " + libTemplates.getM() + "\n");
                    appendText("Training Length: " + bound_type.Length + "\n");

                    return false;
                }


                checkpoint = 6;

                output.clear();

                // Reset again so the scan starts from the first entry, which is also the one
                // already length-checked.
                libTemplates.Reset();

                while (!libTemplates.EndOfList())
                {
                    temp = libTemplates.CurrentItem();

                    if (compareRecord(testTemplate, temp))
                    {
                        int matchingScore = engine.meLayer.abmbilnsc.getScore(testTemplate, temp, bound);

                        if (matchingScore >= engine.getThreshold())
                        {
                            count++;

                            outputRecord(temp.getDir(), temp.getFileName(), temp.getID(), matchingScore,
                                temp.getImageX(), temp.getImageY(), temp.getImageW(),
                                temp.getImageH());


                            appendText(temp.getID() + " " + temp.getFileName() + "\n" + matchingScore + "\n");
                        }
                    }

                    // Advance is called for every entry, matching or not, so the loop ends once
                    // EndOfList reports the end.
                    libTemplates.Advance();
                }

                sum += count;

                appendText("Total Number of Matches = " + sum + "\n");
            }
            catch (Exception ex)
            {
                appendText("Error Position: " + checkpoint + "\n" + ex.ToString() + "\n");
                return false;
            }

            return true;
        }


        /// <summary>
        /// match_1To1
        /// </summary>
        public Results_1N.Results_1N match_1To1(ImageSignature sig, ImageSignature sig1)
        {
            // The long score is dropped; callers read the hit details from output, which is empty
            // when compareRecord rejects the pair.
            match_1To1_long(sig, sig1);

            return output;
        }

        /// <summary>
        /// match_1To1_long
        /// </summary>
        private long match_1To1_long(ImageSignature sig, ImageSignature sig1)
        {
            // Scores one pair and records it in output. Returns -1 on a null signature, a failed
            // conversion, a length mismatch or an exception; 0 when compareRecord rejects the pair
            // or the score is below the threshold; otherwise the score.
            long lScore = 0;

            // output is cleared before any check, so a failure before the pair is recorded leaves
            // it empty for match_1To1's caller.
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


                abmBioLayerBioTemplate temp = getAbmBioLayerBioTemplate(sig);

                if (temp == null)
                {
                    appendText("Signature convertion fails! \n");
                    return -1;
                }

                appendText("" + temp.getDir() + temp.getFileName() + "\n");
                // The query template is kept in x, and the length check then compares it with the
                // second template and bound_type.
                x = temp;

                abmBioLayerBioTemplate temp1 = getAbmBioLayerBioTemplate(sig1);

                bool flag1 = testTemplateVsLib(x, temp1);

                if (!flag1)
                {
                    setText("Image Template MisMatch in 1:1 Matching:\n");
                    appendText("First Signature Length: " + x.getData().Length + "\n");
                    appendText("Second Signature Length: " + temp1.getData().Length + "\n");
                    appendText("Training Length: " + bound_type.Length + "\n");
                    return -1;
                }

                if (compareRecord(x, temp1))
                {
                    lScore = engine.meLayer.abmbilnsc.getScore(x, temp1, bound);

                    // Unlike 1:N, a pair below the threshold is still recorded, with its score
                    // replaced by 0: with threshold 60 a score of 45 is stored as 0, while a score
                    // of 60 is kept and echoed.
                    if (lScore >= engine.getThreshold())
                        appendText(temp1.getID() + " " + temp1.getFileName() + "\n" + lScore + "\n");
                    else
                        lScore = 0;

                    outputRecord(temp1.getDir(), temp1.getFileName(), temp1.getID(), lScore,
                        temp1.getImageX(), temp1.getImageY(), temp1.getImageW(),
                        temp1.getImageH());
                }
            }
            catch (Exception ex)
            {
                appendText(ex.ToString() + "\n");
                return -1;
            }

            return lScore;
        }

        /// <summary>
        /// match_1To1_Diagnosis
        /// </summary>
        public long match_1To1_Diagnosis(ImageSignature sig, ImageSignature sig1, int iLevel)
        {
            // Converts both signatures and returns compareRecord_Diagnosis for them at iLevel, or
            // -1 on a null signature, failed conversion or exception. No length check is made and
            // output is not touched.
            long l = 0;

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


                abmBioLayerBioTemplate temp = getAbmBioLayerBioTemplate(sig);

                if (temp == null)
                {
                    appendText("Signature convertion fails! \n");
                    return -1;
                }

                x = temp;

                abmBioLayerBioTemplate temp1 = getAbmBioLayerBioTemplate(sig1);

                if (temp1 == null)
                {
                    appendText("Signature convertion fails! \n");
                    return -1;
                }

                l = compareRecord_Diagnosis(x, temp1, iLevel);
            }
            catch (Exception ex) { appendText(ex.ToString() + "\n"); return -1; }

            return l;
        }

        /// <summary>
        /// outputRecord
        /// </summary>
        private void outputRecord(string matchingDir, string matchingFileName, string matchingID,
            long matchingScore, string x, string y, string w, string h)
        {
            // The eight add calls fill parallel lists in output, so one call adds exactly one entry
            // to each list and keeps every row aligned.
            output.addImagePath(matchingDir);
            output.addImageName(matchingFileName);
            output.addImageID(matchingID);
            // The score is stored as its decimal string, e.g. 72 becomes "72".
            output.addScore("" + matchingScore);
            output.addX("" + x);
            output.addY("" + y);
            output.addW("" + w);
            output.addH("" + h);
        }

        /// <summary>
        /// getOutput
        /// </summary>
        public Results_1N.Results_1N getOutput() { return output; }

        /// <summary>
        /// getAbmBioLayerBioTemplate
        /// </summary>
        private abmBioLayerBioTemplate getAbmBioLayerBioTemplate(ImageSignature sig)
        {
            // Builds a template whose size equals the signature's attribute count and copies the
            // attributes and the image path, name, ID and box strings into it. sig must not be
            // null, since its methods are called directly.
            int[] data = sig.getSignatureAttributes();

            string sDir = sig.getImagePath();
            string sName = sig.getImageName();
            string sID = sig.getID();
            string sx = sig.getImageX();
            string sy = sig.getImageY();
            string sw = sig.getImageW();
            string sh = sig.getImageH();

            abmBioLayerBioTemplate temp = new abmBioLayerBioTemplate(data.Length);

            temp.set(data);

            temp.setDir(sDir);
            temp.setFileName(sName);
            temp.setID(sID);
            temp.setImageX(sx);
            temp.setImageY(sy);
            temp.setImageW(sw);
            temp.setImageH(sh);

            return temp;
        }

        /// <summary>
        /// match_NToM
        /// </summary>
        public bool match_NToM(ImageLibrary a1_lib, ImageLibrary a2_lib, string fnb)
        {
            // Opens the text output and its two HTML companions, runs the list or array double
            // loop depending on isVersion2007, and calls close on every exit after open.
            setText("BioFilter Matching:\n Query Set + Target Set...\n");

            // sb gets a new StringBuilder on each call, so nothing from an earlier N:M run carries
            // over into it.
            sb = new StringBuilder();

            bool bFlag = open(fnb);

            // close still runs after a failed open so any file that did open gets closed.
            if (!bFlag)
            {
                bFlag = close();
                return false;
            }

            if (isVersion2007)
                bFlag = Compare_doubleLoop_2007(a1_lib, a2_lib);
            else
                bFlag = Compare_doubleLoop(a1_lib, a2_lib);



            if (!bFlag)
            {
                bFlag = close();
                return false;
            }

            // The success message is written before close, and a failed close still turns the
            // result into false.
            appendText(fnb + " generated!\n");
            bFlag = close();

            if (!bFlag)
                return false;

            return true;
        }

        /// <summary>
        /// Compare1
        /// </summary>
        public bool Compare1(ImageLibrary a1_lib)
        {
            // Uses a1_lib as the queries and this layer's library (me.imgLib) as targets: for each
            // query it writes the query path, then the path of each target that passes
            // compareRecord and reaches the threshold, then an empty line, and finally the total.
            int a, b, counter;
            int sum = 0;
            abmBioLayerBioTemplate temp;

            if (me.imgLib == null)
            {
                appendText("No Image Library! \n");
                return false;
            }

            y1 = me.imgLib.get1();
            y = a1_lib.get1();

            if (y == null)
            {
                appendText("Image Library fails! \n");
                return false;
            }

            if (y1 == null)
            {
                appendText("Input file fails! \n");
                return false;
            }

            int n = y.getN();
            int m = y1.getN();

            // An empty query or target array stops the run before get(0) is read for the length
            // check.
            if (n == 0 || m == 0)
            {
                appendText("Image Library is empty! \n");
                return false;
            }

            if (canPrint == true)
                appendText("2. Lib: " + y.getN() + "\n");


            bool flag1 = testTemplateVsLib(y.get(0), y1.get(0));

            if (!flag1)
            {
                setText("Image Template MisMatch in N: M Matching:\n");
                appendText("N Length: " + y.get(0).getData().Length + "\n");
                appendText("M Length: " + y1.get(0).getData().Length + "\n");
                appendText("Training Length: " + bound_type.Length + "\n");
                return false;
            }


            try
            {
                for (a = 0; a < n; a++)
                {
                    // Progress is shown every 100 queries, at a = 0, 100, 200 and so on, through
                    // setText.
                    if (a % 100 == 0)
                        engine.setText("" + a + "\n");

                    x = y.get(a);

                    counter = 0;

                    printPath(x.getDir() + x.getFileName() + c + "\n");

                    for (b = 0; b < m; b++)
                    {
                        temp = y1.get(b);

                        if (compareRecord(x, temp))
                        {
                            int matchingScore = engine.meLayer.abmbilnsc.getScore(x, temp, bound);

                            if (matchingScore >= engine.getThreshold())
                            {
                                counter++;
                                printPath(temp.getDir() + temp.getFileName());
                                matchingScore = engine.meLayer.abmbilnsc.getScore(x, temp, bound);
                            }
                        }
                    }

                    // The second target array is fetched again for each query and may be null, in
                    // which case only the first array is searched.
                    y2 = me.imgLib.get2();

                    if (y2 != null)
                    {
                        int iSize = y2.getNumberOfElement();

                        for (b = 0; b < iSize; b++)
                        {
                            temp = y2.getSignature(b);

                            if (compareRecord(x, temp))
                            {
                                int matchingScore = engine.meLayer.abmbilnsc.getScore(x, temp, bound);

                                if (matchingScore >= engine.getThreshold())
                                {
                                    counter++;
                                    printPath(temp.getDir() + temp.getFileName());
                                    matchingScore = engine.meLayer.abmbilnsc.getScore(x, temp, bound);
                                }
                            }
                        }
                    }

                    // sum adds up the hits over all queries, e.g. 2, 0 and 3 hits give 5.
                    sum += counter;

                    printPath("");
                }
            }
            catch
            {
                // Any exception in the double loop is reported with this index message and ends
                // the run with false.
                appendText("N:M Matching: Array Index Out Of Bound!\n");

                return false;
            }

            printPath("Total Number of Matches = " + sum);

            return true;
        }

        /// <summary>
        /// open
        /// </summary>
        private bool open(string fnb)
        {
            // Opens the text file first and stops at the first file that fails; each HTML file
            // gets its opening html and body tags as soon as it opens.
            bool bFlag = abmf.open(fnb);

            if (!bFlag)
                return false;

            // Both HTML names are built by cutting the text name at its last dot: "out.txt" gives
            // "out.htm" and "out.html". A name with no dot is used whole.
            int position = fnb.LastIndexOf(".");
            if (position < 0)
                position = fnb.Length;

            string html_fnb = fnb.Substring(0, position) + ".htm";
            bFlag = abmf1.open(html_fnb);

            if (!bFlag)
                return false;

            abmf1.print("<html>");
            abmf1.print("<body>");

            string subfnb = fnb.Substring(0, position) + ".html";
            bFlag = abmf2.open(subfnb);

            if (!bFlag)
                return false;

            abmf2.print("<html>");
            abmf2.print("<body>");

            return true;
        }

        /// <summary>
        /// open_old
        /// </summary>
        private bool open_old(string fnb)
        {
            // Single-file variant: the html and body tags go into the text file itself, and only
            // when the output type is 1.
            bool bFlag = abmf.open(fnb);

            if (!bFlag)
                return false;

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
            // Closes all three files even when an earlier close fails, writing the closing body
            // and html tags into both HTML files first; the result is true only when all three
            // closes succeed.
            bool b1 = abmf.outputClose();

            abmf1.print("</body>");
            abmf1.print("</html>");

            bool b2 = abmf1.outputClose();

            abmf2.print("</body>");
            abmf2.print("</html>");

            bool b3 = abmf2.outputClose();

            if (b1)
                if (b2)
                    return b3;

            return false;
        }

        /// <summary>
        /// close_old
        /// </summary>
        private bool close_old()
        {
            // Counterpart of open_old: the closing tags are written only for output type 1, and
            // the result is whether the text file closed.
            if (engine.getNeuralOutputType() == 1)
            {
                abmf.print("</body>");
                abmf.print("</html>");
            }

            return (abmf.outputClose());
        }
    }

}
