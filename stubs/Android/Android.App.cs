// Stand-in for the Android host (no Android workload here): Android.App's Activity and the
// [Activity] attribute, with Java.IO.File for FilesDir. SetContentView builds the views of
// Resources/layout/NAME.axml beside the binaries, keyed by the ids of the app's Resource.Id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        // The layout's views in its order, for the launcher's screen.
        internal readonly List<View> views = new List<View>();

        // A folder named files beside the binaries.
        public Java.IO.File FilesDir
        {
            get { return new Java.IO.File(Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "files")).FullName); }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        internal void Create()
        {
            OnCreate(null);
        }

        public void SetContentView(int layoutResID)
        {
            Type resource = GetType().Assembly.GetType(GetType().Namespace + ".Resource");
            string layout = resource.GetNestedType("Layout").GetFields().First(field => (int)field.GetValue(null) == layoutResID).Name;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            foreach (XElement element in XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", layout + ".axml")).Descendants())
            {
                string id = (string)element.Attribute(android + "id");
                if (id == null)
                    continue;
                View view = element.Name.LocalName == "EditText" ? new EditText() : element.Name.LocalName == "Button" ? new Button()
                    : element.Name.LocalName == "Spinner" ? new Spinner() : new TextView();
                view.Name = id.Substring(id.IndexOf('/') + 1);
                view.Id = (int)resource.GetNestedType("Id").GetField(view.Name).GetValue(null);
                view.Label = (string)element.Attribute(android + "hint") ?? (string)element.Attribute(android + "text") ?? "";
                if (view is Button button)
                    button.Text = view.Label;
                views.Add(view);
            }
        }

        // null for an id that the layout lacks, as on the host.
        public T FindViewById<T>(int id) where T : View
        {
            return views.FirstOrDefault(view => view.Id == id) as T;
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}
