/*
 * Loads a text list of image paths into blocks of consecutive non-blank lines, then drops entries
 * that are not valid images. The steps run in order on shared fields: step6 counts the lines, and
 * step7 reads them into lines with relative paths made absolute. Step8 counts the blocks, and
 * step9 and step10 size and fill blocks. A step12 restructure then moves that result aside and
 * rebuilds blocks, blockCount and N from only the entries that pass the image checks. The
 * segmented restructure also parses each line with pni and fills parallel arrays of path, name, ID
 * and X, Y, W, H values, indexed like blocks. Any failure clears the owner's file input status
 * flag, which callers test beside or instead of the return values.
 */
namespace Peldador.TransApplet80.FlvFinderInput80
{
using System;
using System.IO;
using System.Windows.Forms;

internal class abmInputLayerFileLow
{
  /// <summary>
  /// Owner passed to the constructor; every status change, image test and message in this class
  /// goes through it.
  /// </summary>
  private FlvFinderInput80     owner = null;

  /// <summary>
  /// Number of lines found by step6_getContent; an empty file leaves it at zero and fails that
  /// step.
  /// </summary>
  protected int    NLines   = 0;
  /// <summary>
  /// File lines in order, with relative paths already made absolute; blank lines are kept because
  /// they separate the blocks.
  /// </summary>
  protected string[]   lines  = null;

  /// <summary>
  /// Block count: the step8 count before restructuring, and afterwards only the blocks holding at
  /// least one valid image.
  /// </summary>
  protected int N = 0;

  /// <summary>
  /// blockCount[i] is the number of entries in blocks[i]; before restructuring both arrays carry
  /// one spare slot past N.
  /// </summary>
  private int[]  blockCount = null;
  protected string[][] blocks = null;

  /// <summary>
  /// Filled only by the segmented restructure; for each i and j these describe the same entry as
  /// blocks[i][j].
  /// </summary>
  public string[][] blocksPath = null;
  public string[][] blocksName = null;
  public string[][] blocksID = null;
  public int[][] blocksX = null;
  public int[][] blocksY = null;
  public int[][] blocksW = null;
  public int[][] blocksH = null;

  /// <summary>
  /// Holds the pre-restructure N, blockCount and blocks while step12 rebuilds the current ones from
  /// them.
  /// </summary>
  private int NTemp = 0;

  private int[]  blockCountTemp = null;
  private string[][] blocksTemp = null;

  /// <summary>
  /// Starts false and nothing in this class sets it, so only the error messages are printed; the
  /// guarded progress messages are not.
  /// </summary>
  private bool canPrint = false;

  /// <summary>
  /// One parser reused for every line; it holds only the data of the last string passed to setData.
  /// </summary>
  private pathNameIDXYWH  pni = null;

  public abmInputLayerFileLow( FlvFinderInput80 owner1 )
  {
    owner = owner1;
    pni = new pathNameIDXYWH();
  }

  /// <summary>
  /// Checks that the file exists and counts its lines by reading to the end. A failure clears the
  /// status flag and returns false, but success does not set the flag.
  /// </summary>
  protected bool step6_getContent( string sFileName )
  {
    string  sTmp = sFileName;

    if ( !File.Exists( sTmp ) )
    {
      String ss = "Invalid file: \"" + sTmp + "\"\n" + "Please enter a valid file!\n";

      owner.f.setText( ss );

      owner.abmil.setFileInputNameStatus( false );

      return false;
    }

    FileInfo    fi = new FileInfo( sTmp );
    StreamReader        fr = fi.OpenText();

    string sLine = null;
    int Nline = 0;
    try
    {
      do
      {
        sLine = fr.ReadLine();
        // The final null read is counted too, so a three-line file ends with Nline 4 and NLines 3
        // below.
        Nline++;
      } while ( sLine != null );

      fr.Close();

      fi = null;
    }
    catch ( Exception )
    {
      fr.Close();
      owner.f.setText( "Cannot read from file: " + sTmp + "\n" );

      owner.abmil.setFileInputNameStatus( false );

      return false;
    }

    NLines = Nline - 1;

    if ( NLines == 0 )
    {
      appendText( "Number of lines in file, " + sTmp + ", is 0!\n" );

      owner.abmil.setFileInputNameStatus( false );

      return false;
    }

    owner.f.setText( "Step 6. The file has " + NLines + " lines.\n" );

    return true;
  }

