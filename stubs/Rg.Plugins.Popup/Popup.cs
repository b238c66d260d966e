// Stand-in for Rg.Plugins.Popup (Rg.Plugins.Popup package): a popup stack; pushing shows a page (Appearing), popping hides it (Disappearing).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        // Nothing is drawn, so there is nothing to set up.
        public static void Init()
        {
        }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : Xamarin.Forms.ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Contracts;

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }

    internal sealed class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> _stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (_stack)
                    return _stack.ToList();
            }
        }

        /// <summary>
        /// A page already on the stack is added again; Rg.Plugins.Popup throws
        /// InvalidOperationException instead.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (_stack)
                _stack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage page;
            lock (_stack)
            {
                if (_stack.Count == 0)
                    return Task.FromException(new System.IndexOutOfRangeException("No Page in PopupStack"));
                page = _stack[_stack.Count - 1];
                _stack.RemoveAt(_stack.Count - 1);
            }
            page.SendDisappearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// An empty stack simply completes; the real PopAllAsync throws IndexOutOfRangeException.
        /// </summary>
        public async Task PopAllAsync(bool animate = true)
        {
            while (PopupStack.Count > 0)
                await PopAsync(animate);
        }
    }
}
