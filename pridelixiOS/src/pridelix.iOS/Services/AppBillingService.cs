/*
 * An empty class with no members that implements no interface.
 */
using pridelix.Services;

namespace pridelix.iOS.Services
{
    public class AppBillingService 
    {
    }
}