  /// <summary>
  /// Turns a relative path into an absolute one under the current directory. Blank strings and
  /// strings shorter than three characters are returned unchanged, which keeps blank separator
  /// lines blank. With current directory C:\work, img\a.jpg becomes C:\work\img\a.jpg, and both
  /// .\a.jpg and \a.jpg become C:\work\a.jpg.
  /// </summary>
  private string relToAbs( string sTmp )
  {
    if ( isBlank( sTmp ) )
      return sTmp;

    if ( sTmp.Length < 3 )
      return sTmp;

    char[] c = sTmp.ToCharArray();
    char frst = c[0];
    char sec = c[1];
    char thd = c[2];

    // A drive form such as D:\x is taken as already absolute.
    if ( sec == ':' && thd == '\\' )
      return sTmp;

    string pStr = Directory.GetCurrentDirectory();

    if ( frst == '.' && sec == '\\' )
      return pStr + '\\' + sTmp.Substring( 2 );

    // A leading backslash is resolved against the current directory, not the drive root.
    if ( frst == '\\' )
      return pStr + '\\' + sTmp.Substring( 1 );

    return pStr + '\\' + sTmp;

  }

  /// <summary>
  /// Reads the file a second time into lines, resolving each line with relToAbs. NumOfLine must be
  /// at least the real line count; a longer file overflows the array and ends in the catch.
  /// </summary>
  protected bool step7_AssignLine( string sFileName, int NumOfLine )
  {
    lines = null;
    lines = new string[NumOfLine];
    StreamReader        fr = null;

    try
    {
      FileInfo    fi = new FileInfo( sFileName );
      fr = fi.OpenText();

      string sLine = null;
      int Nline = 0;
      do
      {
        sLine = fr.ReadLine();

        // The null that ends the loop is not stored.
        if ( sLine != null )
          lines[Nline] = relToAbs( sLine );

        Nline++;
      } while ( sLine != null );

      fr.Close();


      fi = null;
    }
    catch ( Exception e )
    {
      fr?.Close();
      owner.f.setText( "Cannot read from file: " + sFileName + "\n" + " or array index out of bound!\n" );

      owner.abmil.setFileInputNameStatus( false );

      return false;
    }

    owner.f.setText( "Step 7. Read from file.\n" );

    return true;
  }

  /// <summary>
  /// True for null, for the empty string, and for strings made only of spaces, tabs and newline
  /// characters.
  /// </summary>
  private bool isBlank( string s )
  {
    if ( s == null )
      return true;

    int Nblack = 0;

    char[] ch = s.ToCharArray();
    for ( int i = 0; i < s.Length; i++ )
    {
      if ( ch[i] == ' ' || ch[i] == '\t' || ch[i] == '\n' )
        Nblack++;
    }

    if ( Nblack == s.Length )
      return true;

    return false;
  }

