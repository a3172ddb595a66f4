/*
 * Runs a one-to-one diagnostic comparison of two images, given as file paths or as bitmaps, and
 * logs each step through the matching layer. The path overload loads both bitmaps and passes them
 * to the bitmap overload. That overload builds a signature for each image with the signature
 * generator, logs it, and hands both to the private overload, which asks the layer for a level 1
 * score. Failures come back as negative codes: -1 or -2 for the first or second input, and -3 or
 * -4 for a signature whose status is not positive.
 */
using System;
using System.Drawing;

using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.SignatureGenerator70;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageLibrary70;

using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.MatchingEngineTraining70;
using Peldador.TransApplet70.MatchingEngine70;

namespace Peldador.TransApplet70.MatchingEngine70
{
	public class MatchingEngineDiagonosis
	{
		ImageSignature imgSig1 = null;
		ImageSignature imgSig2 = null;
		MatchingEngineLayer mr = null;
		SignatureGenerator sigGen = null;
		public MatchingEngineDiagonosis(SignatureGenerator sigGen1, MatchingEngineLayer mr1)
		{
			this.mr = mr1;
			this.sigGen = sigGen1;
		}
		public int runDiagonosis(Bitmap b1, Bitmap b2)
		{
			
			try
			{
                this.imgSig1 = sigGen.getSignature(b1);
                this.appendLine(this.imgSig1.toString());
			}
			catch(Exception e)
			{
				this.appendLine(e.ToString());
				return -1;
			}

			try
			{
                this.imgSig2 = sigGen.getSignature(b2);
                this.appendLine(this.imgSig2.toString());
			}
			catch(Exception e)
			{
				this.appendLine(e.ToString());
				return -2;
			}
			
			if (this.imgSig1.getStatus() <= 0)
			{
				return -3;
			}

			if (this.imgSig2.getStatus() <= 0)
			{
				return -4;
			}
			return this.runDiagonosis(this.imgSig1,this.imgSig2);
		}
        /// <summary>
        /// Run Diagonosis
        /// </summary>
		public int runDiagonosis(string s1, string s2)
		{
			Bitmap b1 = null;
			Bitmap b2 = null;
			try
			{
				b1 = new Bitmap(s1);
			}
			catch(Exception e)
			{
                this.appendLine(e.ToString());
				return -1;
			}

			try
			{
				b2 = new Bitmap(s2);
			}
			catch(Exception e)
			{
				// b1 is not yet inside a using block, so it has to be disposed here before
				// returning.
				b1.Dispose();
                this.appendLine(e.ToString());
				return -2;
			}

			using (b1)
			using (b2)
				return this.runDiagonosis(b1, b2);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="i1">this is the known file</param>
		private int runDiagonosis(ImageSignature i1, 
			ImageSignature i2)
		{

			// Reads the fields set by the Bitmap overload rather than i1 and i2; a score of zero
			// or below becomes 0, so only the negative codes above mean failure.
			long matchingScore = mr.findMatch11_Diagnosis (imgSig1, imgSig2, 1);
			if (matchingScore > 0)
			{
                return (int)matchingScore;
			}
			return 0;
		}


		
		private void appendText(string s)
		{
			mr.appendText(s);
		}

		private void appendLine(string s)
		{
			mr.appendText(s + "\n");
		}
	}
}
