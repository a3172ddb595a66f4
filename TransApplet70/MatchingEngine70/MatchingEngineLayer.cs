/*
 * Wraps a matching object with input checks and settings. The setters clamp or reset the tuning
 * values, and setLibrary and setSignature store the inputs. Each match call first rescales the
 * BioFilter training and checks both filters with check(). It then hands meo the NeuralFilter
 * data, the scaled BioFilter radius and type, the cut values and the output type, and runs 1:1,
 * 1:N or N:M matching. Failures return false, null, an empty Results_1N or -1, and are mostly
 * reported as text through engine. 1:N results are read afterwards through getOutput, and N:M runs
 * write an output file that is then opened.
 */
namespace Peldador.TransApplet70.MatchingEngine70
{
	using System;

	using Peldador.TransApplet70.Helper70;
	using Peldador.TransApplet70.ImageSignature70;
	using Peldador.TransApplet70.ImageLibrary70;
	using Peldador.TransApplet70.MatchingEngineTraining70;
	using Peldador.TransApplet70.MatchingEngineTrainingBF70;
	using Peldador.TransApplet70.Results_1N;

	/// <summary>
	/// Layer between the caller and MatchingEngineObject: it checks the filters and libraries,
	/// passes the training settings down, and reports failures as text through engine.
	/// </summary>
	public class MatchingEngineLayer: MatchingEngineLow
	{
		internal abmBioLayerNeuralScore			abmbilnsc;

		private MatchingEngineObject			meo;

		internal abmBioLayerBioFile				abmbilFile;

		/// <summary>
		/// Six display labels: index 0 is the generic name, and indexes 1 to 5 name filter sizes
		/// from 200 down to 10 neurons.
		/// </summary>
		internal string[] NeuralFilterNames = new string[]{
																	"Neural Filter",
																	"NeuralFilter 200 Neurons (Very Small)",
																	"NeuralFilter 100 Neurons (Small)",
																	"NeuralFilter 50 Neurons (Medium)",
																	"NeuralFilter 25 Neurons (Large)",
																	"NeuralFilter 10 Neurons (Very Large)"
																   };




		/// <summary>
		/// The base constructor runs first with engine1, so the engine.msg read below comes after
		/// it; abmbilnsc receives this layer itself.
		/// </summary>
		public MatchingEngineLayer(MatchingEngine engine1)	: base(engine1)
		{
			meo		= new MatchingEngineObject(engine1);
			abmbilFile= new abmBioLayerBioFile(engine.msg);
			abmbilnsc = new abmBioLayerNeuralScore(this);
		}


		internal int getLowCut()
		{
			return lowCut;
		}

		internal void setLowCut(int x)
		{
			lowCut = x;
		}

		internal int getLHighCut()
		{
			return highCut;
		}

		internal void setHighCut(int x)
		{
			highCut = x;
		}


		public void setNeuralOutputType(int x)
		{
			// Only 0, 1 and 2 are kept; any other value such as 3 or -1 becomes 0 (text output)
			// before the message is chosen.
			if ( x==0 || x==1 || x==2 ) iOutputType = x;
			else iOutputType = 0;

			if( iOutputType==0 )
			{
				appendText("NeuralFilter Output Type: Text Output\n");
			}
			else if( iOutputType==1 )
			{
				appendText("NeuralFilter Output Type: Html Output without Images!\n");
			}
			else if( iOutputType==2 )
			{
				appendText("NeuralFilter Output Type: Html Output with Images!\n");
			}
			else
			{
				appendText("NeuralFilter Output Type: Text Output\n");
			}
		}

		public int getNeuralOutputType()
		{
			return iOutputType;
		}


		/// <summary>
		/// Negative thresholds become 0; there is no upper bound.
		/// </summary>
		public void	setThreshold(int x)
		{
			if(x<0)
			{
				iCutOff = 0;
				return;
			}

			iCutOff = x;
		}

		public int	getThreshold()
		{
			return iCutOff;
		}


