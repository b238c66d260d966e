// Stand-in for Xamarin.Forms.Platform.iOS (Xamarin.Forms package): [assembly: ExportRenderer] names the renderer of an element type; nothing is rendered.
using System;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        public ExportRendererAttribute(Type handler, Type target)
        {
            Handler = handler;
            Target = target;
        }

        public Type Handler { get; }

        public Type Target { get; }
    }
}