  /// <summary>
  /// Counts blocks with a two-state scan: state 0 means between blocks and state 1 inside one, and
  /// each non-blank line seen in state 0 starts a new block. For lines a, b, blank, blank, c the
  /// count is 2. Zero clears the status flag but still returns 0. Nothing here stores the result,
  /// and step9 and step10 size their arrays from N, so N must hold this count before they run.
  /// </summary>
  protected int step8_readN()
  {
    int State;
    int Number;
    int i;
    Number = 0;

    try
    {
      State = 0;
      for ( i = 0; i < lines.Length; i++ )
      {
        switch ( State )
        {
          case 0:
            if ( isBlank( lines[i] ) )
              State = 0;
            else
            {
              Number++;
              State = 1;
            }

            break;
          case 1:
            if ( isBlank( lines[i] ) )
              State = 0;
            else
              State = 1;

            break;
        }

      }

      if ( canPrint )
        appendText( "N = " + Number + "\n" );
    }
    catch ( Exception e )
    {
      appendText( "Step 8. File Input reading error, array index out of bounds\n" );

      owner.abmil.setFileInputNameStatus( false );

      return 0;
    }

    if ( Number == 0 )
    {
      appendText( "Step 8. File Input reading error, input has no data!\n" );

      owner.abmil.setFileInputNameStatus( false );
    }

    if ( canPrint )
      appendText( "Step 8. Find the number of blocks, " + Number + "!\n" );

    return Number;
  }

  /// <summary>
  /// Records each block's length by counting non-blank lines up to the first blank line after them.
  /// The array gets N + 1 slots, so lines a, b, blank, c with N = 2 give 2, 1, 0. It returns true
  /// even when the catch clears the status flag.
  /// </summary>
  protected bool step9_getBlockCount()
  {
    try
    {
      blockCount = null;

      blockCount = new int[N + 1];

      int Length = 0;
      int State = 1;
      int i;
      int j;
      Length = 0;
      State = 1;
      j = 0;
      for ( i = 0; i < lines.Length; i++ )
      {
        if ( !isBlank( lines[i] ) )
        {
          Length++;

          State = 0;
        }
        else if ( State == 0 )
        {
          State = 1;

          blockCount[j] = Length;
          if ( canPrint )
            appendText( "Block " + j + ": " + blockCount[j] + "!\n" );

          j++;

          Length = 0;
        }
      }

      // A block that runs to the end of the file has no closing blank line, so its length is
      // stored here.
      if ( lines.Length > 0 )
      {
        if ( State == 0 )
        {
          blockCount[j] = Length;

          if ( canPrint )
            appendText( "Block " + j + ": " + blockCount[j] + "!\n" );
        }
      }
    }
    catch ( Exception e )
    {
      appendText( "Step 9. Find block counts error!\n" );

      owner.abmil.setFileInputNameStatus( false );
    }

    if ( canPrint )
      appendText( "Step 9. Find block counts!\n" );

    return true;
  }

  private void step9_test()
  {
    String s = "";
    for ( int i = 0; i < N; i++ )
    {
      s = s + i + ". " + blockCount[i] + "\n";
    }

    appendText( s );
  }

  /// <summary>
  /// Copies each block's lines into blocks, using the lengths from step9; a length that disagrees
  /// with the lines runs past a row and is caught below. Rows 0 to N - 1 are allocated, and the
  /// spare row N stays null.
  /// </summary>
  protected bool step10_getBlock()
  {
    if ( N == 0 )
    {
      appendText( "Step 10. File Input reading error, input has no data!\n" );

      owner.abmil.setFileInputNameStatus( false );

      return false;
    }

    // A single block of length 0 counts as no data.
    if ( N == 1 )
    {
      if ( blockCount[0] == 0 )
      {
        appendText( "Step 10. File Input reading error, input has no data!\n" );

        owner.abmil.setFileInputNameStatus( false );

        return false;
      }
    }

    try
    {
      blocks = null;
      blocks = new string[N + 1][];
      for ( int i = 0; i < N; i++ )
        blocks[i] = new string[blockCount[i]];

      int Length = 0;
      int State = 1;
      int index = 0;
      int j,k;
      Length = 0;
      State = 1;
      index = 0;
      k = 0;
      // A final block with no blank line after it needs no closing step, because its row was sized
      // from step9 and is filled as the loop goes.
      for ( j = 0; j < lines.Length; j++ )
      {
        if ( !isBlank( lines[j] ) )
        {
          blocks[k][index] = lines[j];
          index++;

          Length++;

          State = 0;
        }
        else if ( State == 0 )
        {
          State = 1;

          // Stores the same length step9 found, since both scans split the lines the same way.
          blockCount[k] = Length;

          index = 0;

          if ( canPrint )
            appendText( "Block " + k + ": " + blockCount[k] + "!\n" );

          k++;

          Length = 0;
        }
      }
    }
    catch ( Exception e )
    {
      appendText( "Step 10. Get block error!\n" );

      owner.abmil.setFileInputNameStatus( false );
    }

    if ( canPrint )
      appendText( "Step 10. Get blocks!\n" );

    return true;
  }

