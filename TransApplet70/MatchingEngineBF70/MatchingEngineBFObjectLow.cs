/*
 * Runs N:M matching between two image libraries, comparing every template of the first with every
 * template of the second. A pair counts as a match when compareRecord accepts it and the layer's
 * scorer gives at least the engine threshold. The query path, each matched path and its score go
 * to the report outputs, followed by a separator, and the running total is printed at the end. One
 * variant walks arrays from get1 by index; the other walks lists from getList using Reset,
 * CurrentItem, Advance and EndOfList. Both first check that the libraries and their collections
 * exist and that the first templates match the training length.
 */
using System; // Exception
using Peldador.TransApplet70.ImageLibrary70; // abmBo...

namespace Peldador.TransApplet70.MatchingEngineBF70;

public class MatchingEngineBFObjectLow : MatchingEngineBFObjectData
{
    private abmBioLayerBioTemplateArray a2_y = null;
    private abmBioLayerBioTemplateArray a1_y = null;
    private int countsum = 0;

    SignatureList a1_list;
    SignatureList a2_list;

    public MatchingEngineBFObjectLow(MatchingEngineBF engine1) : base(engine1)
    {
    }

    /// <summary>
    /// Both templates must have exactly as many fields as bound_type, since compareRecord indexes
    /// bound_type by the template's field positions.
    /// </summary>
    protected bool testTemplateVsLib(abmBioLayerBioTemplate trainTemplate, abmBioLayerBioTemplate libTemplate)
    {
        int len0 = trainTemplate.getData().Length;
        int len1 = libTemplate.getData().Length;
        int len2 = bound_type.Length;

        return len0 == len1 && len0 == len2;
    }

    private bool testBothLib(ImageLibrary a1_lib, ImageLibrary a2_lib)
    {
        if (a1_lib == null)
        {
            appendText("No Input data a1! \n");
            return false;
        }
        if (a2_lib == null)
        {
            appendText("No Input data a2! \n");
            return false;
        }
        return true;
    }

    private bool testBothArray()
    {
        if (a1_y == null)
        {
            appendText("Signature array 1 fails! \n");
            return false;
        }
        if (a2_y == null)
        {
            appendText("Signature array 2 fails! \n");
            return false;
        }
        return true;
    }

    protected bool Compare_doubleLoop(ImageLibrary a1_lib, ImageLibrary a2_lib)
    {
        if (a) appendText("1. test both lib.\n");
        bool b = testBothLib(a1_lib, a2_lib);
        if (!b) return false;

        /***************
		 * Array Now...
		 */
        if (a) appendText("2. test both array.\n");
        a1_y = a1_lib.get1();
        int sz1 = a1_y?.getN() ?? 0;
        if (a) appendText("Array1: " + sz1 + "\n");
        a2_y = a2_lib.get1();
        int sz2 = a2_y?.getN() ?? 0;
        if (a) appendText("Array1: " + sz2 + "\n");
        b = testBothArray();
        if (!b) return false;
        /**********
		 * test length of template
		 * 
		 * */
        if (a) appendText("3. test both array.\n");
        // Only the first item of each library is checked here; later templates are not.
        b = testTemplateVsLib(a1_y.get(0), a2_y.get(0));
        if (!b)
        {
            setText("Image Template MisMatch in N: M Matching:\n");
            appendText("a1.txt file: " + a1_y.get(0).getData().Length + "\n");
            appendText("a2.txt file: " + a2_y.get(0).getData().Length + "\n");
            appendText("Training Length: " + bound_type.Length + "\n");
            return false;
        }
        if (a) appendText("Test completed.\n");

        return Compare_doubleLoop_start();
    }

    /// <summary>
    /// Writes the query path, then the path and score of each library item that passes
    /// compareRecord and reaches the threshold; the printed score comes from a second getScore
    /// call. Any exception is written to the display and returns false, which stops the outer loop
    /// before the total is printed.
    /// </summary>
    private bool singleLoop_Start(int i, abmBioLayerBioTemplate x)
    {
        try
        {
            abmBioLayerBioTemplate x1;
            int matchedNum = 0; //  count how many are matched..

            printPath(x.getDir() + x.getFileName());
            for (int sz = a2_y.getN(), j = 0; j <= sz - 1; j++)
            {
                x1 = a2_y.get(j);
                if (compareRecord(x, x1))
                {
                    int S1 = engine.meLayer.abmbilnsc.getScore(x, x1, bound);
                    if (S1 >= engine.getThreshold())
                    {
                        matchedNum++;
                        printPath(x1.getDir() + x1.getFileName());
                        printText("" + engine.meLayer.abmbilnsc.getScore(x, x1, bound));
                    }
                }
            }
            // countsum carries across queries and is reset only when the outer loop starts.
            countsum = countsum + matchedNum;
            printPath("");
            return true;
        }
        catch (Exception ie)
        {
            appendText(ie + "\n");
            return false;
        }
    }

