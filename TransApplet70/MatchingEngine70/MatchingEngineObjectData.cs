/*
 * Checks pairs of image templates against trained per-position limits and writes the paths of
 * matches to three output files. setTrainingInput must run first: it supplies the absolute limits
 * bound, the relative limits bound_percent, the per-position comparison types bound_type and two
 * neural gap arrays whose getYMax gives further limits that depend on currentSum. compareRecord
 * sets currentSum from position 0, then compares each position by the method its type selects and
 * tolerates failures up to the engine's blurring and sensitivity settings. printPath and printText
 * send each entry as plain text, as a link, and as a link with an image to the three abmFile
 * objects. appendText and setText route messages through the engine.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Peldador.TransApplet70.MatchingEngine70
{
	using Peldador.TransApplet70.Helper70;
	using Peldador.TransApplet70.ImageSignature70;
	using Peldador.TransApplet70.ImageLibrary70;
	using Peldador.TransApplet70.Results_1N;
	using Peldador.TransApplet70.MatchingEngineTraining70;

	/// <summary>
	/// MatchingEngine.
	/// This in an object for testing the setting and comparing set of images.
    /// </summary>
    public class MatchingEngineObjectData
    {
        /// <summary>
        /// When true, belowLowCuts and doCompare print their tests, and the derived class prints
        /// its step messages.
        /// </summary>
        internal bool canPrint;

		public MatchingEngine engine;
		private int iOutputType;
	
		public Results_1N output;
	
		protected StringBuilder sb;
	
		/// <summary>
		/// The three outputs receive the same entries in different forms: abmf plain text, abmf1
		/// links, abmf2 links with images.
		/// </summary>
		internal abmFile abmf;
		internal abmFile abmf1;
		internal abmFile abmf2;

		protected char c = '\r';
	
		/// <summary>
		/// All three arrays are indexed by template position; compareRecord reads bound_type for
		/// every position below m-2, and the pair comparison also reads index k+1.
		/// </summary>
		protected int[] bound;
		protected int[] bound_percent;
		protected int[] bound_type;
	
		protected abmBioLayerNeuralGapArray abmtga;
		protected abmBioLayerNeuralGapArray abmtga1;
	
		private	int lowCut = 0;
		private	int highCut = 10000;
		/// <summary>
		/// Mean of the two index-0 values of the pair being compared, read by every getYMax call;
		/// it is set inside compareRecord, so any compare made outside it uses the last pair's
		/// value.
		/// </summary>
		private	int currentSum;
	
		internal bool isVersion2007 = true;
	
		public MatchingEngineObjectData( MatchingEngine engine1)
		{
			engine = engine1;
			// The results object and the three files share the engine's display and message
			// window.
			output = new Results_1N ( engine1.display);
			abmf = new abmFile (engine1.msg);
			abmf1 = new abmFile (engine1.msg);
			abmf2 = new abmFile (engine1.msg);		
		
		}

		public bool setTrainingInput(
			abmBioLayerNeuralGapArray abmtga_in, abmBioLayerNeuralGapArray abmtga1_in, 
			int[] bound1, int[] bound_percent1, int[] bound_type1, int lCut, int hCut, int iOut)
		{
			// Each argument is stored as soon as it passes its null check, so a false return
			// partway leaves the earlier fields replaced and the later ones unchanged; the cuts
			// are stored only when all five arrays are present.
			if(abmtga_in == null)
			{
				return false;
			}
			abmtga = abmtga_in;
			if(abmtga1_in == null)
			{
				return false;
			}
			abmtga1 = abmtga1_in;
			if(bound1 == null)
			{
				return false;
			}
			bound = bound1;
			if(bound_percent1 == null)
			{
				return false;
			}
			bound_percent = bound_percent1;
			if(bound_type1 == null)
			{
				return false;
			}
			bound_type = bound_type1;
			lowCut = lCut;
			highCut = hCut;
			return true;
		}
	
		private	bool compareInt(int i1,int i2,int k)
		{
			// Types 1 and 2 use the wrap-around differences; type 0 and any other value, including
			// 3, use the plain difference. Example: bound_type[k] = 2 sends the pair to
			// compareInt_y.
			int t = bound_type[k];
			if(t == 0)
			{
				return compareInt0(i1,i2,k);
			}

			if(t == 1)
			{
				return compareInt_x(i1,i2,k);
			}

			if(t == 2)
			{
				return compareInt_y(i1,i2,k);
			}
			
			return compareInt0(i1,i2,k);

		}
	
		private	bool compareInt0(int i1,int i2,int k)
		{
			int test;
			int testper;
			int	sum;
		
			bool test1 = true;
			bool test2 = true;
		
			// Passes only when up to four limits hold, checked in order with an early false: the
			// difference within bound[k], within abmtga.getYMax for k above 0, the relative
			// difference within bound_percent[k], and that within abmtga1.getYMax for k above 0,
			// so position 0 faces only the trained bounds.
			test = Math.Abs((i1) - (i2));
		
			if(test <= bound[k])
			{
				test1 = true;
			}
			else
			{
				return false;
			}

			if(k > 0)
			{
				if(test <= abmtga.getYMax(k, currentSum))
				{
					test1 = true;
				}
				else
				{
					return false;
				}
			}

		
			sum = i1 + i2;
			// A zero sum skips the relative limit and sets testper to 0, which avoids dividing by
			// zero.
			if(sum == 0)
			{
				test2 = true;
				testper = 0;
			}
			else
			{
				// 200 times the difference over the sum is the difference as a whole percentage of
				// the pair's mean, truncated. Example: 40 and 60 give 200*20/100 = 40.
				testper = (200 * test) / sum;
				if(testper <= bound_percent[k])
				{
					test2 = true;
				}
				else
				{
					return false;
				}
			}
		
			if(k > 0)
			{
				if(testper <= abmtga1.getYMax(k, currentSum))
				{
					test2 = true;
				}
				else
				{
					return false;
				}
			}
		
			return test2;
		}

		/// <summary>
		/// The difference is the smaller of |i1-i2| and |72-|i1-i2||, so values near opposite ends of
		/// a 72-wide range count as close. Example: 2 and 68 give min(66, 6) = 6.
		/// </summary>
		private	bool compareInt_x(int i1,int i2,int k)
		{
			int test1;
			int test2;
	
			int test;
			int testper;
			int	sum;
	
			bool ltest1 = true;
			bool ltest2 = true;
	
	
			test1 = Math.Abs((i1) - (i2));
			test2 = Math.Abs(72 - test1);
			test = Math.Min(test1, test2);
	
			if(test <= bound[k])
			{
				ltest1 = true;
			}
			else
			{
				return false;
			}

			if(k > 0)
			{
				if(test <= abmtga.getYMax(k, currentSum))
				{
					ltest1 = true;
				}
				else
				{
					return false;
				}
			}

			// The relative test divides the wrapped difference by the raw sum. Example: 2 and 68
			// give 200*6/70 = 17.
			sum = (i1) + (i2);
			if(sum == 0)
			{
				ltest2 = true;
				testper = 0;
			}
			else
			{
				testper = (200 * test) / sum;
				if(testper <= bound_percent[k])
				{
					ltest2 = true;
				}
				else
				{
					return false;
				}
			}
	
			if(k > 0)
			{
				if(testper <= abmtga1.getYMax(k, currentSum))
				{
					ltest2 = true;
				}
				else
				{
					return false;
				}
			}
	
			return ltest2;
		}
	
		/// <summary>
		/// Same as compareInt_x but with a range of 93. Example: 3 and 88 give min(85, 8) = 8.
		/// </summary>
		private	bool compareInt_y(int i1,int i2,int k)
		{
			int test1;
			int test2;

			int test;
			int testper;
			int	sum;


			bool ltest1 = true;
			bool ltest2 = true;


			test1 = Math.Abs((i1) - (i2)) ;
			test2 = Math.Abs(93 - test1);
			test = Math.Min(test1, test2);

			if(test <= bound[k])
			{
				ltest1 = true;
			}
			else
			{
				return false;
			}

			if(k > 0)
			{
				if(test <= abmtga.getYMax(k, currentSum))
				{
					ltest1 = true;
				}
				else
				{
					return false;
				}
			}

			sum = (i1) + (i2);

			if(sum == 0)
			{
				ltest2 = true;
				testper = 0;
			}
			else
			{
				// Example: 3 and 88 give a wrapped difference of 8 and 200*8/91 = 17.
				testper = (200 * test) / sum;
				if(testper <= bound_percent[k])
				{
					ltest2 = true;
				}
				else
				{
					return false;
				}
			}

			if(k > 0)
			{
				if(testper <= abmtga1.getYMax(k, currentSum))
				{
					ltest2 = true;
				}
				else
				{
					return false;
				}
			}

			return ltest2;
		}

		/// <summary>
		/// Compares positions k and k+1 as one pair, so the absolute checks pass when the values
		/// match in either order: each value from c1 is measured against the closer of c2's two
		/// values. Example: i1 = 10, j1 = 20 against i2 = 20, j2 = 10 gives 0 in both cases. The
		/// relative checks that follow use only the straight differences, against bound_percent[k]
		/// and bound_percent[k+1], so the same example gives 200*10/30 = 66 for each.
		/// </summary>
		private	bool compareInt(int i1,int i2,int j1,int j2,int k)
		{
			int test1;
			int test2;
			int test;
			int testper;
			int	sum;
	
			bool test11 = true;
			bool test12 = true;
	
			//case1:
			test1 = Math.Abs((i1) - (i2));
			test2 = Math.Abs((i1) - (j2));
			test = Math.Min(test1, test2);
	
			if(test <= bound[k])
			{
				test11 = true;
			}
			else
			{
				return false;
			}

			if(k > 0)
			{
				if(test <= abmtga.getYMax(k, currentSum))
				{
					test11 = true;
				}
				else
				{
					return false;
				}
			}


			//case2:
			test1 = Math.Abs((j1) - (j2));
			test2 = Math.Abs((j1) - (i2));
			test = Math.Min(test1, test2);
	

			if(test <= bound[k + 1])
			{
				test11 = true;
			}
			else
			{
				return false;
			}

			if(k > 0)
			{
				if(test <= abmtga.getYMax((k + 1), currentSum))
				{
					test11 = true;
				}
				else
				{
					return false;
				}
			}

			sum = (i1) + (i2);
			test = Math.Abs((i1) - (i2));
		
			if(sum == 0)
			{
				test12 = true;
				testper = 0;
			}
			else
			{
				testper = (200 * test) / sum;
				if(testper <= bound_percent[k])
				{
					test12 = true;
				}
				else
				{
					return false;
				}
			}

			if(k > 0)
			{
				if(testper <= abmtga1.getYMax(k, currentSum))
				{
					test11 = true;
				}
				else
				{
					return false;
				}
			}
	
			sum = (j1) + (j2);
			test = Math.Abs((j1) - (j2));
	
			if(sum == 0)
			{
				test12 = true;
				testper = 0;
			}
			else
			{
				testper = (200 * test) / sum;
				if(testper <= bound_percent[k + 1])
				{
					test12 = true;
				}
				else
				{
					return false;
				}
			}

			if(k > 0)
			{
				if(testper <= abmtga1.getYMax(k + 1, currentSum))
				{
					test11 = true;
				}
				else
				{
					return false;
				}
			}
	
			// Every failing check returns false early, so reaching this line means all limits
			// held.
			return test11 ? test12 : false;
		}


		private	bool belowLowCuts(int sum)
		{
			if(canPrint)
			{
				appendText(" sum < lowCut : " + sum + " " + lowCut);
			}

			// A sum equal to lowCut passes; only values strictly below it fail.
			if(sum < lowCut)
			{
				return true;
			}

			return false;
		}

		private	bool aboveHighCuts(int sum)
		{
			// A sum equal to highCut passes; only values strictly above it fail.
			if(sum > highCut)
			{
				return true;
			}

			return false;
		}

		private	bool doCompare(abmBioLayerBioTemplate c1)
		{
			bool b = true;
			int i;

			// Accepts c1 only when its index-0 value lies within lowCut to highCut inclusive.
			// Example with the defaults 0 and 10000: 10000 passes, 10001 fails.
			i = c1.get(0);

			b =  belowLowCuts(i);
			if (canPrint)
			{
				appendText(" " + b);
			}
			if (b)
			{
				return false;
			}

			b =  aboveHighCuts(i);
			if (canPrint)
			{
				appendText(" " + b);
			}
			if (b)
			{
				return false;
			}
			return true;
		}
        
		private int getSensitivityContribution(int i1, int i2, int k)
		{
            //  this is measuring the amplitude of exceeding the bound[k] value
            // if k == 0 then use bound[0];
            int ft;
            // Measures how far the plain difference exceeds the limit ft, in tenths of (1 + ft)
            // plus 1, so any excess adds at least 1. The difference is never wrapped, even for
            // types 1 and 2.
            if (k > 0)
            {
                ft = abmtga.getYMax(k, currentSum);
            }
            else
            {
                ft = bound[0];
            }

            int test = Math.Abs((i1) - (i2));

            if (test <= ft)
            {
                // no contribution
                return 0;
            }
            else
            {
                // Example: ft = 5 and difference 12 give 1 + 7*10/6 = 12.
                return (1 + (test - ft) * 10 / (1 + ft));
            }
        }

        internal bool compareRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2)
		{
			int i1, i2, j1, j2;
			bool test;
	
			bool retValue = true;
	
			int m1, m2, m;
	
			m1 = c1.getM();
			m2 = c2.getM();
	
			// Both passes stop two positions short of the smaller template size.
			m = Math.Min(m1, m2);

            int blurring = this.engine.getBlurring();
            int sensitivity = this.engine.getSensitivity();

            int blurringCount = 0;
            int sensitivityCount = 0;
	
			// The first pass covers every position whose type is not 3. Each failed compareInt
			// adds 1 to blurringCount and its sensitivity contribution to sensitivityCount. The
			// record fails once either count exceeds the engine's setting. Example with blurring
			// 1: the second failing position ends the loop with false.
			for(int j = 0; (j < (m  - 2) && retValue != false ); j++)
			{
				int t = bound_type[j];
				if(t != 3)
				{
					i1 = c1.get(j);
					i2 = c2.get(j);
		
					if(j == 0)
					{
						// currentSum must be set before any later position is compared, because
						// the getYMax limits read it.
						currentSum = (i1 + i2)/2;
					}
	
					if(!compareInt(i1, i2, j))
					{
						blurringCount++;
                        sensitivityCount += this.getSensitivityContribution(i1, i2, j);
                        bool t1 = blurringCount <= blurring;
                        bool t2 = sensitivityCount <= sensitivity;
                        retValue = t1 && t2;
					}
				}
			}
	
			if(!retValue)
			{
				return false;
			}
	
			// The second pass takes each type-3 position together with the next one as a pair and
			// shares blurringCount with the first pass; sensitivity is not counted here.
			for(int j = 0; (j < (m  - 2) && retValue != false ); j++)
			{
				int t = bound_type[j];
				if(t == 3)
				{
					i1 = c1.get(j);
					i2 = c2.get(j);
					j1 = c1.get(j + 1);
					j2 = c2.get(j + 1);
		
					test = compareInt(i1, i2, j1, j2, j);
					if(!test)
					{
						blurringCount++;
					}
					if(blurringCount > blurring)
					{
						retValue = false;
					}
					// Skips j+1, which compareInt has already used as the partner of j.
					j++;
				}
			}
	
	
			return retValue;
		}
        internal long compareRecord_Diagnosis(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2, int iLevel)
		{
            // Runs the first pass of compareRecord without the blurring or sensitivity budgets and
            // stops at the first failing position. Results: -2 for iLevel 0 or below, -1 for
            // iLevel above 2, -(1000 + position) on a failure, -999 when every non-type-3 position
            // passes. iLevel 1 and 2 run the same way. Example: a failure at position 4 prints
            // that position's limits and values and returns -1004.
            if (iLevel <= 0)
            {
                return -2;
            }
            if (iLevel > 2)
            {
                return -1;
            }

            int i1=0, i2=0;
            bool retValue = true;
            int m1, m2, m;
            m1 = c1.getM();
            m2 = c2.getM();
            m = Math.Min(m1, m2);

            int i;
            appendText("Dimension: " + m1 + " "+ m2 + " "+ m +"\n");

            //  get BioTemplate footprint comparison
            for (i = 0; (i < (m - 2) && retValue != false); i++)
            {
                int t = bound_type[i];
                if (t != 3)
                {
                    i1 = c1.get(i);
                    i2 = c2.get(i);
                    if (i == 0)
                    {
                        //  at i == 0, the neural filter sum is calculated.
                        // the sum is the area of the footprint.
                        currentSum = (i1 + i2) / 2;
                    }
                    retValue = retValue && compareInt(i1, i2, i);
                }
            }
            if (!retValue)
            {
                appendText("BioFilter + neural Filter: \n");
                // The loop has already incremented i past the failing position before its
                // condition stopped it, so i - 1 is that position.
                appendText("index = " + (i - 1) + 
                    "\nBioFilter scale = " + bound[i - 1] +
                    "\nBioFilter relative = " + bound_percent[i - 1] +
                    "\nNeural Filter sum = " + currentSum +
                    "\nNeural Filter scale = " + abmtga.getYMax(i - 1, currentSum) +
                    "\nimage 1 = " + i1 +
                    "\nimage 2 = " + i2 +
                    "\n");
                return -1*(1000 + (i - 1));
            }

            return -999;
        }

		private	String getHtmlString1(String s)
		{
			// An empty path gives a horizontal rule, which is how printPath("") separates groups;
			// otherwise the path becomes both the link target and the link text.
			if(s.Equals(""))
			{
				return "<hr>";
			}
			string htmlString;
			
            htmlString = "<P><A HREF= \"" + s + "\">" + s + "</A></P>" 
                        + "";


			return htmlString;
		}
		private	String getHtmlString2(String s)
		{
			if(s.Equals(""))
			{
				return "<hr>";
			}
			string htmlString;

			// Same as getHtmlString1 plus an img element that shows the file at that path.
			htmlString = "<P><A HREF= \"" + s + "\">" + s + "</A></P>"
                        + "<img  src=\"" + s + "\"  >"  
                        + "<P></P>"  
                        ;

			return htmlString;
		}
		
		/*	display text functions 	*/

		internal void printPath(String s)
		{
            // The bare path goes to abmf, a link to abmf1 and a link with an image to abmf2.
            abmf.print(s);
            abmf1.print(getHtmlString1(s));
            abmf2.print(getHtmlString2(s));
        }
		internal void printText(String s)
		{
            // The same text is written unchanged to all three files.
            abmf.print(s);
            abmf1.print(s);
            abmf2.print(s);
		}

		internal void appendText(String s)
		{
            engine.appendText (s);
		}
		
		internal void setText(String s)
		{
			engine.setText(s);
		}

    }
}
