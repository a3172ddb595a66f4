/*
 * Declares contracts with no implementation for batch runs, image signatures and libraries,
 * matching filters and result sets. Several interfaces pair a void or bool setter with getters
 * that take no arguments, so an implementation must keep state between those calls and the setter
 * has to run first. The matching calls come in overload families that take the key as a signature
 * generator, a path string or a System.Drawing Bitmap.
 */
using System.Drawing;

namespace Peldador.TransApplet70.EntryPoint70{
	using Peldador.TransApplet70.ImageSignature70;
	using Peldador.TransApplet70.Results_1N;
	using BatchParameters = Peldador.TransApplet70.TransAppletParameters.TranaAppletParameters;

	/// <summary>
	/// The execution code is passed as a plain int; getExecutionCodeName and getExecutionCodeValue
	/// return two separate arrays, so pairing a name with a value depends on matching indices.
	/// </summary>
	public interface I_Batch{
		void setExecutionCode(int x);
		int getExecutionCode();
		string[] getExecutionCodeName();
		int[] getExecutionCodeValue();
		bool getExecutionCodeStatus();
		/// <summary>
		/// BatchParameters is the alias declared above for TranaAppletParameters, spelled as it
		/// stands.
		/// </summary>
		bool setParameters(BatchParameters bp);
		BatchParameters getParameters();
		bool save(int i);
		bool open(int i);
		bool load();
		bool run();
		bool notes(string notesName);
	}

	/// <summary>
	/// The findMatch11 overloads return the I_Results_1N interface, while findMatch1N, findMatchNN
	/// and findMatchNM return only a bool and take their inputs and outputs as file-name strings.
	/// </summary>
	public interface I_BioFilter{
		bool checkMatch(string match_txt);
		bool training(string a1_txt, string match_txt);
		I_Results_1N findMatch11(I_SignatureGenerator sig1, I_SignatureGenerator sig2);
		I_Results_1N findMatch11(string path1, string path2);
		I_Results_1N findMatch11(Bitmap left, Bitmap right);
		bool findMatch1N(I_SignatureGenerator sig, string a1File, string b1File);
		bool findMatch1N(string keyPath, string a1File, string b1File);
		bool findMatch1N(Bitmap keyImage, string a1File, string b1File);
		bool findMatch1NSort(string b1File);
		bool findMatchNN(string a1File, string b1File);
		bool findMatchNM(string a1File, string a2File, string b1File);
	}

	/// <summary>
	/// setResult takes a file name and the eight getters take no arguments, so they can only report
	/// what the last setResult left in the implementation; every field, coordinates and score
	/// included, comes back as a string array.
	/// </summary>
	public interface I_FileToResults{
		bool setResult(string sFileName);
		string[] getImageID();
		string[] getImagePath();
		string[] getImageName();
		string[] getImageScore();
		string[] getImageX();
		string[] getImageY();
		string[] getImageW();
		string[] getImageH();
	}

	public interface I_GUIInput{
		string[] getDirList(string sInput);
		string[] getFileList(string sInput);
		string[] getSubDirList(string sInput);
		/// <summary>
		/// setFileSegment returns nothing, so the getFileSegment getters below depend on it having
		/// run first; setAccessSegment and the getAccessSegment getters follow the same order.
		/// </summary>
		void setFileSegment(string sInput);
		string[] getFileSegmentID();
		string[] getFileSegmentName();
		string[] getFileSegmentPath();
		string[] getFileSegmentAbsolutePath();
		string[] getFileSegmentX();
		string[] getFileSegmentY();
		string[] getFileSegmentW();
		string[] getFileSegmentH();
		/// <summary>
		/// Both Access calls take an input string and a separate SQL string.
		/// </summary>
		string[] getAccessList(string sInput, string sSQL);
		void setAccessSegment(string sInput, string sSQL);
		string[] getAccessSegmentID();
		string[] getAccessSegmentName();
		string[] getAccessSegmentPath();
		string[] getAccessSegmentAbsolutePath();
		string[] getAccessSegmentX();
		string[] getAccessSegmentY();
		string[] getAccessSegmentW();
		string[] getAccessSegmentH();
		/// <summary>
		/// start, end and interval are ints, and only the implementation fixes their unit.
		/// </summary>
		string[] getAVIList(string sInput, int start, int end, int interval);
	}

