/*
 * Adds nothing to MatchingEngineBFData beyond passing the owning engine to its constructor.
 */
using System; // Exception

namespace Peldador.TransApplet70.MatchingEngineBF70;

public class MatchingEngineBFLow : MatchingEngineBFData
{
    public MatchingEngineBFLow(MatchingEngineBF engine1) : base(engine1)
    {
    }
}
