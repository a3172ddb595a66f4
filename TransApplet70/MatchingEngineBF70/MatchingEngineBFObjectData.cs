/*
 * Compares two templates field by field using per-field tolerances taken from training, and writes
 * match reports to three outputs. setTrainingInput must run first. It supplies bound (largest
 * allowed absolute difference), bound_percent (largest allowed relative difference) and bound_type
 * (which comparison a field uses), and compareRecord and its helpers index all three by field
 * position. compareRecord reads blurring and sensitivity from the engine on each call and records
 * the average of field 0 in currentSum. printPath and printText send each line to all three
 * abmFile outputs, and screen text goes through the engine's MessageWindow.
 */
using System; // Exception
using System.Text; // String Builder!
using Peldador.TransApplet70.ImageLibrary70; // abmBo...
using Peldador.TransApplet70.Results_1N; // Results_1N
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.MatchingEngineBF70;

// this is to handle all the heavy work...
public class MatchingEngineBFObjectData
{
    public MatchingEngineBF engine;
    public MatchingEngineBFLayer me;
    protected char c = '\r';
    protected bool a = false; // appendTextOption!
    public Results_1N.Results_1N output;
    protected StringBuilder sb;
    internal abmFile abmf;
    internal abmFile abmf1;
    internal abmFile abmf2;

    protected int[] bound;
    protected int[] bound_percent;
    protected int[] bound_type;

    private int lowCut = 0;
    private int highCut = 10000;

    int currentSum = 0;

    internal bool isVersion2007 = true;

    public MatchingEngineBFObjectData(MatchingEngineBF engine1)
    {
        engine = engine1;
        me = engine.meLayer;
        // abmf gets plain paths and scores, abmf1 gets HTML links, and abmf2 gets HTML links with
        // inline images; see printPath.
        output = new Results_1N.Results_1N(engine1.display);
        abmf = new abmFile(engine1.msg); // write all the log information
        abmf1 = new abmFile(engine1.msg); // write the match result 
        abmf2 = new abmFile(engine1.msg);
    }
    /***************************
	 * input are from training template..
	 * **********************/
    public bool setTrainingInput(int temp_int1, int temp_int2, int[] bound1, int[] bound_percent1, int[] bound_type1, int lCut, int hCut, int iOut)
    {
        if (bound1 == null) return false;
        bound = bound1;
        if (bound_percent1 == null) return false;
        bound_percent = bound_percent1;
        if (bound_type1 == null) return false;
        bound_type = bound_type1;

        lowCut = lCut;
        highCut = hCut;
        return true;
    }

    /// <summary>
    /// this will be used after the transform!
    /// </summary>
    /// <param name="i1"></param>
    /// <param name="i2"></param>
    /// <param name="k"></param>
    /// <returns></returns>
    bool compareInt(int i1, int i2, int k)
    {
        // Type 1 compares on a cycle of 72 and type 2 on a cycle of 93; type 0 and every other
        // value, including 3, fall back to the plain comparison.
        int bType = bound_type[k];

        if (bType == 0)
        {
            return compareInt0(i1, i2, k);
        }
        else if (bType == 1)
        {
            return compareInt_x(i1, i2, k);
        }
        else if (bType == 2)
        {
            return compareInt_y(i1, i2, k);
        }
        return compareInt0(i1, i2, k);
    }

    /// <summary>
    /// this is the function for the normal comparison
    /// </summary>
    /// <param name="i1"></param>
    /// <param name="i2"></param>
    /// <param name="k"></param>
    /// <returns></returns>
    private bool compareInt0(int i1, int i2, int k) // not changed!
    {
        // A field passes only if the absolute difference is within bound[k] and diff * 200 / sum,
        // the difference as a truncated percentage of the mean, is within bound_percent[k].
        // Example: 40 and 60 give diff 20, sum 100, score 40. A zero sum skips the percentage
        // test.
        int diff = Math.Abs(i1 - i2);
        int sum, score;
        bool b1 = true;
        bool b2 = true;
        if (diff <= bound[k]) // sensity 
            b1 = true;
        else
            b1 = false;

        if (!b1)
            return false;

        sum = i1 + i2;

        if (sum == 0)
        {
            b2 = true;
            score = 0;
        }
        else
        {
            score = diff * 200 / sum;
            if (score <= bound_percent[k])
                b2 = true;
            else
                b2 = false;
        }

        if (!b2)
            return false;
        return b2;
    }

    /// <summary>
    /// x is angels... 
    /// 
    /// </summary>
    /// <param name="i1"></param>
    /// <param name="i2"></param>
    /// <param name="k"></param>
    /// <returns></returns>
    private bool compareInt_x(int i1, int i2, int k) // not changed!
    {
        int diff = Math.Abs(i1 - i2);
        // Treats the value as cyclic with a period of 72, so values near the two ends count as
        // close. Example: 1 and 70 give |72-69| = 3.
        int diff1 = Math.Abs(72 - diff);
        int newDiff = Math.Min(diff, diff1);
        int sum, score;
        bool b1 = true;
        bool b2 = true;
        if (newDiff <= bound[k]) // sensity 
            b1 = true;
        else
            b1 = false;

        if (!b1)
            return false;

        sum = i1 + i2;

        if (sum == 0)
        {
            b2 = true;
            score = 0;
        }
        else
        {
            // The percentage uses the wrapped difference but the plain sum, so 1 and 70 score 3 *
            // 200 / 71 = 8.
            score = newDiff * 200 / sum;
            if (score <= bound_percent[k])
                b2 = true;
            else
                b2 = false;
        }

        if (!b2)
            return false;
        return b2;
    }

