/*
 * Keeps the input state of the image-matching tool and lets callers browse it. abmInputLayerData
 * holds the fields: a status flag per input kind, a pointer per list, the chosen names and the
 * lists themselves. abmInputLayer creates the input sub-layers and wraps these fields in
 * accessors. Each status flag gates its getters, which return a prompt text instead of data while
 * the flag is false, so a caller must store the list or name and then set the flag before
 * browsing. The first, next and previous methods move a stored pointer through a list, and next
 * and previous wrap at both ends.
 */
namespace Peldador.TransApplet80.FlvFinderInput80
{
using System;

/*
  This program is an inputLayer file, containing the input processing methods
  encapsulated in this prototype.

  Various input data processings are contained in this file.

  (1) Find a list of training images from a single training image.

  (2) Find a list of images in a directory.

  (3) Find a list of images from an input file.

  (4) Find the first image, next image, and previous image from a list.
*/

internal class abmInputLayerData
{
  // Data used inside program control package.
  protected const int CODELIMIT = 10000;

  /// <summary>
  /// While a status flag is false, the matching name or browsing getters return prompt text instead
  /// of data.
  /// </summary>
  protected bool trainFileNameStatus;

  protected bool searchDirNameStatus;

  protected bool fileInputNameStatus;

  protected bool longSearchDirNameStatus;

  // indicate the location I am going to display.
  protected int searchDirPointer;

  /// <summary>
  /// Current positions in the collapsed long search list and in the first block of fileInputList,
  /// kept between browsing calls.
  /// </summary>
  protected int longSearchDirPointer;

  protected int fileInputPointer;

  // 0 for single file, 1 for single directory;
  protected int dirType;

  // 0 for one image, 1 for a list of images.
  protected int fileType;

  protected string trainFileName = "";
  protected string searchDirName = "";
  protected string longSearchDirName = "";
  protected string fileInputName = "";

  // A list of directories.
  protected string[]   seachDirList;

  // A list of Long Directories
  protected string[]   longSeachDirList;

  // A list of images.
  protected string[][] fileInputList = null;

  // Long Search data.
  protected string[]   longSeachDir;
  /// <summary>
  /// Long search files grouped per directory; the collapsed array is the flat list the
  /// long-directory browsing methods walk.
  /// </summary>
  protected string[][]  longSeachDirFileList;
  protected string[]    longSeachDirFileListCollapsed;

  // Message response package.
  protected string   currentmessage;

  /// <summary>
  /// setCurrentMessageCode resets fileType to 0 when this code falls outside 0 to CODELIMIT.
  /// </summary>
  protected int   currentMessageCode;
} // abmInputLayerData

/// <summary>
/// Creates the sub-layers once in its constructor and exposes the flags, names, lists and pointers
/// through get and set pairs.
/// </summary>
internal class abmInputLayer : abmInputLayerData
{
  private abmInputLayerMessage abmilm;

  private FlvFinderInput80 owner = null;

  internal abmInputLayerTrain   abmtr = null;
  internal abmInputLayerSearch  abmsr = null;
  internal abmInputLayerFile    abmfi = null;
  internal abmInputLayerFileSegmented    abmfiseg = null;
  internal abmInputLayerFileBio2    abmfi2 = null;
  internal abmInputLayerLongSearch  abmls = null;
  internal abmInputLayerPathNameIDXYWH    abmarrays = null;

  /// <summary>
  /// Starts with dirType and fileType at 0 and hands every sub-layer the same owner.
  /// </summary>
  public abmInputLayer( FlvFinderInput80 owner1 )
  {
    dirType = 0;

    fileType = 0;

    owner = owner1;

    abmilm = new abmInputLayerMessage();

    abmtr = new abmInputLayerTrain( owner );

    abmsr = new abmInputLayerSearch( owner );

    abmfi = new abmInputLayerFile( owner );

    abmfiseg = new abmInputLayerFileSegmented( owner );

    abmfi2 = new abmInputLayerFileBio2( owner );

    abmls = new abmInputLayerLongSearch( owner );

    abmarrays = new abmInputLayerPathNameIDXYWH( owner );
  }

