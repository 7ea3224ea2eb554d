/*
 * Edits the grouped card layout of the client view, which is stored in the file given by
 * Core.PublicData.getPathFileViewClienti. The editable settings are group names, flags, display
 * order, configured columns with their alias and format, filters, and sort rules. getStructView
 * loads the groups into struct_gruppi. CaricaConfigurazione throws away every row and rebuilds the
 * screen from that list, attaching new event handlers to each new view. Handlers find their row
 * two parents up, parse its Tag to get the group index and column name, change struct_gruppi in
 * memory, and usually rebuild. Deleting, reordering or adding a group writes the file at once
 * through SalvaGruppi or SalvaNuovoGruppo; other edits wait for the save menu item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Orientation = Android.Content.Res.Orientation;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MeldaVia;

namespace belvobex
{
    /// <summary>
    /// Because rotation and keyboard changes are declared here, Android calls
    /// OnConfigurationChanged instead of recreating the activity. The in-memory edits in
    /// struct_gruppi therefore survive a rotation without being saved first.
    /// </summary>
    [Activity(Label = "Configurazione Schede", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class ac_ClientiViewConfigurazioneSchede : Activity
    {
        /// <summary>
        /// Format choices for a column. Every format spinner is filled with these descriptions in
        /// the same order, so spinner position k stands for FormatColumn[k] (its link_type). The
        /// list is reloaded at the start of every CaricaConfigurazione.
        /// </summary>
        private List<MeldaVia.ZE_View.COLUMN_LINK_TYPE_DESCIPTION> FormatColumn = new List<MeldaVia.ZE_View.COLUMN_LINK_TYPE_DESCIPTION>();
        /// <summary>
        /// Sort types offered by the sort spinners, in the order they are displayed. Handlers turn
        /// a spinner position straight into an entry of this list, and the list is reloaded on
        /// every rebuild.
        /// </summary>
        private List<string> TipiOrdinamento = new List<string>();

        /// <summary>
        /// The in-memory model behind the screen. Every index stored in a view Tag points into this
        /// list, so any removal or insertion must be followed by CaricaConfigurazione, or the tags
        /// would point at the wrong groups.
        /// </summary>
        private List<MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT> struct_gruppi = new List<MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT>();

        /// <summary>
        /// State for the column-move dialog. button_column_sposta_Click fills these three fields
        /// and ConfermaSelezioneSposta reads them when the choice is confirmed. column_index_sposta
        /// indexes colonne_configurate of the group at gruppo_index_sposta_colonne.
        /// </summary>
        private int gruppo_index_sposta_colonne = -1;
        private int column_index_sposta = -1;
        /// <summary>
        /// Option list shown in the move dialog: every configured column except the one being
        /// moved, plus a final entry whose column is null. The index the dialog returns refers to
        /// this list, not to colonne_configurate.
        /// </summary>
        private List<MeldaVia.ZE_View.COLUMNS_AS> list_colonne_sposta_prima;

        /// <summary>
        /// Raised for the whole of a rebuild; the column, filter and sort handlers check it and
        /// return at once. Text and selections set on new rows while rows are being created are
        /// therefore not written back into struct_gruppi.
        /// </summary>
        private bool DisableFormatItemSelect = false; 

        /// <summary>
        /// Which of a group's three lists is opened by a rebuild. It is paired with a group index,
        /// and only that one group and section are expanded.
        /// </summary>
        private enum TypeExpand
        {
            COLONNE,
            FILTRI,
            ORDININAMENTI
        }
        /// <summary>
        /// These fields carry the new-group choices from the first dialog to the second and on to
        /// SalvaNuovoGruppo. They hold the group names offered as insertion points, the chosen
        /// query base and the position passed to the save.
        /// </summary>
        private List<string> lista_gruppi_sel_insert = new List<string>();
        private string query_base_new = "";
        private int posizione_query_base_new = -0;

        /// <summary>
        /// Order matters here: the theme is applied before SetContentView so the layout is inflated
        /// with it. The structure is loaded before the first build of the rows.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // A bundle exists only when the activity is recreated. It carries the theme values
            // written in OnSaveInstanceState.
            if (bundle != null)
                Core.PublicData.SetTheme(bundle, this);
            SetTheme(Core.PublicData.mThemeId);
            SetContentView(Resource.Layout.activity_android_clienti_view_configurazione_schede);
            // Locks the screen to the orientation stored in SOLLETIX.ApplicationStatic. Portrait
            // with Rotation180 becomes reverse portrait, and landscape with Rotation270 becomes
            // reverse landscape; any other rotation gets the normal variant.
            if (SOLLETIX.ApplicationStatic.Orientazione == Orientation.Portrait)
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                    RequestedOrientation = ScreenOrientation.ReversePortrait;
                else
                    RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                    RequestedOrientation = ScreenOrientation.ReverseLandscape;
                else
                    RequestedOrientation = ScreenOrientation.Landscape;
            }
            var actionBar = ActionBar;
            actionBar.DisplayOptions = ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle |
                ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowCustom | ActionBarDisplayOptions.HomeAsUp;
            actionBar.SetDisplayShowHomeEnabled(true);
            // Keeps the soft keyboard closed when the screen opens, even though the group names
            // are EditText fields.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            // The first build passes -1 as the group to expand, which matches no index, so every
            // section of every group starts collapsed.
            getStructView();
            CaricaConfigurazione(-1, TypeExpand.COLONNE);
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            // The activity handles orientation changes itself (ConfigChanges), so it is not
            // recreated. The base call is always made, as the platform requires.
            base.OnConfigurationChanged(newConfig);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.tab_menu, menu);
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {

            return true;
        }

        /// <summary>
        /// Only the save item writes the edited names and flags to file. Home calls Finish without
        /// SalvaGruppi, so in-memory changes since the last save are not written.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_save:
                    SalvataggioCompletoGruppi();
                    return true;
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
                case Resource.Id.action_new:
                    NuovoGruppo();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Replaces struct_gruppi with the structure read from the file. The list is set to a new
        /// empty list first, so if the read throws, the screen is rebuilt with no groups and an
        /// error dialog is shown.
        /// </summary>
        private void getStructView()
        {
            try
            {
                this.struct_gruppi = new List<MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT>();
                this.struct_gruppi = MeldaVia.ViewAnagrafe.getStructView(Core.PublicData.getPathFileViewClienti());
            }
            catch (System.Exception ex)
            {
                var transaction = this.FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, transaction, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Rebuilds all group rows from struct_gruppi and leaves at most one section open: the one
        /// selected by ExpandGroup and gruppo_da_espandere. Every handler is attached to freshly
        /// inflated views, so handlers on discarded rows no longer matter. Any exception is shown
        /// in an error dialog, and the finally block lowers DisableFormatItemSelect in every case.
        /// </summary>
        private void CaricaConfigurazione(int ExpandGroup, TypeExpand gruppo_da_espandere)
        {
            try
            {

                this.FormatColumn = MeldaVia.ZE_View.getColumnLinkTypeDesciption();
                this.TipiOrdinamento = MeldaVia.ZE_View.getOrdinamentoType();
                this.DisableFormatItemSelect = true;
                LinearLayout rl_gruppi = FindViewById<LinearLayout>(Resource.Id.ll_gruppi);
                // Removing all rows first keeps views and handlers from piling up over repeated
                // rebuilds.
                rl_gruppi.RemoveAllViews();
                for (int i = 0; i < this.struct_gruppi.Count; i++)
                {
                    MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[i];
                    View row_group_header = LayoutInflater.Inflate(Resource.Layout.item_configurazione_schede_headergroup, null);
                    // The header row gets the group index as a string, for example "2".
                    // SalvataggioCompletoGruppi finds the row again with FindViewWithTag. The
                    // controls inside the row get the index as an int, which the header handlers
                    // read back with Convert.ToInt32.
                    row_group_header.Tag = i.ToString();
                    rl_gruppi.AddView(row_group_header);
                    EditText editTxt_Gruppo_Header_Name = row_group_header.FindViewById<EditText>(Resource.Id.editTxt_Gruppo_Header_Name);
                    editTxt_Gruppo_Header_Name.Text = gruppo.view_gruppo.descrizione;
                    editTxt_Gruppo_Header_Name.Tag = i;
                    editTxt_Gruppo_Header_Name.TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(gruppo_header_TextChanged);
                    TextView txtvw_Gruppo_Header_query_base = row_group_header.FindViewById<TextView>(Resource.Id.txtvw_Gruppo_Header_query_base);
                    txtvw_Gruppo_Header_query_base.Text = gruppo.view_gruppo.querybase;
                    TextView txtvw_Gruppo_Header_view_ordine = row_group_header.FindViewById<TextView>(Resource.Id.txtvw_Gruppo_Header_view_ordine);
                    txtvw_Gruppo_Header_view_ordine.Text = gruppo.view_gruppo.ordine.ToString();
                    ImageButton btn_ordine_up = row_group_header.FindViewById<ImageButton>(Resource.Id.btn_ordine_up);
                    ImageButton btn_ordine_down = row_group_header.FindViewById<ImageButton>(Resource.Id.btn_ordine_down);
                    btn_ordine_up.Tag = i;
                    btn_ordine_down.Tag = i;
                    btn_ordine_up.Click += new EventHandler(button_ordine_up_Click);
                    btn_ordine_down.Click += new EventHandler(button_ordine_down_Click);
                    // The first and last group are recognised by comparing ordine values with the
                    // first and last list entries, not by the loop index. The up button of the
                    // first group and the down button of the last are hidden, so SpostaOrdine
                    // never reaches past either end of the list.
                    if (gruppo.view_gruppo.ordine == this.struct_gruppi.First().view_gruppo.ordine)
                    {
                        btn_ordine_up.Visibility = ViewStates.Gone;
                        btn_ordine_down.Visibility = ViewStates.Visible;
                    }
                    // This check runs after the first-group check. When both match, both
                    // buttons end up hidden.
                    if (gruppo.view_gruppo.ordine == this.struct_gruppi.Last().view_gruppo.ordine)
                    {
                        btn_ordine_up.Visibility = (gruppo.view_gruppo.ordine == this.struct_gruppi.First().view_gruppo.ordine) ? ViewStates.Gone : ViewStates.Visible;
                        btn_ordine_down.Visibility = ViewStates.Gone;
                    }
                    CheckBox cb_Gruppo_Header_view_ismappa = row_group_header.FindViewById<CheckBox>(Resource.Id.cb_Gruppo_Header_view_ismappa);
                    cb_Gruppo_Header_view_ismappa.Tag = i;
                    cb_Gruppo_Header_view_ismappa.Checked = gruppo.isMappa;
                    // The map checkbox is shown only for groups whose MappaEnabledStruct is set.
                    // Its checked state still mirrors isMappa even when it is hidden.
                    if (!gruppo.MappaEnabledStruct)
                    {
                        cb_Gruppo_Header_view_ismappa.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        cb_Gruppo_Header_view_ismappa.Visibility = ViewStates.Visible;
                    }
                    cb_Gruppo_Header_view_ismappa.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(check_mappa_CheckedChange);
                    CheckBox cb_Gruppo_Header_view_visualizzato = row_group_header.FindViewById<CheckBox>(Resource.Id.cb_Gruppo_Header_visualizzato);
                    cb_Gruppo_Header_view_visualizzato.Checked = gruppo.view_gruppo.visualizzato;
                    cb_Gruppo_Header_view_visualizzato.Tag = i;
                    cb_Gruppo_Header_view_visualizzato.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(check_visualizzato_CheckedChange);
                    CheckBox cb_Gruppo_Header_view_nascondi_se_vuoto = row_group_header.FindViewById<CheckBox>(Resource.Id.cb_Gruppo_Header_view_nascondi_se_vuoto);
                    cb_Gruppo_Header_view_nascondi_se_vuoto.Checked = gruppo.view_gruppo.nascondi_se_vuoto;
                    cb_Gruppo_Header_view_nascondi_se_vuoto.Tag = i;
                    cb_Gruppo_Header_view_nascondi_se_vuoto.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(check_nascondi_se_vuoto_CheckedChange);
                    View btn_Gruppo_elimina = row_group_header.FindViewById<ImageButton>(Resource.Id.btn_Gruppo_elimina);
                    btn_Gruppo_elimina.Tag = i;
                    btn_Gruppo_elimina.Click += new EventHandler(button_gruppo_elimina_Click);
                    // The three section loaders each fill their own list inside this header row.
                    // They share the expand arguments, so at most one of them opens its list.
                    loadColonneGruppo(ExpandGroup, gruppo_da_espandere, i, gruppo, row_group_header);
                    loadFiltriGruppo(ExpandGroup, gruppo_da_espandere, i, gruppo, row_group_header);
                    loadOrdinamentiColonne(ExpandGroup, gruppo_da_espandere, i, gruppo, row_group_header);
                }
            }
            catch (System.Exception ex)
            {
                var transaction = this.FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, transaction, Core.AlertMessage.TipoAlert.Errore);
            }
            finally
            {
                this.DisableFormatItemSelect = false;
            }
        }


        #region OPERAZIONE COLONNE
        /// <summary>
        /// Builds the column section of one group. An "add" row comes first, followed by one
        /// editable row per configured column in list order. That order is the order the columns
        /// are kept in colonne_configurate.
        /// </summary>
        private void loadColonneGruppo(int ExpandGroup, TypeExpand gruppo_da_espandere, int i, MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT struct_gruppo, View group_header_struct)
        {
            LinearLayout ll_colonneheader = group_header_struct.FindViewById<LinearLayout>(Resource.Id.ll_colonneheader);
            // A group shown as a map has no column section. check_mappa_CheckedChange applies the
            // same rule when the box is toggled.
            if (struct_gruppo.isMappa)
                ll_colonneheader.Visibility = ViewStates.Gone;
            else
                ll_colonneheader.Visibility = ViewStates.Visible;
            LinearLayout ll_column_list = group_header_struct.FindViewById<LinearLayout>(Resource.Id.ll_column_list);
            ImageButton btn_gruppo_expand_collapse_columns = group_header_struct.FindViewById<ImageButton>(Resource.Id.btn_gruppo_expand_collapse_columns);
            // The Tag text "expande"/"collapse" is the expand state that btn_expand_columns_Click
            // reads and toggles. It has to be set here because the button is newly inflated on
            // every rebuild.
            if (ExpandGroup == i && gruppo_da_espandere == TypeExpand.COLONNE)
            {
                btn_gruppo_expand_collapse_columns.Tag = "expande";
                ll_column_list.Visibility = ViewStates.Visible;
            }
            else
            {
                btn_gruppo_expand_collapse_columns.Tag = "collapse";
                ll_column_list.Visibility = ViewStates.Gone;
            }
            btn_gruppo_expand_collapse_columns.Click += new EventHandler(btn_expand_columns_Click);

            View row_column = LayoutInflater.Inflate(Resource.Layout.item_configurazione_schede_colonne_add, null);
            // Add rows are tagged "id_group_" plus the group index, for example "id_group_3". The
            // add and cancel handlers strip the prefix to get 3.
            row_column.Tag = "id_group_" + i;
            ll_column_list.AddView(row_column);
            Spinner sp_column_as_add = row_column.FindViewById<Spinner>(Resource.Id.sp_column_as_add);
            EditText editTxt_column_as_add = row_column.FindViewById<EditText>(Resource.Id.editTxt_column_as);
            Spinner sp_column_format_add = row_column.FindViewById<Spinner>(Resource.Id.sp_column_format);
            ImageButton button_column_add = row_column.FindViewById<ImageButton>(Resource.Id.button_column_add);
            ImageButton button_column_add_annulla = row_column.FindViewById<ImageButton>(Resource.Id.button_column_add_annulla);

            // "seleziona" sits at position 0, so real column names start at 1. The add handler
            // rejects position 0 or below. colonne_query_base holds only columns not yet
            // configured, because adding moves a name out of it and deleting puts it back.
            List<string> list_column_new = new List<string>();
            list_column_new.Add("seleziona");
            list_column_new.AddRange(struct_gruppo.colonne_query_base);
            ArrayAdapter adapter_column_new = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, list_column_new.ToArray());
            adapter_column_new.SetDropDownViewResource(Resource.Layout.gridview_rowlayout);
            sp_column_as_add.Adapter = adapter_column_new;
            sp_column_as_add.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(colonne_new_ItemSelected);

            editTxt_column_as_add.Text = "";
            // Built from FormatColumn in order, so the selected position of this spinner is also
            // an index into FormatColumn.
            ArrayAdapter adapter_type = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, FormatColumn.Select(se => se.description).ToArray());
            adapter_type.SetDropDownViewResource(Resource.Layout.gridview_rowlayout);
            sp_column_format_add.Adapter = adapter_type;
            button_column_add_annulla.Click += new EventHandler(button_column_add_annulla_Click);
            button_column_add.Click += new EventHandler(button_column_add_Click);

            for (int c = 0; c < struct_gruppo.colonne_configurate.Count; c++)
            {
                MeldaVia.ZE_View.COLUMNS_AS colonna = struct_gruppo.colonne_configurate[c];
                View row_column_mod = LayoutInflater.Inflate(Resource.Layout.item_configurazione_schede_colonne_mod, null);
                // A configured column row is tagged with the column name and the group, for
                // example "colonna_CITTA_id_group_3". Every edit, move and delete handler parses
                // the name and the index back out of this format.
                row_column_mod.Tag = "colonna_" + colonna.column + "_id_group_" + i;
                ll_column_list.AddView(row_column_mod);
                TextView textView_column_column = row_column_mod.FindViewById<TextView>(Resource.Id.txtvw_column);
                EditText editTxt_column_as = row_column_mod.FindViewById<EditText>(Resource.Id.editTxt_column_as);
                Spinner sp_column_format = row_column_mod.FindViewById<Spinner>(Resource.Id.sp_column_format);
                ImageButton button_column_elimina = row_column_mod.FindViewById<ImageButton>(Resource.Id.button_column_elimina);
                ImageButton button_column_sposta = row_column_mod.FindViewById<ImageButton>(Resource.Id.button_column_sposta);

                textView_column_column.Text = colonna.column;
                editTxt_column_as.Text = colonna.description;
                editTxt_column_as.TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(column_as_TextChanged);
                ArrayAdapter adapter_type_mod = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, FormatColumn.Select(se => se.description).ToArray());
                adapter_type_mod.SetDropDownViewResource(Resource.Layout.gridview_rowlayout);
                sp_column_format.Adapter = adapter_type_mod;
                // Preselects the format whose link_type matches the stored one, by position in
                // FormatColumn.
                sp_column_format.SetSelection(FormatColumn.FindIndex(fi => fi.link_type == colonna.link_type));
                sp_column_format.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(format_ItemSelected);
                button_column_elimina.Click += new EventHandler(button_column_elimina_Click);
                button_column_sposta.Click += new EventHandler(button_column_sposta_Click);
            }
        }
        /// <summary>
        /// When a real column is picked in the add row, its name is copied into the alias field as
        /// a default label. The placeholder at position 0 leaves the field unchanged.
        /// </summary>
        private void colonne_new_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner view = (Spinner)sender;
            if (view == null)
                return;
            // The spinner sits two levels below the row whose views are searched. Every handler in
            // this class relies on the same two-parent nesting in the item layouts.
            View row_column = view.Parent.Parent as View;
            if (view.SelectedItemPosition > 0)
            {
                string selectVal = view.GetItemAtPosition(view.SelectedItemPosition).ToString();
                EditText editTxt_column_as_add = row_column.FindViewById<EditText>(Resource.Id.editTxt_column_as);
                editTxt_column_as_add.Text = selectVal;
            }
        }
        #endregion

        #region OPERAZIONE FILTRI
        /// <summary>
        /// Same layout as the column section, applied to filters. Each filter is a column name plus
        /// a value, and the whole section is visible only for Tabellare groups. Columns offered for
        /// a new filter come from colonne_query_base_filtri.
        /// </summary>
        private void loadFiltriGruppo(int ExpandGroup, TypeExpand gruppo_da_espandere, int i, MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT struct_gruppo, View group_header_struct)
        {
            LinearLayout ll_filtriheader = group_header_struct.FindViewById<LinearLayout>(Resource.Id.ll_filtriheader);
            if (struct_gruppo.Tabellare)
                ll_filtriheader.Visibility = ViewStates.Visible;
            else
                ll_filtriheader.Visibility = ViewStates.Gone;
            LinearLayout ll_filtrilist = group_header_struct.FindViewById<LinearLayout>(Resource.Id.ll_filtrilist);
            ImageButton btn_gruppo_expand_collapse_filtro = group_header_struct.FindViewById<ImageButton>(Resource.Id.btn_gruppo_expand_collapse_filtro);
            if (ExpandGroup == i && gruppo_da_espandere == TypeExpand.FILTRI)
            {
                btn_gruppo_expand_collapse_filtro.Tag = "expande";
                ll_filtrilist.Visibility = ViewStates.Visible;
            }
            else
            {
                btn_gruppo_expand_collapse_filtro.Tag = "collapse";
                ll_filtrilist.Visibility = ViewStates.Gone;
            }
            btn_gruppo_expand_collapse_filtro.Click += new EventHandler(btn_expand_filtri_Click);

            View row_filtro = LayoutInflater.Inflate(Resource.Layout.item_configurazione_schede_filtro_add, null);
            row_filtro.Tag = "id_group_" + i;
            ll_filtrilist.AddView(row_filtro);
            Spinner sp_filtro_add_colonna = row_filtro.FindViewById<Spinner>(Resource.Id.sp_filtro_add_colonna);
            EditText editTxt_filtro_add_valore = row_filtro.FindViewById<EditText>(Resource.Id.editTxt_filtro_mod_valore);
            ImageButton button_filtro_add = row_filtro.FindViewById<ImageButton>(Resource.Id.button_filtro_add);
            ImageButton button_filtro_add_annulla = row_filtro.FindViewById<ImageButton>(Resource.Id.button_filtro_add_annulla);

            List<string> list_filtri_new = new List<string>();
            list_filtri_new.Add("seleziona");
            list_filtri_new.AddRange(struct_gruppo.colonne_query_base_filtri);
            ArrayAdapter adapter_filtro_new = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, list_filtri_new.ToArray());
            adapter_filtro_new.SetDropDownViewResource(Resource.Layout.gridview_rowlayout);
            sp_filtro_add_colonna.Adapter = adapter_filtro_new;
            editTxt_filtro_add_valore.Text = "";
            button_filtro_add.Click += new EventHandler(button_filtro_add_Click);
            button_filtro_add_annulla.Click += new EventHandler(button_filtro_add_annulla_Click);

            for (int c = 0; c < struct_gruppo.filtri.filtro.Count; c++)
            {
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_FILTRO filtro = struct_gruppo.filtri.filtro[c];
                View row_column_mod = LayoutInflater.Inflate(Resource.Layout.item_configurazione_schede_filtro_mod, null);
                row_column_mod.Tag = "colonna_" + filtro.colonna + "_id_group_" + i;
                ll_filtrilist.AddView(row_column_mod);
                TextView txtvw_colonna_filtro = row_column_mod.FindViewById<TextView>(Resource.Id.txtvw_column);
                TextView editTxt_filtro_mod_valore = row_column_mod.FindViewById<EditText>(Resource.Id.editTxt_filtro_mod_valore);
                ImageButton button_filtro_elimina = row_column_mod.FindViewById<ImageButton>(Resource.Id.button_filtro_elimina);
                txtvw_colonna_filtro.Text = filtro.colonna;
                editTxt_filtro_mod_valore.Text = filtro.valore;
                editTxt_filtro_mod_valore.TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(valore_filtro_mod_TextChanged);
                button_filtro_elimina.Click += new EventHandler(button_filtro_elimina_Click);
            }
        }
        #endregion

        #region OPERAZIONE ORDINAMENTI COLONNE
        /// <summary>
        /// Same layout as the column section, applied to sort rules. Each rule is a column name
        /// plus a sort type from TipiOrdinamento, and the section is visible only for Tabellare
        /// groups. Columns offered come from colonne_query_base_ordinamento.
        /// </summary>
        private void loadOrdinamentiColonne(int ExpandGroup, TypeExpand gruppo_da_espandere, int i, MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT struct_gruppo, View group_header_struct)
        {
            LinearLayout ll_ordineheader = group_header_struct.FindViewById<LinearLayout>(Resource.Id.ll_ordineheader);
            if (struct_gruppo.Tabellare)
                ll_ordineheader.Visibility = ViewStates.Visible;
            else
                ll_ordineheader.Visibility = ViewStates.Gone;
            LinearLayout ll_ordinelist = group_header_struct.FindViewById<LinearLayout>(Resource.Id.ll_ordinelist);
            ImageButton btn_gruppo_expand_collapse_ordine = group_header_struct.FindViewById<ImageButton>(Resource.Id.btn_gruppo_expand_collapse_ordine);
            if (ExpandGroup == i && gruppo_da_espandere == TypeExpand.ORDININAMENTI)
            {
                btn_gruppo_expand_collapse_ordine.Tag = "expande";
                ll_ordinelist.Visibility = ViewStates.Visible;
            }
            else
            {
                btn_gruppo_expand_collapse_ordine.Tag = "collapse";
                ll_ordinelist.Visibility = ViewStates.Gone;
            }
            btn_gruppo_expand_collapse_ordine.Click += new EventHandler(btn_expand_ordinamenti_Click);

            View row_ordine = LayoutInflater.Inflate(Resource.Layout.item_configurazione_schede_ordine_add, null);
            row_ordine.Tag = "id_group_" + i;
            ll_ordinelist.AddView(row_ordine);
            Spinner sp_ordine_add_colonna = row_ordine.FindViewById<Spinner>(Resource.Id.sp_ordine_add_colonna);
            Spinner sp_ordine_add_tipo = row_ordine.FindViewById<Spinner>(Resource.Id.sp_ordine_mod_tipo);
            ImageButton button_ordinamento_add = row_ordine.FindViewById<ImageButton>(Resource.Id.button_ordinamento_add);
            ImageButton button_ordinamento_add_annulla = row_ordine.FindViewById<ImageButton>(Resource.Id.button_ordinamento_add_annulla);

            List<string> list_ordinamento_new = new List<string>();
            list_ordinamento_new.Add("seleziona");
            list_ordinamento_new.AddRange(struct_gruppo.colonne_query_base_ordinamento);
            ArrayAdapter adapter_ordinamento_new = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, list_ordinamento_new.ToArray());
            adapter_ordinamento_new.SetDropDownViewResource(Resource.Layout.gridview_rowlayout);
            sp_ordine_add_colonna.Adapter = adapter_ordinamento_new;
            ArrayAdapter tipi_ordinamento = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, this.TipiOrdinamento.ToArray());
            tipi_ordinamento.SetDropDownViewResource(Resource.Layout.gridview_rowlayout);
            sp_ordine_add_tipo.Adapter = tipi_ordinamento;
            button_ordinamento_add.Click += new EventHandler(button_ordinamento_add_Click);
            button_ordinamento_add_annulla.Click += new EventHandler(button_ordinamento_add_annulla_Click);

            for (int c = 0; c < struct_gruppo.ordinamenti.ordinamento.Count; c++)
            {
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_ORDINAMENTO ordinamento = struct_gruppo.ordinamenti.ordinamento[c];
                View row_ordinamento_mod = LayoutInflater.Inflate(Resource.Layout.item_configurazione_schede_ordine_mod, null);
                row_ordinamento_mod.Tag = "colonna_" + ordinamento.colonna + "_id_group_" + i;
                ll_ordinelist.AddView(row_ordinamento_mod);
                TextView txtvw_colonna_ordine = row_ordinamento_mod.FindViewById<TextView>(Resource.Id.txtvw_column);
                Spinner editTxt_ordine_mod_tipo = row_ordinamento_mod.FindViewById<Spinner>(Resource.Id.sp_ordine_mod_tipo);
                ImageButton button_ordine_elimina = row_ordinamento_mod.FindViewById<ImageButton>(Resource.Id.button_ordine_elimina);
                txtvw_colonna_ordine.Text = ordinamento.colonna;
                ArrayAdapter tipi_ordinamento_mod = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, this.TipiOrdinamento.ToArray());
                tipi_ordinamento_mod.SetDropDownViewResource(Resource.Layout.gridview_rowlayout);
                editTxt_ordine_mod_tipo.Adapter = tipi_ordinamento_mod;
                // Preselects the spinner entry whose text equals the stored sort type.
                editTxt_ordine_mod_tipo.SetSelection(this.TipiOrdinamento.FindIndex(fi => fi == ordinamento.tipo));
                editTxt_ordine_mod_tipo.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(tipo_ordinamento_ItemSelected);
                button_ordine_elimina.Click += new EventHandler(button_ordinamento_elimina_Click);

            }
        }
        #endregion

        #region OPERAZIONE COLONNE
        /// <summary>
        /// Adds the column picked in the add row to the group. The alias is taken from the text
        /// field and the format from the parallel FormatColumn entry. The name is removed from the
        /// available columns so it cannot be offered twice. The rebuild opens this group's column
        /// list so the new row is visible.
        /// </summary>
        private void button_column_add_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_column = but.Parent.Parent as View;
                Spinner sp_column_as_add = row_column.FindViewById<Spinner>(Resource.Id.sp_column_as_add);
                EditText editTxt_column_as_add = row_column.FindViewById<EditText>(Resource.Id.editTxt_column_as);
                Spinner sp_column_format_add = row_column.FindViewById<Spinner>(Resource.Id.sp_column_format);
                if (sp_column_as_add.SelectedItemPosition <= 0)
                {
                    var transaction = this.FragmentManager.BeginTransaction();
                    Core.AlertMessage.ShowDialog("Selezionare una colonna da aggiungere nel gruppo", transaction, Core.AlertMessage.TipoAlert.Errore);
                    return;
                }

                // The group index comes from the add-row tag: "id_group_3" becomes 3.
                int gruppo_index = Convert.ToInt32(row_column.Tag.ToString().Replace("id_group_", ""));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                MeldaVia.ZE_View.COLUMNS_AS colonna_new = new MeldaVia.ZE_View.COLUMNS_AS();
                colonna_new.column = sp_column_as_add.GetItemAtPosition(sp_column_as_add.SelectedItemPosition).ToString();
                colonna_new.description = editTxt_column_as_add.Text;
                colonna_new.link_type = FormatColumn[sp_column_format_add.SelectedItemPosition].link_type;
                gruppo.colonne_configurate.Add(colonna_new);
                gruppo.colonne_query_base.Remove(colonna_new.column);
                this.struct_gruppi[gruppo_index] = gruppo;
                CaricaConfigurazione(gruppo_index, TypeExpand.COLONNE);
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Only resets the add row's inputs to the placeholder, an empty alias and the first
        /// format. Nothing in struct_gruppi changes and no rebuild is needed.
        /// </summary>
        private void button_column_add_annulla_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_column = but.Parent.Parent as View;
                Spinner sp_column_as_add = row_column.FindViewById<Spinner>(Resource.Id.sp_column_as_add);
                EditText editTxt_column_as_add = row_column.FindViewById<EditText>(Resource.Id.editTxt_column_as);
                Spinner sp_column_format_add = row_column.FindViewById<Spinner>(Resource.Id.sp_column_format);
                sp_column_as_add.SetSelection(0);
                editTxt_column_as_add.Text = "";
                sp_column_format_add.SetSelection(0);
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region OPERAZIONE FILTRI
        /// <summary>
        /// Adds a filter on the selected column with the typed value, which may be empty. The
        /// column is removed from colonne_query_base_filtri, and the rebuild opens this group's
        /// filter list.
        /// </summary>
        private void button_filtro_add_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_column = but.Parent.Parent as View;
                Spinner sp_filtro_add_colonna = row_column.FindViewById<Spinner>(Resource.Id.sp_filtro_add_colonna);
                EditText editTxt_filtro_add_valore = row_column.FindViewById<EditText>(Resource.Id.editTxt_filtro_mod_valore);
                if (sp_filtro_add_colonna.SelectedItemPosition <= 0)
                {
                    var transaction = this.FragmentManager.BeginTransaction();
                    Core.AlertMessage.ShowDialog("Selezionare una colonna da aggiungere nel filtro", transaction, Core.AlertMessage.TipoAlert.Errore);
                    return;
                }

                int gruppo_index = Convert.ToInt32(row_column.Tag.ToString().Replace("id_group_", ""));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_FILTRO colonna_filtro = new MeldaVia.ZE_View.STDT_VIEWGRUPPO_FILTRO();
                colonna_filtro.colonna = sp_filtro_add_colonna.GetItemAtPosition(sp_filtro_add_colonna.SelectedItemPosition).ToString();
                colonna_filtro.valore = editTxt_filtro_add_valore.Text;
                gruppo.filtri.filtro.Add(colonna_filtro);
                gruppo.colonne_query_base_filtri.Remove(colonna_filtro.colonna);
                this.struct_gruppi[gruppo_index] = gruppo;
                CaricaConfigurazione(gruppo_index, TypeExpand.FILTRI);
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Clears the filter add row without touching the model.
        /// </summary>
        private void button_filtro_add_annulla_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_column = but.Parent.Parent as View;
                Spinner sp_filtro_add_colonna = row_column.FindViewById<Spinner>(Resource.Id.sp_filtro_add_colonna);
                EditText editTxt_filtro_add_valore = row_column.FindViewById<EditText>(Resource.Id.editTxt_filtro_mod_valore);
                sp_filtro_add_colonna.SetSelection(0);
                editTxt_filtro_add_valore.Text = "";
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region OPERAZIONE ORDINAMENTI COLONNE

        /// <summary>
        /// Adds a sort rule on the selected column. The type is read from TipiOrdinamento at the
        /// type spinner's position, because that spinner is built from the same list. The column
        /// leaves colonne_query_base_ordinamento, and the rebuild opens the sort list.
        /// </summary>
        private void button_ordinamento_add_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_ordinamento = but.Parent.Parent as View;
                Spinner sp_ordine_add_colonna = row_ordinamento.FindViewById<Spinner>(Resource.Id.sp_ordine_add_colonna);
                Spinner sp_ordine_add_tipo = row_ordinamento.FindViewById<Spinner>(Resource.Id.sp_ordine_mod_tipo);
                if (sp_ordine_add_colonna.SelectedItemPosition <= 0)
                {
                    var transaction = this.FragmentManager.BeginTransaction();
                    Core.AlertMessage.ShowDialog("Selezionare una colonna da aggiungere nell'ordinamento del gruppo", transaction, Core.AlertMessage.TipoAlert.Errore);
                    return;
                }

                int gruppo_index = Convert.ToInt32(row_ordinamento.Tag.ToString().Replace("id_group_", ""));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_ORDINAMENTO colonna_ordinamento = new MeldaVia.ZE_View.STDT_VIEWGRUPPO_ORDINAMENTO();
                colonna_ordinamento.colonna = sp_ordine_add_colonna.GetItemAtPosition(sp_ordine_add_colonna.SelectedItemPosition).ToString();
                colonna_ordinamento.tipo = this.TipiOrdinamento[sp_ordine_add_tipo.SelectedItemPosition];
                gruppo.ordinamenti.ordinamento.Add(colonna_ordinamento);
                gruppo.colonne_query_base_ordinamento.Remove(colonna_ordinamento.colonna);
                this.struct_gruppi[gruppo_index] = gruppo;
                CaricaConfigurazione(gruppo_index, TypeExpand.ORDININAMENTI);
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Resets both sort add spinners to their first entry without touching the model.
        /// </summary>
        private void button_ordinamento_add_annulla_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_ordinamento = but.Parent.Parent as View;
                Spinner sp_ordine_add_colonna = row_ordinamento.FindViewById<Spinner>(Resource.Id.sp_ordine_add_colonna);
                Spinner sp_ordine_add_tipo = row_ordinamento.FindViewById<Spinner>(Resource.Id.sp_ordine_mod_tipo);
                sp_ordine_add_colonna.SetSelection(0);
                sp_ordine_add_tipo.SetSelection(0);
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region COLONNE 1
        /// <summary>
        /// Starts a column move: it records the group, the column's index and the option list, then
        /// opens an option dialog. ConfermaSelezioneSposta does the reordering once a target is
        /// chosen.
        /// </summary>
        private void button_column_sposta_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_column = but.Parent.Parent as View;
                // Example: the tag "colonna_CITTA_id_group_3" becomes "CITTA_id_group_3" after
                // Replace. Cutting at "_id_group_" gives the name "CITTA", and the text after the
                // marker gives the index 3.
                string nome_colonna = row_column.Tag.ToString().Replace("colonna_", ""); ;
                nome_colonna = nome_colonna.Substring(0, nome_colonna.ToString().IndexOf("_id_group_"));
                int gruppo_index = Convert.ToInt32(row_column.Tag.ToString().Substring(row_column.Tag.ToString().IndexOf("_id_group_") + "_id_group_".Length));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                if (gruppo != null)
                {
                    int colonna_index = gruppo.colonne_configurate.FindIndex(fi => fi.column == nome_colonna);
                    if (colonna_index >= 0)
                    {
                        this.list_colonne_sposta_prima = gruppo.colonne_configurate.FindAll(fi => fi.column != nome_colonna).ToList();
                        // The final option has a null column, which marks "move to the end" for
                        // ConfermaSelezioneSposta.
                        this.list_colonne_sposta_prima.Add(new MeldaVia.ZE_View.COLUMNS_AS() { column = null, description = "(sposta alla fine)" });
                        this.gruppo_index_sposta_colonne = gruppo_index;
                        this.column_index_sposta = colonna_index;
                        var transaction = this.FragmentManager.BeginTransaction();
                        Core.AlertMessage.ShowDialog("Sposta " + gruppo.colonne_configurate[colonna_index].description + " prima della colonna", transaction, Core.AlertMessage.TipoAlert.Option, ConfermaSelezioneSposta, null, this.list_colonne_sposta_prima.Select(se => se.description).ToArray(), "");
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Rebuilds colonne_configurate with the moved column placed before the chosen one. Dialog
        /// option k matches original index k when k is below the moved index, and k+1 otherwise,
        /// because the moved column is missing from the options. Example: columns [A,B,C,D], move B
        /// (index 1). Options are [A,C,D,end]. Picking A (0) gives [B,A,C,D], D (2 → 3) gives
        /// [A,C,B,D], and end gives [A,C,D,B].
        /// </summary>
        private void ConfermaSelezioneSposta(object s, DialogClickEventArgs e)
        {
            // AlertMessage exposes the chosen option through OptionSelect, and a negative value
            // means nothing was chosen, so nothing happens.
            int opzione_selezionata = Core.AlertMessage.OptionSelect;
            if (opzione_selezionata >= 0)
            {
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[this.gruppo_index_sposta_colonne];
                List<MeldaVia.ZE_View.COLUMNS_AS> colonna_new = new List<MeldaVia.ZE_View.COLUMNS_AS>();
                // An option index equal to the moved column's index names the column just after
                // it. B is already in place there, so the list is left unchanged; only the rebuild
                // below runs.
                if (this.column_index_sposta != opzione_selezionata)
                {
                    if (this.list_colonne_sposta_prima[opzione_selezionata].column == null)
                    {
                        for (int i = 0; i < gruppo.colonne_configurate.Count; i++)
                        {
                            if (i != this.column_index_sposta)
                                colonna_new.Add(gruppo.colonne_configurate[i]);
                        }
                        colonna_new.Add(gruppo.colonne_configurate[this.column_index_sposta]);
                    }
                    else
                    {
                        for (int i = 0; i < gruppo.colonne_configurate.Count; i++)
                        {
                            if (i != this.column_index_sposta)
                            {
                                // Turns the option index back into an index in
                                // colonne_configurate. When i reaches that index, the moved column
                                // is written first and column i after it.
                                int pos = opzione_selezionata;
                                if (opzione_selezionata > this.column_index_sposta)
                                    pos = opzione_selezionata + 1;
                                if (i == pos)
                                    colonna_new.Add(gruppo.colonne_configurate[this.column_index_sposta]);
                                colonna_new.Add(gruppo.colonne_configurate[i]);
                            }
                        }
                    }
                    // The reordered items are copied into a new list on the stored group,
                    // replacing the old order.
                    this.struct_gruppi[this.gruppo_index_sposta_colonne].colonne_configurate = new List<MeldaVia.ZE_View.COLUMNS_AS>();
                    foreach (MeldaVia.ZE_View.COLUMNS_AS item in colonna_new)
                    {
                        this.struct_gruppi[this.gruppo_index_sposta_colonne].colonne_configurate.Add(item);
                    }
                }
                CaricaConfigurazione(this.gruppo_index_sposta_colonne, TypeExpand.COLONNE);
            }
        }

        /// <summary>
        /// Deletes a configured column and puts its name back in colonne_query_base, so the add
        /// spinner offers it again after the rebuild.
        /// </summary>
        private void button_column_elimina_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_column = but.Parent.Parent as View;
                string nome_colonna = row_column.Tag.ToString().Replace("colonna_", ""); ;
                nome_colonna = nome_colonna.Substring(0, nome_colonna.ToString().IndexOf("_id_group_"));
                int gruppo_index = Convert.ToInt32(row_column.Tag.ToString().Substring(row_column.Tag.ToString().IndexOf("_id_group_") + "_id_group_".Length));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                if (gruppo != null)
                {
                    int colonna_index = gruppo.colonne_configurate.FindIndex(fi => fi.column == nome_colonna);
                    if (colonna_index >= 0)
                    {
                        gruppo.colonne_configurate.RemoveAt(colonna_index);
                        gruppo.colonne_query_base.Add(nome_colonna);
                        CaricaConfigurazione(gruppo_index, TypeExpand.COLONNE);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region FILTRI button elimina
        /// <summary>
        /// Deletes the first filter on the parsed column and returns the column to the filter
        /// candidates, so it can be filtered again.
        /// </summary>
        private void button_filtro_elimina_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_column = but.Parent.Parent as View;
                string nome_colonna = row_column.Tag.ToString().Replace("colonna_", ""); ;
                nome_colonna = nome_colonna.Substring(0, nome_colonna.ToString().IndexOf("_id_group_"));
                int gruppo_index = Convert.ToInt32(row_column.Tag.ToString().Substring(row_column.Tag.ToString().IndexOf("_id_group_") + "_id_group_".Length));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                if (gruppo != null)
                {
                    int filtro_index = gruppo.filtri.filtro.FindIndex(fi => fi.colonna == nome_colonna);
                    if (filtro_index >= 0)
                    {
                        gruppo.filtri.filtro.RemoveAt(filtro_index);
                        gruppo.colonne_query_base_filtri.Add(nome_colonna);
                        CaricaConfigurazione(gruppo_index, TypeExpand.FILTRI);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region ORDINAMENTI COLONNE 3
        /// <summary>
        /// Deletes the first sort rule on the parsed column and returns the column to the sort
        /// candidates.
        /// </summary>
        private void button_ordinamento_elimina_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                ImageButton but = (ImageButton)sender;
                if (but == null)
                    return;
                View row_ordinamento = but.Parent.Parent as View;
                string nome_colonna = row_ordinamento.Tag.ToString().Replace("colonna_", ""); ;
                nome_colonna = nome_colonna.Substring(0, nome_colonna.ToString().IndexOf("_id_group_"));
                int gruppo_index = Convert.ToInt32(row_ordinamento.Tag.ToString().Substring(row_ordinamento.Tag.ToString().IndexOf("_id_group_") + "_id_group_".Length));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                if (gruppo != null)
                {
                    int ordinamento_index = gruppo.ordinamenti.ordinamento.FindIndex(fi => fi.colonna == nome_colonna);
                    if (ordinamento_index >= 0)
                    {
                        gruppo.ordinamenti.ordinamento.RemoveAt(ordinamento_index);
                        gruppo.colonne_query_base_ordinamento.Add(nome_colonna);
                        CaricaConfigurazione(gruppo_index, TypeExpand.ORDININAMENTI);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region HEADER
        /// <summary>
        /// Writes the group name into the model on every keystroke, with no rebuild. Rebuilding
        /// would remove the EditText being typed in.
        /// </summary>
        private void gruppo_header_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            EditText view = (EditText)sender;
            var row_header_group = view.Parent.Parent;
            int gruppo_index = Convert.ToInt32(view.Tag);
            MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
            if (gruppo != null)
            {
                gruppo.view_gruppo.descrizione = view.Text;
                this.struct_gruppi[gruppo_index] = gruppo;
            }
        }
        /// <summary>
        /// Stores the visibility flag of the group found by the checkbox's int Tag. It is written
        /// to file on the next save.
        /// </summary>
        private void check_visualizzato_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox view = (CheckBox)sender;
            var row_header_group = view.Parent.Parent;
            int gruppo_index = Convert.ToInt32(view.Tag);
            MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
            if (gruppo != null)
            {
                gruppo.view_gruppo.visualizzato = view.Checked;
                this.struct_gruppi[gruppo_index] = gruppo;
            }
        }
        /// <summary>
        /// Stores the hide-when-empty flag in the same way as the visibility checkbox.
        /// </summary>
        private void check_nascondi_se_vuoto_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox view = (CheckBox)sender;
            var row_header_group = view.Parent.Parent;
            int gruppo_index = Convert.ToInt32(view.Tag);
            MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
            if (gruppo != null)
            {
                gruppo.view_gruppo.nascondi_se_vuoto = view.Checked;
                this.struct_gruppi[gruppo_index] = gruppo;
            }
        }
        #endregion

        #region COLONNE 2
        /// <summary>
        /// Keeps the alias of a configured column in step with its text field, without a rebuild.
        /// The column is found by the name parsed from the row tag.
        /// </summary>
        private void column_as_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                EditText but = (EditText)sender;
                if (but == null)
                    return;
                View row_column = but.Parent.Parent as View;
                string nome_colonna = row_column.Tag.ToString().Replace("colonna_", ""); ;
                nome_colonna = nome_colonna.Substring(0, nome_colonna.ToString().IndexOf("_id_group_"));
                int gruppo_index = Convert.ToInt32(row_column.Tag.ToString().Substring(row_column.Tag.ToString().IndexOf("_id_group_") + "_id_group_".Length));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                if (gruppo != null)
                {
                    int colonna_index = gruppo.colonne_configurate.FindIndex(fi => fi.column == nome_colonna);
                    if (colonna_index >= 0)
                    {
                        MeldaVia.ZE_View.COLUMNS_AS column_struct = gruppo.colonne_configurate[colonna_index];
                        column_struct.description = but.Text;
                        gruppo.colonne_configurate[colonna_index] = column_struct;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region FILTRI COLONNA 2
        /// <summary>
        /// Keeps a filter's value in step with its text field. The filter is found by the column
        /// name in the row tag.
        /// </summary>
        private void valore_filtro_mod_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                EditText but = (EditText)sender;
                if (but == null)
                    return;
                View row_column = but.Parent.Parent as View;
                string nome_colonna = row_column.Tag.ToString().Replace("colonna_", ""); ;
                nome_colonna = nome_colonna.Substring(0, nome_colonna.ToString().IndexOf("_id_group_"));
                int gruppo_index = Convert.ToInt32(row_column.Tag.ToString().Substring(row_column.Tag.ToString().IndexOf("_id_group_") + "_id_group_".Length));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                if (gruppo != null)
                {
                    int colonna_index = gruppo.filtri.filtro.FindIndex(fi => fi.colonna == nome_colonna);
                    if (colonna_index >= 0)
                    {
                        MeldaVia.ZE_View.STDT_VIEWGRUPPO_FILTRO colonna_filtro = gruppo.filtri.filtro[colonna_index];
                        colonna_filtro.valore = but.Text;
                        gruppo.filtri.filtro[colonna_index] = colonna_filtro;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region COLONNA 3
        /// <summary>
        /// The position in the event is an index into FormatColumn, because the spinner's items
        /// were built from it in order.
        /// </summary>
        private void format_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                Spinner view = (Spinner)sender;
                if (view == null)
                    return;
                View row_column = view.Parent.Parent as View;
                string nome_colonna = row_column.Tag.ToString().Replace("colonna_", ""); ;
                nome_colonna = nome_colonna.Substring(0, nome_colonna.ToString().IndexOf("_id_group_"));
                int gruppo_index = Convert.ToInt32(row_column.Tag.ToString().Substring(row_column.Tag.ToString().IndexOf("_id_group_") + "_id_group_".Length));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                if (gruppo != null)
                {
                    int colonna_index = gruppo.colonne_configurate.FindIndex(fi => fi.column == nome_colonna);
                    if (colonna_index >= 0)
                    {
                        MeldaVia.ZE_View.COLUMNS_AS column_struct = gruppo.colonne_configurate[colonna_index];
                        column_struct.link_type = FormatColumn[(e).Position].link_type;
                        gruppo.colonne_configurate[colonna_index] = column_struct;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region ORDINAMENTI COLONNA 3
        /// <summary>
        /// The position in the event indexes TipiOrdinamento, the list this spinner was filled
        /// from.
        /// </summary>
        private void tipo_ordinamento_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                if (this.DisableFormatItemSelect)
                    return;
                Spinner view = (Spinner)sender;
                if (view == null)
                    return;
                View row_column = view.Parent.Parent as View;
                string nome_colonna = row_column.Tag.ToString().Replace("colonna_", ""); ;
                nome_colonna = nome_colonna.Substring(0, nome_colonna.ToString().IndexOf("_id_group_"));
                int gruppo_index = Convert.ToInt32(row_column.Tag.ToString().Substring(row_column.Tag.ToString().IndexOf("_id_group_") + "_id_group_".Length));
                MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
                if (gruppo != null)
                {
                    int ordinamento_index = gruppo.ordinamenti.ordinamento.FindIndex(fi => fi.colonna == nome_colonna);
                    if (ordinamento_index >= 0)
                    {
                        MeldaVia.ZE_View.STDT_VIEWGRUPPO_ORDINAMENTO ordinamento_struct = gruppo.ordinamenti.ordinamento[ordinamento_index];
                        ordinamento_struct.tipo = this.TipiOrdinamento[e.Position];
                        gruppo.ordinamenti.ordinamento[ordinamento_index] = ordinamento_struct;
                    }

                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region MAPPA 1
        /// <summary>
        /// Shows or hides the column section in place instead of rebuilding, using the same rule as
        /// loadColonneGruppo. The change reaches the file only when the groups are saved.
        /// </summary>
        private void check_mappa_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			CheckBox view = sender as CheckBox;
            View header_row = view.Parent.Parent as View;
            int gruppo_index = Convert.ToInt32(view.Tag);
			MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[gruppo_index];
			gruppo.isMappa = view.Checked;
            LinearLayout ll_colonneheader = header_row.FindViewById<LinearLayout>(Resource.Id.ll_colonneheader);
            if (gruppo.isMappa)
                ll_colonneheader.Visibility = ViewStates.Gone;
            else
                ll_colonneheader.Visibility = ViewStates.Visible;
            this.struct_gruppi[gruppo_index] = gruppo;
		}
        #endregion

        #region HEADER EXPAND / COLLAPSE COLONNE
        /// <summary>
        /// Toggles the column list by reading and flipping the button's Tag. A string stored as a
        /// Tag comes back as Java.Lang.String, hence the cast. The expand or collapse image is set
        /// only here, on a click.
        /// </summary>
        private void btn_expand_columns_Click(object sender, EventArgs e)
		{
			ImageButton but = sender as ImageButton;
            View rl_group_header = but.Parent.Parent as View;
            LinearLayout ll_column_list = rl_group_header.FindViewById<LinearLayout>(Resource.Id.ll_column_list);
            if (but == null)
				return;
			switch (((Java.Lang.String)but.Tag).ToString().ToLower())
			{
				case "collapse":
					but.Tag = "expande";
					but.SetImageResource(Resource.Drawable.expand);
					ll_column_list.Visibility = ViewStates.Visible;
					break;
				case "expande":
					but.Tag = "collapse";
					but.SetImageResource(Resource.Drawable.collapse);
					ll_column_list.Visibility = ViewStates.Gone;
					break;
			}
        }
        #endregion 

        #region HEADER EXPAND / COLLAPSE FILTRI
        /// <summary>
        /// Same Tag-driven toggle as the column section, for the filter list.
        /// </summary>
        private void btn_expand_filtri_Click(object sender, EventArgs e)
        {
            ImageButton but = sender as ImageButton;
            View header_row = but.Parent.Parent as View;
            LinearLayout ll_filtrilist = header_row.FindViewById<LinearLayout>(Resource.Id.ll_filtrilist);
            if (but == null)
                return;
            switch (((Java.Lang.String)but.Tag).ToString().ToLower())
            {
                case "collapse":
                    but.Tag = "expande";
                    but.SetImageResource(Resource.Drawable.expand);
                    ll_filtrilist.Visibility = ViewStates.Visible;
                    break;
                case "expande":
                    but.Tag = "collapse";
                    but.SetImageResource(Resource.Drawable.collapse);
                    ll_filtrilist.Visibility = ViewStates.Gone;
                    break;
            }
        }
        #endregion

        #region HEADER EXPAND / COLLAPSE ORDINAMENTI COLONNE
        /// <summary>
        /// Same Tag-driven toggle as the column section, for the sort list.
        /// </summary>
        private void btn_expand_ordinamenti_Click(object sender, EventArgs e)
        {
            ImageButton but = sender as ImageButton;
            View header_row = but.Parent.Parent as View;
            LinearLayout ll_ordinelist = header_row.FindViewById<LinearLayout>(Resource.Id.ll_ordinelist);
            if (but == null)
                return;
            switch (((Java.Lang.String)but.Tag).ToString().ToLower())
            {
                case "collapse":
                    but.Tag = "expande";
                    but.SetImageResource(Resource.Drawable.expand);
                    ll_ordinelist.Visibility = ViewStates.Visible;
                    break;
                case "expande":
                    but.Tag = "collapse";
                    but.SetImageResource(Resource.Drawable.collapse);
                    ll_ordinelist.Visibility = ViewStates.Gone;
                    break;
            }
        }
        #endregion

        #region HEADER ELIMINA GRUPPO

        /// <summary>
        /// Removes the group and saves at once. The rebuild inside SalvaGruppi gives the remaining
        /// groups new indices in their Tags. The transaction is created before the try so the catch
        /// block can show the error dialog.
        /// </summary>
        private void button_gruppo_elimina_Click(object sender, EventArgs e)
        {
            var transaction = this.FragmentManager.BeginTransaction();
            try
            {
                ImageButton but = sender as ImageButton;
                if (but == null)
                    return;
                int gruppo_index = Convert.ToInt32(but.Tag);
                this.struct_gruppi.RemoveAt(gruppo_index);
                this.SalvaGruppi();
            }
            catch (System.Exception ex)
            {
                Core.AlertMessage.ShowDialog("Errore durante l'eliminazione del gruppo:" + ex.Message, transaction, Core.AlertMessage.TipoAlert.Errore);
            }
        }
        #endregion

        #region HEADER SPOSTA GRUPPO
        /// <summary>
        /// The button's int Tag is the group's index in struct_gruppi. Moving down always has a
        /// following group, because the last group's down button is hidden.
        /// </summary>
        private void button_ordine_down_Click(object sender, EventArgs e)
        {
            ImageButton but = sender as ImageButton;
            if (but == null)
                return;
            SpostaOrdine(Convert.ToInt32(but.Tag), SpostaOperazione.DOWN);
        }
        private void button_ordine_up_Click(object sender, EventArgs e)
        {
            ImageButton but = sender as ImageButton;
            if (but == null)
                return;
            SpostaOrdine(Convert.ToInt32(but.Tag), SpostaOperazione.UP);
        }
        enum SpostaOperazione
        {
            DOWN,
            UP
        }
        /// <summary>
        /// Swaps the ordine values of the group and its neighbour, leaving both at the same list
        /// positions, then saves and rebuilds. Example: index 1 with ordine 1 moved DOWN against
        /// index 2 with ordine 2 leaves index 1 with ordine 2 and index 2 with ordine 1.
        /// </summary>
        private void SpostaOrdine(int index_object, SpostaOperazione operazione)
        {
            MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo_selected = this.struct_gruppi[index_object];
            // This instance is only a default. Both calls from the buttons pass UP or DOWN, so it
            // is always replaced by the neighbour.
            MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo_Inverted = new MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT();
            if (operazione == SpostaOperazione.DOWN)
                gruppo_Inverted = this.struct_gruppi[index_object + 1];
            if (operazione == SpostaOperazione.UP)
                gruppo_Inverted = this.struct_gruppi[index_object - 1];
            int ssap = gruppo_Inverted.view_gruppo.ordine;
            gruppo_Inverted.view_gruppo.ordine = gruppo_selected.view_gruppo.ordine;
            gruppo_selected.view_gruppo.ordine = ssap;
            this.struct_gruppi[index_object] = gruppo_selected;
            if (operazione == SpostaOperazione.DOWN)
                this.struct_gruppi[index_object + 1] = gruppo_Inverted;
            if (operazione == SpostaOperazione.UP)
                this.struct_gruppi[index_object - 1] = gruppo_Inverted;
            this.SalvaGruppi();
        }
        #endregion

        /// <summary>
        /// Writes struct_gruppi to the view file and rebuilds with every section collapsed. The
        /// list is passed by ref, so SaveStructView may replace the list this field points to.
        /// </summary>
        private void SalvaGruppi()
        {
            MeldaVia.ZE_View.SaveStructView(Core.PublicData.getPathFileViewClienti(), ref this.struct_gruppi);
            CaricaConfigurazione(-1, TypeExpand.COLONNE);
        }

        /// <summary>
        /// Copies each header's text into its group, then saves. A blank or whitespace-only name
        /// shows an error and returns before SalvaGruppi, so nothing is written to the file. Names
        /// already copied stay in memory.
        /// </summary>
        private void SalvataggioCompletoGruppi()
        {
            var transaction = this.FragmentManager.BeginTransaction();
            try
            {
                LinearLayout rl_gruppi = FindViewById<LinearLayout>(Resource.Id.ll_gruppi);
                for (int i = 0; i < this.struct_gruppi.Count; i++)
                {
                    MeldaVia.ZE_View.STDT_VIEWGRUPPO_STRUCT gruppo = this.struct_gruppi[i];
                    // Finds the header row through the string Tag that CaricaConfigurazione set to
                    // the group index.
                    View row_group_header = rl_gruppi.FindViewWithTag(i.ToString());
                    EditText editTxt_Gruppo_Header_Name = row_group_header.FindViewById<EditText>(Resource.Id.editTxt_Gruppo_Header_Name);
                    if (editTxt_Gruppo_Header_Name.Text.Trim().Length == 0)
                    {
                        Core.AlertMessage.ShowDialog("Inserire una descrizione per i gruppo", transaction, Core.AlertMessage.TipoAlert.Errore);
                        return;
                    }
                    gruppo.view_gruppo.descrizione = editTxt_Gruppo_Header_Name.Text;
                }
                this.SalvaGruppi();
            }
            catch (System.Exception ex)
            {
                Core.AlertMessage.ShowDialog("Errore durante il salvataggio:" + ex.Message, transaction, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Step one of adding a group: the user picks the base query for the new group. The choice
        /// arrives in ConfermaSelezioneQueryBaseNuovoGruppo.
        /// </summary>
        private void NuovoGruppo()
        {
            var transaction = this.FragmentManager.BeginTransaction();

            string[] elementi = MeldaVia.ZE_View.getListQueryBase(MeldaVia.ZE_View.TipoView.ANAGRAFE).ToArray();
            Core.AlertMessage.ShowDialog("Seleziona la query base del nuovo gruppo da generare", transaction, Core.AlertMessage.TipoAlert.Option, ConfermaSelezioneQueryBaseNuovoGruppo, null, elementi, "");
        }

        /// <summary>
        /// Step two: it stores the chosen base query. With no groups the new one goes in at
        /// position 0 and is saved right away. Otherwise it asks where to insert, offering every
        /// group name plus an end marker as the last option.
        /// </summary>
        private void ConfermaSelezioneQueryBaseNuovoGruppo(object s, DialogClickEventArgs e)
        {
            int opzione_selezionata = Core.AlertMessage.OptionSelect;
            if (opzione_selezionata >= 0)
            {
                // The dialog index is applied to a new call of getListQueryBase with the same view
                // type that filled the options in NuovoGruppo.
                this.query_base_new = MeldaVia.ZE_View.getListQueryBase(MeldaVia.ZE_View.TipoView.ANAGRAFE)[opzione_selezionata];
                if (this.struct_gruppi.Count == 0)
                {
                    //SE E IL PRIMO GRUPPO CHE DEVE ESSERE INSERITO O PRIMO IN LISTA O IL TUTTO
                    this.posizione_query_base_new = 0;
                    this.SalvaNuovoGruppo();
                }
                else
                {
                    this.lista_gruppi_sel_insert = new List<string>();
                    this.lista_gruppi_sel_insert = this.struct_gruppi.Select(se => se.view_gruppo.descrizione).ToList();
                    this.lista_gruppi_sel_insert.Add("(inserisci alla fine)");
                    var transaction = this.FragmentManager.BeginTransaction();
                    string[] elementi = this.lista_gruppi_sel_insert.ToArray();
                    Core.AlertMessage.ShowDialog("Inserisci nuovo gruppo prima di", transaction, Core.AlertMessage.TipoAlert.Option, ConfermaSelezioneQueryBaseNuovoGruppoPosizione, null, elementi, this.lista_gruppi_sel_insert[0]);
                }
            }
        }
        /// <summary>
        /// Sets the insert position and makes room for it. Example: three groups with ordine 0, 1,
        /// 2. Choosing the second name (index 1) sets position 1 and raises the later groups to 2
        /// and 3. Choosing the end marker (index 3, the last entry) sets the last group's ordine
        /// plus one, which is 3.
        /// </summary>
        private void ConfermaSelezioneQueryBaseNuovoGruppoPosizione(object s, DialogClickEventArgs e)
        {
            int opzione_selezionata = Core.AlertMessage.OptionSelect;
            if (opzione_selezionata >= 0)
            {
                if (opzione_selezionata == this.lista_gruppi_sel_insert.Count - 1)
                {
                    this.posizione_query_base_new = this.struct_gruppi.Last().view_gruppo.ordine + 1;
                }
                else
                {
                    this.posizione_query_base_new = opzione_selezionata;
                    for (int i = opzione_selezionata; i < this.struct_gruppi.Count; i++)
                    {
                        // Every group from the chosen list index to the end gets ordine plus one,
                        // leaving a gap at the new position.
                        this.struct_gruppi[i].view_gruppo.ordine = this.struct_gruppi[i].view_gruppo.ordine + 1;
                    }
                }
                this.SalvaNuovoGruppo();
            }
        }
        /// <summary>
        /// Saves the structure together with the new base query and its position. It then reloads
        /// struct_gruppi from the file, so the new group appears as the file now describes it, and
        /// rebuilds with everything collapsed.
        /// </summary>
        private void SalvaNuovoGruppo()
        {
            MeldaVia.ZE_View.SaveStructView(Core.PublicData.getPathFileViewClienti(), ref this.struct_gruppi, this.query_base_new, this.posizione_query_base_new);
            this.getStructView();
            CaricaConfigurazione(-1, TypeExpand.COLONNE);
        }

        #region
        /// <summary>
        /// Puts the current theme and label-theme values in the bundle. A recreated activity
        /// receives them in OnCreate, where the non-null bundle is passed to
        /// Core.PublicData.SetTheme.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("theme", Core.PublicData.mThemeId);
            outState.PutInt("labelTheme", Core.PublicData.mLabelIndex);
        }
        #endregion

    }
}