		/// <summary>
		/// Clamped to 0..100, so 150 is stored as 100 and -5 as 0.
		/// </summary>
		public void	setSensitivity(int x)
		{
			if(x<0)
			{
				sensitivity = 0;
				return;
			}

			if(x>100)
			{
				sensitivity = 100;
				return;
			}

			sensitivity = x;
		}

		public int	getSensitivity()
		{
			return sensitivity;
		}


		/// <summary>
		/// Clamped to 0..50, so 80 is stored as 50.
		/// </summary>
		public void	setBlurring(int x)
		{
			if(x<0)
			{
				blurring = 0;
				return;
			}

			if(x>50)
			{
				blurring = 50;
				return;
			}

			blurring = x;
		}

		public int	getBlurring()
		{
			return blurring;
		}


		/// <summary>
		/// Only 0 and 1 are kept. Every other value, including 5, becomes 0 rather than being
		/// clamped to 1.
		/// </summary>
		public void	setUseRelativeScore(int x)
		{
			if(x<0)
			{
				useRelativeScore = 0;
				return;
			}

			if(x>1)
			{
				useRelativeScore = 0;
				return;
			}

			useRelativeScore = x;
		}

		public int	getUseRelativeScore()
		{
			return useRelativeScore;
		}





		public bool openFile(String s)
		{
			return abmbilFile.openFile(s);
		}

		/// <summary>
		/// Returns false, never throws, when engine or its filter is missing or isTrained throws;
		/// the exception text is appended.
		/// </summary>
		public bool isTrained()
		{
			try
			{
				if ( null==engine )				return false;
				if ( null==engine.nfTraining )			return false;
				return engine.nfTraining.isTrained();
			}
			catch(Exception ex)
			{
				appendText(ex.ToString()+"\n");
				return false;
			}
		}



		/// <summary>
		/// On null the previous imgSig stays in the field, but HasSignature is cleared, which
		/// blocks findMatch().
		/// </summary>
		public bool setSignature(ImageSignature imgSig1)
		{
			if( imgSig1==null )
			{
				HasSignature = false;
				return false;
			}

			imgSig = imgSig1;
			HasSignature = true;
			return HasSignature;
		}



		/// <summary>
		/// On null, HasLibrary keeps its earlier value and the engine text is replaced, not
		/// appended, with the failure message.
		/// </summary>
		public bool setLibrary(ImageLibrary imgLib1)
		{
			if( imgLib1==null )
			{
				setText("Set Library fails!\n");
				return false;
			}

			imgLib = imgLib1;
			HasLibrary = true;
			return HasLibrary;
		}




