using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.TransAppletParameters;
using Peldador.TransApplet70.UnsupervisedFilter70;

namespace Peldador.TransApplet70.Batch70
{
    /// <summary>
    /// Runs numbered jobs of a batch file, one job a line, job i on line i:
    /// code, searchDir, keyImage, a1File, a2File, b1File and matchFile, split by tabs.
    /// </summary>
    public class Batch70
    {
        private static readonly string[] jobNames = { "", "Signature library", "BioFilter 1:N", "BioFilter N:M", "NeuralFilter 1:N", "NeuralFilter N:M" };

        private MessageWindow msg;
        private ImageSignatureFilter signatureFilter;
        private BioFilter bioFilter;
        private NeuralFilter neuralFilter;
        private TranaAppletParameters para;
        private string filePath = "";
        private List<string> jobs = new List<string>();

        public Batch70(RichTextBox display, ImageSignature imageSignature, Results_1N.Results_1N results_1N,
            ImagePreProcessing70.ImagePreProcessing70 imagePreProcessingFilter, ImageProcessing70.ImageProcessing70 imageProcessingFilter,
            ReductionFilter70.ReductionFilter70 reductionFilter, ImageSignatureFilter signatureFilter1,
            UnsupervisedFilter unsupervisedFilter, BioFilter bioFilter1, NeuralFilter neuralFilter1,
            NeuralNet70.NeuralNet70 neuralNetFilter, TranaAppletParameters para1)
        {
            msg = new MessageWindow(display);
            signatureFilter = signatureFilter1;
            bioFilter = bioFilter1;
            neuralFilter = neuralFilter1;
            para = para1;
        }

        public bool setFilePath(string s)
        {
            filePath = s;
            return true;
        }

        public string getFilePath() { return filePath; }

        /// <summary>
        /// Reads the jobs of the batch file; false when it is missing.
        /// </summary>
        public bool load()
        {
            if (!File.Exists(filePath))
            {
                msg.appendText("Batch file, " + filePath + ", does not exist!\n");
                return false;
            }
            jobs = new List<string>(File.ReadAllLines(filePath));
            return true;
        }

        /// <summary>
        /// Copies job i into the parameters; false when there is no job i.
        /// </summary>
        public bool open(int i)
        {
            if (i < 1 || i > jobs.Count)
            {
                msg.appendText("Batch job " + i + " does not exist!\n");
                return false;
            }

            // Missing fields at the end of a line stay empty.
            string[] f = (jobs[i - 1] + "\t\t\t\t\t\t").Split('\t');
            int.TryParse(f[0].Trim(), out para.executionCode);
            para.searchDir = f[1];
            para.keyImage = f[2];
            para.a1File = f[3];
            para.a2File = f[4];
            para.b1File = f[5];
            para.matchFile = f[6];
            return true;
        }

        /// <summary>
        /// Writes the parameters as job i, replacing line i or adding the next, and rewrites the
        /// batch file; false for any other i.
        /// </summary>
        public bool save(int i)
        {
            if (i < 1 || i > jobs.Count + 1)
            {
                msg.appendText("Batch job " + i + " cannot be saved!\n");
                return false;
            }

            string line = string.Join("\t", new object[] { para.executionCode, para.searchDir, para.keyImage,
                para.a1File, para.a2File, para.b1File, para.matchFile });
            if (i > jobs.Count)
                jobs.Add(line);
            else
                jobs[i - 1] = line;
            File.WriteAllLines(filePath, jobs);
            return true;
        }

        /// <summary>
        /// Runs the open job by its code: 1 the signature library of the images of searchDir into
        /// a1File; 2 and 3 BioFilter 1:N and N:M, 4 and 5 NeuralFilter 1:N and N:M, each trained
        /// on a1File with matchFile first.
        /// </summary>
        public bool run()
        {
            TranaAppletParameters p = para;
            bool ok;
            switch (p.executionCode)
            {
                case 1:
                    ok = Directory.Exists(p.searchDir)
                        && signatureFilter.getLibrary(Directory.GetFiles(p.searchDir).OrderBy(s => s).ToArray(), p.a1File);
                    break;
                case 2:
                    ok = bioFilter.training(p.a1File, p.matchFile) && bioFilter.findMatch1N(p.keyImage, p.a1File, p.b1File);
                    break;
                case 3:
                    ok = bioFilter.training(p.a1File, p.matchFile) && bioFilter.findMatchNM(p.a1File, p.a2File, p.b1File);
                    break;
                case 4:
                    ok = neuralFilter.training(p.a1File, p.matchFile) && neuralFilter.findMatch1N(p.keyImage, p.a1File, p.b1File);
                    break;
                case 5:
                    ok = neuralFilter.training(p.a1File, p.matchFile) && neuralFilter.findMatchNM(p.a1File, p.a2File, p.b1File);
                    break;
                default:
                    msg.appendText("Unknown execution code, " + p.executionCode + "!\n");
                    return false;
            }

            msg.appendText(jobNames[p.executionCode] + (ok ? " done.\n" : " failed.\n"));
            return ok;
        }
    }
}
