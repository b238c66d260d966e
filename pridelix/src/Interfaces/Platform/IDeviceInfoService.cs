namespace pridelix.Interfaces.Platform
{
    // What the shared code asks of the device.
    public interface IDeviceInfoService
    {
        /// <summary>
        /// The shared code only reads this and never sets it.
        /// </summary>
        bool IsTablet { get; }
    }
}
