// Stand-in for Xamarin.iOS (UIKit framework): views, text field, scroll view, navigation bar, colours and fonts keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using CoreAnimation;
using CoreGraphics;
using Foundation;

namespace UIKit
{
    public class UIColor : NSObject
    {
        readonly double red, green, blue, alpha;

        UIColor(double red, double green, double blue, double alpha)
        {
            this.red = red;
            this.green = green;
            this.blue = blue;
            this.alpha = alpha;
        }

        public static UIColor FromRGBA(double red, double green, double blue, double alpha) => new UIColor(red, green, blue, alpha);

        public static UIColor Clear => new UIColor(0, 0, 0, 0);
        public static UIColor Blue => new UIColor(0, 0, 1, 1);
        public static UIColor White => new UIColor(1, 1, 1, 1);
        public static UIColor Black => new UIColor(0, 0, 0, 1);

        public CGColor CGColor => new CGColor(red, green, blue, alpha);
    }

    public class UIFont : NSObject
    {
        public static UIFont FromName(string name, double size) => new UIFont { Name = name, PointSize = size };

        public string Name { get; private set; }
        public double PointSize { get; private set; }
    }

    public class UIImage : NSObject
    {
    }

    public class UIView : NSObject
    {
        readonly List<UIView> subviews = new List<UIView>();
        CALayer layer;

        /// <summary>
        /// The block runs at once and nothing is animated. UIKit also runs the block immediately,
        /// but animates the resulting changes over the given duration.
        /// </summary>
        public static void Animate(double duration, Action animation)
        {
            animation();
        }

        public CGRect Frame { get; set; }
        public UIColor BackgroundColor { get; set; }
        public UIColor TintColor { get; set; }
        public CALayer Layer => layer ??= new CALayer();
        public UIView Superview { get; private set; }
        public UIView[] Subviews => subviews.ToArray();

        public virtual void AddSubview(UIView view)
        {
            view.RemoveFromSuperview();
            view.Superview = this;
            subviews.Add(view);
        }

        public void RemoveFromSuperview()
        {
            Superview?.subviews.Remove(this);
            Superview = null;
        }

        public virtual void LayoutSubviews()
        {
        }
    }

    public class UIStackView : UIView
    {
        readonly List<UIView> arranged = new List<UIView>();

        public UIView[] ArrangedSubviews => arranged.ToArray();

        public void AddArrangedSubview(UIView view)
        {
            arranged.Add(view);
            AddSubview(view);
        }
    }

    public enum UITextAlignment { Left = 0, Center = 1, Right = 2 }
    public enum UITextBorderStyle { None = 0, Line = 1, Bezel = 2, RoundedRect = 3 }
    public enum UITextAutocorrectionType { Default = 0, No = 1, Yes = 2 }
    public enum UIKeyboardType { Default = 0, ASCIICapable = 1 }

    public static class UITextContentType
    {
        public static NSString Name => new NSString("name");
    }

    public class UITextField : UIView
    {
        public string Text { get; set; } = string.Empty;
        public string Placeholder { get; set; }
        public UIFont Font { get; set; }
        public UITextAlignment TextAlignment { get; set; }
        public UITextBorderStyle BorderStyle { get; set; }
        public UITextAutocorrectionType AutocorrectionType { get; set; }
        public UIKeyboardType KeyboardType { get; set; }
        public NSString TextContentType { get; set; }

#pragma warning disable CS0067 // no field gains or loses focus here
        public event EventHandler Started;
        public event EventHandler Ended;
#pragma warning restore CS0067
        public event EventHandler EditingChanged;

        // Deletes the character before the caret (kept at the end of the text).
        public virtual void DeleteBackward()
        {
            if (string.IsNullOrEmpty(Text))
                return;
            Text = Text.Substring(0, Text.Length - 1);
            EditingChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public interface IUITextFieldDelegate
    {
    }

    public interface IUIGestureRecognizerDelegate
    {
    }

    public delegate UIView UIScrollViewGetZoomView(UIScrollView scrollView);

    public class UIScrollView : UIView
    {
        double zoomScale = 1;

        public double MaximumZoomScale { get; set; } = 1;
        public double MinimumZoomScale { get; set; } = 1;
        public CGSize ContentSize { get; set; }
        public UIScrollViewGetZoomView ViewForZoomingInScrollView { get; set; }

        public event EventHandler DidZoom;

        // Setting the zoom scale (as a pinch would, bounces below the minimum included) raises DidZoom.
        public double ZoomScale
        {
            get => zoomScale;
            set
            {
                zoomScale = value;
                DidZoom?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This stub scrolls nothing; UIKit moves the content offset so the rect becomes visible.
        /// </summary>
        public virtual void ScrollRectToVisible(CGRect rect, bool animated)
        {
        }
    }

    public enum UIBarMetrics { Default = 0, Compact = 1 }

    public class UITextAttributes
    {
        public UIFont Font { get; set; }
        public UIColor TextColor { get; set; }
    }

    public class UINavigationBar : UIView
    {
        readonly Dictionary<UIBarMetrics, UIImage> backgroundImages = new Dictionary<UIBarMetrics, UIImage>();
        UITextAttributes titleTextAttributes;

        public bool PrefersLargeTitles { get; set; }
        public UIImage ShadowImage { get; set; }
        public UIColor BarTintColor { get; set; }
        public bool Translucent { get; set; } = true;

        public void SetBackgroundImage(UIImage backgroundImage, UIBarMetrics barMetrics) => backgroundImages[barMetrics] = backgroundImage;
        public UIImage GetBackgroundImage(UIBarMetrics forBarMetrics) => backgroundImages.TryGetValue(forBarMetrics, out var image) ? image : null;
        public void SetTitleTextAttributes(UITextAttributes attributes) => titleTextAttributes = attributes;
        public UITextAttributes GetTitleTextAttributes() => titleTextAttributes;
    }

    public class UIViewController : NSObject
    {
        public virtual void ViewWillAppear(bool animated)
        {
        }

        public virtual void ViewWillDisappear(bool animated)
        {
        }
    }

    public class UINavigationController : UIViewController
    {
        public UINavigationBar NavigationBar { get; } = new UINavigationBar();
        public UIViewController[] ViewControllers { get; set; } = new UIViewController[0];
    }

    public enum UIInterfaceOrientation { Portrait = 1, LandscapeRight = 3 }

    public class UIDevice : NSObject
    {
        public static UIDevice CurrentDevice { get; } = new UIDevice();

        /// <summary>
        /// The version here is a fixed, settable string. In UIKit it reports the running system's
        /// version and cannot be set.
        /// </summary>
        public string SystemVersion { get; set; } = "17.0";

        public bool CheckSystemVersion(int major, int minor)
        {
            return Version.Parse(SystemVersion) >= new Version(major, minor);
        }
    }
}