  /// <summary>
  /// Lists every block with its entries, only when canPrint is set.
  /// </summary>
  protected void step11_print()
  {
    if ( !canPrint )
      return;

    String s = "";
    try
    {
      for ( int i = 0; i < N; i++ )
      {
        s = s + "Block " + i + ". Length = " + blockCount[i] + "\n";
        for ( int index = 0; index < blockCount[i]; index++ )
        {
          s = s + index + ". " + blocks[i][index] + "\n";
        }

        s += "\n";
      }
    }
    catch ( Exception e )
    {
      appendText( "Step 11. Print block error!\n" );

      owner.abmil.setFileInputNameStatus( false );
    }

    appendText( s );
  }

  /// <summary>
  /// Moves N, blocks and blockCount into the temp fields and clears the current arrays, so the
  /// later steps rebuild them from the temp copy. Fails unless step10 has produced both arrays.
  /// </summary>
  private bool Step12_1_init()
  {
    if ( blocks == null )
      return false;

    if ( blockCount == null )
      return false;

    blocksTemp = blocks;

    NTemp = N;

    blockCountTemp = blockCount;

    blocks = null;

    blockCount = null;

    if ( canPrint )
      appendText( "Step 12.1 Restructure block initializtion!\n" );

    return true;
  }

  /// <summary>
  /// An entry counts only if the owner's image test accepts it and the file exists.
  /// </summary>
  private bool checkImage( string sTmp )
  {
    if ( !owner.abmif.imageStatus( sTmp ) )
      return false;

    if ( !File.Exists( sTmp ) )
      return false;

    return true;
  }

  /// <summary>
  /// Number of entries in a block that pass checkImage; a null block counts as 0.
  /// </summary>
  private int countBlock( string[] currentBlock )
  {
    if ( currentBlock == null )
      return 0;

    int Length = currentBlock.Length;

    int count = 0;
    for ( int j = 0; j < Length; j++ )
    {
      if ( checkImage( currentBlock[j] ) )
      {
        count++;
      }
    }

    return count;
  }

  // Count the new total block number.

  private bool Step12_2_recountN()
  {
    if ( blocksTemp == null )
      return false;

    string[] currentBlock = null;

    int Nblock = 0;

    // N is only incremented here, so the caller must zero it first. Each old block with at least
    // one valid entry adds one, so blocks with 2, 0 and 1 valid entries give N = 2.
    for ( int i = 0; i < NTemp; i++ )
    {
      currentBlock = blocksTemp[i];

      Nblock = countBlock( currentBlock );

      if ( canPrint )
        appendText( "Block " + i + ": " + Nblock + "\n" );

      if ( Nblock > 0 )
        N++;
    }

    // No valid entry in any block clears the status flag.
    if ( N == 0 )
    {
      appendText( "Step 12.2 File Input reading error, input has no valid data!\n" );

      owner.abmil.setFileInputNameStatus( false );

      return false;
    }

    if ( canPrint )
      appendText( "Step 12.2 Restructure: block recount, " + N + "!\n" );

    return true;
  }

