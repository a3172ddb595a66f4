/*
 * Runs an N:M comparison of two image libraries: each template of the first is checked against
 * every template of the second, pairs that pass compareRecord are scored, and those scoring at or
 * above the engine threshold are written out and counted. Compare_doubleLoop reads indexed arrays
 * from get1(), while Compare_doubleLoop_2007 walks SignatureList objects with Reset, CurrentItem,
 * EndOfList and Advance. Both first check that the libraries and their arrays exist and that the
 * first templates match each other and bound_type in size. They then print one block per query and
 * a final match total to the three output files. An exception in the loops is printed and ends the
 * run with false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.MatchingEngineTraining70;


namespace Peldador.TransApplet70.MatchingEngine70
{
	/// <summary>
	/// Summary description for MatchingEngine_Object.
    /// 7/28/2009
	/// </summary>
    public class MatchingEngineObjectLow : MatchingEngineObjectData
    {
        /// <summary>
        /// These arrays are set by the matching entry point and then read by its loop helpers.
        /// </summary>
        private abmBioLayerBioTemplateArray a2_y;
        private abmBioLayerBioTemplateArray a1_y;
        /// <summary>
        /// Total of matches over all queries; it is reset at the start of each run and increased by
        /// each query's count.
        /// </summary>
        private int countsum;
        private SignatureList a1_list;
        private SignatureList a2_list;

        public MatchingEngineObjectLow(MatchingEngine engine1):base (engine1)
        {
		}

		protected bool testTemplateVsLib(
			abmBioLayerBioTemplate trainTemplate, 
			abmBioLayerBioTemplate libTemplate)
		{
			// Sizes must equal each other and bound_type.Length because compareRecord indexes
			// bound_type by position; only the two templates passed in are checked, and the
			// callers pass the first of each library.
			int x = trainTemplate.getM();
			int y = libTemplate.getM();
			int z = bound_type.Length;
			if(x != y)
			{				
				return false;
			}
			if(x != z)
			{				
				return false;
			}
			return true;
		}
	
		private	bool testBothLib(
			ImageLibrary a1_lib, 
			ImageLibrary a2_lib)
		{
            if (a1_lib == null)
            {
                appendText("No Input data a1! \n");
                return false;
            }
            if (a2_lib == null)
            {
                appendText("No Input data a2! \n");
                return false;
            }

			return true;
		}
		
		private	bool testBothArray()
		{
			if(a1_y == null)
            {
                appendText("Signature array 1 fails! \n");
				return false;
            }
            if(a2_y == null)
            {
                appendText("Signature array 2 fails! \n");
				return false;
            }
			return true;
		}

		protected bool Compare_doubleLoop(
			ImageLibrary a1_lib, 
			ImageLibrary a2_lib)
		{
            if (canPrint)
            {
                appendText("1. test both lib.\n");
            }
            bool test = testBothLib(a1_lib, a2_lib);
			if(!test)
			{
				return false;
			}

            if (canPrint)
            {
                appendText("2. test both array.\n");
            }
            a1_y = a1_lib.get1();
			// The null-conditional reads let the count print even when get1() gives null;
			// testBothArray then reports the missing array.
			int i = a1_y?.getN() ?? 0;
            if (canPrint)
            {
                appendText("Array1: " + i + "\n");
            }

			a2_y = a2_lib.get1();
			int j = a2_y?.getN() ?? 0;
            if (canPrint)
            {
                appendText("Array1: " + j + "\n");
            }

			test = this.testBothArray();	
			if(!test)
			{
				return false;
			}

            if (canPrint)
            {
                appendText("3. test both array.\n");
            }

			test = testTemplateVsLib(a1_y.get(0), a2_y.get(0));	
			if(!test)
			{
				// On a size mismatch the header goes through setText, then both sizes and the
				// training length are appended.
				setText("Image Template MisMatch in N: M Matching:\n");
				appendText("a1.txt file: " + a1_y.get(0).getM() + "\n");	
				appendText("a2.txt file: " + a2_y.get(0).getM() + "\n");				
				appendText("Training Length: " + bound_type.Length + "\n");				
				return false;
			}
            if (canPrint)
            {
                appendText("Test completed.\n");
            }

			return this.Compare_doubleLoop_start();			
		}
	
		private bool singleLoop_Start(int i, abmBioLayerBioTemplate x)
		{
			try
			{

			
				abmBioLayerBioTemplate y;
				int sum=0;
				int k;
		
				// Writes the query path, then the path and score of each library template that
				// passes compareRecord and meets the threshold, and finally an empty path that
				// puts a rule in the HTML outputs.
				printPath (x.getDir() + x.getFileName());
		
				int i1 = a2_y.getN();
		
				for(k = 0; k < i1; k++)
				{
					y = a2_y.get(k);
					if(compareRecord (x, y) )
					{


					    // Scoring runs only for pairs that pass compareRecord. Example: with
					    // threshold 70 a score of 70 counts and 69 does not.
					    int score = engine.meLayer.abmbilnsc.getScore(x, y, bound, abmtga);

                        if (score >= engine.getThreshold())
						{
                            sum++;
						}

                        if (score >= engine.getThreshold())
						{
							printPath (y.getDir() + y.getFileName());
							printText ("" + engine.meLayer.abmbilnsc.getScore(x, y, bound, abmtga));
						}
					}
			
				}
				// This query's count is added only when its whole loop finishes without an
				// exception.
				countsum += sum;
				printPath ("");

				return true;
			}
			catch (Exception exc)
			{
				// Returning false makes Compare_doubleLoop_start stop before any later query.
				appendText(exc.ToString() + "\n");
				return false;
			}
		}

		private	bool Compare_doubleLoop_start()
		{
			// Reset here so a second run does not add to the previous total.
			countsum = 0;
			try
			{

			
				int i = (int)a1_y.getN();
				abmBioLayerBioTemplate x;
		
				for(int j = 0; j < i; j++)
				{
					// Calls engine.setText with a newline before the tenth, twentieth and every
					// further tenth query, at j = 9, 19, 29.
					if ( (j%10)== 9)
					{
						engine.setText ("\n");
					}
			
					x = a1_y.get(j);
			
					bool test = singleLoop_Start(j, x);
					if (!test)
					{
						return false;
					}
				}
            }
            catch (Exception exc)
            {
                appendText(exc.ToString() + "\n");
                return false;
            }

            // Reached only when every query finished; a failing query returns before the total is
            // printed.
            printText("Total Number of Matches = " + countsum);
            return true;
        }

        #region only for version 2007

        // 9/26/07
        private bool testBothArray_2007()
        {
            if (a1_list == null)
            {
                appendText("Signature array 1 fails! \n");
                return false;
            }
            if (a2_list == null)
            {
                appendText("Signature array 2 fails! \n");
                return false;
            }
            return true;
        }

        // 9/26/07
        protected bool Compare_doubleLoop_2007(
            ImageLibrary a1_lib,
            ImageLibrary a2_lib)
        {
            if (canPrint)
            {
                appendText("1. test both lib.\n");
            }

            bool test = testBothLib(a1_lib, a2_lib);
            if (!test)
            {
                return false;
            }

            if (canPrint)
            {
                appendText("2. test both array.\n");
            }

            a1_list = a1_lib.getList();
            // As in the indexed variant, the null-conditional reads let the count print before
            // testBothArray_2007 reports a missing list.
            int i = (int)(a1_list?.getN() ?? 0);
            if (canPrint)
            {
                appendText("Array1: " + i + "\n");
            }

            a2_list = a2_lib.getList();
            int j = (int)(a2_list?.getN() ?? 0);
            if (canPrint)
            {
                appendText("Array1: " + j + "\n");
            }

            test = this.testBothArray_2007();
            if (!test)
            {
                return false;
            }

            if (canPrint)
            {
                appendText("3. test both array.\n");
            }

            // Both cursors are reset so that CurrentItem gives the first template of each list for
            // the size check.
            a1_list.Reset();
            a2_list.Reset();
            test = testTemplateVsLib(a1_list.CurrentItem(), a2_list.CurrentItem());
            if (!test)
            {
                setText("Image Template MisMatch in N: M Matching:\n");
                appendText("a1.txt file: " + a1_list.getM() + "\n");
                appendText("a2.txt file: " + a2_list.getM() + "\n");
                appendText("Training Length: " + bound_type.Length + "\n");
                return false;
            }
            if (canPrint)
            {
                appendText("Test completed.\n");
            }

            return this.Compare_doubleLoop_start_2007();
        }

        //  9/26/07       
        private bool Compare_doubleLoop_start_2007()
        {
            countsum = 0;
            try
            {


                // Reset so the iteration starts from the first template wherever the cursor was
                // left.
                a1_list.Reset();
                abmBioLayerBioTemplate x;
                int j = 0;
                while (!a1_list.EndOfList())
                {
                    if ((j % 10) == 9)
                    {
                        engine.setText("\n");
                    }

                    x = a1_list.CurrentItem();

                    bool test = singleLoop_Start_2007(j, x);
                    if (!test)
                    {
                        return false;
                    }
                    j++;
                    // Advancing after each query lets the loop end when EndOfList turns true.
                    a1_list.Advance();
                }
            }
            catch (Exception exc)
            {
                appendText(exc.ToString() + "\n");
                return false;
            }

            printText("Total Number of Matches = " + countsum);
            return true;
        }


        //  10/26/2007       
        private bool singleLoop_Start_2007(int i, abmBioLayerBioTemplate x)
        {
            try
            {


                abmBioLayerBioTemplate y;
                int sum = 0;

                printPath(x.getDir() + x.getFileName());

                // The cursor of a2_list is shared across queries, so it must be reset for each
                // one; without it, every query after the first would find the list already at its
                // end.
                a2_list.Reset();

                int k = 0;
                while (!a2_list.EndOfList())
                {
                    y = a2_list.CurrentItem();
                    if (compareRecord(x, y))
                    {
                        int score = engine.meLayer.abmbilnsc.getScore(x, y, bound, abmtga);

                        if (score >= engine.getThreshold())
                        {
                            sum++;
                        }

                        if (score >= engine.getThreshold())
                        {
                            printPath(y.getDir() + y.getFileName());
                            printText("" + engine.meLayer.abmbilnsc.getScore(x, y, bound, abmtga));
                        }
                    }
                    k++;
                    a2_list.Advance();
                }

                // This query's count is added only when its whole walk of a2_list finishes without
                // an exception.
                countsum += sum;
                printPath("");

                return true;
            }
            catch (Exception exc)
            {
                appendText(exc.ToString() + "\n");
                return false;
            }

        }

        #endregion
    }
}
