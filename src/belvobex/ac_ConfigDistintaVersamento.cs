/*
 * Shows, adds and deletes the configured cash amounts, each with a TIPO_TAGLIO type, kept in the
 * shared list Core.PublicData.List_ConfigDistintaVersamento, and rewrites that list to an XML file
 * after every change. OnCreate calls Core.Memory.LoadData and builds the screen at once through
 * CaricaDati(true) when it returns false. When it returns true, OnResume queues RefreshList, which
 * waits for Core.PublicData.OnLoadDati to clear and then builds or reloads the screen on the UI
 * thread. The list adapter shows a sorted copy of the shared list, which CaricaDati(false)
 * refreshes after each add or delete. Deletion passes the chosen row from the item click to the
 * dialog callbacks through config_delete.
 */
using Android.App;
using Android.OS;
using System;
using System.Linq;
using Android.Preferences;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using System.Collections.Generic;
using System.Threading;
using MeldaVia;

namespace belvobex
{
    [Activity(Label = "Configurazione Distinta Versamento", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class ac_ConfigDistintaVersamento : Activity
    {
        private int mCurrentPosition = -1;
        ListView list_righe_config_distinta_versamento;
        ConfigDistintaItemListAdapter listAdapterConfigDistintaVersamento;
        bool IncassoConAssegno;
        bool AppLoadMemory;
        ActionBar bar;
        /// <summary>
        /// Holds the row picked for deletion from the click until the user answers the dialog.
        /// NonEliminaTaglio clears it and EliminaTaglio leaves it set.
        /// </summary>
        STDT_CONFIG_DISTINTA_VERSAMENTO config_delete = null;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ISharedPreferences globalSetting = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            AppLoadMemory = belvobex.Core.Memory.LoadData(globalSetting, this, true, false);

            belvobex.Core.PublicData.SetTheme(bundle, this);
            SetTheme(belvobex.Core.PublicData.mThemeId);

            SetContentView(Resource.Layout.ac_configdistinta_versamento);

            // Locks the screen to the orientation stored in SOLLETIX.ApplicationStatic, including
            // which way round it is. For example, Portrait with Rotation180 gives ReversePortrait,
            // and any other orientation with Rotation270 gives ReverseLandscape.
            if (SOLLETIX.ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation180)
                {
                    RequestedOrientation = ScreenOrientation.ReversePortrait;
                }
                else
                {
                    RequestedOrientation = ScreenOrientation.Portrait;
                }
            }
            else
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation270)
                {
                    RequestedOrientation = ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    RequestedOrientation = ScreenOrientation.Landscape;
                }
            }

            bar = this.ActionBar;
            bar.DisplayOptions = ActionBarDisplayOptions.ShowCustom | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowTitle;