	/// <summary>
	/// load and backup each come with and without a file name, and load also has a two-file form; a
	/// signature can be deleted either by object or by an ID string.
	/// </summary>
	public interface I_ImageLibrary{
		string getLibraryID();
		bool setLibraryID(string x);
		bool load();
		bool load(string fileName);
		bool load(string fileName1, string fileName2);
		bool clear();
		bool backup();
		bool backup(string fileName);
		bool addSignature(I_ImageSignature sig);
		bool deleteSignature(I_ImageSignature sig);
		bool deleteSignature(string ID);
		bool replaceSignature(I_ImageSignature sig);
		bool mergeLibrary(string libFile1, string libFile2, string outputLib);
	}

	/// <summary>
	/// Attributes can be read whole as an int array or one at a time by index;
	/// getNumberOfAttributes gives the count.
	/// </summary>
	public interface I_ImageSignature{
		int getStatus();
		string getID();
		string getImageName();
		string getImagePath();
		string getAbsolutePath();
		int getNumberOfAttributes();
		int[] getSignatureAttributes();
		int getSignatureAttributes(int index);
		string toString();
	}

	/// <summary>
	/// findMatch() takes no argument, so it works from whatever setLibrary and setSignature last
	/// stored; both findMatch forms return the concrete Results_1N class, not I_Results_1N.
	/// </summary>
	public interface I_MatchingEngine{
		bool setLibrary(I_ImageLibrary lib);
		bool setSignature(I_SignatureGenerator sig);
		Results_1N findMatch();
		Results_1N findMatch(I_ImageSignature sig);
		bool findMatchNM(string a1, string b1);
	}

	/// <summary>
	/// Has the same members as I_BioFilter, except that the findMatch11 overloads return the
	/// concrete Results_1N instead of I_Results_1N.
	/// </summary>
	public interface I_NeuralFilter{
		bool checkMatch(string match_txt);
		bool training(string a1_txt, string match_txt);
		Results_1N findMatch11(I_SignatureGenerator sig1, I_SignatureGenerator sig2);
		Results_1N findMatch11(string path1, string path2);
		Results_1N findMatch11(Bitmap left, Bitmap right);
		bool findMatch1N(I_SignatureGenerator sig, string a1File, string b1File);
		bool findMatch1N(string keyPath, string a1File, string b1File);
		bool findMatch1N(Bitmap keyImage, string a1File, string b1File);
		bool findMatch1NSort(string b1File);
		bool findMatchNN(string a1File, string b1File);
		bool findMatchNM(string a1File, string a2File, string b1File);
	}

	/// <summary>
	/// train and retrain each take an image as a Bitmap or a path string, optionally with four ints
	/// x, y, w, h.
	/// </summary>
	public interface I_NeuralNetFilter{
		bool train(Bitmap img, int x, int y, int w, int h);
		bool train(string sPath, int x, int y, int w, int h);
		bool train(Bitmap img);
		bool train(string sPath);
		bool retrain(Bitmap img, int x, int y, int w, int h);
		bool retrain(string sPath, int x, int y, int w, int h);
		bool retrain(Bitmap img);
		bool retrain(string sPath);
		Results_1N findMatch11(Bitmap img1, Bitmap img2);
		Results_1N findMatch11(string path1, string path2);
		/// <summary>
		/// The 1:N forms take the candidates as a string array plus a c1File name string, and
		/// return a Results_1N where the filter interfaces return a bool.
		/// </summary>
		Results_1N findMatch1N(Bitmap img, string[] fileList, string c1File, int x, int y, int w, int h);
		Results_1N findMatch1N(string iPath, string[] fileList, string c1File, int x, int y, int w, int h);
		Results_1N findMatch1N(Bitmap img, string[] fileList, string c1File);
		Results_1N findMatch1N(string iPath, string[] fileList, string c1File);
		bool findMatch1NSort(string b1File);
		bool findMatchNN(string[] fileList, string c1File);
		bool findMatchNM(string[] keyList, string[] libraryList, string c1File);
	}

