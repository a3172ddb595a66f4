using System;
using System.Collections.Generic;

namespace Peldador.TransApplet70.MatchingEngineTraining70
{
    /// <summary>
    /// The gaps the neural training learned, for each feature k, as points (x, gap) with x the
    /// mean of the two values.
    /// </summary>
    public class abmBioLayerNeuralGapArray
    {
        private List<int[]>[] points;

        public abmBioLayerNeuralGapArray(int n)
        {
            points = new List<int[]>[n];
            for (int k = 0; k < n; k++)
                points[k] = new List<int[]>();
        }

        internal void add(int k, int x, int gap)
        {
            points[k].Add(new[] { x, gap });
        }

        /// <summary>
        /// The largest gap learned at k among the points with x' &lt;= x; where there is none, the
        /// gap of the point with the smallest x'.
        /// </summary>
        public int getYMax(int k, int x)
        {
            int yMax = -1;
            int[] lowest = null;
            foreach (int[] p in points[k])
            {
                if (p[0] <= x)
                    yMax = Math.Max(yMax, p[1]);
                if (lowest == null || p[0] < lowest[0])
                    lowest = p;
            }

            if (yMax >= 0)
                return yMax;
            return lowest == null ? 0 : lowest[1];
        }
    }
}
