// Stand-in for Syncfusion SfTabView (Syncfusion.Xamarin.SfTabView package): tabs with their content and the selected index; nothing is drawn.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    [ContentProperty("Items")]
    public class SfTabView : View
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfTabView), 0, BindingMode.TwoWay);
        /// <summary>
        /// EnableSwiping is only stored: no tabs are drawn, so swiping never changes SelectedIndex
        /// as it does in Syncfusion's control.
        /// </summary>
        public static readonly BindableProperty EnableSwipingProperty = BindableProperty.Create(nameof(EnableSwiping), typeof(bool), typeof(SfTabView), true);

        public SfTabView()
        {
            Items.CollectionChanged += (s, e) =>
            {
                foreach (SfTabItem item in e.NewItems ?? new SfTabItem[0])
                {
                    item.Parent = this;
                }
            };
        }

        public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();
        public int SelectedIndex { get { return (int)GetValue(SelectedIndexProperty); } set { SetValue(SelectedIndexProperty, value); } }
        public bool EnableSwiping { get { return (bool)GetValue(EnableSwipingProperty); } set { SetValue(EnableSwipingProperty, value); } }
        public Color TabHeaderBackgroundColor { get; set; }
    }

    [ContentProperty("Content")]
    public class SfTabItem : View
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfTabItem), null,
            propertyChanged: (b, o, n) => { if (n is View view) view.Parent = (Element)b; });

        public string Title { get; set; }
        public View Content { get { return (View)GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
    }
}
