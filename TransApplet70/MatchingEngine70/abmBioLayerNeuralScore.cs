/*
 * Computes a similarity score between two integer templates, position by position. getScore
 * compares each position with compareInt, which rewards closeness against a per-position bound and
 * against a gap value from the training gap array. It weights the first seven positions more
 * heavily and sums the results. Depending on the layer's relative-score setting, the raw sum is
 * returned, or it becomes a percentage of a fixed maximum passed through the piecewise TNS
 * mapping, or a percentage of the query compared with itself. MaxScore is one field shared by both
 * percentage paths.
 */
using System;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.MatchingEngineTraining70;
namespace Peldador.TransApplet70.MatchingEngine70
{

	/// <summary>

	/// N: 1 - Neural Filter Matching Score

	/// </summary>

	internal class abmBioLayerNeuralScore 

	{

		/// <summary>

		/// number of element of signature array

		/// </summary>

		private int M;

		/// <summary>

		/// matching engine object

		/// </summary>

		MatchingEngineLayer layer;
		private int MaxScore = 760057;
        internal bool isTNS = true;

        /// <summary>
        /// These four values define the TNS mapping: raw percentages 14 and 35 map to 50 and 80.
        /// </summary>
        private int Threshold_upper_Required = 80;
        private int Threshold_lower_required = 50;
        private int Threshold_upper_Actual = 35;
        private int Threshold_lower_Actual = 14;


		/// <summary>

		/// constructor

		/// </summary>

		/// <param name="layer1"></param>

		public abmBioLayerNeuralScore(MatchingEngineLayer layer1) 

		{

			layer = layer1;

		}

		/// <summary>

		/// get score from template and template

		/// </summary>

		/// <param name="c1">input template</param>

		/// <param name="c2">library template</param>

		/// <param name="bound">gap between</param>

		/// <param name="abmtga">training gap array object</param>

		/// <returns>matching score for array</returns>

		internal int getScore(

			abmBioLayerBioTemplate c1, 

			abmBioLayerBioTemplate c2,

			int[] bound, 

			abmBioLayerNeuralGapArray abmtga

			)
		{

			int m1 = c1.getM();
			int m2 = c2.getM();
			// Only positions that both templates have are compared, and the loop stops two short
			// of that, so the last two positions never count.
			this.M = Math.Min(m1,m2);

			int i1;
			int i2;
			int sum = 0;
		    int k =0;
			for (int i = 0; i < M - 2; i++) 
			{
				i1 = c1.get(i);
				i2 = c2.get(i);
				k = this.compareInt(i1, i2, i, bound, abmtga);
			    sum +=k;
	
				// Position 0 counts six times, positions 3 and 5 four times, positions 1, 2, 4 and
				// 6 three times, and every later position once.
				if (i == 0)
				{
					sum += 5* k;
				}
				else if (i == 3 || i == 5 )
				{
					sum += 3* k;
				}
				else if (i == 1 || i == 2 || i == 4 || i == 6)
				{
					sum += 2*k;
				} 

			}

            bool isUseRelativeScore = (layer.getUseRelativeScore() == 1);
			if (!isUseRelativeScore)
			{
				return sum;
			}
            else
            {
                if (isTNS)
                {
                    if (MaxScore > 0)
                    {
                        // The long cast keeps sum * 100 from overflowing int before the division.
                        sum = (int)((long)sum * 100 / MaxScore);
                    }
                    if (sum > 100)
                    {
                        sum = 100;
                    }
                    return TNSScore(sum);
                }
                else
                {
                    // This assigns the field, so a later call with isTNS true divides by this
                    // value instead of the initial one.
                    MaxScore = getMaxScore(M, c1, bound, abmtga);
                    if (MaxScore > 0)
                    {
                        sum = (int)((long)sum * 100 / MaxScore);
                    }
                    if (sum > 100)
                    {
                        sum = 100;
                    }
                    return sum;
                }
            }
		}

        private int TNSScore(int x)
        {
            if (x < 0)
            {
                x = 0;
            }
            if (x > 100)
            {
                x = 100;
            }

            // Piecewise linear and truncated to int: 0 gives 0, 14 gives 50, 24 gives 64, 35 gives
            // 80 and 50 gives 84.
            if (x < Threshold_lower_Actual)
            {
                return this.TNSScore_low(x);
            }
            else if (x < Threshold_upper_Actual)
            {
                return this.TNSScore_middle(x);
            }
            else
            {
                return this.TNSScore_high(x);      
            }
        }

        private int TNSScore_low(int x)
        {
            double dblactual = 0 + (double)Threshold_lower_required / Threshold_lower_Actual * x;
            return (int)dblactual;
        }

        private int TNSScore_middle(int x)
        {
            double dblactual = Threshold_lower_required + ((double)(Threshold_upper_Required-Threshold_lower_required) / (Threshold_upper_Actual - Threshold_lower_Actual) * (x - Threshold_lower_Actual));
            return (int)dblactual;
        }

