/*
 * Holds the matching settings and the current library and signature for one engine, with flags
 * telling whether each has been supplied. highCut starts at 10000, and the other cut, output and
 * scoring values start at zero.
 */
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;

namespace Peldador.TransApplet70.MatchingEngineBF70;

public class MatchingEngineBFData
{
    protected bool hasLibrary = false;
    protected bool hasSignature = false;

    internal ImageLibrary imgLib;
    internal ImageSignature imgSig;
    protected MatchingEngineBF engine;

    internal int lowCut;
    internal int highCut = 10000;
    internal int iOutputType;
    internal int iCutOff;

    internal int blurring;
    internal int sensitivity;

    internal int useRelativeScore;
    internal bool canPrint = false;

    public MatchingEngineBFData(MatchingEngineBF engine1)
    {
        engine = engine1;
    }

    public bool HasSignature { get => hasSignature; set => hasSignature = value; }
    public bool HasLibrary { get => hasLibrary; set => hasLibrary = value; }
}
