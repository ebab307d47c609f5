/*
 * Holds the fields read from the decrypted version descriptor; XmlSerializer fills its public
 * properties by name and requires the parameterless constructor.
 */
using System.Xml.Serialization;

namespace Analog.Generic
{
    public class AutoUpdateDef
    {
        public string r_name { get; set; }
        public string r_description { get; set; }
        public string r_wavetool_version { get; set; }
        public string r_firmware_version { get; set; }
        public string r_release_date { get; set; }
       

        public AutoUpdateDef()
        {
        }
    }
}
