/*
 * Front end of the brute-force matcher. The constructor wraps the given RichTextBox in a
 * MessageWindow and then builds a MatchingEngineBFLayer around this engine, and most public
 * methods forward to that layer. Settings such as the cut values, threshold, sensitivity and
 * blurring live in the layer, and the comparison code reads blurring, sensitivity and threshold
 * back through these getters. The search methods ask the layer to run, then fetch its output and
 * return it sorted. When the layer reports failure they return an empty Results_1N tied to the
 * same display.
 */
using System.Windows.Forms; // richtextbox
using Peldador.TransApplet70.ImageLibrary70; // ImageLibrary
using Peldador.TransApplet70.ImageSignature70; // ImageSignature
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.MatchingEngineBF70;

public class MatchingEngineBF : I_MatchingEngineBF
{
    internal MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 METrain;
    internal RichTextBox display;
    internal MessageWindow msg;
    internal MatchingEngineBFLayer meLayer;
    internal bool canPrint = false;

    /// <summary>
    /// msg is assigned before the layer is created, so code the layer builds from this engine
    /// during construction can already reach msg; meLayer itself stays null until the layer
    /// constructor returns.
    /// </summary>
    public MatchingEngineBF(RichTextBox display1)
    {
        display = display1;
        msg = new MessageWindow(display);
        meLayer = new MatchingEngineBFLayer(this);
    }

    bool test()
    {
        appendText("Test in MatchingEngine BF!\n");
        return meLayer.test();
    }

    public int getLowCut()
    {
        return meLayer.getLowCut();
    }

    public void setLowCut(int x)
    {
        meLayer.setLowCut(x);
    }

    public int getLHighCut()
    {
        return meLayer.getLHighCut();
    }

    public void setHighCut(int x)
    {
        meLayer.setHighCut(x);
    }

    public void setNeuralOutputType(int x)
    {
        meLayer.setNeuralOutputType(x);
    }

    public int getNeuralOutputType()
    {
        return meLayer.getNeuralOutputType();
    }

    public void setThreshold(int x)
    {
        meLayer.setThreshold(x);
    }

    public int getThreshold()
    {
        return meLayer.getThreshold();
    }

    public void setSensitivity(int x)
    {
        meLayer.setSensitivity(x);
    }

    public int getSensitivity()
    {
        return meLayer.getSensitivity();
    }

    public void setBlurring(int x)
    {
        meLayer.setBlurring(x);
    }

    public int getBlurring()
    {
        return meLayer.getBlurring();
    }

    public void setUseRelativeScore(int x)
    {
        meLayer.setUseRelativeScore(x);
    }

    public int getUseRelativeScore()
    {
        return meLayer.getUseRelativeScore();
    }

    public bool setLibrary(ImageLibrary lib)
    {
        return meLayer.setLibrary(lib);
    }

    public bool setSignature(ImageSignature sig)
    {
        return meLayer.setSignature(sig);
    }

    /// <summary>
    /// A null argument is refused and leaves any earlier training object in place.
    /// </summary>
    public bool setBFTraining(MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bfTraining1)
    {
        if (bfTraining1 == null) return false;
        METrain = bfTraining1;
        return true;
    }

    public Results_1N.Results_1N findMatch11_BF(ImageSignature70.ImageSignature sig1, ImageSignature70.ImageSignature sig2)
    {
        return meLayer.findMatch11(sig1, sig2);
    }

    // This is a one signature against libary method!
    public Results_1N.Results_1N findMatch_BF()
    {
        // Starts from an empty result so a failed search still returns a usable object; only on
        // success is it replaced by the layer's output, which is then sorted.
        Results_1N.Results_1N b = new Results_1N.Results_1N(display);
        bool c = meLayer.findMatch();
        if (!c) return b;

        b = meLayer.getOutput();
        return b.sort();
    }

    public Results_1N.Results_1N findMatch_BF(ImageSignature sig)
    {
        Results_1N.Results_1N b = new Results_1N.Results_1N(display);
        // A signature whose status is zero or negative is not searched; the empty result goes back
        // at once.
        if (sig.getStatus() <= 0) return b;

        bool c = meLayer.findMatch(sig);
        if (!c) return b;
        b = meLayer.getOutput();
        return b.sort();
    }

    public bool findMatchNM(string a1, string a2, string b1)
    {
        return meLayer.findMatchNM(a1, a2, b1);
    }

    internal void appendText(string s)
    {
        msg.appendText(s);
    }

    internal void setText(string s)
    {
        msg.setText(s);
    }
}
