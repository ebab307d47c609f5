namespace Analog.NetworkDataTransfer
{
    /// <summary>
    /// Statistics of the four channels (X1, X2, Y1, Y2) over the last samples, as the graph view
    /// computes them and the UDP server hands them on.
    /// </summary>
    public class StatsClass
    {
        public double Avg_X1 { get; set; }
        public double Avg_X2 { get; set; }
        public double Avg_Y1 { get; set; }
        public double Avg_Y2 { get; set; }
        public double SD_X1 { get; set; }
        public double SD_X2 { get; set; }
        public double SD_Y1 { get; set; }
        public double SD_Y2 { get; set; }
        /// <summary>Standard deviation of the intensity (sum of the channels).</summary>
        public double SD_I { get; set; }
        /// <summary>Standard deviation of the digital-integration samples.</summary>
        public double SD_DI { get; set; }
        /// <summary>Signal to noise ratio in dB.</summary>
        public double SNR { get; set; }
        public double X_Angle { get; set; }
        public double Y_Angle { get; set; }
        /// <summary>Spread between the largest and the smallest channel average.</summary>
        public double Offset { get; set; }
        /// <summary>Mean of the four channel averages.</summary>
        public double Sensitivity { get; set; }
    }
}
