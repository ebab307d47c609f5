namespace Analog.Register
{
    /// <summary>
    /// Bit-field arithmetic on register values. lo and hi are bit positions, both inclusive, with
    /// lo the lower one; for example bits 5..10 of 0x07E0 hold 0x3F.
    /// </summary>
    public class BitValuesClass
    {
        /// <summary>
        /// Returns bits lo..hi of value, shifted down to bit 0.
        /// </summary>
        public int getBitValues(int value, int lo, int hi)
        {
            return (value >> lo) & FieldMask(lo, hi);
        }

        /// <summary>
        /// Returns value with bits lo..hi replaced by field. Bits of field above the width of the
        /// field are dropped; the other bits of value are kept.
        /// </summary>
        public int setBitValues(int value, int field, int lo, int hi)
        {
            int mask = FieldMask(lo, hi) << lo;
            return (value & ~mask) | ((field << lo) & mask);
        }

        private static int FieldMask(int lo, int hi)
        {
            int width = hi - lo + 1;
            return (width >= 32) ? -1 : ((1 << width) - 1);
        }
    }
}