    /// <summary>
    /// y is 95 bends
    /// 
    /// </summary>
    /// <param name="i1"></param>
    /// <param name="i2"></param>
    /// <param name="k"></param>
    /// <returns></returns>
    bool compareInt_y(int i1, int i2, int k) // not changed!
    {
        int diff = Math.Abs(i1 - i2);
        // Same wrap as the type 1 case but with a period of 93: 2 and 90 give diff 88 and a
        // wrapped difference of 5.
        int diff1 = Math.Abs(93 - diff);
        int newDiff = Math.Min(diff, diff1);
        int sum, score;
        bool b1 = true;
        bool b2 = true;
        if (newDiff <= bound[k]) // sensity 
            b1 = true;
        else
            b1 = false;

        if (!b1)
            return false;

        sum = i1 + i2;

        if (sum == 0)
        {
            b2 = true;
            score = 0;
        }
        else
        {
            score = newDiff * 200 / sum;
            if (score <= bound_percent[k])
                b2 = true;
            else
                b2 = false;
        }

        if (!b2)
            return false;
        return b2;
    }

    /// <summary>
    /// Compares fields k and k + 1 as a pair. The absolute tests allow the two values to be
    /// swapped, taking the smaller of the direct and crossed difference, but the percentage tests
    /// use only the direct differences. Example: (10, 20) against (20, 10) passes both absolute
    /// tests with a crossed difference of 0. Field k then scores 10 * 200 / 30 = 66 against
    /// bound_percent[k].
    /// </summary>
    private bool compareInt(int i1, int i2, int j1, int j2, int k)
    { // not changed!
        int diff, diff1, newDiff;
        int sum, score;
        bool b1 = true;
        bool b2 = true;

        diff = Math.Abs(i1 - i2);
        diff1 = Math.Abs(i1 - j2);
        newDiff = Math.Min(diff, diff1);
        if (newDiff <= bound[k]) // sensity 
            b1 = true;
        else
            return false;

        diff = Math.Abs(j1 - j2);
        diff1 = Math.Abs(j1 - i2);
        newDiff = Math.Min(diff, diff1);
        if (newDiff <= bound[k + 1]) // sensity 
            b1 = true;
        else
            return false;

        sum = i1 + i2;
        newDiff = Math.Abs(i1 - i2);
        if (sum == 0)
        {
            b2 = true;
            score = 0;
        }
        else
        {
            score = newDiff * 200 / sum;
            if (score <= bound_percent[k])
                b2 = true;
            else
                return false;
        }

        sum = j1 + j2;
        newDiff = Math.Abs(j1 - j2);
        if (sum == 0)
        {
            b2 = true;
            score = 0;
        }
        else
        {
            score = newDiff * 200 / sum;
            if (score <= bound_percent[k + 1])
                b2 = true;
            else
                return false;
        }
        if (b1) return b2;
        else return false;
    }

    private bool belowLowCuts(int sum)
    {
        if (a) appendText(" sum < lowCut : " + sum + " " + lowCut);
        if (sum < lowCut) return true;
        return false;
    }

    private bool aboveHighCuts(int sum)
    {
        if (sum > highCut) return true;
        return false;
    }

    /// <summary>
    /// Accepts a template only when field 0 lies between lowCut and highCut, both ends included:
    /// with the defaults 0 and 10000, a value of 10000 passes and 10001 fails.
    /// </summary>
    private bool doCompare(abmBioLayerBioTemplate c1)
    {
        bool b = true;
        int sum = c1.get(0);

        b = belowLowCuts(sum);
        if (a) appendText(" " + b);
        if (b) return false;
        b = aboveHighCuts(sum);
        if (a) appendText(" " + b);
        if (b) return false;

        return true;
    }

    /// <summary>
    /// Measures how far a failed field went past its tolerance, using bound[k] + 1 as the step.
    /// Example: bound 4 gives step 5, so diff 12 adds 1 + 7 * 10 / 5 = 15, and diff 5 adds 0. The
    /// raw difference is used even for cyclic fields, and a plain field that failed only the
    /// percentage test adds nothing.
    /// </summary>
    private int getSensitivityContribution(int i1, int i2, int k)
    {
        int bound1 = 0;
        bound1 = 1 + bound[k];
        int diff = Math.Abs(i1 - i2);
        if (diff <= bound1) return 0;
        return 1 + (diff - bound1) * 10 / bound1;
    }