    private bool Compare_doubleLoop_start()
    {
        countsum = 0;
        try
        {
            abmBioLayerBioTemplate x;

            for (int sz = a1_y.getN(), i = 0; i <= sz - 1; i++)
            {
                // Every tenth query, at indexes 9, 19, 29 and so on, the engine's setText is
                // called with a newline.
                if (i % 10 == 9)
                    engine.setText("\n");
                x = a1_y.get(i);
                bool b2 = singleLoop_Start(i, x);
                if (!b2)
                    return false;
            }
        }
        catch (Exception iex)
        {
            appendText(iex + "\n");
            return false;
        }

        printText("Total Number of Matches = " + countsum);
        return true;
    }

    /**********************************************
	 * Routine for 2007 Versions...
	 */

    private bool testBothArray_2007()
    {
        if (a1_list == null)
        {
            appendText("Signature array 1 fails! \n");
            return false;
        }
        if (a2_list == null)
        {
            appendText("Signature array 2 fails! \n");
            return false;
        }
        return true;
    }

    protected bool Compare_doubleLoop_2007(ImageLibrary a1_lib, ImageLibrary a2_lib)
    {
        if (a) appendText("1. test both lib.\n");
        bool b = testBothLib(a1_lib, a2_lib);
        if (!b) return false;

        /***************
		 * Array Now...
		 */
        if (a) appendText("2. test both array.\n");
        a1_list = a1_lib.getList();
        int sz1 = (int)(a1_list?.getN() ?? 0);
        if (a) appendText("Array1: " + sz1 + "\n");
        a2_list = a2_lib.getList();
        int sz2 = (int)(a2_list?.getN() ?? 0);
        if (a) appendText("Array1: " + sz2 + "\n");
        b = testBothArray_2007();
        if (!b) return false;
        /**********
		 * test length of template
		 * 
		 * */
        if (a) appendText("3. test both array.\n");
        // Both cursors are moved to the first item so the length check reads the first template of
        // each list.
        a1_list.Reset();
        a2_list.Reset();
        b = testTemplateVsLib(a1_list.CurrentItem(), a2_list.CurrentItem());
        if (!b)
        {
            setText("Image Template MisMatch in N: M Matching:\n");
            appendText("a1.txt file: " + a1_list.getM() + "\n");
            appendText("a2.txt file: " + a2_list.getM() + "\n");
            appendText("Training Length: " + bound_type.Length + "\n");
            return false;
        }
        if (a) appendText("Test completed.\n");

        return Compare_doubleLoop_start_2007();
    }

    private bool Compare_doubleLoop_start_2007()
    {
        countsum = 0;
        try
        {
            // Reset again before the loop so the walk starts at the first query whatever the
            // cursor position.
            a1_list.Reset();
            abmBioLayerBioTemplate x;

            int cnti = 0;
            while (!a1_list.EndOfList())
            {
                if (cnti % 10 == 9)
                    engine.setText("\n");
                x = a1_list.CurrentItem();
                bool b2 = singleLoop_Start_2007(cnti, x);
                if (!b2)
                    return false;
                // cnti counts queries only for the every-tenth setText call; the list cursor is
                // what moves through the items.
                cnti++;
                a1_list.Advance();
            }
        }
        catch (Exception iex)
        {
            appendText(iex + "\n");
            return false;
        }

        printText("Total Number of Matches = " + countsum);
        return true;
    }

    private bool singleLoop_Start_2007(int i, abmBioLayerBioTemplate x)
    {
        try
        {
            abmBioLayerBioTemplate x1;
            int matchedNum = 0; //  count how many are matched..

            printPath(x.getDir() + x.getFileName());
            // The inner list is rewound for every query; without this, the first query's walk
            // would leave the cursor at the end and later queries would find no items.
            a2_list.Reset();
            int j = 0;
            while (!a2_list.EndOfList())
            {
                x1 = a2_list.CurrentItem();
                if (compareRecord(x, x1))
                {
                    int S1 = engine.meLayer.abmbilnsc.getScore(x, x1, bound);
                    if (S1 >= engine.getThreshold())
                    {
                        matchedNum++;
                        printPath(x1.getDir() + x1.getFileName());
                        printText("" + engine.meLayer.abmbilnsc.getScore(x, x1, bound));
                    }
                }
                j++;
                a2_list.Advance();
            }
            countsum = countsum + matchedNum;
            printPath("");
            return true;
        }
        catch (Exception ie)
        {
            appendText(ie + "\n");
            return false;
        }
    }
}
