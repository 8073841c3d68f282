// What the host shows of the screen on top: the top activity, its shown fragments and the dialog on top
// (view type and view model type), the views a tap reaches (by id name), the options menu, then each of
// their view models, top first: public properties (lists with their count and items) and commands.
// Targets are where set, do and in look: the item entered with "in", else those view models.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using Android.App;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;

namespace AndroidHost
{
    sealed class Screen
    {
        const int MaxItems = 30;
        readonly Stack<(string label, object item)> entered = new Stack<(string, object)>();
        object enteredFrom;

        public void Enter(string label, object item)
        {
            if (entered.Count == 0)
                enteredFrom = ViewModels().FirstOrDefault();
            entered.Push((label, item));
        }

        public bool Up() => entered.TryPop(out _);

        public IEnumerable<object> Targets()
        {
            Forget();
            return entered.Count > 0 ? new[] { entered.Peek().item } : ViewModels();
        }

        // An item entered belongs to the screen it was entered from.
        void Forget()
        {
            if (entered.Count > 0 && enteredFrom != ViewModels().FirstOrDefault())
                entered.Clear();
        }

        // The views shown, bottom first: the top activity, its fragments (children after their parent), a dialog.
        static List<(string kind, object view, IMvxViewModel viewModel)> Views()
        {
            var views = new List<(string, object, IMvxViewModel)>();
            var activity = ActivityThread.Top;
            if (activity == null)
                return views;
            views.Add(("activity", activity, (activity as IMvxView)?.ViewModel));
            if (activity is FragmentActivity fragmentActivity)
                AddFragments(fragmentActivity.SupportFragmentManager, views);
            var dialog = ActivityThread.Dialogs.LastOrDefault();
            if (dialog != null && !views.Any(v => (v.Item2 as DialogFragment)?.Dialog == dialog))
                views.Add(("dialog", dialog, null));
            return views;
        }

        static void AddFragments(FragmentManager manager, List<(string, object, IMvxViewModel)> views)
        {
            foreach (var fragment in manager.Fragments.Where(f => f.IsAdded && !f.IsHidden))
            {
                var dialog = (fragment as DialogFragment)?.Dialog;
                if (dialog?.IsShowing == true || fragment.View?.IsShown == true)
                    views.Add((dialog != null ? "dialog" : "fragment", fragment, (fragment as IMvxView)?.ViewModel));
                AddFragments(fragment.ChildFragmentManager, views);
            }
        }

        static IEnumerable<object> ViewModels() => Views().Select(v => v.viewModel).Where(m => m != null).Reverse().Distinct();

        public string Print()
        {
            Forget();
            if (ActivityThread.InBackground)
                return "(the app is in the background: launch brings it back)";
            var text = new StringBuilder();
            var views = Views();
            if (views.Count == 0)
                text.AppendLine("(no activity: the app has closed)");
            foreach (var (kind, view, viewModel) in views)
                text.AppendLine($"{kind}: {view.GetType().Name}" + (viewModel != null ? $"  {viewModel.GetType().Name}" : "") + (view is Dialog ? $"  \"{view}\"" : (view as DialogFragment)?.Dialog?.ToString() is { Length: > 0 } said ? $"  \"{said}\"" : ""));
            var taps = Tree(TopWindow()).Where(v => v.IsShown && v.Enabled && (v.Clickable || ClickEvent.GetValue(v) != null))
                .Select(v => (name: Host.ResourceName("id", v.Id), text: (v as TextView)?.Text)).Where(v => v.name != null)
                .Select(v => v.name + (string.IsNullOrEmpty(v.text) ? "" : $" \"{Cut(v.text, 30)}\"")).Distinct().ToList();
            if (taps.Count > 0)
                text.AppendLine("taps: " + string.Join(", ", taps));
            var menu = ActivityThread.Top?.OptionsMenu?.ToString();
            if (!string.IsNullOrEmpty(menu))
                text.AppendLine("menu: " + menu);
            foreach (var viewModel in ViewModels())
                Describe(text, viewModel.GetType().Name, viewModel);
            foreach (var (label, item) in entered.Reverse())
                Describe(text, $"in {label}: {item.GetType().Name}", item);
            return text.ToString().TrimEnd();
        }

        static void Describe(StringBuilder text, string title, object target)
        {
            text.AppendLine(title);
            var commands = new List<string>();
            foreach (var property in Properties(target.GetType()))
            {
                object value;
                try
                {
                    value = property.GetValue(target);
                }
                catch (Exception e)
                {
                    text.AppendLine($"  {property.Name} = !{e.GetBaseException().GetType().Name}");
                    continue;
                }
                if (value is ICommand command)
                    commands.Add(property.Name + (CanExecute(command) ? "" : " (disabled)"));
                else if (value is IEnumerable list && !(value is string))
                {
                    var items = list.Cast<object>().ToList();
                    text.AppendLine($"  {property.Name} [{items.Count}]");
                    for (var i = 0; i < items.Count && i < MaxItems; i++)
                        text.AppendLine($"    [{i}] {Brief(items[i])}");
                    if (items.Count > MaxItems)
                        text.AppendLine("    ...");
                }
                else if (!typeof(ICommand).IsAssignableFrom(property.PropertyType))
                    text.AppendLine($"  {property.Name} = {Brief(value)}");
            }
            if (commands.Count > 0)
                text.AppendLine("  commands: " + string.Join(", ", commands));
        }

        // The public properties the app declares (MvvmCross's own, such as InitializeTask, left out).
        static IEnumerable<PropertyInfo> Properties(Type type) => type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0 && p.GetMethod?.IsPublic == true && p.DeclaringType.Assembly != typeof(MvxViewModel).Assembly)
            .GroupBy(p => p.Name).Select(g => g.First());

        public static PropertyInfo Property(object target, string name) => name == null ? null :
            Properties(target.GetType()).Where(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).OrderBy(p => p.Name != name).FirstOrDefault();

        static bool CanExecute(ICommand command)
        {
            try
            {
                return command.CanExecute(null);
            }
            catch (Exception)
            {
                return true;
            }
        }

        public static bool IsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        // A value on one line: text quoted, a scalar as is, an object by its own ToString or its scalar properties.
        static string Brief(object value)
        {
            if (value == null)
                return "null";
            if (value is string s)
                return "\"" + Cut(s.Replace("\n", "\\n"), 100) + "\"";
            if (IsScalar(value.GetType()))
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(object))
                return Cut(value.ToString(), 150);
            var scalars = Properties(value.GetType()).Where(p => IsScalar(p.PropertyType)).Select(p =>
            {
                try
                {
                    return $"{p.Name}={Brief(p.GetValue(value))}";
                }
                catch (Exception e)
                {
                    return $"{p.Name}=!{e.GetBaseException().GetType().Name}";
                }
            });
            return Cut($"{value.GetType().Name} {{ {string.Join(", ", scalars)} }}", 200);
        }

        static string Cut(string text, int length) => text.Length <= length ? text : text.Substring(0, length) + "...";

        static readonly FieldInfo ClickEvent = typeof(View).GetField("Click", BindingFlags.NonPublic | BindingFlags.Instance);

        // The window taps go to: the dialog on top, else the top activity's.
        public static View TopWindow() => ActivityThread.Dialogs.LastOrDefault()?.Window.DecorView ?? ActivityThread.Top?.Window.DecorView;

        public static IEnumerable<View> Tree(View root)
        {
            if (root == null)
                yield break;
            yield return root;
            if (root is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    foreach (var view in Tree(group.GetChildAt(i)))
                        yield return view;
        }
    }
}
