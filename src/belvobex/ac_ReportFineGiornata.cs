/*
 * Lists the reports returned by Core.Report.getReport in an expandable list, grouped by
 * RAGGRUPPAMENTO and sorted by DESCRIZIONE within each group. Each row has a heart icon that adds
 * or removes the report in Core.PublicData.List_ReportFineGiornata, matched on CODICE and
 * personalizzato. Every toggle writes the whole list to an XML file for the logged-on ditta. A
 * flag kept in the user configuration chooses between showing all reports and only the selected
 * ones. The menu flips and saves this flag, then rebuilds the groups. CaricaLista builds the
 * groups, and MyAdapter renders them and reaches back into the activity's List_Report through each
 * child's PositionListReport.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using SOLLETIX;

namespace belvobex
{
    [Activity(Label = "@string/ac_report_finegiornata_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class ac_ReportFineGiornata : ExpandableListActivity
    {
        /// <summary>
        /// Every child's PositionListReport is an index into this list, so it has to be reloaded
        /// together with groups, which CaricaLista does.
        /// </summary>
        private List<Core.Report.STDO_Report> List_Report = new List<Core.Report.STDO_Report>();
        /// <summary>
        /// Distinct RAGGRUPPAMENTO values in the order they first appear in List_Report; each
        /// becomes one group.
        /// </summary>
        private List<string> List_Raggruppamento = new List<string>();
        /// <summary>
        /// CaricaLista replaces this with a new list each time, so the adapter must be given the
        /// new reference through SetGroup or a new MyAdapter.
        /// </summary>
        private List<Group> groups = new List<Group>();

        /// <summary>
        /// True means only reports in List_ReportFineGiornata are shown; the value comes from the
        /// user configuration file.
        /// </summary>
        private bool ReportFineGiornata;
        private bool AppLoadMemory;

        MyAdapter adapter;
        IMenu MyMenu;

        /// <summary>
        /// A group of the expandable list; it derives from Java.Lang.Object because GetGroup must
        /// return a Java object.
        /// </summary>
        public class Group : Java.Lang.Object
        {
            public string Name { get; set; }
            public IList<Child> Items { get; set; }
        }

        /// <summary>
        /// One row: is_fine_giornata mirrors whether the report is in List_ReportFineGiornata and
        /// drives the heart icon, and PositionListReport locates the full record in List_Report.
        /// </summary>
        public class Child : Java.Lang.Object
        {
            public string Name { get; set; }
            public bool is_fine_giornata { get; set; }
            public int PositionListReport { get; set; }
        }

        /// <summary>
        /// Renders groups and children and handles the heart click; it keeps the owning activity to
        /// read its List_Report when a heart is tapped.
        /// </summary>
        public class MyAdapter : BaseExpandableListAdapter
        {
            private Context _context;
            private IList<Group> _groups;
            ac_ReportFineGiornata _activity_report_fine_giornata;

            public MyAdapter(Context context, IList<Group> groups, ac_ReportFineGiornata activity_report_fine_giornata)
            {
                _context = context;
                _groups = groups;
                _activity_report_fine_giornata = activity_report_fine_giornata;
            }

            /// <summary>
            /// Only swaps the reference; the caller has to call NotifyDataSetChanged afterwards for
            /// the list to redraw.
            /// </summary>
            public void SetGroup(IList<Group> groups)
            {
                this._groups = groups;
            }

            public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
            {
                return _groups[groupPosition].Items[childPosition];
            }

            public override long GetChildId(int groupPosition, int childPosition)
            {
                // Id = groupPosition × number of groups + childPosition; with 3 groups, group 1
                // child 2 gets 1 × 3 + 2 = 5.
                return groupPosition * _groups.Count + childPosition;
            }

            public override Android.Views.View GetChildView(int groupPosition, int childPosition, bool isLastChild, Android.Views.View convertView, Android.Views.ViewGroup parent)
            {
                // A fresh row is inflated on every call and convertView is not reused, so each
                // heart ImageView is new and gets exactly one Click handler below.
                Android.Views.View row = ((Activity)_context).LayoutInflater.Inflate(Resource.Layout.report_finegiornata_layout_childitem, parent, false);
                (row.FindViewById(Resource.Id.lblCustomerName) as TextView).Text = _groups[groupPosition].Items[childPosition].Name;

                // Recupero pulsante cuoricino
                ImageView img = row.FindViewById(Resource.Id.cuoricino) as ImageView;
                // The tag "group;child", e.g. "1;2", is the only link from the clicked view back
                // to its Child, and favorito_Click parses it.
                img.Tag = groupPosition + ";" + childPosition; // memorizzo Gruppo e Figlio all'interno del Tag

                // Valorizzo icona cuoricino
                if (_groups[groupPosition].Items[childPosition].is_fine_giornata == true)
                {
                    // Selected reports get the red heart on Theme_Light and the pink one on any
                    // other theme; unselected ones get black on Theme_Light and white otherwise.
                    if (Core.PublicData.mThemeId == Resource.Style.Theme_Light)
                        img.SetImageResource(Resource.Drawable.cuoricinorosso);
                    else
                        img.SetImageResource(Resource.Drawable.cuoricinorosa);
                }
                else
                {
                    if (Core.PublicData.mThemeId == Resource.Style.Theme_Light)
                        img.SetImageResource(Resource.Drawable.cuoricinonormalenero);
                    else
                        img.SetImageResource(Resource.Drawable.cuoricinonormalebianco);
                }


                // The row is newly inflated on each call, so this subscription is not stacked on a
                // reused view.
                img.Click += favorito_Click;

                return row;
            }

            void favorito_Click(object sender, EventArgs e)
            {
                ImageView cuoricino = (ImageView)sender;
                                
                // Recupero i dati da Gruppo e Item (figlio) dentro Tag
                string[] arrTagCuoricino = cuoricino.Tag.ToString().Split(";".ToCharArray());
                // Splitting tag "1;2" gives group 1 and child 2.
                int iGruppo = Convert.ToInt32(arrTagCuoricino[0]);
                int iFiglio = Convert.ToInt32(arrTagCuoricino[1]);
                
                // recupero riferimenti al record selezionato
                Child child = _groups[iGruppo].Items[iFiglio];
                // The Child holds only the display name and flags, so the full record is fetched
                // from the activity's List_Report.
                Core.Report.STDO_Report rep = _activity_report_fine_giornata.List_Report[child.PositionListReport];


                // Recupero eventuale record STDO esistente
                int posREP = Core.PublicData.List_ReportFineGiornata.FindIndex(fi => fi.CODICE == rep.CODICE && fi.personalizzato == rep.personalizzato);
                                
                // se c'è lo tolgo, altrimenti lo creo
                if (posREP >= 0)
                {
                    // tolgo dalla lista e prendo nuova lista
                    Core.PublicData.List_ReportFineGiornata.RemoveAt(posREP);
                    // toggle aggiorno visivamente
                    _groups[iGruppo].Items[iFiglio].is_fine_giornata = false;

                }
                else
                {
                    // The stored record carries only the two matching fields, CODICE and
                    // personalizzato.
                    MeldaVia.STDT_ReportFineGiornata rdg = new MeldaVia.STDT_ReportFineGiornata();
                    rdg.CODICE = rep.CODICE;
                    rdg.personalizzato = rep.personalizzato;
                    Core.PublicData.List_ReportFineGiornata.Add(rdg);

                    // toggle aggiorno visivamente
                    _groups[iGruppo].Items[iFiglio].is_fine_giornata = true;
                }

                // salvo in memoria i report di fine giornata aggiornati
                string pathXmlReportFineG = Core.PublicData.FilePathXML + _context.GetString(Resource.String.percorsoXmlReportFineGiornata).Replace("@ditta", ApplicationStatic.NomeDittaLogon);
                MeldaVia.Func_Serializer.ListToXML(ref Core.PublicData.List_ReportFineGiornata, pathXmlReportFineG);

                // The icon is set directly on the clicked view without notifying the adapter. In
                // selected-only mode a deselected row stays visible until the list is rebuilt.
                if (_groups[iGruppo].Items[iFiglio].is_fine_giornata == true)
                {
                    if (Core.PublicData.mThemeId == Resource.Style.Theme_Light)
                        cuoricino.SetImageResource(Resource.Drawable.cuoricinorosso);
                    else
                        cuoricino.SetImageResource(Resource.Drawable.cuoricinorosa);
                }
                else
                {
                    if (Core.PublicData.mThemeId == Resource.Style.Theme_Light)
                        cuoricino.SetImageResource(Resource.Drawable.cuoricinonormalenero);
                    else
                        cuoricino.SetImageResource(Resource.Drawable.cuoricinonormalebianco);
                }
            }

            /// <summary>
            /// Counts only the children kept by CaricaLista, so with the filter on this is the
            /// number of selected reports.
            /// </summary>
            public override int GetChildrenCount(int groupPosition)
            {
                return _groups[groupPosition].Items.Count;
            }

            public override Java.Lang.Object GetGroup(int groupPosition)
            {
                return _groups[groupPosition];
            }

            public override long GetGroupId(int groupPosition)
            {
                // Group ids are just positions, which together with HasStableIds stays consistent
                // as long as the groups list is not reordered.
                return groupPosition;
            }

            public override Android.Views.View GetGroupView(int groupPosition, bool isExpanded, Android.Views.View convertView, Android.Views.ViewGroup parent)
            {
                // The header reads name plus child count, e.g. "Vendite (4)"; with the filter on,
                // the count covers only selected reports.
                Android.Views.View row = ((Activity)_context).LayoutInflater.Inflate(Android.Resource.Layout.SimpleExpandableListItem1, parent, false);
                (row.FindViewById(Android.Resource.Id.Text1) as TextView).Text = _groups[groupPosition].Name + " (" + _groups[groupPosition].Items.Count + ")";
                return row;
            }

            public override bool IsChildSelectable(int groupPosition, int childPosition)
            {
                return true;
            }

            public override int GroupCount
            {
                get
                {
                    return _groups.Count;
                }
            }

            public override bool HasStableIds
            {
                get
                {
                    return true;
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // The result only decides whether OnResume triggers RefreshList.
            AppLoadMemory = Core.Memory.LoadData(prefs, this);

            if (bundle != null)
                Core.PublicData.SetTheme(bundle, this);

            this.SetTheme(Core.PublicData.mThemeId);


            // ************************
            // Gestione orientamento
            // ************************
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                }
                else
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }
            }
            else
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                }

            }
            // ************************
            // FINE Gestione orientamento
            // ************************

            ReportFineGiornata = MeldaVia.Configurazioni.getReportFineGiornataVisualizzaSelezionati(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));

            // CaricaLista assigns a new groups list, so it must run before SetAdapter hands that
            // list to the adapter.
            CaricaLista();
            SetAdapter();
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        private void CaricaLista()
        {
            //report inseriti solo in edit ordini
            List_Report = Core.Report.getReport();

            //raggruppamenti
            List_Raggruppamento = (from item in List_Report
                                   group item by item.RAGGRUPPAMENTO into g
                                   select g.First().RAGGRUPPAMENTO).ToList();

            //impaginazione
            groups = new List<Group>();
            foreach (string Elemento in List_Raggruppamento)
            {
                Group group = new Group();
                group.Name = Elemento;
                group.Items = new List<Child>();

                List<Core.Report.STDO_Report> ListaParziale = new List<Core.Report.STDO_Report>();
                // Children of one group are ordered by DESCRIZIONE.
                ListaParziale = List_Report.FindAll(fa => fa.RAGGRUPPAMENTO == Elemento).OrderBy(ob => ob.DESCRIZIONE).ToList();
                foreach (Core.Report.STDO_Report Figlio in ListaParziale)
                {
                    Child child = new Child();
                    child.Name = Figlio.DESCRIZIONE.ToString();

                    //establisco se già stato messo nelle etichette
                    child.is_fine_giornata = Core.PublicData.List_ReportFineGiornata.Exists(exi => exi.CODICE == Figlio.CODICE && exi.personalizzato == Figlio.personalizzato);

                    // Matches on four fields and returns the first hit; Figlio comes from
                    // List_Report itself, so a match always exists, and exact duplicates share the
                    // first index.
                    child.PositionListReport = List_Report.FindIndex(fi => fi.CODICE == Figlio.CODICE && fi.personalizzato == Figlio.personalizzato
                                                                                  && fi.PARAMETRI == Figlio.PARAMETRI && fi.DESCRIZIONE == Figlio.DESCRIZIONE);

                    if (ReportFineGiornata == true)
                    {
                        // With the filter on, only reports already marked are kept.
                        if (child.is_fine_giornata == true) group.Items.Add(child);
                    }
                    else
                    {
                        group.Items.Add(child);
                    }
                }

                // A group is added even when the filter leaves it empty, so its header shows
                // "(0)".
                groups.Add(group);
            }

        }

        private void SetAdapter()
        {
            adapter = new MyAdapter(this, groups, this);
            SetListAdapter(adapter);
        }

        public override void OnGroupExpand(int groupPosition)
        {
            base.OnGroupExpand(groupPosition);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Results from launched activities are forwarded to Core.Report.SetParametriResult
            // with the same three arguments.
            Core.Report.SetParametriResult(requestCode, resultCode, data);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.finegiornatamenu, menu);
            // Kept so OnOptionsItemSelected can rename item 0 after toggling.
            MyMenu = menu;
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            string ChangeDescrizione = "";
            if (ReportFineGiornata == true)
            {
                ChangeDescrizione = GetString(Resource.String.menu_mostra_tutti_i_report);
            }
            else
            {
                ChangeDescrizione = GetString(Resource.String.menu_mostra_solo_i_report_selezionati);
            }
            // Item 0 names the action a tap will take, the opposite of the current mode: with the
            // filter on it offers to show all reports.
            menu.GetItem(0).SetTitle(new Java.Lang.String(ChangeDescrizione));

                return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);

            switch (item.ItemId)
            {
                case Resource.Id.menu_mostra_report:

					// The stored flag is re-read before flipping, so the toggle starts from the
					// saved configuration rather than the field.
					ReportFineGiornata = MeldaVia.Configurazioni.getReportFineGiornataVisualizzaSelezionati(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this)); 
					string strChangeDescrizione = "";
					if (ReportFineGiornata == true)
					{
						ReportFineGiornata = false;
						strChangeDescrizione = GetString(Resource.String.menu_mostra_solo_i_report_selezionati);
					}
					else
					{
						ReportFineGiornata = true;
						strChangeDescrizione = GetString(Resource.String.menu_mostra_tutti_i_report);
					}

					// The new mode is saved to the user configuration, so OnCreate and RefreshList
					// read it back later.
					MeldaVia.Configurazioni.setReportFineGiornataVisualizzaSelezionati(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this), ReportFineGiornata);
					MyMenu.GetItem(0).SetTitle(new Java.Lang.String(strChangeDescrizione));

                    CaricaLista();

                    // CaricaLista built a new groups list, so the adapter is pointed at it before
                    // the redraw.
                    adapter.SetGroup(groups);
                    adapter.NotifyDataSetChanged();

                    return true;

                // The up button closes the activity.
                case Android.Resource.Id.Home: // back

                    this.Finish();
                    return true;
            }
            // Any other item is reported as handled without doing anything.
            return true;
        }


        public override bool OnKeyDown(Android.Views.Keycode keyCode, KeyEvent e)
        {
            // Back closes the activity at key-down and consumes the event; other keys go to the
            // base class.
            if (keyCode == Keycode.Back)
            {
                this.Finish();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }



        //**************************************************************
        //**************************************************************
        //**************************************************************
        // IMPOSTAZIONE STATO TEMA E LISTA ID QUANDO CAMBIA LA SCHERMATA
        //**************************************************************
        //**************************************************************
        //**************************************************************
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // The keys must match those read in OnRestoreInstanceState.
            outState.PutInt("theme", Core.PublicData.mThemeId);
            outState.PutInt("labelTheme", Core.PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            Core.PublicData.mThemeId = savedInstanceState.GetInt("theme");
            Core.PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }

        //**************************************************************
        //**************************************************************
        //**************************************************************
        // FINE IMPOSTAZIONE STATO TEMA E LISTA ID QUANDO CAMBIA LA SCHERMATA
        //**************************************************************
        //**************************************************************
        //**************************************************************

        //**************************************************************
        //**************************************************************
        //**************************************************************
        // IMPOSTAZIONE CICLO DI VITA ATTIVITA'
        //**************************************************************
        //**************************************************************
        //**************************************************************

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Memory is written on each stop, the counterpart of LoadData in OnCreate.
            Core.Memory.SaveData(PreferenceManager.GetDefaultSharedPreferences(this), false, this);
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
            if (AppLoadMemory)
            {
                // RefreshList waits on Core.PublicData.OnLoadDati, so it is queued on a pool
                // thread rather than run here.
                ThreadPool.QueueUserWorkItem(o => RefreshList());
            }
        }

        private void RefreshList()
        {
            //controllo se il reload sta avvenendo in un altra attività prima di andare avanti con la ricarica dei dati
            while (Core.PublicData.OnLoadDati == true) { }

            // Created before the try so the catch block can show the error dialog.
            FragmentTransaction fr_m = this.FragmentManager.BeginTransaction();
            try
            {
                // The rebuild is posted to the UI thread because it replaces the list adapter.
                // Re-reading the flag and calling CaricaLista picks up the current mode and
                // List_ReportFineGiornata, so the hearts reflect the reloaded data.
                RunOnUiThread(() =>
                {
                    //aggiorna cuoricini
                    ReportFineGiornata = MeldaVia.Configurazioni.getReportFineGiornataVisualizzaSelezionati(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this)); 
					CaricaLista();

					// A new adapter is built here, whereas the menu toggle reuses the existing one
					// through SetGroup.
					SetAdapter();
                });
            }
            catch (Exception ex)
            {
                Core.AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, fr_m, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        //**************************************************************
        //**************************************************************
        //**************************************************************
        // FINE IMPOSTAZIONE CICLO DI VITA ATTIVITA'
        //**************************************************************
        //**************************************************************
        //**************************************************************
    }


}
