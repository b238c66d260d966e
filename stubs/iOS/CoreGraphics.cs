// Stand-in for Xamarin.iOS (CoreGraphics and CoreAnimation frameworks): CGSize, CGRect, CGAffineTransform, CGColor, CALayer (values kept, nothing drawn).
using Foundation;

namespace CoreGraphics
{
    public struct CGSize
    {
        public CGSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct CGRect
    {
        public CGRect(double x, double y, double width, double height)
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

    public struct CGAffineTransform
    {
        public double xx, yx, xy, yy, x0, y0;

        public CGAffineTransform(double xx, double yx, double xy, double yy, double x0, double y0)
        {
            this.xx = xx;
            this.yx = yx;
            this.xy = xy;
            this.yy = yy;
            this.x0 = x0;
            this.y0 = y0;
        }

        public static CGAffineTransform MakeScale(double sx, double sy) => new CGAffineTransform(sx, 0, 0, sy, 0, 0);
    }

    public class CGColor : NSObject
    {
        internal CGColor(double red, double green, double blue, double alpha)
        {
            Components = new[] { red, green, blue, alpha };
        }

        public double[] Components { get; }
    }
}

namespace CoreAnimation
{
    using CoreGraphics;

    public class CALayer : NSObject
    {
        public static string CurveContinuous => "continuous";

        public string CornerCurve { get; set; } = "circular";
        public CGSize ShadowOffset { get; set; } = new CGSize(0, -3);
        /// <summary>
        /// Starts as null in this stub, unlike Core Animation, where a layer's shadow color
        /// defaults to opaque black.
        /// </summary>
        public CGColor ShadowColor { get; set; }
        public float ShadowOpacity { get; set; }
        public double ShadowRadius { get; set; } = 3;
        public bool MasksToBounds { get; set; }
        public CGAffineTransform AffineTransform { get; set; } = CGAffineTransform.MakeScale(1, 1);
    }
}
