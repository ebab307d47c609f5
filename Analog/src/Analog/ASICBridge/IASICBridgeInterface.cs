namespace Analog.ASICBridge
{
    /// <summary>
    /// What a bridge plug-in answers to Query; GetMefName and Type are other names for the
    /// Description, so every caller gets the bridge's name.
    /// </summary>
    public enum QueryEnum
    {
        Description,
        GetMefName = Description,
        Type = Description,
        State,
        I2CAddress,
        I2CBitRate,
        GPIOConfig
    }

    /// <summary>
    /// Settings passed to Config. The values are boxed: Connect takes a long (the board UID),
    /// I2CAddress a byte, I2CBitRate an int, TraceEnable a bool, GPIOState a ushort.
    /// </summary>
    public enum ConfigEnum
    {
        Connect,
        DisConnect,
        I2CAddress,
        I2CBitRate,
        TraceEnable,
        GPIOConfig,
        GPIOState
    }

    public enum ConnectStateEnum
    {
        NotConnected,
        Connected
    }

    /// <summary>
    /// A bridge between the PC and the sensor's I2C bus. Plug-ins export it with
    /// [Export(typeof(IASICBridgeInterface))] and are found by BridgeMEFHandler.
    /// </summary>
    public interface IASICBridgeInterface
    {
        object Query(QueryEnum queryvalue);

        bool Config(ConfigEnum configvalue, object value);

        /// <summary>
        /// Returns width bytes read from regaddr, or null when the read failed.
        /// </summary>
        byte[] I2CReadReg(int device, byte[] regaddr, int width);

        /// <summary>
        /// Reads one block of sample data; returns 1 when data was read, otherwise 0.
        /// </summary>
        int I2CReadBufferReg(int device, byte[] regaddr, int width, out uint[] data);

        /// <summary>
        /// Writes regvalue to regaddr; throws when the write failed.
        /// </summary>
        void I2CWriteReg(int device, byte[] regaddr, byte[] regvalue);

        ushort GPIOReadReg(int device);

        void GPIOWriteReg(int device, ushort value);

        void EEPROMDetails(out int SiteCode, out int CostCentre, out int BoardID, out string BoardDescription, out int PowerSource, out string BoardName, out long ID);
    }
}
