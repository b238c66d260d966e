using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Foundation;
using Microsoft.AspNetCore.Builder;
using pridelix.iOS;
using pridelix.Services.Essentials;
using Prism.Ioc;
using Prism.Navigation;
using UIKit;
using Xamarin.Essentials.Implementation;
using Xamarin.Forms;
using Xunit;

// Application.Current, the environment and the stand-ins' recorders are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pridelix.Tests
{
    // Boots the app as the iOS head does (AppDelegate.FinishedLaunching) against the stand-in server, which runs in
    // this process on a free loopback port over a copy of stubs/ApiServer/data. Use one per test:
    //     using var host = AppHost.Start();
    //     await host.UntilAsync(() => ...);
    public sealed class AppHost : IDisposable
    {
        readonly WebApplication _server;
        readonly string _root;

        /// <summary>
        /// The order matters: the data is copied and edited before the server starts, the server
        /// gives the address the variables carry, and the variables are set before
        /// FinishedLaunching so the app reads them.
        /// </summary>
        AppHost(Action<string> prepareData, bool firstStart)
        {
            // Each host gets its own temporary root, so no test sees another's data or storage.
            _root = Directory.CreateTempSubdirectory("pridelix-tests-").FullName;
            DataDir = Path.Combine(_root, "data");
            // Created up front so prepareData can already write into it, as the restart test does.
            AppDataDir = Directory.CreateDirectory(Path.Combine(_root, "appdata")).FullName;
            // The data is copied so tests can edit and delete files without touching the source
            // folder.
            CopyDirectory(ApiServer.Server.DefaultDataDir, DataDir);
            prepareData?.Invoke(DataDir);

            (_server, BaseUrl) = ApiServer.Server.Start(DataDir);
            Environment.SetEnvironmentVariable("baseUrl", BaseUrl);
            // The util and mail hosts also point at the local server, so no request leaves the
            // process.
            Environment.SetEnvironmentVariable("baseUtilUrl", BaseUrl);
            Environment.SetEnvironmentVariable("sendGridHost", BaseUrl);
            Environment.SetEnvironmentVariable("PRIDELIX_APPDATA", AppDataDir);

            // Unless the test asks for the very first start (the welcome dialog's), an earlier start stored the installation date.
            var storage = new SecureStorageService(new PreferencesImplementation(), new SecureStorageImplementation());
            // This storage finds the app's folder because PRIDELIX_APPDATA is set just above; a
            // date already present is kept.
            if (!firstStart && string.IsNullOrEmpty(storage.InstallationDate))
                storage.SaveInstallationDate(DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));

            Delegate = new AppDelegate();
            Delegate.FinishedLaunching(UIApplication.SharedApplication, new NSDictionary());
            // FinishedLaunching sets Application.Current; the cast fails if it is not the App.
            App = (App)Xamarin.Forms.Application.Current;
        }

        // prepareData: edits the copy of the data (its folder is passed) before the server and the app start.
        public static AppHost Start(Action<string> prepareData = null, bool firstStart = false) => new AppHost(prepareData, firstStart);

        // The server's copy of the data (outbox/ holds the mails sent) and the app's storage folder (Preferences, SQLite).
        public string DataDir { get; }

        public string AppDataDir { get; }

        // http://127.0.0.1:<port>, what the app reads as baseUrl.
        public string BaseUrl { get; }

        public AppDelegate Delegate { get; }

        public App App { get; }

        public IContainerProvider Container => App.Container;

        public T Resolve<T>() => Container.Resolve<T>();

        /// <summary>
        /// The cast to PageNavigationService gives access to ShownPage.
        /// </summary>
        public PageNavigationService Navigation => (PageNavigationService)Container.Resolve<INavigationService>();

        public Page MainPage => Xamarin.Forms.Application.Current.MainPage;

        // The page a person sees: the top modal page, else MainPage (a NavigationPage's current page).
        public Page ShownPage => Navigation.ShownPage;

        public object ShownViewModel => ShownPage?.BindingContext;

        // Polls the condition (an exception counts as not yet) until it holds; fails the test after the timeout.
        public async Task UntilAsync(Func<bool> condition, string what = null, int timeoutMs = 10000)
        {
            // The condition is tried at least once even with timeoutMs 0; at 25 ms per try, the
            // default 10000 ms allows about 400 tries. Exceptions are swallowed so a condition may
            // touch a page or view model not set up yet.
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                try
                {
                    if (condition())
                        return;
                }
                catch (Exception)
                {
                }
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException($"Still not true after {timeoutMs} ms: {what ?? "condition"}");
                await Task.Delay(25);
            }
        }

        public void Dispose()
        {
            // The server is stopped before its data folder is deleted.
            _server.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)_server).Dispose();
            try
            {
                // A file still held open can make the delete throw; the folder is then left behind
                // rather than failing the test.
                Directory.Delete(_root, true);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        static void CopyDirectory(string from, string to)
        {
            // File.Copy does not overwrite, so the target must be new, as each host's folder is.
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (var dir in Directory.GetDirectories(from))
                CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