  /// <summary>
  /// Sizes blocks and blockCount to the new N and stores each surviving block's valid count in
  /// order, so old blocks with 2, 0 and 1 valid entries give blockCount 2, 1.
  /// </summary>
  private bool Step12_3_recountBlock()
  {
    blocks = null;
    blocks = new string[N][];

    blockCount = null;
    blockCount = new int[N];

    if ( blocksTemp == null )
      return false;

    if ( blockCount == null )
      return false;

    string[] currentBlock = null;

    int Nblock = 0;

    int i;
    int k = 0;
    k = 0;
    for ( i = 0; i < NTemp; i++ )
    {
      currentBlock = blocksTemp[i];

      Nblock = countBlock( currentBlock );

      if ( canPrint )
        appendText( "Block " + i + ": " + Nblock + "\n" );

      if ( Nblock > 0 )
      {
        blockCount[k] = Nblock;
        k++;
      }
    }

    if ( canPrint )
      appendText( "Step 12.3 Restructure: Get block recount!\n" );

    return true;
  }

  /// <summary>
  /// Allocates each row at its blockCount size, then copies the valid entries of each surviving old
  /// block into the row at index. The checks are rerun rather than stored, so rows match the step 3
  /// sizes only while each entry gives the same result again; an overflow is caught below. Always
  /// returns true, so failure shows only through the status flag.
  /// </summary>
  private bool Step12_4_getBlock()
  {
    if ( blockCount == null )
      return false;

    int i;
    int index;
    int j;
    string[] currentBlock = null;
    int Nblock = 0;

    try
    {
      for ( i = 0; i < N; i++ )
        blocks[i] = new string[blockCount[i]];

      i = 0;
      index = 0;
      for ( j = 0; j < NTemp; j++ )
      {
        currentBlock = blocksTemp[j];

        Nblock = countBlock( currentBlock );

        if ( canPrint )
          appendText( "Block " + j + ": " + Nblock + "\n" );

        if ( Nblock > 0 )
        {
          assignBlock( currentBlock, index );

          index++;
        }
      }
    }
    catch ( Exception e )
    {
      appendText( "Step 12.4 Get block error!\n" );

      owner.abmil.setFileInputNameStatus( false );
    }

    if ( canPrint )
      appendText( "Step 12.4 Get blocks!\n" );

    return true;
  }

  /// <summary>
  /// Copies the entries that pass checkImage into blocks[iBlock] in their original order and
  /// returns how many were copied.
  /// </summary>
  private int assignBlock( string[] currentBlock, int iBlock )
  {
    if ( currentBlock == null )
      return 0;

    int Length = currentBlock.Length;

    int count = 0;
    for ( int j = 0; j < Length; j++ )
    {
      if ( checkImage( currentBlock[j] ) )
      {
        blocks[iBlock][count] = currentBlock[j];

        count++;
      }
    }

    return count;
  }

  // Restructure
  // Input: The old unstructured configuration.
  // Output: The new structured configuration.
  protected bool step12_Restructure()
  {
    // Step 1. Initialization.

    bool status = true;

    status = Step12_1_init();

    if ( !status )
    {
      appendText( "Step 12. Restructure block initializtion fail!\n" );

      owner.abmil.setFileInputNameStatus( false );

      return false;
    }

    // Step 2. Find the new total number of blocks.

    N = 0;

    status = Step12_2_recountN();
    // Steps 2 and 4 are judged by the shared status flag, not their return values, so the flag
    // must already be true on entry; otherwise valid data is still rejected here.
    if ( !owner.abmil.getFileInputNameStatus() )
      return false;

    // Step 3. Count the new configuration.

    status = Step12_3_recountBlock();
    if ( !status )
      return false;

    // Step 4. Get the block.

    status = Step12_4_getBlock();
    if ( !owner.abmil.getFileInputNameStatus() )
      return false;

    return status;
  }