  // get the training configuration when train image file is specified.
  public bool getTrainFileNameStatus()
  {
    return trainFileNameStatus;
  }

  public void setTrainFileNameStatus( bool b )
  {
    trainFileNameStatus = b;
  }

  // get the search configuration when search image directory is specified.
  public bool getSearchDirNameStatus()
  {
    return searchDirNameStatus;
  }

  public void setSearchDirNameStatus( bool b )
  {
    searchDirNameStatus = b;
  }

  // get the search directory structure.
  public bool getLongSearchDirNameStatus()
  {
    return longSearchDirNameStatus;
  }

  public void setLongSearchDirNameStatus( bool b )
  {
    longSearchDirNameStatus = b;
  }

  // get the file input configuration when input file is specified.
  public bool getFileInputNameStatus()
  {
    return fileInputNameStatus;
  }

  public void setFileInputNameStatus( bool b )
  {
    fileInputNameStatus = b;
  }

  // get and set the training image name.
  public string getTrainFileName()
  {
    // Returns the name only once its flag is set, otherwise a prompt string; the other name
    // getters follow the same pattern.
    if ( getTrainFileNameStatus() )
      return trainFileName;
    else
      return "Please Specify The Training Image!";
  }

  public void setTrainFileName( string s )
  {
    trainFileName = s;
  }

  // get and set the search image directory.

  public string getSearchDirName()
  {
    if ( getSearchDirNameStatus() )
      return searchDirName;
    else
      return "Please Specify The Search Directory!";
  }

  public void setSearchDirName( string s )
  {
    searchDirName = s;
  }


  public string getLongSearchDirName()
  {
    if ( getLongSearchDirNameStatus() )
      return longSearchDirName;
    else
      return "Please Specify The Long Search Directory!";
  }

  public void setLongSearchDirName( string s )
  {
    longSearchDirName = s;
  }


  public string[][] getLongSeachDirFileList()
  {
    return longSeachDirFileList;
  }

  public void setLongSeachDirFileList( string[][] s )
  {
    longSeachDirFileList = s;
  }


  public void setLongSeachDirFileListCollaped( string[] s )
  {
    longSeachDirFileListCollapsed = s;
  }

  public string[] getLongSeachDirFileListCollaped()
  {
    return longSeachDirFileListCollapsed;
  }

  /// <summary>
  /// Restarts at the first entry of the collapsed long search list, which must be non-empty
  /// whenever the flag is set.
  /// </summary>
  public string getFirstImageLongDir()
  {
    if ( getLongSearchDirNameStatus() )
    {
      longSearchDirPointer = 0;

      string s = longSeachDirFileListCollapsed[longSearchDirPointer];

      return  s;
    }

    return "Please Specify The Sub-Directory!";
  }

  public string getNextImageLongDir()
  {
    if ( !getLongSearchDirNameStatus() )
      return "Please Specify The Sub-Directory!";

    int N = longSeachDirFileListCollapsed.Length;

    // Wraps past the end: with 3 entries, pointer 2 becomes 0. An empty list makes this modulo
    // throw DivideByZeroException.
    longSearchDirPointer = ( longSearchDirPointer + 1 ) % N;

    string s = longSeachDirFileListCollapsed[longSearchDirPointer];

    return  s;
  }

  public string getPreviousImageLongDir()
  {
    if ( !getLongSearchDirNameStatus() )
      return "Please Specify The Sub-Directory!";

    int N = longSeachDirFileListCollapsed.Length;

    // Pointer 0 wraps to the last entry; otherwise it steps back by one, since the modulo leaves
    // values from 0 to N - 2 unchanged.
    if ( longSearchDirPointer > 0 )
      longSearchDirPointer = ( longSearchDirPointer - 1 ) % N;
    else
      longSearchDirPointer = N - 1;

    string s = longSeachDirFileListCollapsed[longSearchDirPointer];

    return s;
  }
  // get and set the file input name.

  public string getFileInputName()
  {
    if ( getFileInputNameStatus() )
      return fileInputName;
    else
      return "Please Specify The Input File!";
  }

