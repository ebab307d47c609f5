/*
 * Builds window coefficient arrays for signal processing. Each point gets an angle that runs
 * evenly from 0 at the first point to 2π at the last, and a cosine formula chosen by the window
 * type turns that angle into a weight.
 */
using System;

namespace DotNETRoutines
{
    /// <summary>
    /// Signal processing helpers.
    /// </summary>
    public static class Signal
    {
        /// <summary>
        /// Returns the n coefficients of the given window. Example: a Hanning window of 5 points is
        /// 0, 0.5, 1, 0.5, 0.
        /// </summary>
        public static double[] GetWindowArray(int n, Constants.WindowConstants type)
        {
            double[] wnd = new double[n];
            for (int i = 0; i < n; i++)
            {
                // The n > 1 test avoids dividing by zero. A one-point array gets angle 0, so
                // Hamming gives 0.08 while Hanning and Blackman give 0. With n of 0 the loop never
                // runs and an empty array is returned.
                double x = (n > 1) ? 2 * Math.PI * i / (n - 1) : 0;
                switch (type)
                {
                    case Constants.WindowConstants.Hanning:
                        wnd[i] = 0.5 - 0.5 * Math.Cos(x);
                        break;
                    case Constants.WindowConstants.Hamming:
                        wnd[i] = 0.54 - 0.46 * Math.Cos(x);
                        break;
                    case Constants.WindowConstants.Blackman:
                        wnd[i] = 0.42 - 0.5 * Math.Cos(x) + 0.08 * Math.Cos(2 * x);
                        break;
                    // Any other window type gives every point a weight of 1.0, so the signal
                    // passes unchanged.
                    default:
                        wnd[i] = 1.0;
                        break;
                }
            }
            return wnd;
        }
    }
}
