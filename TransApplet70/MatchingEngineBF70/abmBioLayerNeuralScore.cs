/*
 * Holds a piecewise linear curve that maps a 0 to 100 score onto a new 0 to 100 scale, keeping the
 * owning layer only to send text to its display. The bend points are fields. Inputs below 14 map
 * into 0 to 50, inputs from 14 up to 35 map into 50 to 80, and inputs from 35 to 100 map into 80
 * to 100.
 */
using System; // Exception
using Peldador.TransApplet70.ImageLibrary70; // abmBo...

namespace Peldador.TransApplet70.MatchingEngineBF70;

// the Score calculation after all the bio-filtering
class abmBioLayerNeuralScore
{
    private int M;
    private MatchingEngineBFLayer layer;
    private int MaxScore = 764199;

    private bool isTNS = true;

    private int Threshold_upper_Required = 80;
    private int Threshold_lower_required = 50;
    private int Threshold_upper_Actual = 35;
    private int Threshold_lower_Actual = 14;

    public abmBioLayerNeuralScore(MatchingEngineBFLayer layer1)
    {
        layer = layer1;
    }

    /**
	 * @param x, the old TNS (0 - 100)
	 * @return
	 */
    private int TNSScore(int x)
    {
        // Inputs are clamped to 0..100 first, so -5 scores as 0 and 120 as 100.
        if (x < 0) x = 0;
        else if (x > 100) x = 100;

        // Each range is a straight line joining the bend points, truncated to int: 7 gives 50 / 14
        // * 7 = 25, 20 gives 50 + 30 / 21 * 6 = 58, and 100 gives 80 + 20 / 65 * 65 = 100.
        if (x < Threshold_lower_Actual)
            return TNSScore_low(x);
        else if (x < Threshold_upper_Actual)
            return TNSScore_middle(x);
        else
            return TNSScore_high(x);
    }

    private int TNSScore_low(int x)
    {
        double x1 = 0 + Threshold_lower_required * 1.00 / Threshold_lower_Actual * x;
        return (int)x1;
    }

    private int TNSScore_middle(int x)
    {
        double x1 = Threshold_lower_required + (Threshold_upper_Required - Threshold_lower_required) * 1.00 / (Threshold_upper_Actual - Threshold_lower_Actual) * (x - Threshold_lower_Actual);
        return (int)x1;
    }

    private int TNSScore_high(int x)
    {
        double x1 = Threshold_upper_Required + (100 - Threshold_upper_Required) * 1.00 / (100 - Threshold_upper_Actual) * (x - Threshold_upper_Actual);
        return (int)x1;
    }

    private int modify(int sum, int k)
    {
        return sum;
    }

    private int modify_old1(int sum, int k)
    {
        return (int)Math.Pow(2, sum / 2) / 10;
    }

    private int modify_old(int sum, int k)
    {
        if (k == 0)
            return sum * 10;
        else if (k == 1) return sum * 9;
        else if (k == 2) return sum * 8;
        else if (k == 3) return sum * 7;
        else if (k == 4) return sum * 6;
        else if (k == 5) return sum;
        else if (k == 6) return sum;
        else if (k == 7) return sum;
        else if (k == 8) return sum;
        else if (k == 9) return sum;
        else if (k == 10) return sum / 2;
        else return 0;
    }

    private void appendText(string s)
    {
        layer.appendText(s);
    }

    private void setText(string s)
    {
        layer.setText(s);
    }
}
