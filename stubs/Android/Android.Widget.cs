// Stand-in for the Android host (no Android workload here): Android.Content, Android.Views and
// Android.Widget with only the members that the app calls, and Android.Resource's
// simple_spinner_item.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
        }
    }
}

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.Views
{
    public class View
    {
        public int Id;
        // The layout's id name and its hint or text, for the launcher's screen.
        public string Name = "", Label = "";
    }

    public class ViewGroup : View
    {
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        public Color BackgroundColor, TextColor;
        public event EventHandler TextChanged;

        // As on the host, every write fires TextChanged, typed or not.
        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }

        public void SetTextColor(Color color)
        {
            TextColor = color;
        }
    }

    public class ArrayAdapter<T>
    {
        readonly List<T> objects;

        public ArrayAdapter(Context context, int textViewResourceId, List<T> objects)
        {
            this.objects = objects;
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public T GetItem(int position)
        {
            return objects[position];
        }

        public virtual bool IsEnabled(int position)
        {
            return true;
        }

        // simple_spinner_item's root is a TextView that holds the row's text.
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            TextView view = convertView as TextView ?? new TextView();
            view.Text = objects[position].ToString();
            return view;
        }
    }

    public class EditText : TextView
    {
    }

    public class Button : TextView
    {
        public event EventHandler Click;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }

    public class Spinner : View
    {
        ArrayAdapter<string> adapter;
        public event EventHandler ItemSelected;

        public int SelectedItemPosition { get; private set; }

        // A new adapter shows its first row.
        public ArrayAdapter<string> Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                SelectedItemPosition = 0;
            }
        }

        public void SetSelection(int position)
        {
            if (position == SelectedItemPosition)
                return;
            SelectedItemPosition = position;
            ItemSelected?.Invoke(this, EventArgs.Empty);
        }
    }
}