  /// <summary>
  /// Reads and writes the same flag as getLongSearchDirNameStatus and setLongSearchDirNameStatus.
  /// </summary>
  public bool getLongSearchDirStatus()
  {
    return longSearchDirNameStatus;
  }

  public void setLongSearchDirStatus( bool b )
  {
    longSearchDirNameStatus = b;
  }

  public void setLongSearchDirList( string[] s )
  {
    // A null list is ignored and the previous list stays.
    if ( s != null )
      longSeachDirList = s;
  }

  public string[] getLongSearchDirList()
  {
    return longSeachDirList;
  }


  public void setFileInputName( string s )
  {
    fileInputName = s;
  }

  // Assume that seachDirList is configured.

  public int getSearchDirPointer()
  {
    return searchDirPointer;
  }

  /// <summary>
  /// Moves one step forward but stops at the last directory instead of wrapping.
  /// </summary>
  public void advanceSearchDirPointer()
  {
    if ( getSearchDirNameStatus() )
    {
      if ( searchDirPointer < seachDirList.Length - 1 )
      {
        searchDirPointer++;
      }
    }
  }

  public string getSearchDirFirst()
  {
    if ( getSearchDirNameStatus() )
    {
      searchDirPointer = 0;

      string s = seachDirList[searchDirPointer];

      if ( searchDirPointer >= seachDirList.Length )
        searchDirPointer = 0;

      return  s;
    }

    return "Please Specify The search Directory!";
  }

  public string getSearchDirNext()
  {
    if ( getSearchDirNameStatus() )
    {
      // At the last directory the pointer wraps to 0, so with 4 directories pointer 3 goes to 0.
      if ( searchDirPointer < seachDirList.Length - 1 )
      {
        string s;

        s = seachDirList[++searchDirPointer];

        return s;
      }
      else
      {
        searchDirPointer = 0;

        string s;

        s = seachDirList[searchDirPointer];

        return s;
      }
    }

    return "Please Specify The search Directory!";
  }

  public string getSearchDirPrevious()
  {
    if ( getSearchDirNameStatus() )
    {
      // At the first directory the pointer wraps to the last one, so with 4 directories pointer 0
      // goes to 3.
      if ( searchDirPointer > 0 )
      {
        string s;

        s = seachDirList[--searchDirPointer];

        return s;
      }
      else
      {
        string s;

        s = seachDirList[seachDirList.Length - 1];

        searchDirPointer = seachDirList.Length - 1;

        return s;
      }
    }

    return "Please Specify The search Directory!";
  }

  /// <summary>
  /// Stored as given, without a range check against the list.
  /// </summary>
  public void setSearchDirPointer( int s )
  {
    searchDirPointer = s;
  }

  // get and set the file input pointer.
  public int getFileInputPointer()
  {
    return fileInputPointer;
  }

  public void setFileInputPointer( int s )
  {
    fileInputPointer = s;
  }

  // get and set the fileInputList attributes
  public string getFileInputFirst()
  {
    // Browsing uses only fileInputList[0], the first block; entries of the other blocks are
    // reached only through the collapsed list.
    if ( getFileInputNameStatus() )
    {
      fileInputPointer = 0;

      string s = fileInputList[0][fileInputPointer];

      if ( fileInputPointer >= fileInputList.Length )
        fileInputPointer = 0;

      return  s;
    }

    return "Please Specify The Input File!";
  }

  public string getFileInputNext()
  {
    if ( !getFileInputNameStatus() )
      return "Please Specify The Input File!";

    int N = fileInputList[0].Length;

    // Wraps within the first block: with 5 entries, pointer 4 becomes 0.
    fileInputPointer = ( fileInputPointer + 1 ) % N;

    string s = fileInputList[0][fileInputPointer];

    return  s;
  }

  public string getFileInputPrevious()
  {
    if ( !getFileInputNameStatus() )
      return "Please Specify The Input File!";

    int N = fileInputList[0].Length;

    // Pointer 0 wraps to the last entry of the first block.
    if ( fileInputPointer > 0 )
      fileInputPointer = ( fileInputPointer - 1 ) % N;
    else
      fileInputPointer = N - 1;

    string s = fileInputList[0][fileInputPointer];

    return  s;
  }

