/*
 * Shows the detail of one archive as label/value pairs taken from the static listDettaglio, which
 * must be filled (along with nomeArchivio) before the activity starts. OnCreate restores the theme
 * on recreation, locks the screen to its current orientation, sets the title and then builds the
 * views: a table of read-only fields on a TABLET10 device, or stacked labels with divider lines
 * otherwise. Any exception while building is caught and shown in an error dialog. The theme ids
 * are saved on pause so a recreated instance can reapply them.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using belvobex.Core;
using SOLLETIX;
using MeldaVia; 

namespace belvobex
{
    /// <summary>
    /// Because keyboard and orientation changes are listed here, Android does not recreate the
    /// activity for them and calls OnConfigurationChanged instead.
    /// </summary>
    [Activity(Label = "@string/ac_clientiricerca_label", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class ac_DettaglioArchivio : Activity
    {
        /// <summary>
        /// Static, so it must be set before the activity is launched; a null value makes Trim throw
        /// inside the try and leads to the error dialog.
        /// </summary>
        public static string nomeArchivio;

        // dettaglio archivio da visualizzare
        public static List<STDO_Lista4Struttura> listDettaglio = new List<STDO_Lista4Struttura>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The bundle is non-null only when the activity is recreated, so the saved theme is
            // restored only in that case.
            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }
            // The theme is applied before SetContentView so the inflated layout and the divider
            // attribute read later use it.
            this.SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.DettaglioArchivio4);

            // abilito l'orientamento nella posizione corrente
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                // In portrait, a 180-degree device rotation selects reverse portrait; any other
                // rotation selects normal portrait.
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }
            }
            else
            {

                // In landscape, a 270-degree rotation selects reverse landscape; any other
                // rotation selects normal landscape.
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                }
            }

            ActionBar actionBar = ActionBar;
            // HomeAsUp makes the home icon send Android.Resource.Id.Home, which
            // OnOptionsItemSelected handles by finishing.
            actionBar.DisplayOptions = ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowCustom;
            actionBar.SetDisplayShowHomeEnabled(true);

            try
            {
                // A blank name keeps the label from the Activity attribute as the title.
                if (nomeArchivio.Trim().Length > 0)
                {
                    Title = " Dettaglio " + nomeArchivio;
                }

                if (PublicData.tipoDispositivo == PublicData.TipoDispositivo.TABLET10)
                {
                    CreateTable();
                }
                else
                {
                    CreateLayout();
                }

            }
            catch (Exception e)
            {
                string st = "Errore durante il caricamento del dettaglio dell'archivio " + nomeArchivio + ":\r\n" + e.Message;
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(st, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// No views are rebuilt here, so the rows already added stay on screen.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // Every change is passed to the base class, as Android requires.
            base.OnConfigurationChanged(newConfig);
            return;
        }

        /// <summary>
        /// Appends one row per list entry to the table, with the description on the left and the
        /// value on the right.
        /// </summary>
        private void CreateTable()
        {
            TableLayout tableLayout = FindViewById<TableLayout>(Resource.Id.tableLayout1);

            if (listDettaglio.Count > 0)
            {
                for (int i = 0; i < listDettaglio.Count; i++)
                {
                    TableRow newTableRow = new TableRow(this);

                    TextView textView = new TextView(this);
                    textView.Text = listDettaglio[i].Descrizione;
                    newTableRow.AddView(textView);

                    EditText editText = new EditText(this);
                    editText.Text = listDettaglio[i].Valore;
                    // Disabling both keeps the value read-only and out of focus traversal.
                    editText.Enabled = false;
                    editText.Focusable = false;
                    newTableRow.AddView(editText);

                    tableLayout.AddView(newTableRow);
                }
            }
        }

        /// <summary>
        /// For each entry adds a label, its value and a thin divider, in that order, to the linear
        /// layout.
        /// </summary>
        private void CreateLayout()
        {
            LinearLayout layout = FindViewById<LinearLayout>(Resource.Id.linearlayoutrigaarchivio);

            if (listDettaglio.Count > 0)
            {
                // Full width and 1 pixel high, with a 5-pixel bottom margin; the same parameters
                // object is shared by every divider.
                LinearLayout.LayoutParams llp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1);
                llp.SetMargins(0, 0, 0, 5);

                for (int i = 0; i < listDettaglio.Count; i++)
                {
                    TextView textView = new TextView(this);
                    textView.Text = listDettaglio[i].Descrizione;
                    textView.SetTextAppearance(this, Resource.Style.txtVwLabel4);
                    layout.AddView(textView);

                    textView = new TextView(this);
                    textView.Text = listDettaglio[i].Valore;
                    textView.SetTextAppearance(this, Resource.Style.txtVwDetail4);
                    layout.AddView(textView);

                    View view = new View(this);
                    view.LayoutParameters = llp;
                    TypedArray themeArray = this.Theme.ObtainStyledAttributes(new int[] { Resource.Attribute.divider });
                    // Uses the color of the theme's divider attribute, or the given fallback if
                    // the theme does not resolve it.
                    view.SetBackgroundColor(themeArray.GetColor(0, 0x00ff00ff));
                    layout.AddView(view);

                }
            }
        }

        #region menu
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.act_menu, menu);
            return true;
        }
        /// <summary>
        /// Returning true lets the menu be shown each time without changes.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;

            if (itemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        #endregion

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // These keys hold the theme id and label index that OnCreate passes back to
            // PublicData.SetTheme through the bundle.
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }
    }
}