	/// <summary>
	/// Each per-match field has three getters: one entry by index i, the whole array, and an _N
	/// form taking an int N; getNumberOfMatches gives the count.
	/// </summary>
	public interface I_Results_1N{
		bool getStatus();
		int getStyle();
		void setStyle(int x);
		int getNumberOfMatches();
		string getImageID(int i);
		string[] getImageID();
		string[] getImageID_N(int N);
		long getScore(int i);
		long[] getScore();
		long[] getScore_N(int N);
		string getImageName(int i);
		string[] getImageName();
		string[] getImageName_N(int N);
		string getImagePath(int i);
		string[] getImagePath();
		string[] getImagePath_N(int N);
		int getX(int i);
		int[] getX();
		int[] getX_N(int N);
		int getY(int i);
		int[] getY();
		int[] getY_N(int N);
		int getW(int i);
		int[] getW();
		int[] getW_N(int N);
		int getH(int i);
		int[] getH();
		int[] getH_N(int N);
		bool sort();
		string toString();
	}

	/// <summary>
	/// A record set whose entries are each an I_Results_1N, read by index up to getNumberOfRecords.
	/// </summary>
	public interface I_Results_NN{
		bool getStatus();
		int getNumberOfRecords();
		I_Results_1N getRecord(int i);
	}

	/// <summary>
	/// The getSignature overloads return the concrete ImageSignature class, not I_ImageSignature;
	/// which of the ID, path, name and x, y, w, h values are given depends on the overload.
	/// </summary>
	public interface I_SignatureGenerator{
		ImageSignature getSignature(string imagePath,  string ID);
		ImageSignature getSignature(string imagePath);
		ImageSignature getSignature(Bitmap b, string ID);
		ImageSignature getSignature(Bitmap b);
		ImageSignature getSignature(string imagePath, string ID, int x, int y, int w, int h);
		ImageSignature getSignature(Bitmap bImg, string path, string name, string ID, int x, int y, int w, int h);
		bool getLibrary(string[] imageAbsolutePath, string fileName);
		bool getLibrary(string[] imageAbsolutePath, string[] IDs, string fileName);
		/// <summary>
		/// Same as the overload above, except that the x, y, w, h values arrive as string arrays,
		/// the same form in which I_FileToResults and I_GUIInput hand them out.
		/// </summary>
		bool getSegmentLibrary(string[] imageAbsolutePath, string[]IDs, int[] xs, int[] ys, int[] ws, int[] hs, string fileName);
		bool getSegmentLibrary(string[] imageAbsolutePath, string[]IDs, string[] xs, string[] ys, string[] ws, string[] hs, string fileName);
	}

	/// <summary>
	/// Has the same matching members as I_BioFilter, without checkMatch and training.
	/// </summary>
	public interface I_UnsupervisedFilter{
		I_Results_1N findMatch11(I_SignatureGenerator sig1, I_SignatureGenerator sig2);
		I_Results_1N findMatch11(string path1, string path2);
		I_Results_1N findMatch11(Bitmap left, Bitmap right);
		bool findMatch1N(I_SignatureGenerator sig, string a1File, string b1File);
		bool findMatch1N(string keyPath, string a1File, string b1File);
		bool findMatch1N(Bitmap keyImage, string a1File, string b1File);
		bool findMatch1NSort(string b1File);
		bool findMatchNN(string a1File, string b1File);
		bool findMatchNM(string a1File, string a2File, string b1File);
	}
}
