/*
 * AppDelegate registers this as the IDeviceInfoService singleton; IsTablet is true only when
 * Xamarin.Essentials reports the Tablet idiom.
 */
using Foundation;
using pridelix.Extensions;
using pridelix.Interfaces.Platform;
using UIKit;

namespace pridelix.iOS.Services
{
    public class DeviceInfoService : IDeviceInfoService
    {
        private const string FirstInstallKey = "FirstInstallationDate";

        public bool IsTablet => Xamarin.Essentials.DeviceInfo.Idiom == Xamarin.Essentials.DeviceIdiom.Tablet;

     
    }
}
