/*
 * Drives the launched app activity by view name so tests can act like a user. The constructor can
 * delete the stored substance file before starting. The helpers then find views in the activity's
 * list and type into them, read them, click them or pick spinner rows.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Concentration_Calculator.Tests
{
    // The app as the launcher starts it, driven through its views.
    class Screen
    {
        readonly Activity activity;

        public Screen(bool emptydatafile = true)
        {
            // Deleting the file gives a fresh start with no saved substances. Passing false keeps
            // what earlier Save calls wrote, so a second Screen shows what was stored.
            string datafile = Path.Combine(AppContext.BaseDirectory, "files", "concentrations.txt");
            if (emptydatafile && File.Exists(datafile))
                File.Delete(datafile);
            activity = Launcher.Start();
        }

        View View(string name)
        {
            // First throws when no view has the name, so a misspelled name fails the test at once.
            return activity.views.First(view => view.Name == name);
        }

        public void Type(string name, string text)
        {
            ((TextView)View(name)).Text = text;
        }

        public string Text(string name)
        {
            // A spinner reads as the item at its selected row; every other view is read as a
            // TextView.
            return View(name) is Spinner spinner ? spinner.Adapter.GetItem(spinner.SelectedItemPosition) : ((TextView)View(name)).Text;
        }

        public void Click(string name)
        {
            ((Button)View(name)).PerformClick();
        }

        public void Pick(string name, int row)
        {
            ((Spinner)View(name)).SetSelection(row);
        }

        public string[] Rows(string name)
        {
            var adapter = ((Spinner)View(name)).Adapter;
            return Enumerable.Range(0, adapter.Count).Select(adapter.GetItem).ToArray();
        }

        public void Save(string name, string fw, string table)
        {
            // Fills name, formula weight and table, then clicks button1 to store them.
            Type("editText13", name);
            Type("editText14", fw);
            Type("editText15", table);
            Click("button1");
        }
    }
}