    /// <summary>
    /// This is the updated comparing function... 
    /// </summary>
    /// <param name="c1"></param>
    /// <param name="c2"></param>
    /// <returns></returns>
    internal bool compareRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2)
    {
        int x, y, x2, y2;
        bool returnValue = true;
        int l1 = c1.getData().Length;
        int l2 = c2.getData().Length;
        int l = Math.Min(l1, l2);
        int neuralNumScaleToFail = engine.getBlurring();
        int TNSScaleToFail = engine.getSensitivity(); // == Sensitivity
        int neuralFailNum = 0;
        int TNSCountScale = 0;

        // The first pass covers every field except type 3 fields and the last two positions. A
        // failing field raises the fail count and adds its sensitivity contribution. The record is
        // rejected once the count exceeds the blurring setting or the contributions exceed the
        // sensitivity setting. Example: with blurring 2, a third failing field rejects the record
        // however small its contributions.
        for (int i = 0; i < l - 2 && returnValue != false; i++)
        {
            int iType = bound_type[i];
            if (iType == 3) continue;
            x = c1.get(i);
            y = c2.get(i);
            if (i == 0) // 0 is the sum, so it can be used to calculate
                currentSum = (x + y) / 2;

            if (!compareInt(x, y, i))
            {
                neuralFailNum++;
                TNSCountScale += getSensitivityContribution(x, y, i);
                returnValue = (neuralFailNum <= neuralNumScaleToFail) &&
                    (TNSCountScale <= TNSScaleToFail);
            }
        }

        if (!returnValue) return false;

        // The second pass handles type 3 fields as pairs at i and i + 1, and the i++ at the end
        // skips the partner. Pairs add to the same fail count as the first pass but add no
        // sensitivity contribution. The partner is read whatever its own bound_type is.
        for (int i = 0; i < l - 2 && returnValue != false; i++)
        {
            int iType = bound_type[i];
            if (iType != 3) continue; // only iType=3 will be kept here
            x = c1.get(i);
            y = c2.get(i);
            x2 = c1.get(i + 1);
            y2 = c2.get(i + 1);
            if (!compareInt(x, y, x2, y2, i))
                neuralFailNum++;
            if (neuralFailNum > neuralNumScaleToFail) returnValue = false;
            i++;
        }
        return returnValue;
    }

    internal long compareRecord_Diagnosis(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2, int iLevel)
    {
        // Levels 1 and 2 run the same check; other levels return a fixed code without looking at
        // the templates.
        if (iLevel <= 0)
            return -2; // no filter now
        else if (iLevel > 2)
            return -1; // all filter...

        int x = 0, y = 0;
        bool returnValue = true;
        int l1 = c1.getData().Length;
        int l2 = c2.getData().Length;
        int l = Math.Min(l1, l2);
        int i2 = 0;

        appendText("Dimension: " + l1 + " " + l2 + " " + l + "\n");
        // Unlike compareRecord, any single failing field stops the loop, so i2 - 1 is the index of
        // that field when returnValue is false.
        for (i2 = 0; i2 < l - 2 && returnValue != false; i2++)
        {
            int iType = bound_type[i2];
            if (iType == 3) continue;
            x = c1.get(i2);
            y = c2.get(i2);
            if (i2 == 0) // 0 is the sum, so it can be used to calculate
                currentSum = (x + y) / 2;

            returnValue = returnValue && compareInt(x, y, i2);
        }

        if (!returnValue)
        {
            appendText("BioFilter + neural Filter: \n");
            appendText("index = " + (i2 - 1) + "\nBioFilter scale = " + bound[i2 - 1] + "\nBioFilter relative = " + bound_percent[i2 - 1] + "\nimage 1 = " + x + "\nimage 2 = " + y + "\n");
            // Encodes the failing index as a negative number: field 7 gives -1007. -999 means
            // every field checked passed.
            return -1 * (1000 + (i2 - 1));
        }
        return -999;
    }

    String getHtmlString1(String s)
    {
        // An empty path becomes a horizontal rule; printPath("") uses this to close each query's
        // block of matches.
        if (s.Equals("")) return "<hr>";
        String s1;

        s1 = "<P><A HREF= \"" + s + "\">" + s + "</A></P>";
        return s1;
    }

    String getHtmlString2(String s)
    {
        if (s.Equals("")) return "<hr>";
        String s1;

        s1 = "<P><A HREF= \"" + s + "\">" + s + "</A></P>" + "<img  src=\"" + s + "\"  ><P></P>";
        return s1;
    }

    /// <summary>
    /// Paths are written in plain form to abmf and as HTML to abmf1 and abmf2. printText writes
    /// the same raw text to all three.
    /// </summary>
    internal void printPath(string s)
    {
        abmf.print(s);
        abmf1.print(getHtmlString1(s));
        abmf2.print(getHtmlString2(s));
    }

    internal void printText(string s)
    {
        abmf.print(s);
        abmf1.print(s);
        abmf2.print(s);
    }

    internal void appendText(string s)
    {
        engine.appendText(s);
    }

    internal void setText(string s)
    {
        engine.setText(s);
    }
}
