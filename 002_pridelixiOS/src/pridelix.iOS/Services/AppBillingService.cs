using pridelix.Enums.IAPEnums;
using pridelix.Services;
using StoreKit;

namespace pridelix.iOS.Services
{
    public class AppBillingService 
    {
    }
}
