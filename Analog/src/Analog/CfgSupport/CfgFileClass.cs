using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Analog.Generic;

namespace Analog.CfgSupport
{
    /// <summary>
    /// A view's settings file (.cfg): this object written and read as XML.
    /// </summary>
    public class CfgFileClass
    {
        /// <summary>Name of the configuration: the file it was saved to.</summary>
        public string ConfigName { get; set; }

        public void SetConfigName(string name)
        {
            ConfigName = name;
        }

        public bool SaveXml(string file)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CfgFileClass));
                using (StreamWriter sw = new StreamWriter(file))
                {
                    serializer.Serialize(sw, this);
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, true);
                return false;
            }
        }

        /// <summary>
        /// Reads the settings saved by SaveXml into this object; false, leaving it unchanged, when
        /// the file is missing or not such a file.
        /// </summary>
        public bool LoadXml(string file)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CfgFileClass));
                CfgFileClass loaded;
                using (StreamReader sr = new StreamReader(file))
                {
                    loaded = (CfgFileClass)serializer.Deserialize(sr);
                }
                ConfigName = loaded.ConfigName;
                return true;
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, true);
                return false;
            }
        }
    }
}
