using Foundation;
using pridelix.Extensions;
using pridelix.Interfaces.Platform;
using pridelix.Services.HelpService;
using UIKit;

namespace pridelix.iOS.Services
{
    public class DeviceInfoService : IDeviceInfoService
    {
        private const string FirstInstallKey = "FirstInstallationDate";

     
    }
}
