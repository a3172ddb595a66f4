/*
 * Scores how closely two templates agree element by element: each element earns 0 to 11 points
 * depending on how far its absolute difference stays under tenths of a per-element bound. Bounds
 * are passed in or derived from the pair's averages, and the passed-bound overload can rescale to
 * 0–100 against the first template scored with itself.
 */
using System;

using Peldador.TransApplet70.ImageLibrary70;

namespace Peldador.TransApplet70.MatchingEngineBF70
{
    class abmBioLayerBioScore
    {

      private int M;//length of one signature
      private MatchingEngineBFLayer layer;

    public abmBioLayerBioScore(MatchingEngineBFLayer layer1)
    {
        layer = layer1;
    }//end of abmBioLayerBioScore

    internal int getScore(ImageLibrary70.abmBioLayerBioTemplate c1, ImageLibrary70.abmBioLayerBioTemplate c2, int[] bound)
    {
      int l1 = c1.getData().Length;
      int l2 = c2.getData().Length;
      M = Math.Min(l1, l2);

      int one, two;
      int score = 0;
      
      // The last two elements of the shorter template are never compared; with two or fewer
      // elements the score stays 0.
      for (int i = 0; i < M-2; i++) {
         one = c1.get(i);
         two = c2.get(i);
         score += compareInt(one, two, i, bound);
      }

     bool useRelativeScore = layer.getUseRelativeScore() == 1;
     
     if (useRelativeScore == false) {
      return score;
      }
     else // use Relative Score
      {
       int maxScore = getMaxScore(M, c1, bound);
       // With 12 elements and non-negative bounds the maximum is 10 × 11 = 110, so a raw 55
       // becomes 50; 100L keeps the product in long.
       score = (int)(score * 100L / maxScore);
       if (score > 100) score = 100;
       return score;
       }
   }//end of getScore


   private int getMaxScore(int M, abmBioLayerBioTemplate c1, int[] bound) {

      int one, two;
      int score = 0;
      for (int i = 0; i < M-2; i++) {
         one = c1.get(i);
         two = one; // the same!
         score += compareInt(one, two, i, bound);
      }
      return score;
   }// end of getMaxScore


    internal int getScore(ImageLibrary70.abmBioLayerBioTemplate c1, ImageLibrary70.abmBioLayerBioTemplate c2, int percent)
    {
        M = Math.Min(c1.getData().Length, c2.getData().Length);
        int[] bound = new int[M];
        int a, b;
        for (int i = 0; i < M-2; i++) {
           a = c1.get(i);
           b = c2.get(i);
           // Integer math runs left to right: a=80, b=120, percent=20 gives 100*20/100 = 20.
           bound[i] = (a + b) / 2 * percent / 100;
        }

        int one, two;
        int score = 0;
        
        for (int i = 0; i < M-2; i++) {
           one = c1.get(i);
           two = c2.get(i);
           score += compareInt(one, two, i, bound);
        }

      return score;
   }//end of getScore

   private int compareInt(int i1, int i2, int k, int[] bound)
    {
    int diff = Math.Abs(i1-i2);
    int score = 0;

    // Thresholds run from the full bound down to zero in tenths: bound 100, diff 25 passes 100
    // through 30, scoring 8.
    for (int i = 10; i >= 0; i--) {
      if (diff <= bound[k]*i/10) { score ++; }
      }
    return score;
    }

    private void appendText(String s) {
      layer.appendText(s);
   }

   private void setText(String s) {
      layer.setText(s);
   }

    }// end of class abmBioLayerBioScore
}
