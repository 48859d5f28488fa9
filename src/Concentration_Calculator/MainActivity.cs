/*
 * Lets a user pick a substance from a records file, type one concentration or amount, and see the
 * other fields and a dilution recipe recomputed by the concentrationcalculator library. OnCreate
 * binds the views, reads concentrations.txt from the app's files folder, fills the substance
 * spinner and wires the handlers. Picking a substance parses its formula weight and density table
 * into the shared arrays that every later calculation reads. Each typing handler updates those
 * arrays and calls refresh, which writes results back into the fields. Code that writes fields
 * first sets GlobalVariables.conscalcfocus to 0, so the TextChanged handlers it triggers return at
 * once; saving and deleting rewrite the whole file and rebuild the list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Concentration_Calculations;

namespace Concentration_Calculator
{
    [Activity(Label = "@string/ApplicationName", MainLauncher = true)]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Text per field 1 to 10, which refresh writes back into the edit texts; index 0 is not
        /// shown.
        /// </summary>
        string[] sconscalcouttxt = new string[11];
        /// <summary>
        /// [0] is the calculation status line and [1] a second line, shown in textView1 and
        /// textView2.
        /// </summary>
        string[] strerrtxtarrconscalc = new string[3];
        /// <summary>
        /// Record fields: [1] name, [2] formula weight, [3] density table, and [0] the name framed
        /// by line breaks for the search in savesubstance.
        /// </summary>
        string[] strarrfileparametersconscalc = new string[20];
        /// <summary>
        /// Record names, replaced by fillsubstancelist on every rebuild.
        /// </summary>
        string[] strarrfilecontentlistconscalc = new string[1];
        string[] strtxtoutarrconscalc = new string[20];
        /// <summary>
        /// [0] is the dilution text shown in textView3; [1] takes the picked substance's name.
        /// </summary>
        string[] strdilutiontextroutconscalc = { "", "" };
        /// <summary>
        /// [1] is the field being typed, which refresh leaves alone.
        /// </summary>
        Int32[] conscalcchangearr = new Int32[3];
        Int32[] conscalcerrorstatus = new Int32[20];
        /// <summary>
        /// Numeric values by slot: [12] is the stock, [13] scratch for the residual density search,
        /// [16] and [17] the density range.
        /// </summary>
        double[] fconsvalarr = new double[20];
        /// <summary>
        /// dxyarrconscalc holds a record's density table as parsed, row 0 the x values and row 1
        /// the y values, with room for 403 points.
        /// </summary>
        double[,] darrconscalc = new double[2, 403], dxyarrconscalc = new double[2, 403];
        /// <summary>
        /// Built from the parsed table in substancepicked and passed to every calculation
        /// afterwards.
        /// </summary>
        double[,] fwtodarr = new double[2, 403], fmtodarr = new double[2, 403], fwvtodarr = new double[2, 403];
        double[,] fcubwtod = new double[4, 403], fcubmtod = new double[4, 403], fcubwvtod = new double[4, 403];
        /// <summary>
        /// Formula weight from the record; 0 when it is no number, which residualdensitychanged
        /// treats as no substance.
        /// </summary>
        double conscalcfw = 0;
        /// <summary>
        /// conscalcinbpair counts the parsed table points; ilanguage 44 gives English texts and 47
        /// Norwegian; iselected is the stock unit, -1 for none.
        /// </summary>
        Int32 conscalcinbpair = 0, ilanguage = 44, iselected = -1;
        string filetextconscalc = "", filepathconscalc;
        /// <summary>
        /// Slots for the record-file calls: filerecord sets [1] to [4], [11], [13] and [14]; [12]
        /// holds the record count and [17] the search result.
        /// </summary>
        Int32[] ifilemanipulationintegerarray = new Int32[20];
        /// <summary>
        /// Index 0 is unused in both arrays, so each index matches the number in the view's id.
        /// </summary>
        EditText[] edittextarr = new EditText[16];
        TextView[] textviewarr = new TextView[5];
        Spinner spinner1, spinner2;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Main);
            Int32[] edittextids = { 0, Resource.Id.editText1, Resource.Id.editText2, Resource.Id.editText3, Resource.Id.editText4, Resource.Id.editText5,
                Resource.Id.editText6, Resource.Id.editText7, Resource.Id.editText8, Resource.Id.editText9, Resource.Id.editText10,
                Resource.Id.editText11, Resource.Id.editText12, Resource.Id.editText13, Resource.Id.editText14, Resource.Id.editText15 };
            Int32[] textviewids = { 0, Resource.Id.textView1, Resource.Id.textView2, Resource.Id.textView3, Resource.Id.textView4 };
            for (Int32 i = 1; i <= 15; i++)
                edittextarr[i] = FindViewById<EditText>(edittextids[i]);
            for (Int32 i = 1; i <= 4; i++)
                textviewarr[i] = FindViewById<TextView>(textviewids[i]);
            spinner1 = FindViewById<Spinner>(Resource.Id.spinner1);
            spinner2 = FindViewById<Spinner>(Resource.Id.spinner2);
            // Bokmål, Nynorsk and the generic Norwegian code all switch the texts to language 47.
            string language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            if (language == "nb" || language == "nn" || language == "no")
                ilanguage = 47;
            // Rows 1 to 5 are the stock units 0 to 4 of the dilution text.
            spinner2.Adapter = new CustomAdapter(this, Android.Resource.Layout.SimpleSpinnerItem,
                new List<string> { "Stock unit", "mol/L", "mol/kg", "w/w%", "w/v%", "mole fraction" });
            // A missing file leaves the text empty and the substance list with only its hint row.
            filepathconscalc = Path.Combine(FilesDir.AbsolutePath, "concentrations.txt");
            if (File.Exists(filepathconscalc))
                filetextconscalc = File.ReadAllText(filepathconscalc);
            fillsubstancelist();
            // Runs once here so the shared arrays start reset before any handler reads them.
            clearvariables();
            for (Int32 i = 1; i <= 10; i++)
            {
                // A copy per pass: the lambdas would otherwise share the loop variable and all see
                // 11.
                Int32 field = i;
                edittextarr[i].TextChanged += (sender, e) => fieldchanged(field);
            }
            // The stock value and its unit both go through stockchanged, so changing either
            // recomputes the dilution.
            edittextarr[11].TextChanged += (sender, e) => stockchanged();
            spinner2.ItemSelected += (sender, e) => stockchanged();
            edittextarr[12].TextChanged += (sender, e) => residualdensitychanged();
            spinner1.ItemSelected += (sender, e) => substancepicked();
            FindViewById<Button>(Resource.Id.button1).Click += (sender, e) => savesubstance();
            FindViewById<Button>(Resource.Id.button2).Click += (sender, e) => deletesubstance();
        }

        void clearvariables()
        {
            concentrationcalculator.iconscalcclearvarS(1, sconscalcouttxt, strerrtxtarrconscalc, strarrfileparametersconscalc, strarrfilecontentlistconscalc,
                strtxtoutarrconscalc, strdilutiontextroutconscalc, 0, conscalcchangearr, conscalcerrorstatus, fconsvalarr, darrconscalc, dxyarrconscalc,
                fwtodarr, fmtodarr, fwvtodarr, fcubwtod, fcubmtod, fcubwvtod);
        }

        // Empties fields 1 to 12 and the text views without running their handlers.
        void emptyfields()
        {
            // The old value is saved and restored rather than set to a fixed one, so the guard is
            // left as it was found.
            GlobalVariables.hldconscalcfocus = GlobalVariables.conscalcfocus;
            GlobalVariables.conscalcfocus = 0;
            for (Int32 i = 1; i <= 12; i++)
                edittextarr[i].Text = "";
            for (Int32 i = 1; i <= 4; i++)
                textviewarr[i].Text = "";
            GlobalVariables.conscalcfocus = GlobalVariables.hldconscalcfocus;
        }

        // Fields 1 to 6 are concentrations, 7 to 10 amounts.
        void fieldchanged(Int32 i)
        {
            // 0 means the text was written by code, not typed; returning here keeps refresh from
            // re-entering itself through its own writes.
            if (GlobalVariables.conscalcfocus == 0)
                return;
            // The typed text stands for the field when a later error keeps it as the base.
            sconscalcouttxt[i] = edittextarr[i].Text;
            // Recorded as last changed first, since the calculation below and refresh both take
            // conscalcchangearr.
            concentrationcalculator.iconscalclastchanged(i, conscalcchangearr, conscalcerrorstatus, fconsvalarr);
            // Example: typing 10 in field 1 for NaCl computes the other concentrations; typing 100
            // in field 9 afterwards computes the amounts from that base.
            if (i <= 6)
                conscalcerrorstatus[i] = concentrationcalculator.iconscalcconcentrationS(edittextarr[i].Text, 1, i, conscalcinbpair, conscalcchangearr, conscalcfw,
                    fwtodarr, fmtodarr, fwvtodarr, fcubwtod, fcubmtod, fcubwvtod, fconsvalarr);
            else
                conscalcerrorstatus[i] = concentrationcalculator.iconscalcamountS(edittextarr[i].Text, i, conscalcinbpair, conscalcchangearr, conscalcerrorstatus,
                    conscalcfw, fwtodarr, fmtodarr, fwvtodarr, fcubwtod, fcubmtod, fcubwvtod, fconsvalarr);
            refresh();
        }

        // float.MaxValue is no stock, -float.MaxValue a stock that is no number.
        void stockchanged()
        {
            if (GlobalVariables.conscalcfocus == 0)
                return;
            // Spinner row 0 is the hint, so an empty value and an unpicked unit both count as no
            // stock.
            if (edittextarr[11].Text.Length == 0 || spinner2.SelectedItemPosition == 0)
                fconsvalarr[12] = float.MaxValue;
            else if (!double.TryParse(edittextarr[11].Text, out fconsvalarr[12]))
                fconsvalarr[12] = -float.MaxValue;
            // Example: picking w/w% (row 3) sets iselected to 2; the hint row gives -1.
            iselected = spinner2.SelectedItemPosition - 1;
            refresh();
        }

        // The w/w% of a second density, found on its own: [13] holds it only for the search.
        void residualdensitychanged()
        {
            if (GlobalVariables.conscalcfocus == 0)
                return;
            // Cleared first so a failed parse or search leaves the view empty rather than an old
            // result.
            textviewarr[4].Text = "";
            // Needs a number that is not negative, more than two table points and a formula
            // weight; iconscalcdensitY with mode 0 returns 0 on success, and [13] then holds the
            // w/w% shown.
            if (double.TryParse(edittextarr[12].Text, out fconsvalarr[13]) && fconsvalarr[13] >= 0 && conscalcinbpair > 2 && conscalcfw > 0
                && concentrationcalculator.iconscalcdensitY(0, conscalcinbpair, 0, 0, conscalcfw, fwtodarr, fcubwtod, fconsvalarr) == 0)
                textviewarr[4].Text = String.Format("{0:G6}", fconsvalarr[13]);
            // Set back to -1 after every try, whatever the search gave.
            fconsvalarr[13] = -1;
        }

        // Writes the results into every field but the one being typed, without running their
        // handlers.
        void refresh()
        {
            GlobalVariables.hldconscalcfocus = GlobalVariables.conscalcfocus;
            GlobalVariables.conscalcfocus = 0;
            // Fills every output text from the shared state, with ilanguage choosing the wording
            // and iselected the stock unit.
            concentrationcalculator.iconscalctextoutpuT(strdilutiontextroutconscalc, strerrtxtarrconscalc, sconscalcouttxt, ilanguage, iselected, conscalcinbpair,
                conscalcchangearr, conscalcerrorstatus, conscalcfw, fwtodarr, fmtodarr, fwvtodarr, fcubwtod, fcubmtod, fcubwvtod, fconsvalarr);
            // The typed field is skipped so its own text is not replaced while the user types.
            for (Int32 j = 1; j <= 10; j++)
                if (j != conscalcchangearr[1])
                    edittextarr[j].Text = sconscalcouttxt[j];
            textviewarr[1].Text = strerrtxtarrconscalc[0];
            textviewarr[2].Text = strerrtxtarrconscalc[1];
            textviewarr[3].Text = strdilutiontextroutconscalc[0];
            GlobalVariables.conscalcfocus = GlobalVariables.hldconscalcfocus;
        }

        // Row 0 is the hint, then the name of each record.
        void fillsubstancelist()
        {
            // Sized one longer than the file text, as the room for the names.
            strarrfilecontentlistconscalc = new string[filetextconscalc.Length + 1];
            // [12] keeps the record count; savesubstance uses it to append after the last record.
            ifilemanipulationintegerarray[12] = concentrationcalculator.createfilecontentlistS(filetextconscalc, strarrfilecontentlistconscalc);
            List<string> substances = new List<string> { "Substance" };
            substances.AddRange(strarrfilecontentlistconscalc.Take(ifilemanipulationintegerarray[12]));
            spinner1.Adapter = new CustomAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, substances);
        }

        // A record's line 2 is the name, line 3 the formula weight and line 4 the density table.
        string filerecord(Int32 modus, Int32 record)
        {
            // Slots 1 to 3 hold those line numbers in field order, -1 in [4] ends the list, and
            // [11] picks the record.
            ifilemanipulationintegerarray[1] = 2;
            ifilemanipulationintegerarray[2] = 3;
            ifilemanipulationintegerarray[3] = 4;
            ifilemanipulationintegerarray[4] = -1;
            ifilemanipulationintegerarray[11] = record;
            ifilemanipulationintegerarray[13] = -1;
            ifilemanipulationintegerarray[14] = -1;
            // Modus as used here: 0 reads the record into strarrfileparametersconscalc, -2
            // searches for [0], 2 inserts after the record, 3 replaces it, -1 deletes it; the
            // changing modes return the new file text.
            return concentrationcalculator.iinsertstringinfilestringholderS(modus, 4, filetextconscalc, strarrfileparametersconscalc, ifilemanipulationintegerarray);
        }

        void substancepicked()
        {
            // Row 0 is the hint and has no record.
            if (GlobalVariables.conscalcfocus == 0 || spinner1.SelectedItemPosition == 0)
                return;
            filerecord(0, spinner1.SelectedItemPosition - 1);
            edittextarr[13].Text = strarrfileparametersconscalc[1];
            edittextarr[14].Text = strarrfileparametersconscalc[2];
            edittextarr[15].Text = strarrfileparametersconscalc[3];
            // A formula weight that is no number becomes 0, which the calculations report as a
            // missing substance.
            if (!double.TryParse(strarrfileparametersconscalc[2], out conscalcfw))
                conscalcfw = 0;
            // Results of the previous substance are reset before the new table fills the arrays.
            clearvariables();
            // Returns the number of points read; a table with three pairs gives 3.
            conscalcinbpair = concentrationcalculator.itxttotwodimentionaldoublearR(strtxtoutarrconscalc, strarrfileparametersconscalc[3], dxyarrconscalc);
            // The curves are built only from at least two points.
            if (conscalcinbpair >= 2)
                concentrationcalculator.iconcentrationcalculatorcreatespinearrayS(conscalcinbpair, conscalcfw, dxyarrconscalc, fwtodarr, fcubwtod, fmtodarr, fcubmtod, fwvtodarr, fcubwvtod);
            // Sets the density range [16]/[17].
            concentrationcalculator.iconscalcdensitY(1, conscalcinbpair, 0, 0, conscalcfw, fwtodarr, fcubwtod, fconsvalarr);
            // Fields are emptied under the guard, so old numbers do not trigger calculations
            // against the new table.
            emptyfields();
            strdilutiontextroutconscalc[1] = strarrfileparametersconscalc[1];
        }

        // Replaces the record of the same name, else adds one after the last, then picks it.
        void savesubstance()
        {
            // Defaults to inserting after the last record. Example: with 3 records, record is 2
            // and the new one lands at index 3. With none, record is -1 and the search is skipped.
            Int32 modus = 2, record = ifilemanipulationintegerarray[12] - 1;
            if (record >= 0)
            {
                // Line breaks on both sides make the search match a whole name line.
                strarrfileparametersconscalc[0] = "\r\n" + edittextarr[13].Text + "\r\n";
                filerecord(-2, 0);
                // [17] holds the found record's 1-based index, or -1 when no record has this name.
                if (ifilemanipulationintegerarray[17] > 0)
                {
                    modus = 3;
                    record = ifilemanipulationintegerarray[17] - 1;
                }
            }
            strarrfileparametersconscalc[1] = edittextarr[13].Text;
            strarrfileparametersconscalc[2] = edittextarr[14].Text;
            // CRLF first becomes LF, then every LF becomes CRLF, so mixed line ends come out
            // uniform without doubled carriage returns.
            strarrfileparametersconscalc[3] = edittextarr[15].Text.Replace("\r\n", "\n").Replace("\n", "\r\n");
            filetextconscalc = filerecord(modus, record);
            File.WriteAllText(filepathconscalc, filetextconscalc);
            fillsubstancelist();
            // Spinner rows are record index plus 1 for the hint: a replaced record keeps its
            // index, an appended one sits at record + 1, hence row record + 2.
            spinner1.SetSelection(modus == 3 ? record + 1 : record + 2);
        }

        void deletesubstance()
        {
            // Nothing to delete while the hint row is showing.
            if (spinner1.SelectedItemPosition == 0)
                return;
            filetextconscalc = filerecord(-1, spinner1.SelectedItemPosition - 1);
            File.WriteAllText(filepathconscalc, filetextconscalc);
            fillsubstancelist();
            // The deleted record may be the loaded one, so the arrays, formula weight and fields
            // are reset.
            clearvariables();
            conscalcfw = 0;
            emptyfields();
        }
    }
}