  /// <summary>
  /// Like step11_print, but each entry also shows its parsed path, name, ID and X, Y, W, H values,
  /// tab separated.
  /// </summary>
  protected void step11_print_Segmented()
  {
    if ( !canPrint )
      return;

    String s = "";
    try
    {
      for ( int i = 0; i < N; i++ )
      {
        s = s + "Block " + i + ". Length = " + blockCount[i] + "\n";
        for ( int index = 0; index < blockCount[i]; index++ )
        {
          s = s + index + ". " + blocks[i][index] + "\t" + blocksPath[i][index] + "\t" + blocksName[i][index] + "\t" + blocksID[i][index] + "\t" + blocksX[i][index] + "\t" + blocksY[i][index] + "\t" + blocksW[i][index] + "\t" + blocksH[i][index]  + "\n";
        }

        s += "\n";
      }
    }
    catch ( Exception e )
    {
      appendText( "Step 11. Print block error!\n" );

      owner.abmil.setFileInputNameStatus( false );
    }

    appendText( s );
  }

  /// <summary>
  /// Same sequence as step12_Restructure, but entries are checked and stored through pni, so blocks
  /// ends up holding absolute paths and the parallel arrays are filled as well. The status flag
  /// must again be true on entry.
  /// </summary>
  protected bool step12_Restructure_Segmented()
  {
    // Step 1. Initialization.

    bool status = true;

    status = Step12_1_init();

    if ( !status )
    {
      appendText( "Step 12. Restructure block initializtion fail!\n" );

      owner.abmil.setFileInputNameStatus( false );

      return false;
    }

    // Step 2. Find the new total number of blocks.

    N = 0;

    status = Step12_2_recountN_Segmented();
    if ( !owner.abmil.getFileInputNameStatus() )
      return false;

    // Step 3. Count the new configuration.

    status = Step12_3_recountBlock_Segmented();
    if ( !status )
      return false;

    // Step 4. Get the block.

    status = Step12_4_getBlock_Segmented();
    if ( !owner.abmil.getFileInputNameStatus() )
      return false;

    return status;
  }

  /// <summary>
  /// Parses the line with pni, then requires the parsed file to exist and the image test to accept
  /// its absolute path; pni keeps this line's data afterwards.
  /// </summary>
  private bool checkImage_Segmented( string sTmp )
  {
    pni.setData( sTmp );

    if ( !pni.getFileExist() )
      return false;

    if ( !owner.abmif.imageStatus( pni.getAbsolutePath() ) )
      return false;

    return true;
  }

  private int countBlock_Segmented( string[] currentBlock )
  {
    if ( currentBlock == null )
      return 0;

    int Length = currentBlock.Length;

    int count = 0;
    for ( int j = 0; j < Length; j++ )
    {
      if ( checkImage_Segmented( currentBlock[j] ) )
      {
        count++;
      }
    }

    return count;
  }

  // Count the new total block number.
  private bool Step12_2_recountN_Segmented()
  {
    if ( blocksTemp == null )
      return false;

    string[] currentBlock = null;

    int Nblock = 0;

    // As in the plain recount, N must be zero on entry because it is only incremented.
    for ( int i = 0; i < NTemp; i++ )
    {
      currentBlock = blocksTemp[i];

      Nblock = countBlock_Segmented( currentBlock );

      if ( canPrint )
        appendText( "Block " + i + ": " + Nblock + "\n" );

      if ( Nblock > 0 )
        N++;
    }

    if ( N == 0 )
    {
      appendText( "Step 12.2 File Input reading error, input has no valid data!\n" );

      owner.abmil.setFileInputNameStatus( false );

      return false;
    }

    if ( canPrint )
      appendText( "Step 12.2 Restructure: block recount, " + N + "!\n" );

    return true;
  }