        private int TNSScore_high(int x)
        {
            double dblactual = Threshold_upper_Required + ((double)(100-Threshold_upper_Required) / (100-Threshold_upper_Actual) * (x - Threshold_upper_Actual));
            return (int)dblactual;
        }

		private int getMaxScore(int M, 

			abmBioLayerBioTemplate c1, 

			int[] bound, 

			abmBioLayerNeuralGapArray abmtga 

			)
		{
			int i1;
			int i2;
			int sum = 0;
			int k = 0;
			// Uses the same weighting as getScore, but compares each position of c1 with itself,
			// which gives the score of a perfect match for this query.
			for (int i = 0; i < M - 2; i++) 
			{
				i1 = c1.get(i);
				i2 = i1;
				k = this.compareInt(i1, i2, i, bound, abmtga);

				

				sum +=k;
	
				if (i == 0)
				{
					sum += 5* k;
				}
				else if (i == 3 || i == 5 )
				{
					sum += 3* k;
				}
				else if (i == 1 || i == 2 || i == 4 || i == 6)
				{
					sum += 2*k;
				} 

			}
			return sum;
		}

		private int modify(int sum,
			int k)
		{
            return sum;
		}

		private int modify_old1(int sum,
			int k)
		{

			// The exponent uses integer division: sum 10 gives 2^5 = 32, which becomes 3 after
			// dividing by 10.
			return (int)System.Math.Pow(2, sum / 2) / 10;

		}

		private int modify_old(int sum,
			int k)
		{

			// Multiplies sum by 10 down to 6 for k from 0 to 4, leaves it unchanged for k from 5
			// to 9, halves it for k 10, and returns 0 for any other k.
			if (k == 0)
			{

				return sum * 10;

			} 

			if (k == 1)
			{

				return sum * 9;

			} 

			if (k == 2)
			{

				return sum * 8;

			} 

			if (k == 3)
			{

				return sum * 7;

			} 

			if (k == 4)
			{

				return sum * 6;

			} 

			if (k == 5)
			{
			
				return sum;

			} 

			if (k == 6)
			{

				return  sum;

			} 

			if (k == 7)
			{

				return  sum;

			} 

			if (k == 8)
			{

				return sum;

			} 

			if (k == 9)
			{

				return sum;

			} 

			if (k == 10)
			{

				return sum / 2;

			} 

			return 0;

		}

		/// <summary>

		/// compare template

		/// </summary>

		private int compareInt(int i1, 

			int i2, 

			int k, 

			int[] bound, 

			abmBioLayerNeuralGapArray abmtga 

			)
		{

			// sum1 adds 2 for each of the eleven thresholds bound[k]*j/10, j from 10 down to 0,
			// that the distance does not exceed, so it ranges from 1 to 23. sum2 doubles for each
			// such gap threshold, so it ranges from 1 to 2048 and dominates the result. Example:
			// bound[k] 20 and distance 5 pass j from 3 to 10, so sum1 is 17.
			int i_dist = Math.Abs(i1 - i2);
            // The integer mean of the two values is passed with the position to getYMax to pick
            // the gap value.
            int i_MaxDist = (i1 + i2) / 2;
            int sum1 = 1;
            int j1 = 2;
            int j2 = 2;
            for (int j = 10; j >= 0; j--)
            {
                if (i_dist <= bound[k] * j / 10)
                {
                    sum1 += j2;
                }

            }

            int sum2 = 1;
            for (int j = 10; j >= 0; j--)
            {
                if (i_dist <= abmtga.getYMax(k, i_MaxDist) * j / 10)
                {
                    sum2 *= j1;
                }

            }

            return sum1 + sum2;
		}

        private int compareInt_old(int i1,

			int i2,

			int k,

			int[] bound,

            abmBioLayerNeuralGapArray abmtga
            )
        {

            int i_dist = System.Math.Abs(i1 - i2);

            int i_MaxDist = (i1 + i2) / 2;



            // Adds 1 for each passed bound threshold and 2 for each passed gap threshold, so the
            // total is at most 33, and passes it through modify, which returns it unchanged.
            int sum1 = 0;
            int j1 = 2;
            int j2 = 1;

            for (int j = 10; j >= 0; j--)
            {

                if (i_dist <= bound[k] * j / 10)
                {

                    sum1 += j2;

                }

            }

            int sum2 = 0;
            for (int j = 10; j >= 0; j--)
            {

                if (i_dist <= abmtga.getYMax(k, i_MaxDist) * j / 10)
                {

                    sum2 += j1;

                }

            }


            return this.modify((sum1 + sum2), k);

        }



		private void appendText(string s)
		{
			layer.appendText(s);
		}

		private void setText(string s)
		{
			this.layer.setText(s);
		}

	}
}
