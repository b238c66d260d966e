namespace pridelix.Interfaces.Essentials
{
    public partial interface ISecureStorageService
    {
        // True after a web-account login, false after logout (SecureStorage key PaidSubscriptionLogin).
        bool IsLoggedIn { get; set; }
    }
}
