// Stand-in for Xamarin.Forms.Platform.iOS (Xamarin.Forms package): renderer bases on their real UIKit chains; nothing is drawn, SetElement drives OnElementChanged.
using System;
using UIKit;
using WebKit;

namespace Xamarin.Forms.Platform.iOS
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement)
        {
        }
    }

    public class VisualElementRenderer<TElement> : UIView where TElement : VisualElement
    {
        public TElement Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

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
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(new UITextField());
            Control.Text = e.NewElement.Text;
            Control.Placeholder = e.NewElement.Placeholder;
        }
    }

    public class FrameRenderer : VisualElementRenderer<Frame>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
                SetupLayer();
        }

        // The default look: no shadow.
        public virtual void SetupLayer()
        {
            Layer.ShadowOpacity = 0;
        }
    }

    public class WkWebViewRenderer : WKWebView
    {
        public VisualElement Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = element;
            OnElementChanged(new VisualElementChangedEventArgs(oldElement, element));
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
        {
        }
    }

    public class ScrollViewRenderer : UIScrollView
    {
        public VisualElement Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = element;
            OnElementChanged(new VisualElementChangedEventArgs(oldElement, element));
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
        {
        }
    }

    public class PageRenderer : UIViewController
    {
        public VisualElement Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = element;
            OnElementChanged(new VisualElementChangedEventArgs(oldElement, element));
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e)
        {
        }
    }

    public class NavigationRenderer : UINavigationController
    {
    }
}
