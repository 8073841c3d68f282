// Stands in for Android.Views.IMenu, IMenuItem and MenuInflater: the options menu read from the app's
// Host.ResourcesFolder/menu/NAME.xml; items keep their title, visibility, enabled and checked state.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public interface IMenu : IJavaObject
    {
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void Clear();
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        string Title { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        Android.Graphics.Drawables.Drawable Icon { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetTitle(int title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon);
    }

    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<IMenuItem> items = new List<IMenuItem>();
        readonly Context context;

        public Menu(Context context) { this.context = context; }

        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => items[index];
        public int Size() => items.Count;
        public void Clear() => items.Clear();

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // Group and order are ignored, so items stay in the order added; Android sorts them by
            // order.
            var item = new MenuItem(context, itemId).SetTitle(title);
            items.Add(item);
            return item;
        }

        public override string ToString() => string.Join(", ", items.Where(i => i.IsVisible).Select(i => $"{Host.ResourceName("id", i.ItemId) ?? i.ItemId.ToString()} \"{i.Title}\""));

        class MenuItem : Java.Lang.Object, IMenuItem
        {
            readonly Context context;
            public MenuItem(Context context, int id) { this.context = context; ItemId = id; }

            public int ItemId { get; }
            public string Title { get; private set; }
            public Java.Lang.ICharSequence TitleFormatted { get; private set; }
            public bool IsVisible { get; private set; } = true;
            public bool IsEnabled { get; private set; } = true;
            public bool IsChecked { get; private set; }
            public IMenuItem SetTitle(string title) { Title = title; TitleFormatted = title == null ? null : new Java.Lang.String(title); return this; }
            public IMenuItem SetTitle(Java.Lang.ICharSequence title) { TitleFormatted = title; Title = title?.ToString(); return this; }
            public IMenuItem SetTitle(int title) => SetTitle(context.GetString(title));
            public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
            public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
            public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
            public Android.Graphics.Drawables.Drawable Icon { get; private set; }
            public IMenuItem SetIcon(int iconRes) { Icon = context.Resources.GetDrawable(iconRes); return this; }
            public IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon) { Icon = icon; return this; }
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;

        public MenuInflater(Context context) { this.context = context; }

        public void Inflate(int menuRes, IMenu menu)
        {
            var name = Host.ResourceName("menu", menuRes);
            var path = Path.Combine(Host.ResourcesFolder, "menu", name + ".xml");
            // A missing menu file only logs a warning and leaves the menu as it was; Android
            // throws for an unknown resource.
            if (name == null || !File.Exists(path))
            {
                Log.Warn("MenuInflater", $"No menu file for menu 0x{menuRes:x} ({name ?? "unknown id"})");
                return;
            }
            // Items inside submenus land in the top-level menu here, flattened in document order;
            // Android builds a submenu for them.
            foreach (var e in XDocument.Load(path).Root.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                var attrs = new XmlAttributeSet(e);
                var item = menu.Add(0, Attributes.ResourceId(Attributes.Get(attrs, "id") ?? ""), 0, null);
                item.SetTitle(Attributes.Text(context, attrs, "title"));
                item.SetVisible(Attributes.Get(attrs, "visible") != "false");
                item.SetEnabled(Attributes.Get(attrs, "enabled") != "false");
                item.SetChecked(Attributes.Get(attrs, "checked") == "true");
            }
        }
    }
}
