// Stand-in for Xamarin.Forms (Xamarin.Forms package): Color, Command, Device, MessagingCenter, resources, templates, sources, small value types and event args.
using System;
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
            R = r;
            G = g;
            B = b;
            A = a;
            isDefault = false;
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

        public static Color Default => new Color(true);
        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color Black = FromHex("#000000");
        public static readonly Color White = FromHex("#FFFFFF");
        public static readonly Color Gray = FromHex("#808080");
        public static readonly Color LightGray = FromHex("#D3D3D3");
        public static readonly Color Red = FromHex("#FF0000");
        public static readonly Color Green = FromHex("#008000");
        public static readonly Color Orange = FromHex("#FFA500");

        /// <summary>#RRGGBB or #AARRGGBB (the # is optional); anything else gives Default.</summary>
        public static Color FromHex(string hex)
        {
            hex = (hex ?? string.Empty).Trim().TrimStart('#');
            uint value;
            // Three- and four-digit forms such as #RGB and #ARGB also give Default here, whereas
            // Xamarin.Forms accepts them and expands each digit.
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return Default;
            }
            double Part(int shift) => ((value >> shift) & 0xFF) / 255.0;
            return new Color(Part(16), Part(8), Part(0), hex.Length == 8 ? Part(24) : 1);
        }

        public bool Equals(Color other) => isDefault == other.isDefault && R == other.R && G == other.G && B == other.B && A == other.A;
        public override bool Equals(object obj) => obj is Color other && Equals(other);
        public override int GetHashCode() => (R, G, B, A, isDefault).GetHashCode();
        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);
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

#pragma warning disable CS0067 // nothing in the project asks a command to re-check CanExecute
        public event EventHandler CanExecuteChanged;
#pragma warning restore CS0067

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        public void Execute(object parameter) => execute(parameter);
    }

    public sealed class Command<T> : Command
    {
        /// <summary>
        /// A parameter that is not a T is converted here before execute runs; Xamarin.Forms instead
        /// skips execute for such a parameter and reports CanExecute as false.
        /// </summary>
        public Command(Action<T> execute) : base(o => execute(Cast(o)))
        {
        }

        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute(Cast(o)), o => canExecute == null || canExecute(Cast(o)))
        {
        }

        static T Cast(object o) => o == null ? default(T) : o is T t ? t : (T)ValueConversion.ConvertTo(o, typeof(T));
    }

    /// <summary>Everything runs on the calling thread.</summary>
    public static class Device
    {
        /// <summary>
        /// The action runs before this returns; Xamarin.Forms queues it on the main thread and
        /// returns without waiting.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            action();
        }

        public static Task InvokeOnMainThreadAsync(Action action) => InvokeOnMainThreadAsync(() =>
        {
            action();
            return true;
        });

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
    }

    /// <summary>Nothing in the project subscribes, so a message sent reaches no one.</summary>
    public static class MessagingCenter
    {
        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
        }
    }

    /// <summary>Keys to values; the indexer and TryGetValue also see MergedDictionaries (last merged first).</summary>
    public class ResourceDictionary
    {
        readonly Dictionary<string, object> entries = new Dictionary<string, object>();

        public ICollection<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();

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
        }

        public void Add(string key, object value) => entries.Add(key, value);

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
    }

    public class DataTemplate
    {
        public DataTemplate()
        {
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
            // With no LoadTemplate this returns null, whereas Xamarin.Forms throws
            // InvalidOperationException.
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
        public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
    }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
    }

    public class HtmlWebViewSource : WebViewSource
    {
        public string Html { get; set; }

        // The address that the HTML's relative addresses resolve under.
        public string BaseUrl { get; set; }
    }

    public abstract class ImageSource : Element
    {
        public static implicit operator ImageSource(string source)
        {
            Uri uri;
            // Only schemes starting with http give a UriImageSource here; Xamarin.Forms makes one
            // for any absolute URI whose scheme is not file, so other schemes become a
            // FileImageSource only in this stub.
            return Uri.TryCreate(source, UriKind.Absolute, out uri) && uri.Scheme.StartsWith("http") ? new UriImageSource { Uri = uri } : new FileImageSource { File = source };
        }
    }

    public sealed class FileImageSource : ImageSource
    {
        public string File { get; set; }
    }

    public sealed class UriImageSource : ImageSource
    {
        public Uri Uri { get; set; }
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

    /// <summary>Nothing is laid out here, so no bounds are ever computed.</summary>
    public struct Rectangle
    {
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

        /// <summary>
        /// A negative or NaN value is kept here; Xamarin.Forms throws ArgumentException for it.
        /// </summary>
        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }

        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public static GridLength Star => new GridLength(1, GridUnitType.Star);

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
        public TextChangedEventArgs(string newTextValue)
        {
            NewTextValue = newTextValue;
        }

        public string NewTextValue { get; }
    }

    public class FocusEventArgs : EventArgs
    {
    }

    public class ScrolledEventArgs : EventArgs
    {
    }
}
