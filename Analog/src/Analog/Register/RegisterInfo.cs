using System.Collections.Generic;

namespace Analog.Register
{
    /// <summary>
    /// One register of the map, with the value last read from or written to the device.
    /// </summary>
    internal class RegisterInfo
    {
        public string Name;
        public int Address;
        public int Default;
        public string View;
        public string Description;
        public List<RegisterFieldInfo> Fields = new List<RegisterFieldInfo>();
        /// <summary>Cached 16-bit value; the map default until the device is read or written.</summary>
        public int Value;
        public bool FormatHex = true;

        public string DisplayName
        {
            get { return Name + " (" + Address.ToString("X2") + ")"; }
        }

        public string FormattedValue
        {
            get { return FormatHex ? "0x" + Value.ToString("X4") : Value.ToString(); }
        }
    }

    /// <summary>
    /// A bit field of a register: bits Lo..Hi, both inclusive.
    /// </summary>
    internal class RegisterFieldInfo
    {
        public string Name;
        public int Lo;
        public int Hi;
        public string Access;
        public string Description;

        /// <summary>Fields with access "R" (or "RO") can be read but not written.</summary>
        public bool ReadOnly
        {
            get { return Access == "R" || Access == "RO"; }
        }

        public string DisplayName
        {
            get { return Name + " [" + (Hi == Lo ? Lo.ToString() : Hi + ":" + Lo) + "]"; }
        }
    }
}
