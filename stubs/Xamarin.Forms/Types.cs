// Stand-in for Xamarin.Forms (Xamarin.Forms package): Color, Command, Device, MessagingCenter, resources, templates, sources, small value types and event args.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public struct Color : IEquatable<Color>
    {
        readonly bool isDefault;

        public Color(double r, double g, double b, double a)
        {
            R = Clamp(r);
            G = Clamp(g);
            B = Clamp(b);
            A = Clamp(a);
            isDefault = false;
        }

        public Color(double r, double g, double b) : this(r, g, b, 1)
        {
        }

        Color(bool isDefault)
        {
            R = G = B = A = -1;
            this.isDefault = isDefault;
        }

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }
        public bool IsDefault => isDefault;

        public static Color Default => new Color(true);
        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color Black = FromHex("#000000");
        public static readonly Color White = FromHex("#FFFFFF");
        public static readonly Color Gray = FromHex("#808080");
        public static readonly Color LightGray = FromHex("#D3D3D3");
        public static readonly Color DarkGray = FromHex("#A9A9A9");
        public static readonly Color Silver = FromHex("#C0C0C0");
        public static readonly Color Red = FromHex("#FF0000");
        public static readonly Color Green = FromHex("#008000");
        public static readonly Color Blue = FromHex("#0000FF");
        public static readonly Color Yellow = FromHex("#FFFF00");
        public static readonly Color Orange = FromHex("#FFA500");
        public static readonly Color Purple = FromHex("#800080");

        static double Clamp(double v) => v < 0 ? 0 : v > 1 ? 1 : v;

        public static Color FromRgb(int r, int g, int b) => FromRgba(r, g, b, 255);
        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);
        public static Color FromRgb(double r, double g, double b) => new Color(r, g, b, 1);
        public static Color FromRgba(double r, double g, double b, double a) => new Color(r, g, b, a);

        /// <summary>#RGB, #ARGB, #RRGGBB or #AARRGGBB (the # is optional); anything else gives Default.</summary>
        public static Color FromHex(string hex)
        {
            hex = (hex ?? string.Empty).Trim().TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            uint value;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return Default;
            }
            var a = hex.Length == 8 ? (int)(value >> 24) : 255;
            return FromRgba((int)((value >> 16) & 0xFF), (int)((value >> 8) & 0xFF), (int)(value & 0xFF), a);
        }

        public string ToHex()
        {
            int Byte(double v) => (int)Math.Round(v * 255);
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", Byte(A), Byte(R), Byte(G), Byte(B));
        }

        public Color WithAlpha(double alpha) => new Color(R, G, B, alpha);

        public bool Equals(Color other) => isDefault == other.isDefault && R == other.R && G == other.G && B == other.B && A == other.A;
        public override bool Equals(object obj) => obj is Color other && Equals(other);
        public override int GetHashCode() => (R, G, B, A, isDefault).GetHashCode();
        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);

        public override string ToString() => isDefault ? "[Color: Default]" : string.Format(CultureInfo.InvariantCulture, "[Color: A={0}, R={1}, G={2}, B={3}]", A, R, G, B);
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        public Command(Action<object> execute) : this(execute, null)
        {
        }

        public Command(Action execute) : this(execute, null)
        {
        }

        public Command(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public Command(Action execute, Func<bool> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
            this.execute = o => execute();
            if (canExecute != null)
            {
                this.canExecute = o => canExecute();
            }
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        public void Execute(object parameter) => execute(parameter);

        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute) : base(o => execute(Cast(o)))
        {
        }

        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute(Cast(o)), o => canExecute == null || canExecute(Cast(o)))
        {
        }

        static T Cast(object o) => o == null ? default(T) : o is T t ? t : (T)ValueConversion.ConvertTo(o, typeof(T));
    }

    public enum NamedSize
    {
        Default,
        Micro,
        Small,
        Medium,
        Large,
        Body,
        Header,
        Title,
        Subtitle,
        Caption
    }

    /// <summary>Everything runs on the calling thread. OpenUri records the address in OpenedUris.</summary>
    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";

        public static readonly List<Uri> OpenedUris = new List<Uri>();

        public static string RuntimePlatform => iOS;

        public static bool IsInvokeRequired => false;

        public static void BeginInvokeOnMainThread(Action action)
        {
            action();
        }

        public static void OpenUri(Uri uri)
        {
            lock (OpenedUris)
            {
                OpenedUris.Add(uri);
            }
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                return Task.FromException(ex);
            }
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            try
            {
                return Task.FromResult(func());
            }
            catch (Exception ex)
            {
                return Task.FromException<T>(ex);
            }
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => funcTask();

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) => funcTask();

        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro:
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Small:
                case NamedSize.Header:
                    return 14;
                case NamedSize.Large:
                case NamedSize.Subtitle:
                    return 22;
                case NamedSize.Title:
                    return 28;
                default:
                    return 17;
            }
        }
    }

    /// <summary>Plain publish/subscribe keyed by message, sender type and argument type.</summary>
    public static class MessagingCenter
    {
        sealed class Subscription
        {
            public object Subscriber;
            public string Key;
            public object Source;
            public Action<object, object> Callback;
        }

        static readonly List<Subscription> Subscriptions = new List<Subscription>();

        static string Key(string message, Type sender, Type args) => message + "|" + sender.FullName + "|" + args?.FullName;

        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            Deliver(Key(message, typeof(TSender), null), sender, null);
        }

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        {
            Deliver(Key(message, typeof(TSender), typeof(TArgs)), sender, args);
        }

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
        {
            Add(subscriber, Key(message, typeof(TSender), null), source, (s, a) => callback((TSender)s));
        }

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class
        {
            Add(subscriber, Key(message, typeof(TSender), typeof(TArgs)), source, (s, a) => callback((TSender)s, (TArgs)a));
        }

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        {
            Remove(subscriber, Key(message, typeof(TSender), null));
        }

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class
        {
            Remove(subscriber, Key(message, typeof(TSender), typeof(TArgs)));
        }

        static void Add(object subscriber, string key, object source, Action<object, object> callback)
        {
            lock (Subscriptions)
            {
                Subscriptions.Add(new Subscription { Subscriber = subscriber, Key = key, Source = source, Callback = callback });
            }
        }

        static void Remove(object subscriber, string key)
        {
            lock (Subscriptions)
            {
                Subscriptions.RemoveAll(s => s.Subscriber == subscriber && s.Key == key);
            }
        }

        static void Deliver(string key, object sender, object args)
        {
            List<Subscription> targets;
            lock (Subscriptions)
            {
                targets = Subscriptions.Where(s => s.Key == key && (s.Source == null || s.Source == sender)).ToList();
            }
            foreach (var subscription in targets)
            {
                subscription.Callback(sender, args);
            }
        }
    }

    /// <summary>Keys to values; the indexer and TryGetValue also see MergedDictionaries (last merged first).</summary>
    public class ResourceDictionary : IEnumerable<KeyValuePair<string, object>>
    {
        readonly Dictionary<string, object> entries = new Dictionary<string, object>();

        public ICollection<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();

        public int Count => entries.Count;
        public ICollection<string> Keys => entries.Keys;
        public ICollection<object> Values => entries.Values;

        public object this[string index]
        {
            get
            {
                object value;
                if (TryGetValue(index, out value))
                {
                    return value;
                }
                throw new KeyNotFoundException("The resource '" + index + "' is not present in the dictionary.");
            }
            set { entries[index] = value; }
        }

        public void Add(string key, object value) => entries.Add(key, value);

        public void Add(ResourceDictionary mergedResourceDictionary) => MergedDictionaries.Add(mergedResourceDictionary);

        public bool ContainsKey(string key) => entries.ContainsKey(key);

        public bool Remove(string key) => entries.Remove(key);

        public void Clear() => entries.Clear();

        public bool TryGetValue(string key, out object value)
        {
            if (entries.TryGetValue(key, out value))
            {
                return true;
            }
            foreach (var merged in MergedDictionaries.Reverse())
            {
                if (merged.TryGetValue(key, out value))
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DataTemplate
    {
        public DataTemplate()
        {
        }

        public DataTemplate(Type type)
        {
            LoadTemplate = () => Activator.CreateInstance(type);
        }

        public DataTemplate(Func<object> loadTemplate)
        {
            LoadTemplate = loadTemplate;
        }

        public Func<object> LoadTemplate { get; set; }

        public object CreateContent()
        {
            if (this is DataTemplateSelector)
            {
                throw new InvalidOperationException("Cannot call CreateContent directly on a DataTemplateSelector");
            }
            return LoadTemplate?.Invoke();
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var template = OnSelectTemplate(item, container);
            while (template is DataTemplateSelector selector)
            {
                template = selector.OnSelectTemplate(item, container);
            }
            return template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public abstract class WebViewSource : BindableObject
    {
        public static implicit operator WebViewSource(Uri url) => new UrlWebViewSource { Url = url?.AbsoluteUri };
        public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
    }

    public class UrlWebViewSource : WebViewSource
    {
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url), typeof(string), typeof(UrlWebViewSource));

        public string Url { get { return (string)GetValue(UrlProperty); } set { SetValue(UrlProperty, value); } }
    }

    public class HtmlWebViewSource : WebViewSource
    {
        public static readonly BindableProperty HtmlProperty = BindableProperty.Create(nameof(Html), typeof(string), typeof(HtmlWebViewSource));
        public static readonly BindableProperty BaseUrlProperty = BindableProperty.Create(nameof(BaseUrl), typeof(string), typeof(HtmlWebViewSource));

        public string Html { get { return (string)GetValue(HtmlProperty); } set { SetValue(HtmlProperty, value); } }
        public string BaseUrl { get { return (string)GetValue(BaseUrlProperty); } set { SetValue(BaseUrlProperty, value); } }
    }

    public abstract class ImageSource : Element
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };
        public static ImageSource FromUri(Uri uri) => new UriImageSource { Uri = uri };

        public static implicit operator ImageSource(string source)
        {
            Uri uri;
            return Uri.TryCreate(source, UriKind.Absolute, out uri) && uri.Scheme.StartsWith("http") ? FromUri(uri) : FromFile(source);
        }

        public static implicit operator ImageSource(Uri uri) => FromUri(uri);
    }

    public sealed class FileImageSource : ImageSource
    {
        public string File { get; set; }
    }

    public sealed class UriImageSource : ImageSource
    {
        public Uri Uri { get; set; }
    }

    public class FontImageSource : ImageSource
    {
        public string Glyph { get; set; }
        public string FontFamily { get; set; }
        public Color Color { get; set; } = Color.Default;
        public double Size { get; set; } = 30;
    }

    public class Keyboard
    {
        public static Keyboard Default { get; } = new Keyboard();
        public static Keyboard Chat { get; } = new Keyboard();
        public static Keyboard Email { get; } = new Keyboard();
        public static Keyboard Numeric { get; } = new Keyboard();
        public static Keyboard Plain { get; } = new Keyboard();
        public static Keyboard Telephone { get; } = new Keyboard();
        public static Keyboard Text { get; } = new Keyboard();
        public static Keyboard Url { get; } = new Keyboard();
    }

    public enum TextAlignment
    {
        Start,
        Center,
        End
    }

    [Flags]
    public enum TextDecorations
    {
        None = 0,
        Underline = 1,
        Strikethrough = 2
    }

    [Flags]
    public enum FontAttributes
    {
        None = 0,
        Bold = 1,
        Italic = 2
    }

    public enum LineBreakMode
    {
        NoWrap,
        WordWrap,
        CharacterWrap,
        HeadTruncation,
        TailTruncation,
        MiddleTruncation
    }

    public enum TextType
    {
        Text,
        Html
    }

    public enum Aspect
    {
        AspectFit,
        AspectFill,
        Fill
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Thickness
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize)
        {
        }

        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public double HorizontalThickness => Left + Right;
        public double VerticalThickness => Top + Bottom;

        public static implicit operator Thickness(double uniformSize) => new Thickness(uniformSize);
    }

    public enum LayoutAlignment
    {
        Start,
        Center,
        End,
        Fill
    }

    public struct LayoutOptions
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }

        public LayoutAlignment Alignment { get; set; }
        public bool Expands { get; set; }

        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto
    }

    public struct GridLength
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute)
        {
        }

        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public bool IsAbsolute => GridUnitType == GridUnitType.Absolute;
        public bool IsAuto => GridUnitType == GridUnitType.Auto;
        public bool IsStar => GridUnitType == GridUnitType.Star;

        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public static GridLength Star => new GridLength(1, GridUnitType.Star);

        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);

        internal static GridLength Parse(string text)
        {
            text = text.Trim();
            if (string.Equals(text, "Auto", StringComparison.OrdinalIgnoreCase))
            {
                return Auto;
            }
            if (text.EndsWith("*"))
            {
                var factor = text.TrimEnd('*');
                return new GridLength(factor.Length == 0 ? 1 : double.Parse(factor, CultureInfo.InvariantCulture), GridUnitType.Star);
            }
            return new GridLength(double.Parse(text, CultureInfo.InvariantCulture));
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue)
        {
            OldTextValue = oldTextValue;
            NewTextValue = newTextValue;
        }

        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            VisualElement = visualElement;
            IsFocused = isFocused;
        }

        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }
    }

    public class ScrolledEventArgs : EventArgs
    {
        public ScrolledEventArgs(double x, double y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        public double ScrollX { get; }
        public double ScrollY { get; }
    }

    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs(Element element)
        {
            Source = element;
        }

        /// <summary>The iOS head passes a native view here (the real ctor takes only an Element).</summary>
        public ElementEventArgs(object element)
        {
            Source = element;
        }

        public Element Element => Source as Element;

        internal object Source { get; }
    }
}
