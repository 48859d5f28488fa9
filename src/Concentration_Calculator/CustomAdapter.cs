using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Util;

namespace Concentration_Calculator
{
    //Remove none Unit Types from spinner
    public class CustomAdapter : ArrayAdapter<string>
    {
        /// <summary>
        /// Entry 0 of objects must be the hint text, because position 0 is treated as the hint by
        /// both overrides below.
        /// </summary>
        public CustomAdapter(Context context,
            int textViewResourceId, List<string> objects)
            : base(context, textViewResourceId, objects)
        {
        }

        //Prevent selection of disabled option
        public override bool IsEnabled(int position)
        {
            // Returning false makes the dropdown ignore taps on row 0, so the hint can never be
            // picked once the list is open.
            if (position == 0)
            {
                // Disable the first item from Spinner
                // First item will be use for hint
                return false;
            }
            else
            {
                return true;
            }
        }

        //Change colours
        public override View GetDropDownView(int position, View convertView,
                ViewGroup parent)
        {
            View view = base.GetDropDownView(position, convertView, parent);
            // The cast holds only while textViewResourceId names a layout whose root is a
            // TextView.
            TextView tv = (TextView)view;
            tv.SetBackgroundColor(Color.LightCyan);
            if (position == 0)
            {
                // Set the hint text color gray
                tv.SetTextColor(Color.Gray);
            }
            else
            {
                // Rows are recycled through convertView, so every other row must reset its colour,
                // or a reused hint row would stay grey.
                tv.SetTextColor(Color.Black);
            }
            return view;
        }

    }
}
