using System;
using System.Linq;

namespace Peldador.TransApplet70.Dos70
{
    /// <summary>
    /// The start: Dos70.exe batchFile job... runs the jobs of the batch file one by one and
    /// prints what they did.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Exit code 0 when every job ran, 1 when one failed, 2 when arguments are missing.
        /// </summary>
        internal static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: Dos70.exe <batch file> <job>...");
                return 2;
            }

            Dos70 dos = new Dos70();
            dos.setFilePath(args[0]);
            bool ok = dos.load();
            if (ok)
                foreach (string job in args.Skip(1))
                    ok &= int.TryParse(job, out int i) && dos.ImageFinderForDos(i);

            Console.WriteLine(dos.toString());
            return ok ? 0 : 1;
        }
    }
}
