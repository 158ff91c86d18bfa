namespace Shared
{
    /// <summary>
    /// The kind of device a client runs on. The number goes on the wire in DeviceRegistration and
    /// Device, so members keep their values.
    /// </summary>
    public enum DeviceType
    {
        Unknown = 0,
        Browser = 1,
        Chrome = 2,
        Firefox = 3,
        Safari = 4,
        Edge = 5,
        IPhone = 6,
        IPad = 7,
        AndroidPhone = 8,
        Windows = 9,
        Mac = 10,
        Linux = 11,
        iOSFileProvider = 12
    }
}