  public int getDirType()
  {
    return dirType;
  }

  /// <summary>
  /// Any value other than 1 is stored as 0.
  /// </summary>
  public void setDirType( int i )
  {
    if ( i == 1 )
    {
      dirType = i;
    }
    else
    {
      dirType = 0;
    }
  }

  public int getFileType()
  {
    return fileType;
  }

  public void setFileType( int i )
  {
    if ( i == 1 )
    {
      fileType = i;
    }
    else
    {
      fileType = 0;
    }
  }

  public string[] getSeachDirList()
  {
    return seachDirList;
  }

  public void setSeachDirList( string[] aList )
  {
    seachDirList = aList;
  }

  public string[][] getFileInputList()
  {
    return fileInputList;
  }

  /// <summary>
  /// Joins all blocks in order into one array, so blocks of 2 and 3 entries give 5. Returns null
  /// while the file input flag is false; every row must be non-null.
  /// </summary>
  public String[] getFileInputListCollaped()
  {
    if ( !getFileInputNameStatus() )
      return null;

    int N = fileInputList.Length;

    int Nj = 0;

    int i, j;
    int k = 0;
    for ( i = 0; i < N; i++ )
    {
      k += fileInputList[i].Length;
    }

    String[] l = new String[k];

    int index = 0;
    for ( i = 0; i < N; i++ )
    {
      Nj = fileInputList[i].Length;
      for ( j = 0; j < Nj; j++ )
        l[index++] = fileInputList[i][j];
    }

    return l;
  }

  /// <summary>
  /// Same flattening for any jagged string array, but returns null if the array or any row is null
  /// before anything is copied.
  /// </summary>
  public String[] getListCollaped( string[][] inputList )
  {
    if ( inputList == null )
      return null;

    int N = inputList.Length;

    int Nj = 0;

    int i, j;
    for ( i = 0; i < N; i++ )
    {
      if ( inputList[i] == null )
        return null;
    }

    int k = 0;
    for ( i = 0; i < N; i++ )
    {
      k += inputList[i].Length;
    }

    String[] l = new String[k];

    int index = 0;
    for ( i = 0; i < N; i++ )
    {
      Nj = inputList[i].Length;
      for ( j = 0; j < Nj; j++ )
        l[index++] = inputList[i][j];
    }

    return l;
  }

  /// <summary>
  /// Integer version of the same flattening, with the same null rule.
  /// </summary>
  public int[] getListCollaped( int[][] inputList )
  {
    if ( inputList == null )
      return null;

    int N = inputList.Length;

    int Nj = 0;

    int i, j;
    for ( i = 0; i < N; i++ )
    {
      if ( inputList[i] == null )
        return null;
    }

    int k = 0;
    for ( i = 0; i < N; i++ )
    {
      k += inputList[i].Length;
    }

    int[] l = new int[k];

    int index = 0;
    for ( i = 0; i < N; i++ )
    {
      Nj = inputList[i].Length;
      for ( j = 0; j < Nj; j++ )
        l[index++] = inputList[i][j];
    }

    return l;
  }

  public void setFileInputList( string[][] l )
  {
    fileInputList = l;
  }

  // get the response message
  public string getCurrentmessag()
  {
    return currentmessage;
  }

  public void setCurrentmessag()
  {
  }

  public int getCurrentMessageCode()
  {
    return currentMessageCode;
  }

  /// <summary>
  /// Stores the code as given, but a code below 0 or above CODELIMIT also resets fileType to 0; 0
  /// and 10000 themselves leave fileType alone.
  /// </summary>
  public void setCurrentMessageCode( int i )
  {
    currentMessageCode = i;

    if ( currentMessageCode < 0 )
    {
      fileType = 0;
    }

    if ( currentMessageCode > CODELIMIT )
    {
      fileType = 0;
    }
  }
} // abmInputLayer
} // Peldador.TransApplet80.FlvFinderInput80