            bar.SetDisplayShowHomeEnabled(true);

            Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);

            // When LoadData returned true, the screen is built later from OnResume through
            // RefreshList.
            if (!AppLoadMemory)
            {
                CaricaDati(true);
            }
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // Every configuration change reaches the base handler.
            // Because orientation is among the declared ConfigChanges, the activity is not
            // recreated when it rotates.
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// With true, it fills the spinner, attaches the handlers and creates the adapter. With
        /// false, it only reloads the adapter's copy. Each call with true attaches another set of
        /// handlers, so RefreshList passes true only while the adapter is still null.
        /// </summary>
        private void CaricaDati(bool inizializza)
        {
            try
            {
                list_righe_config_distinta_versamento = FindViewById<ListView>(Resource.Id.list_righe_config_distinta_versamento);
                EditText taglio = FindViewById<EditText>(Resource.Id.btn_importo_taglio);
                Spinner cmb_tipo_taglio = FindViewById<Spinner>(Resource.Id.cmb_tipo_taglio);
                // The amount field is emptied on every call, so it is also cleared after each add
                // or delete.
                taglio.Text = "";
                if (inizializza)
                {
                    // The spinner lists the TIPO_TAGLIO values, and their ToString text is parsed
                    // back with Enum.Parse when an item is added.
                    List<TIPO_TAGLIO> itemsEnum = Enum.GetValues(typeof(TIPO_TAGLIO)).Cast<TIPO_TAGLIO>().ToList();
                    ArrayAdapter dataAdapterTipi = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, itemsEnum);
                    dataAdapterTipi.SetDropDownViewResource(Resource.Layout.spinner_item);
                    cmb_tipo_taglio.Adapter = dataAdapterTipi;

                    taglio.TextChanged += taglio_TextChanged;

                    list_righe_config_distinta_versamento.ChoiceMode = ChoiceMode.Single;
                    list_righe_config_distinta_versamento.CacheColorHint = Android.Graphics.Color.Transparent;

                    listAdapterConfigDistintaVersamento = new ConfigDistintaItemListAdapter(this);
                    list_righe_config_distinta_versamento.Adapter = listAdapterConfigDistintaVersamento;

                    FindViewById<ImageButton>(Resource.Id.btn_add_taglio).Click += btn_add_taglio_Click;
                    list_righe_config_distinta_versamento.ItemClick += list_righe_config_distinta_versamento_ItemClick;
                }
                else
                {
                    listAdapterConfigDistintaVersamento.CaricaDati();
                    listAdapterConfigDistintaVersamento.NotifyDataSetChanged();
                }
            }
            catch (Exception e)
            {
                string msg = "Errore durante il caricamento dei dati:\r\n" + e.Message;
                Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog(msg, ft, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        void list_righe_config_distinta_versamento_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Unchecks the clicked row, so the single-choice list never keeps a visible selection.
            list_righe_config_distinta_versamento.SetItemChecked(e.Position, false);
            // The position indexes the adapter's sorted copy, not the shared list, so
            // EliminaTaglio looks up the entry again by amount and type.
            config_delete = listAdapterConfigDistintaVersamento.GetItemAtPosition(e.Position);

            if (config_delete != null)
            {
                Android.App.FragmentTransaction ftransaction = this.FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog("Vuoi eliminare il taglio " + string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), config_delete.TAGLIO) +
                    " di tipo " + config_delete.TIPO.ToString() + " ?", ftransaction, Core.AlertMessage.TipoAlert.Domanda, EliminaTaglio, NonEliminaTaglio);
            }
        }

        private void EliminaTaglio(object s, DialogClickEventArgs e)
        {
            try
            {
                // Matches on amount and type together, so only the first equal entry is removed
                // when duplicates exist. If there is no match, the index is -1 and nothing is
                // saved or refreshed.
                int index = Core.PublicData.List_ConfigDistintaVersamento.FindIndex(fi => fi.TAGLIO == config_delete.TAGLIO && fi.TIPO == config_delete.TIPO);
                if (index >= 0)
                {
                    Core.PublicData.List_ConfigDistintaVersamento.RemoveAt(index);
                    string pathConfDistVersamento = Core.PublicData.FilePathXML + GetString(Resource.String.file_configdistintaversamento);
                    // Rewrites the whole list to the file named by the string resource, placed
                    // under Core.PublicData.FilePathXML.
                    Func_Serializer.ListToXML<STDT_CONFIG_DISTINTA_VERSAMENTO>(ref Core.PublicData.List_ConfigDistintaVersamento, pathConfDistVersamento);

                    CaricaDati(false);
                }
            }
            catch (Exception err)
            {
                string msg = "Errore durante la cancellazione della configurazione:\r\n" + err.Message;
                Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog(msg, ft, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        private void NonEliminaTaglio(object s, DialogClickEventArgs e)
        {
            config_delete = null;
        }

        private void btn_add_taglio_Click(object sender, EventArgs e)
        {
            try
            {
                EditText taglio = FindViewById<EditText>(Resource.Id.btn_importo_taglio);
                Spinner cmb_tipo_taglio = FindViewById<Spinner>(Resource.Id.cmb_tipo_taglio);

                // A blank or whitespace-only entry is rejected. The thrown message reaches the
                // user through the catch block's error dialog, after its own prefix.
                if (taglio.Text.Trim().Length == 0)
                {
                    throw new Exception("Inserire l'importo del taglio");
                }

                // The comma or the dot is the decimal separator, whatever the device culture.
                // For example, "12.50" and "12,50" both give 12.50.
                decimal TAGLIO = Func_Generiche.ConvertiADecimalDigitato(Core.PublicData.ValidateDecimalNumber(taglio.Text));
                // Only negative amounts are rejected, so an amount of 0 is accepted.
                if (TAGLIO < 0)
                {
                    throw new Exception("Inserire l'importo del taglio");
                }

                STDT_CONFIG_DISTINTA_VERSAMENTO item = new STDT_CONFIG_DISTINTA_VERSAMENTO();
                item.TAGLIO = TAGLIO;
                item.TIPO = (TIPO_TAGLIO)Enum.Parse(typeof(TIPO_TAGLIO), cmb_tipo_taglio.SelectedItem.ToString());
                // The entry is appended without checking for an equal amount and type, so the same
                // pair can appear more than once.
                Core.PublicData.List_ConfigDistintaVersamento.Add(item);

                string pathConfDistVersamento = Core.PublicData.FilePathXML + GetString(Resource.String.file_configdistintaversamento);
                // Saves before refreshing, so the file and the shown list both include the new
                // entry.
                Func_Serializer.ListToXML<STDT_CONFIG_DISTINTA_VERSAMENTO>(ref Core.PublicData.List_ConfigDistintaVersamento, pathConfDistVersamento);

                CaricaDati(false);
            }
            catch (Exception err)
            {
                string msg = "Errore durante il salvataggio della configurazione:\r\n" + err.Message;
                Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog(msg, ft, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Set while the field is being validated. If the validation changes the text, the nested
        /// TextChanged event returns at once instead of validating again.
        /// </summary>
        bool inTextChange;
        private void taglio_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (inTextChange)
            {
                return;
            }

            var sendertxt = (Android.Widget.EditText)sender;
            if (sendertxt == null)
            {
                return;
            }

            inTextChange = true;
            Core.PublicData.ValidateDecimalNumber(ref sendertxt);
            inTextChange = false;
        }

        public void OnInit(int status)
        {
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

        }

        /// <summary>
        /// Static, so it holds the menu most recently inflated by any instance of this activity.
        /// </summary>
        public static IMenu MyMenu;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.ac_configdistintaversamento_menu, menu);
            MyMenu = menu;

            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var ad = new AlertDialog.Builder(this);
            switch (item.ItemId)
            {
                // The up arrow in the action bar closes the activity.
                case (Android.Resource.Id.Home):
                    Finish();
                    return true;

                default:
                    // Every other menu item is also reported as handled.
                    return true;
            }
        }

        public override bool OnKeyDown(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {
            // Back finishes the activity, and the key is still passed on to the base handler.
            if (keyCode == Android.Views.Keycode.Back)
            {
                this.Finish();
            }
            return base.OnKeyDown(keyCode, e);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Stores the theme id and label index so OnRestoreInstanceState can copy them back
            // into the shared static state.
            outState.PutInt("theme", Core.PublicData.mThemeId);
            outState.PutInt("labelTheme", Core.PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            Core.PublicData.mThemeId = savedInstanceState.GetInt("theme");
            Core.PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }

        protected override void OnPause()
        {
            base.OnPause();
        }
        protected override void OnStop()
        {
            base.OnStop();
            ISharedPreferences globalSetting = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            // Saves the in-memory state to the default shared preferences each time the activity
            // leaves the screen.
            Core.Memory.SaveData(globalSetting, false, this);
        }
        protected override void OnStart()
        {
            base.OnStart();
        }
        protected override void OnRestart()
        {
            base.OnRestart();
        }
        protected override void OnResume()
        {
            base.OnResume();

            // Runs only while AppLoadMemory is still true. RefreshList sets it to false, so later
            // resumes do not queue another refresh.
            if (AppLoadMemory)
            {
                ThreadPool.QueueUserWorkItem(o => RefreshList());
            }
        }

        void RefreshList()
        {
            // Spins on the thread-pool thread until Core.PublicData.OnLoadDati becomes false,
            // keeping that thread busy until then.
            do
            {
            } while (Core.PublicData.OnLoadDati);

            Android.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
            ISharedPreferences globalSetting = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            try
            {
                this.RunOnUiThread(() =>
                {
                    // The first refresh finds the adapter null and runs the full setup. Any later
                    // refresh only reloads the existing adapter.
                    CaricaDati(listAdapterConfigDistintaVersamento == null);
                });
                // Runs right after the lambda is posted, without waiting for it to finish on the
                // UI thread.
                AppLoadMemory = false;
            }
            catch (Exception err)
            {
                Core.AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + err.Message, ft, Core.AlertMessage.TipoAlert.Errore);
            }
        }
    }

    /// <summary>
    /// Binds a sorted snapshot of the shared list to the rows. The snapshot changes only when
    /// CaricaDati is called, so later edits to the shared list appear only after that call.
    /// </summary>
    public class ConfigDistintaItemListAdapter : BaseAdapter
    {
        Activity context;
        List<STDT_CONFIG_DISTINTA_VERSAMENTO> List_ConfigDistintaVersamento = new List<STDT_CONFIG_DISTINTA_VERSAMENTO>();
        public ConfigDistintaItemListAdapter(Activity context) : base()
        {
            this.context = context;
            CaricaDati();
        }

        public void CaricaDati()
        {
            // Sorts by type in enum order, then by amount from highest to lowest. For example,
            // amounts 5, 50 and 20 of the same type show as 50, 20, 5.
            List_ConfigDistintaVersamento = Core.PublicData.List_ConfigDistintaVersamento.OrderBy(item => item.TIPO).ThenByDescending(item => item.TAGLIO).ToList();
        }

        public override int Count
        {
            // A null snapshot counts as zero rows.
            get { return List_ConfigDistintaVersamento == null ? 0 : List_ConfigDistintaVersamento.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the position itself rather than the entry. GetItemAtPosition is what returns
            // the entry.
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            STDT_CONFIG_DISTINTA_VERSAMENTO item = List_ConfigDistintaVersamento[position];

            // Reuses the recycled row view when one is given, and otherwise inflates a new row.
            var view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.config_distinta_row_layout, parent, false)) as LinearLayout;
            var itmTAGLIO = view.FindViewById(Resource.Id.TAGLIO) as TextView;
            var itmTAGLIO_TIPO = view.FindViewById(Resource.Id.TAGLIO_TIPO) as TextView;

            // Uses the same format string as the delete prompt, so a row and its prompt show the
            // amount the same way.
            itmTAGLIO.Text = string.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), item.TAGLIO);
            itmTAGLIO_TIPO.Text = item.TIPO.ToString();

            return view;
        }

        public STDT_CONFIG_DISTINTA_VERSAMENTO GetItemAtPosition(int position)
        {
            // Reads from the sorted snapshot, so the position must come from this adapter's own
            // rows.
            return List_ConfigDistintaVersamento[position];
        }
    }
}
