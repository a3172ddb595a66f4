/*
 * Declares a matching engine contract: integer tuning settings as get and set pairs, setters that
 * attach a library, a signature and a training object and report success as bool, and find methods
 * that return Results_1N.
 */
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using Peldador.TransApplet70.Results_1N;

namespace Peldador.TransApplet70.MatchingEngineBF70
{
	// == open interface =============================================================
	// === interface : I_MatchingEngineBF=========================================
	// === begin =================================================================

   public interface I_MatchingEngineBF
   {
      //property
      
      int getLowCut();
      void setLowCut(int x);

      int getLHighCut();
      void setHighCut(int x);

      void setNeuralOutputType(int x);
      int getNeuralOutputType();

      void setThreshold(int x);
      int getThreshold();

      void setSensitivity(int x);
      int getSensitivity();

      void setBlurring(int x);
      int getBlurring();

      void setUseRelativeScore(int x);
      int getUseRelativeScore();
      //end of property

      bool setLibrary(ImageLibrary70.ImageLibrary lib);

      bool setSignature(ImageSignature sig);

      bool setBFTraining(MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bfTraining1);

      /// <summary>
      /// The three find overloads differ in how many signatures the caller passes: two, none, or
      /// one.
      /// </summary>
      Results_1N.Results_1N findMatch11_BF(ImageSignature sig1, ImageSignature sig2);

      Results_1N.Results_1N findMatch_BF();

      Results_1N.Results_1N findMatch_BF(ImageSignature sig);
   }

}
