// Stand-in for Xamarin.Forms.Platform.iOS (Xamarin.Forms package): renderer bases on their real UIKit chains; nothing is rendered, so no renderer is given an element.
using System;
using UIKit;
using WebKit;

namespace Xamarin.Forms.Platform.iOS
{
    /// <summary>
    /// There is no OldElement and no constructor that takes elements, so NewElement is always null;
    /// the real class is built from the old and new elements.
    /// </summary>
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
    }

    public class VisualElementRenderer<TElement> : UIView where TElement : VisualElement
    {
        public TElement Element { get; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : UIView
    {
        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView uiview)
        {
            Control?.RemoveFromSuperview();
            Control = uiview;
            AddSubview(uiview);
        }
    }

    public class ViewRenderer : ViewRenderer<View, UIView>
    {
    }

    public class EntryRenderer : ViewRenderer<Entry, UITextField>
    {
    }

    public class FrameRenderer : VisualElementRenderer<Frame>
    {
        public virtual void SetupLayer()
        {
        }
    }

    public class WkWebViewRenderer : WKWebView
    {
        protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
        {
        }
    }

    public class ScrollViewRenderer : UIScrollView
    {
        public VisualElement Element { get; }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
        {
        }
    }

    public class PageRenderer : UIViewController
    {
        public VisualElement Element { get; }
    }

    public class NavigationRenderer : UINavigationController
    {
        public VisualElement Element { get; }
    }
}