  /// <summary>
  /// Besides blocks and blockCount, sizes the outer level of all seven parallel arrays to the new
  /// N; their rows are allocated in step 4.
  /// </summary>
  private bool Step12_3_recountBlock_Segmented()
  {
    blocks = null;
    blocks = new string[N][];

    blockCount = null;
    blockCount = new int[N];

    if ( blocksTemp == null )
      return false;

    if ( blockCount == null )
      return false;

    blocksPath = null;
    blocksName = null;
    blocksID = null;
    blocksX = null;
    blocksY = null;
    blocksW = null;
    blocksH = null;

    blocksPath = new string[N][];
    blocksName = new string[N][];
    blocksID = new string[N][];
    blocksX = new int[N][];
    blocksY = new int[N][];
    blocksW = new int[N][];
    blocksH = new int[N][];


    string[] currentBlock = null;

    int Nblock = 0;

    int i;
    int k = 0;
    k = 0;
    for ( i = 0; i < NTemp; i++ )
    {
      currentBlock = blocksTemp[i];

      Nblock = countBlock_Segmented( currentBlock );

      if ( canPrint )
        appendText( "Block " + i + ": " + Nblock + "\n" );

      if ( Nblock > 0 )
      {
        blockCount[k] = Nblock;
        k++;
      }
    }

    if ( canPrint )
      appendText( "Step 12.3 Restructure: Get block recount!\n" );

    return true;
  }

  /// <summary>
  /// Stores the absolute path in blocks and the parsed parts in the parallel arrays, all at the
  /// same [iBlock][count] position.
  /// </summary>
  private int assignBlock_Segmented( string[] currentBlock, int iBlock )
  {
    if ( currentBlock == null )
      return 0;

    int Length = currentBlock.Length;

    int count = 0;
    for ( int j = 0; j < Length; j++ )
    {
      if ( checkImage_Segmented( currentBlock[j] ) )
      {
        // Parsed again here so that the getters below read this entry's data.
        pni.setData( currentBlock[j] );

        blocks[iBlock][count] = pni.getAbsolutePath();
        blocksPath[iBlock][count] = pni.getPath();
        blocksName[iBlock][count] = pni.getName();
        blocksID[iBlock][count] = pni.getID();
        blocksX[iBlock][count] = pni.getX();
        blocksY[iBlock][count] = pni.getY();
        blocksW[iBlock][count] = pni.getW();
        blocksH[iBlock][count] = pni.getH();
        count++;
      }
    }

    return count;
  }

  /// <summary>
  /// Gives row i of all eight arrays the same length blockCount[i], so one index pair addresses one
  /// entry across them, then fills the rows in the order of the surviving old blocks. Like the
  /// plain step 4, it always returns true.
  /// </summary>
  private bool Step12_4_getBlock_Segmented()
  {
    if ( blockCount == null )
      return false;

    int i;
    int index;
    int j;
    string[] currentBlock = null;
    int Nblock = 0;

    try
    {
      for ( i = 0; i < N; i++ )
      {
        blocks[i] = new string[blockCount[i]];
        blocksPath[i] = new string[blockCount[i]];
        blocksName[i] = new string[blockCount[i]];
        blocksID[i] = new string[blockCount[i]];
        blocksX[i] = new int[blockCount[i]];
        blocksY[i] = new int[blockCount[i]];
        blocksW[i] = new int[blockCount[i]];
        blocksH[i] = new int[blockCount[i]];
      }

      i = 0;
      index = 0;
      j = 0;
      for ( j = 0; j < NTemp; j++ )
      {
        currentBlock = blocksTemp[j];

        Nblock = countBlock_Segmented( currentBlock );

        if ( canPrint )
          appendText( "Block " + j + ": " + Nblock + "\n" );

        if ( Nblock > 0 )
        {
          assignBlock_Segmented( currentBlock, index );

          index++;
        }
      }
    }
    catch ( Exception e )
    {
      appendText( "Step 12.4 Get block error!\n" );

      owner.abmil.setFileInputNameStatus( false );
    }

    if ( canPrint )
      appendText( "Step 12.4 Get blocks!\n" );

    return true;
  }

  /// <summary>
  /// appendText and setText make the same call on the owner with the text unchanged.
  /// </summary>
  private void appendText( string s )
  {
    owner.f.setText( s );
  }

  private void setText( string s )
  {
    owner.f.setText( s );
  }
} // abmInputLayerFileLow
} // Peldador.TransApplet80.FlvFinderInput80
