/*
 * Shows a fixed list of maintenance actions and runs the one the user taps. The actions download
 * the default print files again, delete log, print-result, sent-document, sent-receipt and
 * sent-registry data, and reset or set system counters. The nested adapter holds the entries, and
 * each entry's voce string drives the switch in menu_ItemClick, which dispatches to one private
 * method per entry. File deletions open a progress dialog and queue two thread-pool work items
 * that share the InElaborazione flag and the messaggi_errori text: one deletes and clears the
 * flag, the other spins until the flag clears and then reports. Date-range and numeric inputs come
 * back through close callbacks that read values stored on the dialog classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;


namespace belvobex
{
    /// <summary>
    /// Listing KeyboardHidden and Orientation in ConfigurationChanges keeps Android from recreating
    /// the activity for those changes, so OnConfigurationChanged is called instead and the adapter
    /// and fields survive a rotation.
    /// </summary>
    [global::Android.App.ActivityAttribute(Label = "Ripristini", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class ac_Ripristini : Activity
    {
        /// <summary>
        /// Builds its entries in the constructor, and Count, GetView and GetItemAtPosition all read
        /// that same list, so list order is screen order and position is the index into items.
        /// </summary>
        public class MenuRipristiniItemListAdapter : BaseAdapter
        {
            Activity context;
            /// <summary>
            /// Each entry's voce must match a case label in menu_ItemClick exactly, otherwise
            /// tapping the row does nothing.
            /// </summary>
            public List<MENU_RIPRISTINI> items;

            /// <summary>
            /// voce is the dispatch key, descrizione is shown as the row title and
            /// descrizione_lunga as the row subtitle.
            /// </summary>
            public class MENU_RIPRISTINI
            {
                public String voce { get; set; }
                public String descrizione { get; set; }
                public String descrizione_lunga { get; set; }
            }

            public MenuRipristiniItemListAdapter(Activity context)
            {
                this.context = context;
                // The list is filled here, so Count is already non-zero when the adapter is
                // attached to the ListView.
                CaricaDatiMenuRipristini();
            }

            public void CaricaDatiMenuRipristini()
            {
                // Assigning a new list, rather than clearing or appending, means a second call
                // replaces the ten entries instead of duplicating them. The registry entry's key
                // is ANAGRAFE_INVIATE even though its title reads ANAGRAFICHE, and the key is what
                // the switch matches.
                items = new List<MenuRipristiniItemListAdapter.MENU_RIPRISTINI> { new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "STAMPE_DEFAULT", descrizione = "STAMPE DEFAULT", descrizione_lunga = "Permette di riscaricare le stampe di default di zippy" } };
                items.Add(new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "LOG_TRASMISSIONI", descrizione = "LOG TRASMISSIONI", descrizione_lunga = "Permette di eliminare i files di log prodotti durante le trasmissioni" });
                items.Add(new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "STAMPE_RESULT", descrizione = "STAMPE RESULT", descrizione_lunga = "Permette di eliminare i files prodotti durante le stampe" });
                items.Add(new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "DOCUMENTI_INVIATI", descrizione = "DOCUMENTI INVIATI", descrizione_lunga = "Permette di eliminare i files dei documenti inviati" });
                items.Add(new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "INCASSI_INVIATI", descrizione = "INCASSI INVIATI", descrizione_lunga = "Permette di eliminare i gli incassi inviati" });
                items.Add(new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "ANAGRAFE_INVIATE", descrizione = "ANAGRAFICHE INVIATE", descrizione_lunga = "Permette di eliminare le anagrafiche nuove o modificate inviate" });
                items.Add(new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "AZZERA_CONTATORI_INCASSI", descrizione = "AZZERA CONTATORI INCASSI", descrizione_lunga = "Permette di eliminare i contatori di sistema di ricevute di pagamento" });
                items.Add(new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "AZZERA_CONTATORI_DOCUMENTI", descrizione = "AZZERA CONTATORI DOCUMENTI", descrizione_lunga = "Permette di eliminare i contatori di sistema dei documenti" });
                items.Add(new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "RIPRISTINO_CONTATORI_INCASSI", descrizione = "RIPRISTINO CONTATORI INCASSI", descrizione_lunga = "Permette di ripristinare il numero del contatore di sistema di ricevute di pagamento" });
                items.Add(new MenuRipristiniItemListAdapter.MENU_RIPRISTINI { voce = "AZZERA_CONTATORI_DISTINTA", descrizione = "AZZERA CONTATORI DISTINTA", descrizione_lunga = "Permette di eliminare i contatori di sistema della distinta di versamento" });
            }

            public override int Count
            {
                // Guards against a null list so the ListView sees zero rows instead of a
                // NullReferenceException.
                get { return items == null ? 0 : items.Count; }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                // Returns the boxed position, not the entry, so callers that need the data use
                // GetItemAtPosition instead.
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // A position outside 0..Count-1 throws ArgumentOutOfRangeException from the list
                // indexer.
                MENU_RIPRISTINI item = items[position];

                ViewHolder holder;

                // A null convertView means no recycled row is available, so the layout is inflated
                // and a new holder is attached. Otherwise the holder stored on the recycled view
                // is reused, which avoids repeated FindViewById calls.
                if (convertView == null)
                {
                    convertView = this.context.LayoutInflater.Inflate(Resource.Layout.generic_menurow, parent, false);

                    holder = new ViewHolder();
                    holder.txt_codice = convertView.FindViewById(Resource.Id.txt_codice) as TextView;
                    holder.txt_descrizione = convertView.FindViewById(Resource.Id.txt_descrizione) as TextView;
                    // The holder is stored under the txt_codice id as its key, and the GetTag in
                    // the else branch must use the same key or it gets null back.
                    convertView.SetTag(Resource.Id.txt_codice, holder);
                }
                else
                {
                    holder = (ViewHolder)convertView.GetTag(Resource.Id.txt_codice);
                }

                // The txt_codice view shows the readable title, not the voce key.
                holder.txt_codice.Text = item.descrizione;
                holder.txt_descrizione.Text = item.descrizione_lunga;

                return convertView;
            }

            public MENU_RIPRISTINI GetItemAtPosition(int position)
            {
                return items[position];
            }

            /// <summary>
            /// Derives from Java.Lang.Object because SetTag only accepts Java objects.
            /// </summary>
            class ViewHolder : Java.Lang.Object
            {
                public TextView txt_codice { get; set; }
                public TextView txt_descrizione { get; set; }
            }
        }


        #region Variabili
        /// <summary>
        /// Created on the UI thread by the deletion actions and dismissed from the worker thread
        /// when the deletion ends or fails.
        /// </summary>
        public ProgressDialog dialog;
        /// <summary>
        /// Holds the result of Memory.LoadData. When it is true, OnCreate does not build the list
        /// and OnResume queues RefreshList.
        /// </summary>
        bool AppLoadMemory = false;
        /// <summary>
        /// One instance is shared by every counter action, and all of them address counters by name
        /// strings such as SYSTEMINCASSI.
        /// </summary>
        RENRIRIA.BL.Managers.SystemContatoriManager manager_contatori = new RENRIRIA.BL.Managers.SystemContatoriManager();
        private MenuRipristiniItemListAdapter listAdapterVociMenuRipristini;
        /// <summary>
        /// The worker clears this at start and sets it to the exception text on failure. The
        /// waiting thread treats an empty or blank value as success and clears it after building
        /// its error message.
        /// </summary>
        private string messaggi_errori = "";
        /// <summary>
        /// Set to true before the two work items are queued and cleared by the worker, and the
        /// waiting thread spins on it. Each deletion action first sets it to false and then to
        /// true.
        /// </summary>
        private bool InElaborazione = false;
        #endregion



        #region Metodi Activity
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Loads saved state from the default shared preferences, and OnStop writes it back
            // with SaveData.
            ISharedPreferences manager = PreferenceManager.GetDefaultSharedPreferences(this);
            //Scarico i dati dalla mamoria
            AppLoadMemory = belvobex.Core.Memory.LoadData(manager, this, true, false);

            // A bundle exists only when the activity is re-created, so the theme is taken from
            // saved state only then.
            if (bundle != null)
                belvobex.Core.PublicData.SetTheme(bundle, this);

            // The theme is set before SetContentView so the inflated layout uses it.
            this.SetTheme(belvobex.Core.PublicData.mThemeId);

            SetContentView(Resource.Layout.generic_menu);

            #region imposto orientamento
            // The orientation is locked from the stored app orientation: portrait with Rotation180
            // becomes ReversePortrait, and landscape with Rotation270 becomes ReverseLandscape.
            // Any other rotation, for example landscape with Rotation90, gives plain Landscape.
            if (SOLLETIX.ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation180)
                    this.RequestedOrientation = ScreenOrientation.ReversePortrait;
                else
                    this.RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation270)
                    this.RequestedOrientation = ScreenOrientation.ReverseLandscape;
                else
                    this.RequestedOrientation = ScreenOrientation.Landscape;
            }
            #endregion

            #region imposto ActionBar
            //imposto la action bar
            ActionBar actionBar = this.ActionBar;
            // HomeAsUp makes the home icon deliver Android.Resource.Id.Home to
            // OnOptionsItemSelected, which finishes the activity.
            actionBar.DisplayOptions = ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.ShowCustom;
            actionBar.SetDisplayShowHomeEnabled(true);
            #endregion


            // The list and its click handler are set up here only when LoadData returned false.
            if (!AppLoadMemory)
                CaricaVociRipristini(true);
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // The base handler is called for every change, as Android requires.
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// With inizializza true, a new adapter is created and attached and menu_ItemClick is
        /// subscribed. Each such call adds one more ItemClick subscription, so this path must run
        /// once per ListView. With false, only the existing adapter is told to redraw.
        /// </summary>
        private void CaricaVociRipristini(Boolean inizializza)
        {
            try
            {
                if (inizializza)
                {
                    ListView lv = FindViewById<ListView>(Resource.Id.menulist);
                    listAdapterVociMenuRipristini = new MenuRipristiniItemListAdapter(this);
                    lv.Adapter = listAdapterVociMenuRipristini;
                    lv.ItemClick += menu_ItemClick;
                }
                else
                    listAdapterVociMenuRipristini.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                // Failures are shown to the user in an alert and not rethrown, so OnCreate always
                // completes.
                String messaggio = "Errore durante il caricamento del menù dei ripristini:\r\n" + ex.Message;
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Errore);
            }
        }

        private void menu_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Looks the entry up by the tapped row index, which matches the list index because
            // GetView uses the same index.
            MenuRipristiniItemListAdapter.MENU_RIPRISTINI item = listAdapterVociMenuRipristini.GetItemAtPosition(e.Position);

            // The transaction is only used by the disabled-function warnings below, because each
            // action method begins its own.
            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();

            // A voce with no matching case falls through silently.
            switch (item.voce)
            {
                case "STAMPE_DEFAULT":
                    stampe_default();
                    break;
                case "LOG_TRASMISSIONI":
                    log_trasmissioni();
                    break;
                case "STAMPE_RESULT":
                    stampe_result();
                    break;
                case "DOCUMENTI_INVIATI":
                    documenti_elimina_inviati();
                    break;
                case "INCASSI_INVIATI":
                    incassi_elimina_inviati();
                    break;
                case "ANAGRAFE_INVIATE":
                    anagrafe_elimina_inviati();
                    break;
                case "AZZERA_CONTATORI_INCASSI":
                    // All four counter entries check their disabled-function flag first and show a
                    // warning and return before the action runs when it is set.
                    bool FDAzzeraContatoriIncassi = belvobex.Core.PublicData.getFunzioneDisabilitata(MeldaVia.Configurazioni.FUNZIONI_DISABILITATE.FDAzzeraContatoriIncassi);
                    if (FDAzzeraContatoriIncassi)
                    {
                        belvobex.Core.AlertMessage.ShowDialog("Funzione disabilitata!", fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Avviso);
                        return;
                    }
                    azzera_contatori_sistema_incassi();
                    break;
                case "AZZERA_CONTATORI_DOCUMENTI":
                    bool FDAzzeraContatoriDocumenti = belvobex.Core.PublicData.getFunzioneDisabilitata(MeldaVia.Configurazioni.FUNZIONI_DISABILITATE.FDAzzeraContatoriDocumenti);
                    if (FDAzzeraContatoriDocumenti)
                    {
                        belvobex.Core.AlertMessage.ShowDialog("Funzione disabilitata!", fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Avviso);
                        return;
                    }
                    azzera_contatori_sistema_documenti();
                    break;
                case "RIPRISTINO_CONTATORI_INCASSI":
                    bool FDRipristinoContatoriIncassi = belvobex.Core.PublicData.getFunzioneDisabilitata(MeldaVia.Configurazioni.FUNZIONI_DISABILITATE.FDRipristinoContatoriIncassi);
                    if (FDRipristinoContatoriIncassi)
                    {
                        belvobex.Core.AlertMessage.ShowDialog("Funzione disabilitata!", fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Avviso);
                        return;
                    }
                    ripristino_contatori_sistema_incassi();
                    break;
                case "AZZERA_CONTATORI_DISTINTA":
                    bool FDAzzeraContatoriDistinta = belvobex.Core.PublicData.getFunzioneDisabilitata(MeldaVia.Configurazioni.FUNZIONI_DISABILITATE.FDAzzeraContatoriDistinta);
                    if (FDAzzeraContatoriDistinta)
                    {
                        belvobex.Core.AlertMessage.ShowDialog("Funzione disabilitata!", fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Avviso);
                        return;
                    }
                    azzera_contatori_sistema_distinta();
                    break;
            }
        }


        /// <summary>
        /// Blocks the reset while GetIncassiCount(false) reports any receipts, for example 3, and
        /// only after a count of 0 writes the counter.
        /// </summary>
        private void azzera_contatori_sistema_incassi()
        {
            RENRIRIA.BL.Managers.IncassiManager manager_incassi = new RENRIRIA.BL.Managers.IncassiManager();
            long countIncassi = manager_incassi.GetIncassiCount(false);
            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            if (countIncassi > 0)
            {
                String messaggio = "Prima di azzerare i contatori di sistema di incassi devi inviare gli incassi effettuati";
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, Core.AlertMessage.TipoAlert.Errore);
                return;
            }

            try
            {
                // SYSTEMINCASSI is written as 1, while the distinta counter below is written as 0.
                manager_contatori.UpdateContatore("SYSTEMINCASSI", 1);
            }
            catch (Exception ex)
            {
                String messaggio = "Errore durante l'azzeramento dei contatori di sistema incassi: " + ex.Message;
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }
            // Reached only when UpdateContatore did not throw, because the catch returns.
            belvobex.Core.AlertMessage.ShowDialog("Azzeramento contatori incassi avvenuto con successo", fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Successo);
        }

        /// <summary>
        /// Unlike the receipt and document resets, no pending-data check runs before this counter
        /// is written.
        /// </summary>
        private void azzera_contatori_sistema_distinta()
        {
            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            try
            {
                manager_contatori.UpdateContatore("SYSTEMDISTINTA", 0);
            }
            catch (Exception ex)
            {
                String messaggio = "Errore durante l'azzeramento dei contatori di sistema incassi: " + ex.Message;
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }
            belvobex.Core.AlertMessage.ShowDialog("Azzeramento contatori incassi avvenuto con successo", fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Successo);
        }

        /// <summary>
        /// Requires both the pending and the sent document folders to hold no *.XML files, then
        /// resets the document counters by deleting the file at SystemDocPathFile.
        /// </summary>
        private void azzera_contatori_sistema_documenti()
        {
            List<String> filesSyncDa = MeldaVia.Func_Generiche.ElencoFile(SOLLETIX.ApplicationStatic.PathDocumenti, "*.XML", false);
            List<String> filesSyncDaInviati = MeldaVia.Func_Generiche.ElencoFile(SOLLETIX.ApplicationStatic.PathDocumentiInviati, "*.XML", false);
            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            if (filesSyncDa.Count > 0 || filesSyncDaInviati.Count > 0)
            {
                String messaggio = "Prima di azzerare i contatori di sistema documenti devi inviare i documenti, eliminare definitivamente i documenti inviati";
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, Core.AlertMessage.TipoAlert.Errore);
                return;
            }

            try
            {
                String pathFileSys = SOLLETIX.ApplicationStatic.SystemDocPathFile;
                // A missing counter file is treated as already reset, and success is still
                // reported.
                if (System.IO.File.Exists(pathFileSys))
                    System.IO.File.Delete(pathFileSys);
            }
            catch (Exception ex)
            {
                String messaggio = "Errore durante l'azzeramento dei contatori di sistema documenti: " + ex.Message;
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }
            belvobex.Core.AlertMessage.ShowDialog("Azzeramento contatori documenti avvenuto con successo", fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Successo);
        }

        /// <summary>
        /// Uses the same pending-receipt check as the reset. It then opens a numeric input
        /// prefilled with the current SYSTEMINCASSI value, and CloseRipristinoContatoreIncassi
        /// receives the result.
        /// </summary>
        private void ripristino_contatori_sistema_incassi()
        {
            RENRIRIA.BL.Managers.IncassiManager manager_incassi = new RENRIRIA.BL.Managers.IncassiManager();
            long countIncassi = manager_incassi.GetIncassiCount(false);
            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            if (countIncassi > 0)
            {
                String messaggio = "Prima di ripristinare il numero del contatore di sistema di incassi devi inviare gli incassi effettuati";
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, Core.AlertMessage.TipoAlert.Errore);
                return;
            }
            int numeroIncassoAttuale = manager_contatori.GetActualContatore("SYSTEMINCASSI");
            Core.NumericInput.ShowDialogInput(this, fragmentTransaction, CloseRipristinoContatoreIncassi, null, 10, 0, numeroIncassoAttuale, null);

        }

        /// <summary>
        /// Reads the entered number from the static NumericInput.frag rather than from the event
        /// arguments.
        /// </summary>
        public void CloseRipristinoContatoreIncassi(object sender, EventArgs e)
        {
            // A value of 0 with a null sender returns without touching the counter, while a value
            // of 0 with a non-null sender is still written.
            if (Core.NumericInput.frag.Valore == 0 && sender == null)
                return;

            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();

            try
            {
                // A value that does not fit in an int makes Convert.ToInt32 throw, and that
                // exception is reported through the catch below.
                int numeroIncasso = Convert.ToInt32(Core.NumericInput.frag.Valore);
                manager_contatori.UpdateContatore("SYSTEMINCASSI", numeroIncasso);

            }
            catch (Exception ex)
            {
                String messaggio = "Errore durante il ripristino numero del contatore di sistema incassi: " + ex.Message;
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }
            belvobex.Core.AlertMessage.ShowDialog("Ripristino contatore ricevute di pagamento avvenuto con successo", fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Successo);
        }

        /// <summary>
        /// Opens the date-range input, whose close callback decides whether anything is deleted.
        /// </summary>
        private void documenti_elimina_inviati()
        {
            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            InputDocumentiEliminaInviati.ShowDialogInput(this, fragmentTransaction, CloseDialogImpostaDateEliminaDocumentiInviati);
        }

        private void CloseDialogImpostaDateEliminaDocumentiInviati(object sender, EventArgs e)
        {
            // Both dates equal to MinValue is taken as no selection. If only one date is MinValue,
            // the flow continues with that date.
            if (InputDocumentiEliminaInviati.DataDa == DateTime.MinValue && InputDocumentiEliminaInviati.DataA == DateTime.MinValue)
                return;

            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();

            String messaggio = "La procedura di eliminazione potrebbe durare qualche minuto.\r\n";
            messaggio += "Questa procedura eliminerà in maniera definitiva i documenti inviati compresi nelle date e non sarà più possibile recuperarli dal device.\r\n";
            messaggio += "Sei sicuro di voler procedere con l'eliminazione dei documenti inviati dalla data " + InputDocumentiEliminaInviati.DataDa.ToString("dd/MM/yyyy") + " alla data " + InputDocumentiEliminaInviati.DataA.ToString("dd/MM/yyyy") + " ?";
            // Nothing is deleted until the user confirms, and the confirm button calls
            // EseguiEliminaDocumentiInviati.
            belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Domanda, ok_click: EseguiEliminaDocumentiInviati);
        }

        /// <summary>
        /// Shows the progress dialog on the UI thread before the work items start, so the worker
        /// always has a dialog to dismiss.
        /// </summary>
        private void EseguiEliminaDocumentiInviati(object s, DialogClickEventArgs e)
        {
            InElaborazione = false;
            String path_documenti_inviati = SOLLETIX.ApplicationStatic.PathDocumentiInviati;
            dialog = ProgressDialog.Show(this, "", "Eliminazione documenti inviati in corso in corso...", true);
            InElaborazione = true;
            // The lambda reads DataDa and DataA when the work item runs, not when it is queued.
            // Only the path is captured in a local. The two items may start in either order, and
            // the waiter stays correct because it only leaves its loop once the worker clears
            // InElaborazione.
            ThreadPool.QueueUserWorkItem(o => EliminaDocumentiInviati(path_documenti_inviati, InputDocumentiEliminaInviati.DataDa, InputDocumentiEliminaInviati.DataA));
            ThreadPool.QueueUserWorkItem(o => AttesaEliminaDocumentiInviati());
        }

        private void EliminaDocumentiInviati(String PathFiles, DateTime DataDa, DateTime DataA)
        {
            messaggi_errori = "";
            try
            {
                foreach (String f in System.IO.Directory.GetFiles(PathFiles, "*.XML"))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(f);
                    // Takes the text after the last underscore without the extension as ddMMyy.
                    // For example, DOC_7_150324.XML gives 150324, which the next lines turn into
                    // day 15, month 3 and year "20"+"24" = 2024.
                    String dataString = fi.Name.Substring(fi.Name.LastIndexOf('_') + 1).Replace(fi.Extension, "");
                    // A name whose date part is not numeric, or is shorter than six characters,
                    // throws here. That ends the loop: files already deleted stay deleted and
                    // later files are left in place.
                    int anno = Convert.ToInt32("20" + dataString.Substring(4));
                    int mese = Convert.ToInt32(dataString.Substring(2, 2));
                    int giorno = Convert.ToInt32(dataString.Substring(0, 2));
                    DateTime dataDoc = new DateTime(anno, mese, giorno);
                    // Both range ends are inclusive and compared by date only, so a document dated
                    // exactly DataA is deleted.
                    if (dataDoc.Date >= DataDa.Date && dataDoc.Date <= DataA.Date)
                        System.IO.File.Delete(f);
                }
            }
            catch (Exception ex)
            {
                // messaggi_errori is set before InElaborazione is cleared, so the waiter, which
                // reads the message as soon as the flag drops, sees the error.
                dialog.Dismiss();
                messaggi_errori = ex.Message;
                InElaborazione = false;
                return;
            }
            InElaborazione = false;
            dialog.Dismiss();
        }

        /// <summary>
        /// Spins with an empty loop body until the worker clears InElaborazione, then reports
        /// success when messaggi_errori is blank and otherwise shows it. The message is cleared
        /// after reading so the next run starts empty.
        /// </summary>
        private void AttesaEliminaDocumentiInviati()
        {
            do
            {

            } while (InElaborazione);
            if (messaggi_errori.Trim().Length == 0)
            {
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog("Elaborazione avvenuta con successo", fragmentTransaction, Core.AlertMessage.TipoAlert.Successo);
            }

            else
            {
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                string messaggio = "Elaborazione avvenuta con errori:\r\n" + messaggi_errori;
                messaggi_errori = "";
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        private void incassi_elimina_inviati()
        {
            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            InputIncassiEliminaInviati.ShowDialogInput(this, fragmentTransaction, CloseDialogImpostaDateEliminaIncassiInviati);
        }

        /// <summary>
        /// Uses the same MinValue cancel rule as the documents flow, then asks the receipt manager
        /// to delete history in the range. Any exception is caught and discarded, and no alert is
        /// shown on either success or failure.
        /// </summary>
        private void CloseDialogImpostaDateEliminaIncassiInviati(object sender, EventArgs e)
        {
            if (InputIncassiEliminaInviati.DataDa == DateTime.MinValue && InputIncassiEliminaInviati.DataA == DateTime.MinValue)
                return;

            RENRIRIA.BL.Managers.IncassiManager manager_incassi = new RENRIRIA.BL.Managers.IncassiManager();
            try
            {
                manager_incassi.EliminaIncassiHistory(InputIncassiEliminaInviati.DataDa, InputIncassiEliminaInviati.DataA);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Follows the same flag, dialog and two-work-item pattern as log_trasmissioni and
        /// anagrafe_elimina_inviati, differing only in the folder passed to EliminaFiles.
        /// </summary>
        private void stampe_result()
        {
            InElaborazione = false;
            String stampe_result = belvobex.Core.PublicData.getPathStampeResult();

            dialog = ProgressDialog.Show(this, "", "Eliminazione dei stampe result in corso...", true);
            InElaborazione = true;
            ThreadPool.QueueUserWorkItem(o => EliminaFiles(stampe_result));
            ThreadPool.QueueUserWorkItem(o => AttesaEliminaFiles());
        }

        private void log_trasmissioni()
        {
            InElaborazione = false;
            String log_trasmissioni = belvobex.Core.PublicData.GetPathLogTrasmissioni();

            dialog = ProgressDialog.Show(this, "", "Eliminazione dei files log trasmissioni in corso...", true);
            InElaborazione = true;
            ThreadPool.QueueUserWorkItem(o => EliminaFiles(log_trasmissioni));
            ThreadPool.QueueUserWorkItem(o => AttesaEliminaFiles());
        }

        /// <summary>
        /// This worker is shared by three actions and keeps the same flag and message order as
        /// EliminaDocumentiInviati.
        /// </summary>
        private void EliminaFiles(String PathFiles)
        {
            messaggi_errori = "";
            try
            {
                EliminaFilesRecursiva(PathFiles);
            }
            catch (Exception ex)
            {
                dialog.Dismiss();
                messaggi_errori = ex.Message;
                InElaborazione = false;
                return;
            }
            InElaborazione = false;
            dialog.Dismiss();
        }

        /// <summary>
        /// Deletes every file, then for each subfolder empties it recursively before deleting it,
        /// so Directory.Delete only ever sees empty folders. The root folder itself is kept. A
        /// missing path returns without error, so the run is reported as a success.
        /// </summary>
        private void EliminaFilesRecursiva(String Path)
        {
            if (!System.IO.Directory.Exists(Path))
                return;

            // ToList takes a snapshot of the names before anything is deleted.
            foreach (var file in System.IO.Directory.GetFiles(Path).ToList())
                System.IO.File.Delete(file);

            foreach (var dir in System.IO.Directory.GetDirectories(Path).ToList())
            {
                EliminaFilesRecursiva(dir);
                System.IO.Directory.Delete(dir);
            }
        }

        /// <summary>
        /// Same wait-and-report logic as AttesaEliminaDocumentiInviati, used by the three
        /// EliminaFiles actions.
        /// </summary>
        private void AttesaEliminaFiles()
        {
            do
            {

            } while (InElaborazione);
            if (messaggi_errori.Trim().Length == 0)
            {
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog("Elaborazione avvenuta con successo", fragmentTransaction, Core.AlertMessage.TipoAlert.Successo);
            }

            else
            {
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                string messaggio = "Elaborazione avvenuta con errori:\r\n" + messaggi_errori;
                messaggi_errori = "";
                belvobex.Core.AlertMessage.ShowDialog(messaggio, fragmentTransaction, Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Needs network connectivity. It first fetches the server print file, then starts the
        /// download activity with PRIMAVOLTA set to SI and request code 0.
        /// </summary>
        private void stampe_default()
        {
            //se non sono connesso esco
            if (!belvobex.Core.PublicData.ISConnect((Android.Net.ConnectivityManager)GetSystemService("connectivity")))
            {
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog("Per scaricare le stampe devi avere una connessione a internet attiva!!!", fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }

            String messaggioErrore = "";
            // A true result from getFileStampeServer is handled as a failure here, with
            // messaggioErrore shown to the user and the download activity not started.
            if (belvobex.Core.PublicData.getFileStampeServer(this, this.PackageManager.GetApplicationInfo(this.PackageName, 0), FragmentManager.BeginTransaction(), out messaggioErrore))
            {
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog("Errore durante il download del file stampe server:\r\n" + messaggioErrore, fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }

            Intent act_download = new Intent(this, typeof(ac_DownloadStampe));
            act_download.PutExtra("PRIMAVOLTA", "SI");
            StartActivityForResult(act_download, 0);
        }

        private void anagrafe_elimina_inviati()
        {
            InElaborazione = false;
            string FilePathExportAnagrafe = belvobex.Core.PublicData.getDocumentiPathExportAnagrafe();
            // Only the contents of the INVIATI subfolder are deleted. The export folder and any
            // unsent files directly in it are left in place.
            string FilePathExportAnagrafeInviati = System.IO.Path.Combine(FilePathExportAnagrafe, "INVIATI");

            dialog = ProgressDialog.Show(this, "", "Eliminazione dei files anagrafe inviati in corso...", true);
            InElaborazione = true;
            ThreadPool.QueueUserWorkItem(o => EliminaFiles(FilePathExportAnagrafeInviati));
            ThreadPool.QueueUserWorkItem(o => AttesaEliminaFiles());
        }
        #endregion



        #region EventiMenuAzioni
        /// <summary>
        /// Adds the exit menu to the action bar, and returning true makes it visible.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_esci, menu);
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        /// <summary>
        /// Every item is reported as handled, but only the home/up item acts, by closing the
        /// activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;

                default:
                    return true;
            }
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Saves the theme id and label index under the keys theme and labelTheme, the same keys
        /// OnRestoreInstanceState reads back.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("theme", belvobex.Core.PublicData.mThemeId);
            outState.PutInt("labelTheme", belvobex.Core.PublicData.mLabelIndex);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            // Writes the restored values back into the shared static fields, so other screens see
            // them too.
            belvobex.Core.PublicData.mThemeId = savedInstanceState.GetInt("theme");
            belvobex.Core.PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }
        #endregion


        #region EventiActivity
        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();

            //Salvo i dati in memoria
            ISharedPreferences manager = PreferenceManager.GetDefaultSharedPreferences(this);
            // Saving on every stop pairs with the LoadData call in OnCreate, so state survives the
            // process being killed while the activity is in the background.
            belvobex.Core.Memory.SaveData(manager, false, this);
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

            // Only when memory was loaded does this queue RefreshList, which waits on a background
            // thread for loading to finish.
            if (AppLoadMemory)
            {
                ThreadPool.QueueUserWorkItem(o => RefreshList());
            }
        }
        #endregion


        #region RefreshData
        /// <summary>
        /// Spins until PublicData.OnLoadDati turns false, then posts an empty action to the UI
        /// thread. A failure while posting is shown as an error alert.
        /// </summary>
        private void RefreshList()
        {
            do
            {

            } while (belvobex.Core.PublicData.OnLoadDati);

            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            try
            {
                RunOnUiThread(() =>
                {

                });
            }
            catch (Exception ex)
            {
                belvobex.Core.AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, fragmentTransaction, belvobex.Core.AlertMessage.TipoAlert.Errore);
            }
        }
        #endregion

    }
}
