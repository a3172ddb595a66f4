/*
 * Diagnoses a match between two images: each is turned into a signature, logged through the
 * layer's text output and handed to the layer's findMatch11_Diagnosis. Path input is loaded into
 * bitmaps first, and the signatures are kept in the imgSig1 and imgSig2 fields shared by every
 * call on one instance.
 */
using System;
using System.Windows.Forms;

using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.SignatureGenerator70;

namespace Peldador.TransApplet70.MatchingEngineBF70
{
	// == open class =============================================================
	// === class : MatchingEngineBFDiagonosis ====================================
	// === begin =================================================================

   public class MatchingEngineBFDiagonosis
   {
      private SignatureGenerator70.SignatureGenerator sigGen = null;
      private MatchingEngineBFLayer mr = null;

   // constructor
   public MatchingEngineBFDiagonosis(SignatureGenerator70.SignatureGenerator sigGen1, MatchingEngineBFLayer mr1) {
      mr = mr1;
      sigGen = sigGen1;
   }//end of constructor

   public int runDiagonosis(System.Drawing.Bitmap b1, System.Drawing.Bitmap b2) {
      // Negative results name the failing stage: -1 and -2 for the first and second image, -3 and
      // -4 for a signature whose status is zero or below.
      try
      {
         imgSig1 = sigGen.getSignature(b1);
         appendLine(imgSig1.toString());
      }
      catch (Exception e1)
      {
         appendLine(e1.ToString());
         return -1;
      }

      try
      {
         imgSig2 = sigGen.getSignature(b2);
         appendLine(imgSig2.toString());
      }
      catch (Exception e1)
      {
         appendLine(e1.ToString());
         return -2;
      }
   
      if (imgSig1.getStatus() <= 0) { 
         return -3;
      }

      if (imgSig2.getStatus() <= 0) { 
         return -4;
      }

      return runDiagonosis(imgSig1, imgSig2);
   }

   public int runDiagonosis(String s1, String s2) {
      System.Drawing.Bitmap b1, b2;
      try
      {
         b1 = new System.Drawing.Bitmap(s1);
      }
      catch (Exception e1)
      {
         appendLine(e1.ToString());
         return -1;
      }

      try
      {
         b2 = new System.Drawing.Bitmap(s2);
      }
      catch (Exception e)
      {
         // The using block below is not reached yet, so the first bitmap is released here before
         // returning.
         b1.Dispose();
         appendLine(e.ToString());
         return -2;
      }

      // Both bitmaps are disposed once the match returns or throws.
      using (b1)
      using (b2)
         return runDiagonosis(b1, b2);
   }//end of runDiagnasis

   private int runDiagonosis(ImageSignature i1, ImageSignature i2) {
      long iRet = mr.findMatch11_Diagnosis(imgSig1, imgSig2, 1);
      // A result of 0 or below becomes 0; a positive one, such as 57, is returned as is.
      if (iRet > 0){
         return (int)iRet;
      }

      return 0;
   }//end of runDiagnosis

   private void appendText(String s) {
      mr.appendText(s);
   }

   private void appendLine(String s) {
      mr.appendText(s + "\n");
   }

   private ImageSignature70.ImageSignature imgSig1;
   private ImageSignature70.ImageSignature imgSig2;
                
}
}