		/// <summary>
		/// Runs in order: trained filter, library present, then library size. Any exception returns
		/// false without a message.
		/// </summary>
		private bool check_Train_Lib()
		{
			try
			{
				if ( null==engine )				return false;
				if ( null==engine.nfTraining )			return false;

				if( !isTrained() )
				{
					engine.appendText("Neural Filter is not Trained!\n");
					return false;
				}


				if( !HasLibrary )
				{
					engine.appendText("No Master Image Library!\n");
					return false;
				}

				int nl = 0;
				// The version flag picks the count: the used-entry count of the list, or the sum
				// of the two library limits. For example, limits of 0 and 0 give 0, which is
				// reported as empty.
				if( meo.isVersion2007 )
				{
					if( null==imgLib.getList() )
					{
						engine.appendText("Master Image Library not Loaded!\n");
						return false;
					}

					nl = (int)imgLib.getList().getNUsed();
				}
				else
				{
					nl = imgLib.getPrimaryLibraryLimit()+imgLib.getSecondaryLibraryLimit();
				}

				if( nl==0)
				{
					engine.appendText("Master Image Library is empty!\n");
					return false;
				}
			}
			catch(Exception)
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// Same checks as check_Train_Lib, but without the try block or the null-list test, so
		/// exceptions reach the caller.
		/// </summary>
		private bool check_Train()
		{
			if( !isTrained() )
			{
				engine.appendText("Neural Filter is not Trained!\n");
				return false;
			}


			if( !HasLibrary )
			{
				engine.appendText("No Master Image Library!\n");
				return false;
			}

			int nl = 0;
			if( meo.isVersion2007 )
			{
				nl = (int)imgLib.getList().getNUsed();
			}
			else
			{
				nl = imgLib.getPrimaryLibraryLimit()+imgLib.getSecondaryLibraryLimit();
			}

			if( nl==0)
			{
				engine.appendText("Master Image Library is empty!\n");
				return false;
			}

			return true;
		}



		/// <summary>
		/// Uses the signature and library stored earlier through setSignature and setLibrary; it
		/// does not store a new signature.
		/// </summary>
		public bool findMatch()
		{
			bool b;

			b = check_Train_Lib();
			if (!b || !HasSignature) return false;

			return match_1ToN(imgSig);
		}


		/// <summary>
		/// Failures here return null, while failures inside match_1To1 return an empty Results_1N,
		/// so callers must handle both. No library is needed for 1:1.
		/// </summary>
		public Results_1N findMatch11(ImageSignature sig,ImageSignature sig1)
		{
			if( canPrint ) engine.appendText("Step 1. Check signature.\n");

			if( sig==null )
			{
				engine.appendText("Invalid Image Signature!\n");
				return null;
			}
			if( sig1==null )
			{
				engine.appendText("Invalid Image Signature!\n");
				return null;
			}


			if( canPrint ) engine.appendText("Step 2. Check trained.\n");

			if( !isTrained() )
			{
				engine.appendText("Neural Filter is not Trained!\n");
				return null;
			}

			return match_1To1(sig,sig1);
		}

		/// <summary>
		/// Passes straight through without the signature or training checks that findMatch11 makes.
		/// </summary>
		public long findMatch11_Diagnosis(ImageSignature sig,ImageSignature sig1,int iLevel)
		{
			return match_1To1_Diagnosis(sig,sig1,iLevel);
		}


		public bool findMatch(ImageSignature sig)
		{
			bool b;

			if( canPrint ) engine.appendText("Step 1. Check signature.\n");

			// The signature is stored before the library checks, so it remains set even if the 1:N
			// run fails later.
			b = setSignature(sig);
			if( !b )
			{
				engine.appendText("Invalid Image Signature!\n");
				return false;
			}


			if( canPrint ) engine.appendText("Step 2. Check library.\n");

			b = check_Train_Lib();
			if (!b) return false;


			if( canPrint ) engine.appendText("Step 3. matching.\n");


			return match_1ToN(sig);
		}



		/// <summary>
		/// Holds whatever meo produced in its last run; this is how 1:N results are read, since
		/// findMatch returns only a flag.
		/// </summary>
		public Results_1N getOutput()
		{
			return meo.getOutput();
		}



		/// <summary>
		/// Returns the first negative code: for example, if nfTraining.check() gives -3, that is
		/// returned without checking bfTraining. Returns 0 when both pass.
		/// </summary>
		private int check()
		{
			int b;
			b = engine.nfTraining.check();
			if( b<0 ) return b;

			b = engine.bfTraining.check();
			if( b<0 ) return b;

			return 0;
		}



		public bool match_1ToN(ImageSignature sig)
		{
			// setScale is called before the check and before the scaled radius and type are read
			// for setTrainingInput.
			engine.bfTraining.setScale();

			bool b;
			int i;

			i = check();
			if( i<0 )
			{
				appendText("1:N Checking: Filters are not trained! "+i.ToString()+"!\n");
				return false;
			}

			// The same eight arguments are passed in all three match methods. False means meo
			// refused the training input.
			b = meo.setTrainingInput(	engine.nfTraining.getAbmtga(),
										engine.nfTraining.getAbmtga1(),
										engine.bfTraining.getAbmbilsw_Scaled().radius,
										engine.bfTraining.getAbmbilsw_Scaled().relativeRadius,
										engine.bfTraining.getAbmbilsw_Scaled().type,
										lowCut,
										highCut,
										getNeuralOutputType()
									);
			if( !b )
			{
				appendText("1:N, Please train the NeuralFilter!\n");
				return false;
			}

			// Only the meo call is guarded; exceptions from the checks above are not caught here.
			try
			{
				b = meo.match_1ToN(sig);
			}
			catch(Exception ex)
			{
				appendText(ex.ToString()+"\n");
				return false;
			}
			
			return b;
		}



		public Results_1N match_1To1(ImageSignature sig,ImageSignature sig1)
		{
			bool b;
			Results_1N r=null;

			engine.bfTraining.setScale();

			int iret;
			iret = check();
			if( iret<0 )
			{
				appendText("1:1 Checking: Filters are not trained! "+iret.ToString()+"!\n");
				return new Results_1N();
			}

			b = meo.setTrainingInput(	engine.nfTraining.getAbmtga(),
										engine.nfTraining.getAbmtga1(),
										engine.bfTraining.getAbmbilsw_Scaled().radius,
										engine.bfTraining.getAbmbilsw_Scaled().relativeRadius,
										engine.bfTraining.getAbmbilsw_Scaled().type,
										lowCut,
										highCut,
										getNeuralOutputType()
									);
			if( !b )
			{
				appendText("1:1, Please train the NeuralFilter!\n");
				return new Results_1N();
			}

			try
			{
				r = meo.match_1To1(sig,sig1);
			}
			catch(Exception ex)
			{
				appendText(ex.ToString()+"\n");
				return new Results_1N();
			}
			
			return r;
		}

		/// <summary>
		/// Returns -1 for each failure path, including a caught exception, and otherwise returns
		/// meo's long result unchanged.
		/// </summary>
		public long match_1To1_Diagnosis(ImageSignature sig,ImageSignature sig1,int iLevel)
		{
			bool b;
			long lR=0;

			engine.bfTraining.setScale();

			int iret;
			iret = check();
			if( iret<0 )
			{
				appendText("1:1 Checking: Filters are not trained! "+iret.ToString()+"!\n");
				return -1;
			}

			b = meo.setTrainingInput(	engine.nfTraining.getAbmtga(),
										engine.nfTraining.getAbmtga1(),
										engine.bfTraining.getAbmbilsw_Scaled().radius,
										engine.bfTraining.getAbmbilsw_Scaled().relativeRadius,
										engine.bfTraining.getAbmbilsw_Scaled().type,
										lowCut,
										highCut,
										getNeuralOutputType()
									);
			if( !b )
			{
				appendText("1:1D, Please train the NeuralFilter!\n");
				return -1;
			}

			try
			{
				lR = meo.match_1To1_Diagnosis(sig,sig1,iLevel);
			}
			catch(Exception ex)
			{
				appendText(ex.ToString()+"\n");
				return -1;
			}
			
			return lR;
		}



		// match library of image signatures against another library of image signatures
		public bool match_NToM(
								Peldador.TransApplet70.ImageLibrary70.ImageLibrary a1_lib, 
								Peldador.TransApplet70.ImageLibrary70.ImageLibrary a2_lib, 
								string outputFile
							  )
		{
			engine.bfTraining.setScale();

			bool b;
			int i;

			i = check();
			if( i<0 )
			{
				appendText("N:M Checking: Filters are not trained! "+i.ToString()+"!\n");
				return false;
			}

			b = meo.setTrainingInput(	engine.nfTraining.getAbmtga(),
										engine.nfTraining.getAbmtga1(),
										engine.bfTraining.getAbmbilsw_Scaled().radius,
										engine.bfTraining.getAbmbilsw_Scaled().relativeRadius,
										engine.bfTraining.getAbmbilsw_Scaled().type,
										lowCut,
										highCut,
										getNeuralOutputType()
									);
			if( !b )
			{
				appendText("N:M, Please train the NeuralFilter!\n");
				return false;
			}

			try
			{
				b = meo.match_NToM(a1_lib,a2_lib,outputFile);
			}
			catch(Exception ex)
			{
				appendText(ex.ToString()+"\n");
				return false;
			}

			// The result of openFile is ignored; true is returned once matching has succeeded.
			if( !b ) return false;
			openFile(outputFile);
			
			return true;
		}


		// match library of image signatures of a input file against another library of image signatures of a input file
		public bool findMatchNM(string a1_txt, string a2_txt, string outputFile)
		{
			// Both libraries are built on engine.display and loaded from the two text files; a
			// load failure stops before any size check.
			ImageLibrary l1 = new ImageLibrary(engine.display);
			ImageLibrary l2 = new ImageLibrary(engine.display);

			bool b = l1.load(a1_txt);
			if( !b )
			{
				appendText("Input file, "+a1_txt+" fails!\n");
				return false;
			}
			b = l2.load(a2_txt);
			if( !b )
			{
				appendText("Input file, "+a2_txt+" fails!\n");
				return false;
			}

			// Size is counted as in check_Train_Lib; each file must yield a non-zero count.
			int nl = 0;
			if( meo.isVersion2007 )
			{
				nl = (int)l1.getList().getNUsed();
			}
			else
			{
				nl = l1.getPrimaryLibraryLimit()+l1.getSecondaryLibraryLimit();
			}
			if( nl==0 )
			{
				appendText("Input file, "+a1_txt+" has no data!\n");
				return false;
			}

			nl = 0;
			if( meo.isVersion2007 )
			{
				nl = (int)l2.getList().getNUsed();
			}
			else
			{
				nl = l2.getPrimaryLibraryLimit()+l2.getSecondaryLibraryLimit();
			}

			if( nl==0 )
			{
				appendText("Input file, "+a2_txt+" has no data!\n");
				return false;
			}


			b = match_NToM(l1,l2,outputFile);

			l1=null;
			l2=null;
			// The local references are dropped and a full collection is forced once the N:M run
			// finishes.
			GC.Collect();
			
			return b;
		}


		// match library of image signatures of a input file against another library of image signatures from the memory
		public bool findMatchNM(string a1_txt, ImageLibrary l2, string outputFile)
		{
			ImageLibrary l1 = new ImageLibrary(engine.display);
			// The caller's library is used directly, not loaded. Its null check comes after the
			// file load, so a file error is reported first.
			ImageLibrary l1_L = l2;

			bool b = l1.load(a1_txt);
			if( !b )
			{
				appendText("Input file, "+a1_txt+" fails!\n");
				return false;
			}
			if( l1_L==null )
			{
				appendText("Input library fails!\n");
				return false;
			}

			int nl = 0;
			if( meo.isVersion2007 )
			{
				nl = (int)l1.getList().getNUsed();
			}
			else
			{
				nl = l1.getPrimaryLibraryLimit()+l1.getSecondaryLibraryLimit();
			}
			if( nl==0)
			{
				appendText("Input file, "+a1_txt+" has no data!\n");
				return false;
			}

			if( meo.isVersion2007 )
			{
				nl = (int)l1_L.getList().getNUsed();
			}
			else
			{
				nl = l1_L.getPrimaryLibraryLimit()+l1_L.getSecondaryLibraryLimit();
			}

			if( nl==0)
			{
				appendText("Input library has no data!\n");
				return false;
			}

			b = match_NToM(l1,l1_L,outputFile);

			l1=null;
			// Clears only the local reference; the caller's library object is untouched.
			l1_L=null;
			GC.Collect();
			
			return b;
		}



		/// <summary>
		/// All messages from this layer go through the engine's text output.
		/// </summary>
		internal void appendText(string s)
		{
			engine.appendText(s);
		}

		internal void setText(string s)
		{
			engine.setText(s);
		}
	}
}
