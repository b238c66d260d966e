// Stand-in for Xamarin.Essentials (Xamarin.Essentials package): connectivity, browser/launcher/share/clipboard, main thread, device info.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Only None and Internet exist here; Xamarin.Essentials also defines Unknown, Local and
    /// ConstrainedInternet.
    /// </summary>
    public enum NetworkAccess
    {
        None = 1,
        Internet = 4
    }

    /// <summary>
    /// In Xamarin.Essentials NetworkAccess is read-only and reports the device's real connection.
    /// </summary>
    public static class Connectivity
    {
        // Internet unless a test sets another value.
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    // Browser, Launcher and Share record each request, in order; nothing is opened.
    internal static class RequestLog
    {
        public static Task Record<T>(List<T> list, T request)
        {
            lock (list)
                list.Add(request);
            return Task.CompletedTask;
        }
    }

    public static class Browser
    {
        public static List<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(string uri) => RequestLog.Record(Opened, uri);
    }

    public static class Launcher
    {
        public static List<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(string uri) => RequestLog.Record(Opened, uri);
    }

    public class ShareTextRequest
    {
        public ShareTextRequest()
        {
        }

        public ShareTextRequest(string text)
        {
            Text = text;
        }

        public string Title { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static List<ShareTextRequest> Requests { get; } = new List<ShareTextRequest>();

        public static Task RequestAsync(ShareTextRequest request) => RequestLog.Record(Requests, request);
    }

    public static class Clipboard
    {
        static string _text;

        public static Task SetTextAsync(string text)
        {
            _text = text;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Nothing reaches the system clipboard: this returns the last text set in this process, or
        /// null before any.
        /// </summary>
        public static Task<string> GetTextAsync() => Task.FromResult(_text);
    }

    // There is no UI thread: the work runs at once on the calling thread, as Xamarin.Forms' Device does it.
    public static class MainThread
    {
        public static Task InvokeOnMainThreadAsync(Action action) => Xamarin.Forms.Device.InvokeOnMainThreadAsync(action);

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) => Xamarin.Forms.Device.InvokeOnMainThreadAsync(func);
    }

    public enum DeviceIdiom
    {
        Phone,
        Tablet
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Always Phone here; Xamarin.Essentials reports the idiom of the running device.
        /// </summary>
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }

    public enum DisplayOrientation
    {
        Portrait = 1,
        Landscape = 2
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
    }

    public static class DeviceDisplay
    {
        // A plain portrait phone (pixels, as Essentials reports them).
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1170, 2532, 3, DisplayOrientation.Portrait);
    }
}
