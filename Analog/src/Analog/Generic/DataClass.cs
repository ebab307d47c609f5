/*
 * Holds an integer header and an integer array, both set once by the constructor and read back
 * through two get-only properties.
 */
namespace Analog.Generic
{
    public class DataClass
    {
        private int m_header;
        private int[] m_data;

        public DataClass(int header, int[] data)
        {
            this.m_header = header;
            // Stores the caller's array reference without copying it, so later changes to that
            // array show through GetData.
            this.m_data = data;
        }

        public int[] GetData
        {
            get
            {
                return this.m_data;
            }
        }

        public int GetHeader
        {
            get
            {
                return this.m_header;
            }
        }
    }
}
