namespace Peldador.TransApplet70.MatchingEngine70
{
	using Peldador.TransApplet70.ImageSignature70;
	using Peldador.TransApplet70.ImageLibrary70;
	using Peldador.TransApplet70.MatchingEngineTraining70;
	using Peldador.TransApplet70.MatchingEngineTrainingBF70;
	using Peldador.TransApplet70.Results_1N;

	public interface I_MatchingEngine
	{
		/// <summary>
		/// The cuts are stored with no range check.
		/// </summary>
		int		getLowCut();				// return lowCut
		void	setLowCut(int x);			// set value for lowCut
		int		getHighCut();				// return highCut
		void	setHighCut(int x);			// set value for highCut

		/// <summary>
		/// 0 means text, 1 HTML without images, 2 HTML with images; other values become 0.
		/// </summary>
		void	setNeuralOutputType(int x);		// set the type of the NeuralFilter output file
		int		getNeuralOutputType();			// return the type of the NeuralFilter output file

		/// <summary>
		/// Negative values become 0.
		/// </summary>
		void	setThreshold(int x);		// set value for iCutOff
		int		getThreshold();				// return iCutOff
		/// <summary>
		/// Clamped to 0..100.
		/// </summary>
		void	setSensitivity(int x);		// set value for sensitivity
		int		getSensitivity();			// return sensitivity
		/// <summary>
		/// Clamped to 0..50.
		/// </summary>
		void	setBlurring(int x);			// set value for blurring
		int		getBlurring();				// return blurring
		/// <summary>
		/// 0 or 1; any other value becomes 0.
		/// </summary>
		void	setUseRelativeScore(int x);	// set value for useRelativeScore
		int		getUseRelativeScore();		// return useRelativeScore

		//set image library
		bool	setLibrary(ImageLibrary lib);
		//set image signature
		bool	setSignature(ImageSignature sig);

		//set NeuralFilter training result
		bool	setNFTraining(MatchingEngineTraining70 nfTraining1);
		//set BioFilter training result
		bool	setBFTraining(MatchingEngineTrainingBF70 bfTraining1);




		// match 2 signatures
		Results_1N	findMatch11(ImageSignature sig1,ImageSignature sig2);

		//match an image signature library against master image library
		Results_1N	findMatch();
		//match an image signature against master image library
		Results_1N	findMatch(ImageSignature sig);
	}
}
