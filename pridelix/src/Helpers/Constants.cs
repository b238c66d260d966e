/*
 * Names under which settings, subscription state, dialog dates and account details are stored.
 * Each value is the constant's own name through nameof, so renaming a constant changes its stored
 * key. Values saved under the old name are then no longer found.
 */
namespace pridelix.Helpers
{
    // Keys of the values the app keeps in Preferences / SecureStorage (SecureStorageService).
    public static partial class Constants
    {
        public const string Key_FONT_SIZE = nameof(Key_FONT_SIZE);
        public const string Key_SUBSCRIPTION_ID = nameof(Key_SUBSCRIPTION_ID);
        public const string Key_CROSSWORD_AUTOCHECK = nameof(Key_CROSSWORD_AUTOCHECK);
        public const string Key_APP_THEME = nameof(Key_APP_THEME);
        public const string Key_HAS_VALID_SUBSCRIPTION = nameof(Key_HAS_VALID_SUBSCRIPTION);
        public const string Key_SUBSCRIPTION_SYNCED = nameof(Key_SUBSCRIPTION_SYNCED);
        public const string Key_CROSSWORD_CLOCK = nameof(Key_CROSSWORD_CLOCK);
        public const string Key_VALIDATE_SUBSCRIPTION = nameof(Key_VALIDATE_SUBSCRIPTION);
        /// <summary>
        /// The KEY_ and Key_ prefixes differ, and each spelling is part of the stored key, so
        /// neither may be changed without losing saved values.
        /// </summary>
        public const string KEY_SHOW_EXPIRED_TRIAL_BANNER = nameof(KEY_SHOW_EXPIRED_TRIAL_BANNER);
        public const string KEY_SHOW_UPDATE_APP_DIALOG = nameof(KEY_SHOW_UPDATE_APP_DIALOG);
        public const string SessionStatus = nameof(SessionStatus);
        public const string PaidSubscriptionDetails = nameof(PaidSubscriptionDetails);
        public const string Key_EMAIL = nameof(Key_EMAIL);
        public const string Key_PASSWORD = nameof(Key_PASSWORD);
        public const string Key_DALDEFEN_EMAIL = nameof(Key_DALDEFEN_EMAIL);
        public const string Key_DALDEFEN_PASSWORD = nameof(Key_DALDEFEN_PASSWORD);
        public const string Key_VISITS = nameof(Key_VISITS);
        public const string KEY_SHOW_RATE_DIALOG = nameof(KEY_SHOW_RATE_DIALOG);
        /// <summary>
        /// This is the key under which ISecureStorageService.IsLoggedIn is kept.
        /// </summary>
        public const string PaidSubscriptionLogin = nameof(PaidSubscriptionLogin);
    }
}
