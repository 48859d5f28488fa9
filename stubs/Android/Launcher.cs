// Stand-in for the Android host (no Android workload here): the launcher. It creates the activity
// marked [Activity(MainLauncher = true)] and calls OnCreate, then reads commands from stdin, a
// command a line: "editTextN text" types the text (none empties the field), "spinnerN" lists the
// rows as the dropdown draws them, "spinnerN P" picks row P when it is enabled, "buttonN" clicks.
// After each command it prints every view of the layout: "id [label]: text".
using System;
using System.Linq;
using System.Reflection;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    static class Launcher
    {
        internal static Activity Start()
        {
            Type main = typeof(Launcher).Assembly.GetTypes().First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Activity activity = (Activity)Activator.CreateInstance(main);
            activity.Create();
            return activity;
        }

        static void Main()
        {
            Activity activity = Start();
            Print(activity);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 2);
                View view = activity.views.FirstOrDefault(v => v.Name == words[0]);
                if (view is Button button)
                    button.PerformClick();
                else if (view is TextView textView)
                    textView.Text = words.Length > 1 ? words[1] : "";
                else if (view is Spinner spinner && words.Length == 1)
                {
                    for (int row = 0; row < spinner.Adapter.Count; row++)
                    {
                        TextView drawn = (TextView)spinner.Adapter.GetDropDownView(row, null, null);
                        Console.WriteLine("  " + row + ": " + drawn.Text + " (" + drawn.TextColor + " on " + drawn.BackgroundColor
                            + (spinner.Adapter.IsEnabled(row) ? ")" : ", disabled)"));
                    }
                    continue;
                }
                else if (view is Spinner picked)
                {
                    if (int.TryParse(words[1], out int position) && position >= 0 && position < picked.Adapter.Count && picked.Adapter.IsEnabled(position))
                        picked.SetSelection(position);
                }
                else
                {
                    Console.WriteLine("no such command: " + line);
                    continue;
                }
                Print(activity);
            }
        }

        static void Print(Activity activity)
        {
            Console.WriteLine("--");
            foreach (View view in activity.views)
            {
                string text = view is Spinner spinner ? spinner.Adapter?.GetItem(spinner.SelectedItemPosition) : ((TextView)view).Text;
                Console.WriteLine(view.Name + (view.Label.Length > 0 ? " [" + view.Label + "]" : "") + ": " + text);
            }
        }
    }
}
