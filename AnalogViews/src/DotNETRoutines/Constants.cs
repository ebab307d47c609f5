namespace DotNETRoutines
{
    /// <summary>
    /// Constants shared by the views.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Window functions applied to a block of samples before the FFT.
        /// </summary>
        public enum WindowConstants
        {
            Rectangular,
            Hanning,
            Hamming,
            Blackman
        }

        /// <summary>
        /// Slot modes in the order of the slot mode list, so a mode's value is its list index.
        /// FAST stands for the 32-bit variant, DI for Dig-Int_1 and DIB for Dig-Int_2 (sample and
        /// background).
        /// </summary>
        public enum SlotModeConstants
        {
            SLOTA,
            SLOTB,
            SLOTAB,
            SLOTAFAST,
            SLOTBFAST,
            SLOTABFAST,
            SUMSLOTA,
            SUMSLOTB,
            SUMSLOTAB,
            SUMSLOTAFAST,
            SUMSLOTBFAST,
            SUMSLOTABFAST,
            DISLOTA,
            DISLOTB,
            DISLOTAB,
            DISLOTAFAST,
            DISLOTBFAST,
            DISLOTABFAST,
            DIBSLOTA,
            DIBSLOTB,
            DIBSLOTAB,
            DIBSLOTAFAST,
            DIBSLOTBFAST,
            DIBSLOTABFAST
        }
    }
}
