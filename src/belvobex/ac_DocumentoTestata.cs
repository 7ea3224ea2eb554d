/*
 * Shows and edits the header fields of the document held in belvobex.Core.PublicData.Documento:
 * document type, delivery date, delivery slot, payment, DDT valuation type, VAT exemption,
 * assignee, machine, notes, parcel count and header discount. CaricaOggetti builds the option
 * lists and their spinner adapters, then CaricaDati selects the values the document already has,
 * so CaricaOggetti must run first. Each spinner position is used as an index into the list it was
 * built from. Saving goes through ControlliSalvaDati and SalvaDati, or through an unlock-code
 * dialog first when a locked payment change needs one. OnStop writes the current choices to shared
 * preferences, and RefreshList restores them when the app memory has been reloaded.
 */
using System;
using Environment = System.Environment;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace belvobex
{
    /// <summary>
    /// The activity handles orientation and keyboard changes itself, so rotating the screen does
    /// not recreate it and does not rebuild the lists.
    /// </summary>
    [Activity(Label = "@string/ac_documento_testata_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class ac_DocumentoTestata : Activity
    {
        /// <summary>
        /// Option lists whose order matches their spinners' adapters. A spinner's
        /// SelectedItemPosition is used directly as an index into the matching list in CaricaDati,
        /// SalvaDati, OnStop and spPagamenti_ItemSelected.
        /// </summary>
        List<MeldaVia.STDO_Lista4Elenco> listDocana = new List<MeldaVia.STDO_Lista4Elenco>();
        List<MeldaVia.STDO_Lista4Elenco> listpagamenti = new List<MeldaVia.STDO_Lista4Elenco>();
        List<MeldaVia.STDO_Lista4Elenco> listCessionari = new List<MeldaVia.STDO_Lista4Elenco>();
        List<MeldaVia.STDO_Lista4Elenco> listMacchinari = new List<MeldaVia.STDO_Lista4Elenco>();
        /// <summary>
        /// Configurable notes, sorted by code, filled by CaricaDati and indexed by the option
        /// chosen in the note dialog.
        /// </summary>
        List<MeldaVia.STDO_NOTECON> lista_note_con = new List<MeldaVia.STDO_NOTECON>();
        /// <summary>
        /// Fixed DDT valuation types A to E, rebuilt on each CaricaOggetti call; KEY is what gets
        /// saved in TipoValorizzazioneDDT.
        /// </summary>
        List<MeldaVia.STDO_Lista4Elenco> ListValorizzazioniDDT = new List<MeldaVia.STDO_Lista4Elenco>();

        /// <summary>
        /// Delivery types from TipiConsegnaManager. When this list is non-empty it replaces the
        /// afternoon-delivery checkbox in load and save.
        /// </summary>
        List<PELLEDEX.Models.TIPI_CONSEGNA> listTipiConsegna = new List<PELLEDEX.Models.TIPI_CONSEGNA>();
        /// <summary>
        /// Payment codes that may be chosen without an unlock code even when the payment lock is
        /// active. They are compared trimmed and upper-cased.
        /// </summary>
        List<string> ListaCodiciPagamentoSbloccoBloccoCambioPagamento = new List<string>();

        /// <summary>
        /// Dialog id checked in OnCreateDialog to build the native date picker.
        /// </summary>
        private const int DATE_DIALOG_PICKER = 0;
        /// <summary>
        /// Delivery date being edited. UpdateDisplay renders it into editDataConsegna, and
        /// SalvaDati reads the date back from that text, not from this field.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// Stays null until CaricaOggetti runs, which is why OnStop checks it before reading its
        /// text.
        /// </summary>
        private EditText editDataConsegna;

        /// <summary>
        /// Read-only mode taken from the CONSULTA extra. It disables most inputs and hides the
        /// first menu item.
        /// </summary>
        bool Consulta = false;
        
        /// <summary>
        /// Configuration flags read once in OnCreate and used in CaricaOggetti, CaricaDati and
        /// SalvaDati.
        /// </summary>
        bool DocumentoConsegnaPomeridiana = false;
        /// <summary>
        /// Set in CaricaDati. When true, a payment change on save needs an unlock code, and
        /// selecting a payment can show a warning.
        /// </summary>
        bool BloccoCambioPagamentoCodiceSblocco = false;
        bool BloccoCambioDocumentoSuDocumentiAbituali = false;
        bool DisabilitaDataConsegnaConRigheDocumento = false;
        /// <summary>
        /// Result of loading the saved app memory in OnCreate. When true, OnResume reloads the
        /// screen in the background through RefreshList.
        /// </summary>
        bool AppLoadMemory = false;

        /// <summary>
        /// Used in RichiestaCodiceSbloccoPagamento to check whether the "PAG" function allows
        /// automatic passwords, and in RichiestaPasswordAutomatica to fetch one.
        /// </summary>
        RENRIRIA.BL.Managers.RichiestaPasswordAutomatiche manager_richiesta_password = new RENRIRIA.BL.Managers.RichiestaPasswordAutomatiche();
        /// <summary>
        /// VAT codes for the exemption spinner. Index 0 is always a blank entry, so an empty
        /// exemption code has a position to select.
        /// </summary>
        List<PELLEDEX.Models.ALIQUOTE> ListAliquoteEsenzione = new List<PELLEDEX.Models.ALIQUOTE>();
        /// <summary>
        /// Restores app memory and theme, locks the orientation, reads the configuration flags and
        /// the CONSULTA extra, and builds and fills the form only on a first start (bundle null).
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            var prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);

            // Loads the data saved by Memory.SaveData in OnStop. The result decides whether
            // OnResume triggers RefreshList.
            AppLoadMemory = belvobex.Core.Memory.LoadData(prefs, this, true, true);

            // On a recreated activity, the theme saved in OnSaveInstanceState is applied to
            // PublicData first.
            if (bundle != null)
                belvobex.Core.PublicData.SetTheme(bundle, this);

            // The theme is set before SetContentView, because Android applies a theme only to
            // views inflated after it is set.
            SetTheme(belvobex.Core.PublicData.mThemeId);

            SetContentView(Resource.Layout.ac_documento_testata);

            // Locks the screen to the orientation recorded in ApplicationStatic. A portrait device
            // at Rotation180 gets ReversePortrait, and a landscape device at Rotation270 gets
            // ReverseLandscape.
            if (SOLLETIX.ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation180)
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                else
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                if (SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation270)
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                else
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
            ActionBar actionBar = ActionBar;
            // HomeAsUp makes the home icon send Android.Resource.Id.Home, which
            // OnOptionsItemSelected handles by closing without saving.
            actionBar.DisplayOptions = ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowCustom;
            actionBar.SetDisplayShowHomeEnabled(true);

            DocumentoConsegnaPomeridiana = (MeldaVia.Configurazioni.getDocumentoConsegnaPomeridiana(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)));
            BloccoCambioDocumentoSuDocumentiAbituali = (MeldaVia.Configurazioni.getBloccoCambioDocumentoSuDocumentiAbituali(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)));
            DisabilitaDataConsegnaConRigheDocumento = MeldaVia.Configurazioni.getDisabilitaDataConsegnaConRigheDocumento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

            // CONSULTA arrives as a numeric string. "1" becomes 1 and then true, "0" becomes
            // false, and a non-numeric value makes Convert.ToInt32 throw.
            if (Intent.GetStringExtra("CONSULTA") != null)
                Consulta = System.Convert.ToBoolean(System.Convert.ToInt32(Intent.GetStringExtra("CONSULTA").ToString()));

            // When bundle is not null, neither method runs here. editDataConsegna then stays null
            // and the lists stay empty unless RefreshList runs from OnResume.
            if (bundle == null)
            {
                //Creo gli oggetti nel primo avvio
                CaricaOggetti();
                CaricaDati();
            }

        }
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Opens the custom calendar dialog starting at the current date. CloseDialog is passed as
        /// the callback that applies the choice.
        /// </summary>
        void editDataConsegna_Click(object sender, EventArgs e)
        {
            FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();
            Calendario.ShowDialogInput(this, fragmentSinistroDialog, CloseDialog, date);
        }

        /// <summary>
        /// Applies the date left in Calendario.dateSelect when the dialog closes. A null selection
        /// leaves date and the text field unchanged.
        /// </summary>
        public void CloseDialog(object sender, EventArgs e)
        {
            if (Calendario.dateSelect != null)
            {
                date = Convert.ToDateTime(Calendario.dateSelect);
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Builds the native DatePickerDialog for DATE_DIALOG_PICKER. Its month argument is
        /// zero-based, so 15 March is passed as (year, 2, 15); the title shows only the day number.
        /// </summary>
        protected override Dialog OnCreateDialog(int id)
        {
            if (id == DATE_DIALOG_PICKER)
            {
                DatePickerDialog dialog = new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);
                dialog.SetTitle(date.Day.ToString());
                return dialog;
            }

            return base.OnCreateDialog(id);
        }

        /// <summary>
        /// Callback of the native picker. It stores the picked date and refreshes the text field.
        /// </summary>
        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            date = e.Date;
            UpdateDisplay();
        }

        /// <summary>
        /// Uses the "d" short-date pattern of the current culture. ControlliSalvaDati and SalvaDati
        /// parse this text back with Convert.ToDateTime, so both sides use the same culture.
        /// </summary>
        void UpdateDisplay()
        {
            editDataConsegna.Text = date.ToString("d");
        }

        /// <summary>
        /// Builds every option list, binds each to its spinner in the same order, and applies the
        /// read-only, configuration and row-count rules to each control's enabled state and
        /// visibility. Any exception stops the rest of the build and shows an error dialog.
        /// </summary>
        private void CaricaOggetti()
        {
            try
            {
                string CodiceDocumento = belvobex.Core.PublicData.Documento.CodiceDocumento;

                // Document types whose TipoDocumento is one of C, X, Y, S, I, R, Z or W are left
                // out. The rest are sorted by description, with CODICE_DOCUMENTO as KEY.
                listDocana = belvobex.Core.PublicData.List_Docana.Where(a => a.TipoDocumento != "C" && a.TipoDocumento != "X" && a.TipoDocumento != "Y" && a.TipoDocumento != "S" &&
                                                                                    a.TipoDocumento != "I" && a.TipoDocumento != "R" && a.TipoDocumento != "Z" && a.TipoDocumento != "W" && a.TipoDocumento != "S")
                    .Select(a => new MeldaVia.STDO_Lista4Elenco()
                    {
                        Descrizione = a.Descrizione,
                        KEY = a.CODICE_DOCUMENTO
                    }).OrderBy(ob => ob.Descrizione).ToList();

                // With this flag set, only document types that also appear in the destination's
                // usual documents (matched on KEY) stay selectable.
                if (BloccoCambioDocumentoSuDocumentiAbituali)
                {
                    List<MeldaVia.STDO_Lista4Elenco> DocumentiAbituali = MeldaVia.Func_Generiche.GetDocumentiAbituali(belvobex.Core.PublicData.Documento.STDT_Destinazione, belvobex.Core.PublicData.List_Docana);
                    listDocana = listDocana.Where(wh => DocumentiAbituali.Any(a => wh.KEY == a.KEY)).ToList();
                }

                // Labels read "KEY - Descrizione", but the index into listDocana is what gets used
                // later.
                List<string> cbitems = listDocana.Select(se => se.KEY + " - " + se.Descrizione).ToList();
                Spinner spCmb = FindViewById<Spinner>(Resource.Id.spCmb);
                ArrayAdapter adap = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, cbitems);
                adap.SetDropDownViewResource(Resource.Layout.spinner_item);
                spCmb.Adapter = adap;

                if (Consulta)
                    spCmb.Enabled = false;

                ////DATA CONSEGNA
                editDataConsegna = FindViewById<EditText>(Resource.Id.efData);
                // Detaching before attaching keeps the handler to a single subscription when this
                // method runs again from RefreshList.
                editDataConsegna.Click -= editDataConsegna_Click;

                // The date field is clickable only outside read-only mode. When
                // DisabilitaDataConsegnaConRigheDocumento is set, it is also clickable only while
                // the document has no rows.
                if (Consulta)
                    editDataConsegna.Enabled = false;
                else if(DisabilitaDataConsegnaConRigheDocumento)
                {
                    if (belvobex.Core.PublicData.Documento.STDT_Docrig.Count > 0)
                        editDataConsegna.Enabled = false;
                    else
                        editDataConsegna.Click += new EventHandler(editDataConsegna_Click);
                }
                else
                    editDataConsegna.Click += new EventHandler(editDataConsegna_Click);

                //CONSEGNA POMERIDIANA E TIPOLOGIE CONSEGNA
                CheckBox ckConsPomeridiana = FindViewById<CheckBox>(Resource.Id.ckConsegnaPom);
                Spinner spTipiConsegna = FindViewById<Spinner>(Resource.Id.spTipiConsegna);

                // With afternoon delivery enabled, the configured delivery types replace the
                // checkbox when there is at least one. With no types, the checkbox is shown. With
                // the feature off, both are hidden.
                if (DocumentoConsegnaPomeridiana)
                {
                    RENRIRIA.BL.Managers.TipiConsegnaManager mTipiConsegne = new RENRIRIA.BL.Managers.TipiConsegnaManager();

                    if (mTipiConsegne.GetTipiConsegnaCount() > 0)
                    {
                        ckConsPomeridiana.Visibility = ViewStates.Gone;
                        spTipiConsegna.Visibility = ViewStates.Visible;

                        listTipiConsegna = mTipiConsegne.GetTipiConsegna();
                        ArrayAdapter tipiConsegnaAdapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listTipiConsegna.Select(s => s.CODICE + " - " + s.Descrizione).ToArray());
                        tipiConsegnaAdapter.SetDropDownViewResource(Resource.Layout.spinner_item);
                        spTipiConsegna.Adapter = tipiConsegnaAdapter;
                    }
                    else
                    {
                        ckConsPomeridiana.Visibility = ViewStates.Visible;
                        spTipiConsegna.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    ckConsPomeridiana.Visibility = ViewStates.Gone;
                    spTipiConsegna.Visibility = ViewStates.Gone;
                }

                //PAGAMENTI
                string CodicePagamento = belvobex.Core.PublicData.Documento.CodicePagamento;
                // All payment methods, sorted by description. Only the description is shown, and
                // KEY holds the payment CODICE.
                listpagamenti = belvobex.Core.PublicData.List_Pagament.Select(a => new MeldaVia.STDO_Lista4Elenco()
                {
                    Descrizione = a.Descrizione,
                    KEY = a.CODICE
                }).OrderBy(ob => ob.Descrizione).ToList();

                List<string> items = listpagamenti.Select(se => se.Descrizione).ToList();
                Spinner spPagamento = FindViewById<Spinner>(Resource.Id.spPagamenti);
                ArrayAdapter adapPagamento = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, items);
                adapPagamento.SetDropDownViewResource(Resource.Layout.spinner_item);
                spPagamento.Adapter = adapPagamento;

                if (Consulta)
                    spPagamento.Enabled = false;

                //TIPI VALORIZZAZIONI
                ListValorizzazioniDDT = new List<MeldaVia.STDO_Lista4Elenco>();
                ListValorizzazioniDDT.Add(new MeldaVia.STDO_Lista4Elenco() { KEY = "A", Descrizione = "A - non valorizzata" });
                ListValorizzazioniDDT.Add(new MeldaVia.STDO_Lista4Elenco() { KEY = "B", Descrizione = "B - solo prezzo unitario" });
                ListValorizzazioniDDT.Add(new MeldaVia.STDO_Lista4Elenco() { KEY = "C", Descrizione = "C - completa" });
                ListValorizzazioniDDT.Add(new MeldaVia.STDO_Lista4Elenco() { KEY = "D", Descrizione = "D - solo prezzo unitario al netto degli sconti" });
                ListValorizzazioniDDT.Add(new MeldaVia.STDO_Lista4Elenco() { KEY = "E", Descrizione = "E - completa con prezzo unitario al netto degli sconti" });
                Spinner spTipovalorizzazione = FindViewById<Spinner>(Resource.Id.spTipovalorizzazione);
                ArrayAdapter adapTipovalorizzazione = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, ListValorizzazioniDDT.Select(se => se.Descrizione).ToArray());
                adapTipovalorizzazione.SetDropDownViewResource(Resource.Layout.spinner_item);
                spTipovalorizzazione.Adapter = adapTipovalorizzazione;
                // In read-only mode the valuation spinner is disabled, and its row is shown only
                // if the configuration allows editing the valuation type. CaricaDati later sets
                // both again from that configuration alone.
                if (Consulta)
                {
                    spTipovalorizzazione.Enabled = false;
                    LinearLayout LTiposconto = FindViewById<LinearLayout>(Resource.Id.LTiposconto);
                    if (MeldaVia.Configurazioni.getModificaTipovalorizzazione(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)))
                        LTiposconto.Visibility = ViewStates.Visible;
                    else
                        LTiposconto.Visibility = ViewStates.Gone;
                }


                bool ModificaEsenzioneIvaCliente = MeldaVia.Configurazioni.getModificaEsenzioneIvaCliente(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

                //CARICO LISTA CODICI IVA
                ListAliquoteEsenzione.Clear();
                // The blank first entry is shown as an empty label and lets an empty exemption
                // code be saved.
                ListAliquoteEsenzione.Add(new PELLEDEX.Models.ALIQUOTE() { CODICE = "", Descrizione = "" });

                RENRIRIA.BL.Managers.AliquoteManager mAliquote = new RENRIRIA.BL.Managers.AliquoteManager();
                ListAliquoteEsenzione.AddRange(mAliquote.GetAliquote());
                
                // If the destination's exemption code is not among the loaded rates, it is
                // appended with the code as its own description. For example, code "E15" missing
                // from the rates gives a last entry labelled "E15 - E15".
                var EsenzioneIva = belvobex.Core.PublicData.Documento.STDT_Destinazione.CodiceEsenzione.Trim();
                var ExistsEsenzioneIva = ListAliquoteEsenzione.FirstOrDefault(fi => fi.CODICE == EsenzioneIva);
                if (ExistsEsenzioneIva == null)
                {
                    ListAliquoteEsenzione.Add(new PELLEDEX.Models.ALIQUOTE() { CODICE = EsenzioneIva, Descrizione = EsenzioneIva });
                }

                Spinner spCodiciIva = FindViewById<Spinner>(Resource.Id.spCodiciIva);
                // Entries with an empty CODICE show an empty label, and the rest show "CODICE -
                // Descrizione".
                ArrayAdapter adapCodiciIva = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, ListAliquoteEsenzione.Select(se => se.CODICE=="" ? "" : se.CODICE + " - " + se.Descrizione).ToArray());
                adapCodiciIva.SetDropDownViewResource(Resource.Layout.spinner_item);
                spCodiciIva.Adapter = adapCodiciIva;
                if (Consulta || (!ModificaEsenzioneIvaCliente) || (belvobex.Core.PublicData.Documento.STDT_Docrig.Count() > 0))
                    spTipovalorizzazione.Enabled = false;
                else
                    spTipovalorizzazione.Enabled = true;


                //CESSIONARI
                string CodiceCessionario = belvobex.Core.PublicData.Documento.CodiceCessionario;
                string CodiceCliente = belvobex.Core.PublicData.Documento.CodiceCliente;
                var temp_list_cessionari = belvobex.Core.PublicData.List_Cessionari.ToList();
                // The "-- SELEZIONA --" entry with an empty KEY is added first and stays at index
                // 0, because Union yields the first sequence's items before the second's. Choosing
                // it saves an empty assignee code.
                listCessionari.Clear();
                listCessionari.Add(new MeldaVia.STDO_Lista4Elenco() { Descrizione = "-- SELEZIONA --", KEY = "" });
                // Only assignees of the current client are listed, sorted by code, with the code
                // used as both label and KEY.
                listCessionari = listCessionari.Union(belvobex.Core.PublicData.List_Cessionari.FindAll(a => a.CODICE_CLIENTE == CodiceCliente).Select(a => new MeldaVia.STDO_Lista4Elenco()
                {
                    Descrizione = a.CODICE_CESSIONARIO,
                    KEY = a.CODICE_CESSIONARIO
                }).OrderBy(ob => ob.Descrizione)).ToList();

                List<string> cesitems = listCessionari.Select(se => se.Descrizione).ToList();
                Spinner spCedSpe = FindViewById<Spinner>(Resource.Id.spCedSpe);
                ArrayAdapter adapCedSpe = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, cesitems);
                adapCedSpe.SetDropDownViewResource(Resource.Layout.spinner_item);
                spCedSpe.Adapter = adapCedSpe;

                if (Consulta)
                    spCedSpe.Enabled = false;


                //MACCHINARI
                string CodiceMacchinario = belvobex.Core.PublicData.Documento.CodiceMacchinario;
                // Only machines of the current client are listed. If there are none, the spinner
                // is empty and CaricaDati disables it.
                listMacchinari = belvobex.Core.PublicData.List_Macchinario.FindAll(a => a.CodiceCliente == CodiceCliente).Select(a => new MeldaVia.STDO_Lista4Elenco()
                {
                    Descrizione = a.Descrizione,
                    KEY = a.CodiceMacchinario
                }).OrderBy(ob => ob.Descrizione).ToList();

                List<string> macitems = listMacchinari.Select(se => se.Descrizione).ToList();
                Spinner spMacchina = FindViewById<Spinner>(Resource.Id.spMacchina);
                ArrayAdapter adapMacchine = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, macitems);
                adapMacchine.SetDropDownViewResource(Resource.Layout.spinner_item);
                spMacchina.Adapter = adapMacchine;

                if (Consulta)
                    spMacchina.Enabled = false;

                ////NOTE
                EditText edNote = FindViewById<EditText>(Resource.Id.edNote);
                // The notes picker button is shown and wired only when configurable notes exist
                // and the screen is not read-only. It is detached first, so a reload does not wire
                // it twice.
                ImageButton btn_apri_notecon = (ImageButton)FindViewById(Resource.Id.btn_apri_notecon);
                btn_apri_notecon.Click -= btn_apri_notecon_Click;

                if (belvobex.Core.PublicData.List_Notecon.Count == 0 || Consulta)
                    btn_apri_notecon.Visibility = ViewStates.Gone;
                else
                {
                    btn_apri_notecon.Visibility = ViewStates.Visible;
                    btn_apri_notecon.Click += new EventHandler(btn_apri_notecon_Click);
                }

                if (Consulta)
                    edNote.Enabled = false;

                // For a pre-document, the sections with the document header, the delivery type and
                // the assignee are hidden.
                if (belvobex.Core.PublicData.Documento.predocumento)
                {
                    LinearLayout linearDocumentoTestata = FindViewById<LinearLayout>(Resource.Id.linearDocumentoTestata);
                    LinearLayout linearTipoConsegna = FindViewById<LinearLayout>(Resource.Id.linearTipoConsegna);
                    LinearLayout linearTipoCedente = FindViewById<LinearLayout>(Resource.Id.linearTipoCedente);

                    linearDocumentoTestata.Visibility = ViewStates.Gone;
                    linearTipoConsegna.Visibility = ViewStates.Gone;
                    linearTipoCedente.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                var mess = "Errore durante il caricamento delle liste:\r\n" + ex.Message;
                FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog(mess, fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Selects the document's stored values in the spinners built by CaricaOggetti and fills
        /// the text fields. It falls back to index 0 when a stored code is not in its list. It also
        /// decides which controls are editable from the configuration and the document's row count.
        /// </summary>
        private void CaricaDati()
        {
            try
            {
                int selectItem = 0;

                ////DOCUMENTI
                Spinner spCmb = FindViewById<Spinner>(Resource.Id.spCmb);
                // An empty document list leaves selectItem at 0 and disables the spinner.
                if (listDocana.Count > 0)
                {
                    string codicedocumento = belvobex.Core.PublicData.Documento.CodiceDocumento;
                    selectItem = listDocana.FindIndex(fi => fi.KEY == codicedocumento);
                    if (selectItem < 0)
                    {
                        selectItem = 0;
                    }

                    // Once the document has rows its type cannot change. Without rows, a client
                    // whose code starts with "NEW" is still locked when the configured usual
                    // document matches the current one. For example, client "new12" with
                    // configured "ddt" and current code "DDT" is locked, because both sides are
                    // trimmed and upper-cased.
                    if (belvobex.Core.PublicData.Documento.STDT_Docrig.Count > 0)
                        spCmb.Enabled = false;
                    else
                    {
                        //Cliente nuovo e DocumentoAbituale
                        if (belvobex.Core.PublicData.Documento.CodiceCliente.Trim().ToUpper().StartsWith("NEW"))
                        {
                            var ClienteNuovoDocumentoAbituale = MeldaVia.Configurazioni.getClienteNuovoDocumentoAbituale(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                            if (ClienteNuovoDocumentoAbituale.Trim().Length > 0 && ClienteNuovoDocumentoAbituale.Trim().ToUpper() == codicedocumento.Trim().ToUpper())
                            {
                                spCmb.Enabled = false;
                            }
                        }
                    }
                }
                else
                {
                    spCmb.Enabled = false;
                }
                spCmb.SetSelection(selectItem);


                ////DATA CONSEGNA
                var datec = belvobex.Core.PublicData.Documento.DataConsegna;
                // The delivery date comes from the document. UpdateDisplay is safe here because
                // CaricaOggetti has already bound editDataConsegna.
                date = belvobex.Core.PublicData.Documento.DataConsegna;
                UpdateDisplay();

                ///CONSEGNA POMERIDIANA
                if (DocumentoConsegnaPomeridiana)
                {
                    CheckBox ckConsPomeridiana = FindViewById<CheckBox>(Resource.Id.ckConsegnaPom);
                    Spinner spTipiConsegna = FindViewById<Spinner>(Resource.Id.spTipiConsegna);

                    // An unknown delivery type is replaced by the first one directly in the
                    // document, before any save, so the document and the spinner agree.
                    if (listTipiConsegna.Count > 0)
                    {
                        string TipoConsegna = belvobex.Core.PublicData.Documento.TipoConsegna;
                        selectItem = 0;
                        selectItem = listTipiConsegna.FindIndex(fi => fi.CODICE == TipoConsegna);
                        if (selectItem < 0)
                        {
                            belvobex.Core.PublicData.Documento.TipoConsegna = listTipiConsegna[0].CODICE;
                            selectItem = 0;
                        }
                        spTipiConsegna.SetSelection(selectItem);
                    }
                    else
                    {
                        ckConsPomeridiana.Checked = belvobex.Core.PublicData.Documento.ConsegnaPomeridiana;
                    }
                }

                ////PAGAMENTI
                selectItem = 0;
                Spinner spPagamenti = FindViewById<Spinner>(Resource.Id.spPagamenti);
                if (listpagamenti.Count > 0)
                {
                    string CodicePagamento = belvobex.Core.PublicData.Documento.CodicePagamento;
                    selectItem = listpagamenti.FindIndex(fi => fi.KEY == CodicePagamento);
                    if (selectItem < 0)
                    {
                        selectItem = 0;
                    }
                }
                else
                {
                    spPagamenti.Enabled = false;
                }
                spPagamenti.SetSelection(selectItem);

                // With the payment lock configured, the spinner is disabled. Otherwise it is
                // enabled here, whatever the earlier lines set.
                if (MeldaVia.Configurazioni.getBloccoCambioPagamento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)))
                    spPagamenti.Enabled = false;
                else
                    spPagamenti.Enabled = true;

                BloccoCambioPagamentoCodiceSblocco = MeldaVia.Configurazioni.getBloccoCambioPagamentoCodiceSblocco(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                ListaCodiciPagamentoSbloccoBloccoCambioPagamento = MeldaVia.Configurazioni.getCodiciPagamentoSbloccoBloccoCambioPagamento(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
                // Detached first so reloads do not stack handlers. It is attached only when
                // changing payment needs an unlock code.
                spPagamenti.ItemSelected -= spPagamenti_ItemSelected;
                if (BloccoCambioPagamentoCodiceSblocco)
                    spPagamenti.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spPagamenti_ItemSelected);

                ////TIPO VALORIZZAZIONE
                Spinner spTipovalorizzazione = FindViewById<Spinner>(Resource.Id.spTipovalorizzazione);
                string TipoValorizzazione = belvobex.Core.PublicData.Documento.TipoValorizzazioneDDT;
                // An unknown or empty valuation type leaves the spinner at its default first
                // position.
                var ifindTipoValorizzazione = ListValorizzazioniDDT.FindIndex(fi => fi.KEY == TipoValorizzazione);
                if (ifindTipoValorizzazione >= 0)
                {
                    spTipovalorizzazione.SetSelection(ifindTipoValorizzazione);
                }

                LinearLayout LTiposconto = FindViewById<LinearLayout>(Resource.Id.LTiposconto);
                // Runs after CaricaOggetti, so this configuration decides the final enabled state
                // of the valuation spinner and the visibility of its row.
                if (MeldaVia.Configurazioni.getModificaTipovalorizzazione(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)))
                {
                    spTipovalorizzazione.Enabled = true;
                    LTiposconto.Visibility = ViewStates.Visible;
                }
                else
                {
                    spTipovalorizzazione.Enabled = false;
                    LTiposconto.Visibility = ViewStates.Gone;
                }

                ////ESENZIONE IVA
                Spinner spCodiciIva = FindViewById<Spinner>(Resource.Id.spCodiciIva);
                // The position is looked up with the document's CodiceEsenzioneCliente. A code not
                // in the list leaves the spinner on the blank first entry.
                string EsenzioneIva = belvobex.Core.PublicData.Documento.CodiceEsenzioneCliente.Trim();
                var CodiceIvaSel= ListAliquoteEsenzione.FindIndex(fi => fi.CODICE == EsenzioneIva);
                if (CodiceIvaSel >= 0)
                {
                    spCodiciIva.SetSelection(CodiceIvaSel);
                }
                // The exemption can be changed only when the configuration allows it and the
                // document has no rows yet. SalvaDati repeats the same condition before writing it
                // back.
                if (MeldaVia.Configurazioni.getModificaEsenzioneIvaCliente(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)) && (belvobex.Core.PublicData.Documento.STDT_Docrig.Count() == 0))
                    spCodiciIva.Enabled = true;
                else
                    spCodiciIva.Enabled = false;


                ////CESSIONARI
                selectItem = 0;
                Spinner spCedSpe = FindViewById<Spinner>(Resource.Id.spCedSpe);
                // Count above 1 means at least one real assignee besides the placeholder. With
                // only the placeholder, the spinner is disabled on index 0.
                if (listCessionari.Count > 1)
                {
                    string CodiceCessionario = belvobex.Core.PublicData.Documento.CodiceCessionario;
                    selectItem = listCessionari.FindIndex(fi => fi.KEY == CodiceCessionario);
                    if (selectItem < 0)
                    {
                        selectItem = 0;
                    }
                }
                else
                {
                    spCedSpe.Enabled = false;
                }
                spCedSpe.SetSelection(selectItem);


                ////MACCHINARI
                selectItem = 0;
                Spinner spMacchina = FindViewById<Spinner>(Resource.Id.spMacchina);
                if (listMacchinari.Count > 0)
                {
                    string CodiceMacchinario = belvobex.Core.PublicData.Documento.CodiceMacchinario;
                    selectItem = listMacchinari.FindIndex(fi => fi.KEY == CodiceMacchinario);
                    if (selectItem < 0)
                    {
                        selectItem = 0;
                    }
                }
                else
                {
                    spMacchina.Enabled = false;
                }
                spMacchina.SetSelection(selectItem);

                ////NOTE
                var edNote = FindViewById<EditText>(Resource.Id.edNote);
                edNote.Text = belvobex.Core.PublicData.Documento.NoteTesta;

                ////NUM   COLLI
                EditText edNumColli = FindViewById<EditText>(Resource.Id.edNumColli);
                edNumColli.Text = belvobex.Core.PublicData.Documento.NumeroColli;

                ////SCONTO
                EditText edSconto = FindViewById<EditText>(Resource.Id.edSconto);
                edSconto.Text = belvobex.Core.PublicData.Documento.ScontoTestata;
                // The header discount stays editable only when the client header has
                // ModificaScontiAbilitata "S" (trimmed, any case) and the BloccoCambioSconto
                // configuration is off.
                var ModificaScontiAbilitata = belvobex.Core.PublicData.Documento.STDT_Intestazione.ModificaScontiAbilitata;
                var BloccoCambioSconto = MeldaVia.Configurazioni.getBloccoCambioSconto(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

                bool BCSconti = false;
                if (ModificaScontiAbilitata.Trim().ToUpper() == "S" && !BloccoCambioSconto)
                    BCSconti = true;

                if (!BCSconti)
                    edSconto.Enabled = false;

                /////Note configurabili
                lista_note_con = belvobex.Core.PublicData.List_Notecon.OrderBy(item => item.CODICE).Select(item => new MeldaVia.STDO_NOTECON()
                {
                    CODICE = item.CODICE,
                    DESCRIZIONE = item.Descrizione,
                    DESCIZIONE_MINI = item.Descrizione.Length > 20 ? item.Descrizione.Substring(0, 20) + "..." : item.Descrizione
                }).ToList();
            }
            catch (Exception ex)
            {
                var mess = "Errore durante il caricamento dei dati:\r\n" + ex.Message;
                FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog(mess, fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Fires on every selection, including the one made by SetSelection. It warns only when no
        /// unlock password is saved on the document yet, the chosen code differs from the
        /// destination's own payment, and the code is not in the exempt list.
        /// </summary>
        void spPagamenti_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            string codice_pagamento = "";
            // Position is mapped to listpagamenti by index. An empty list leaves the code empty,
            // which then differs from any non-empty destination payment.
            if (listpagamenti.Count > 0)
            {
                int CodicePagamentoSelect = spinner.SelectedItemPosition;
                codice_pagamento = listpagamenti[CodicePagamentoSelect].KEY;
            }

            var CodicePagamento = belvobex.Core.PublicData.Documento.STDT_Destinazione.Pagamento;
            if (belvobex.Core.PublicData.Documento.PwdSbloccoPagamentoSave == null || belvobex.Core.PublicData.Documento.PwdSbloccoPagamentoSave.Trim().Length == 0)
            {
                if (belvobex.Core.PublicData.Documento.STDT_Destinazione.Pagamento != codice_pagamento && !ListaCodiciPagamentoSbloccoBloccoCambioPagamento.Exists(ex => ex.Trim().ToUpper() == codice_pagamento.Trim().ToUpper()))
                {
                    FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();
                    belvobex.Core.AlertMessage.ShowDialog("Attenzione perchè la funzione di cambio pagamento è abilitata fornendo il codice di sblocco", fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Avviso);
                }
            }
        }

        /// <summary>
        /// Lists the configurable notes as "CODICE - short description" in the order of
        /// lista_note_con, so the chosen option index maps straight back to that list.
        /// </summary>
        void btn_apri_notecon_Click(object sender, EventArgs e)
        {
            FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();

            string[] note_con = lista_note_con.Select(se => se.CODICE + " - " + se.DESCIZIONE_MINI).ToArray();

            belvobex.Core.AlertMessage.ShowDialog("Seleziona la nota", fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Option, ConfermaSelezioneNoteCon, null, note_con, "");
        }

        /// <summary>
        /// A negative OptionSelect means nothing was chosen and the notes field is left alone.
        /// Otherwise the full description replaces the text in the notes field.
        /// </summary>
        void ConfermaSelezioneNoteCon(object s, DialogClickEventArgs e)
        {
            if (belvobex.Core.AlertMessage.OptionSelect >= 0)
            {
                MeldaVia.STDO_NOTECON mnc = lista_note_con[belvobex.Core.AlertMessage.OptionSelect];
                EditText edNote = FindViewById<EditText>(Resource.Id.edNote);
                edNote.Text = mnc.DESCRIZIONE;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_documento_testata, menu);
            return true;
        }

        /// <summary>
        /// The first item of menu_documento_testata is hidden in read-only mode and shown
        /// otherwise.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            if (Consulta)
            {
                menu.GetItem(0).SetVisible(false);
            }
            else
            {
                menu.GetItem(0).SetVisible(true);
            }
            return true;
        }

        /// <summary>
        /// Home closes the screen without saving. Save runs the date check first. When an unlock
        /// code is needed, it opens the unlock dialog and SalvaDati runs later from
        /// ConfermaCodiceSbloccoControllo. Otherwise it saves at once.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemid = item.ItemId;

            if (itemid == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            else if (itemid == Resource.Id.action_save)
            {
                if (!ControlliSalvaDati())
                    return true;

                if (BloccoCambioPagamentoCodiceSblocco)
                {
                    Spinner spPagamenti = FindViewById<Spinner>(Resource.Id.spPagamenti);
                    string codicePagamento = "";
                    if (listpagamenti.Count > 0)
                    {
                        int CodicePagamentoSelect = spPagamenti.SelectedItemPosition;
                        codicePagamento = listpagamenti[CodicePagamentoSelect].KEY;
                    }
                    // The unlock code is needed only when the chosen payment differs from the one
                    // stored on the document and is not in the exempt list. The comparison is
                    // trimmed and case-insensitive, so " rb30 " matches "RB30".
                    if (codicePagamento != belvobex.Core.PublicData.Documento.CodicePagamento && !ListaCodiciPagamentoSbloccoBloccoCambioPagamento.Exists(ex => ex.Trim().ToUpper() == codicePagamento.Trim().ToUpper()))
                    {
                        RichiestaCodiceSbloccoPagamento(codicePagamento);
                        return true;
                    }
                }

                SalvaDati();
                return true;
            }
            return true;
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Asks for confirmation before leaving without saving, and ConfermaUscita closes the
        /// activity on confirm.
        /// </summary>
        private void RichiestaConfermaUscita()
        {
            FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();

            belvobex.Core.AlertMessage.ShowDialog("Sei sicuro di voler uscire senza salvare i dati?", fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Conferma, ConfermaUscita);
        }

        private void ConfermaUscita(object s, DialogClickEventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// Saves the theme and label indexes so that OnCreate and OnRestoreInstanceState can
        /// reapply them to PublicData.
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
            belvobex.Core.PublicData.mThemeId = savedInstanceState.GetInt("theme");
            belvobex.Core.PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Saves app memory, then stores the current document type, date text, payment, discount
        /// and notes under fixed keys. RefreshList reads these keys back after a memory reload.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            var prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            belvobex.Core.Memory.SaveData(prefs, true, this);

            var editor = prefs.Edit();
            Spinner spDocumenti = FindViewById<Spinner>(Resource.Id.spCmb);
            // SelectedItemPosition is -1 when the spinner has no items. That case stores an empty
            // code instead of indexing listDocana.
            if (spDocumenti.SelectedItemPosition >= 0)
                editor.PutString("codice_documento", listDocana[spDocumenti.SelectedItemPosition].KEY); // value to store
            else
                editor.PutString("codice_documento", ""); // value to store

            // The date is stored only if the form was built. Otherwise the previous key value is
            // left as it was.
            if (editDataConsegna != null)
                editor.PutString("data_consegna", editDataConsegna.Text); // value to store

            Spinner spPagamenti = FindViewById<Spinner>(Resource.Id.spPagamenti);
            if (spPagamenti.SelectedItemPosition >= 0)
            {
                editor.PutString("codice_pagamento", listpagamenti[spPagamenti.SelectedItemPosition].KEY); // value to store
            }
            else
            {
                editor.PutString("codice_pagamento", ""); // value to store
            }

            EditText edSconto = FindViewById<EditText>(Resource.Id.edSconto);
            editor.PutString("sconto", edSconto.Text); // value to store

            EditText edNote = FindViewById<EditText>(Resource.Id.edNote);
            editor.PutString("note", edNote.Text); // value to store 

            editor.Commit();
        }
        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
        }

        /// <summary>
        /// A successful memory load in OnCreate makes every resume reload the form on a pool
        /// thread.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (AppLoadMemory)
            {
                System.Threading.ThreadPool.QueueUserWorkItem(o => RefreshList());
            }
        }

        /// <summary>
        /// Waits on a pool thread, without sleeping, until PublicData.OnLoadDati is false. Then it
        /// rebuilds and refills the form on the UI thread and overrides document type, date,
        /// payment, notes and discount with the values OnStop saved.
        /// </summary>
        void RefreshList()
        {
            while (belvobex.Core.PublicData.OnLoadDati)
            {
            }

            FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();
            try
            {
                // The view work runs through RunOnUiThread because Android views may be touched
                // only from the UI thread.
                RunOnUiThread(() =>
                {
                    CaricaOggetti();
                    CaricaDati();

                    var prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
                    int selectItem = 0;
                    Spinner spDocumenti = FindViewById<Spinner>(Resource.Id.spCmb);
                    if (listDocana.Count > 0)
                    {
                        string CodiceDocumento = prefs.GetString("codice_documento", "");
                        selectItem = listDocana.FindIndex(fi => fi.KEY == CodiceDocumento);
                        if (selectItem < 0)
                        {
                            selectItem = 0;
                        }
                        // As in CaricaDati, a document with rows keeps its type spinner disabled.
                        if (belvobex.Core.PublicData.Documento.STDT_Docrig.Count > 0)
                            spDocumenti.Enabled = false;
                    }
                    else
                    {
                        spDocumenti.Enabled = false;
                    }
                    spDocumenti.SetSelection(selectItem);

                    // A missing "data_consegna" key falls back to today's date as text. The stored
                    // text must parse with Convert.ToDateTime in the current culture.
                    date = Convert.ToDateTime(prefs.GetString("data_consegna", DateTime.Today.ToString()));
                    UpdateDisplay();

                    selectItem = 0;
                    Spinner spPagamenti = FindViewById<Spinner>(Resource.Id.spPagamenti);
                    if (listpagamenti.Count > 0)
                    {
                        string CodicePagamento = prefs.GetString("codice_pagamento", "");
                        selectItem = listpagamenti.FindIndex(fi => fi.KEY == CodicePagamento);
                        if (selectItem < 0)
                        {
                            selectItem = 0;
                        }
                    }
                    else
                    {
                        spPagamenti.Enabled = false;
                    }
                    spPagamenti.SetSelection(selectItem);

                    var note = prefs.GetString("note", "");
                    EditText edNote = FindViewById<EditText>(Resource.Id.edNote);
                    edNote.Text = note;

                    var sconto = prefs.GetString("sconto", "");
                    EditText edSconto = FindViewById<EditText>(Resource.Id.edSconto);
                    edSconto.Text = sconto;
                });
            }
            catch (Exception ex)
            {
                belvobex.Core.AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Set by RichiestaCodiceSbloccoPagamento and reused by the mail, automatic-password and
        /// check callbacks of the same dialog, so each of them works on the same request.
        /// </summary>
        string FunzioneSblocco = "";
        string MessaggioBlocco = "";

        /// <summary>
        /// Asks the document for the unlock function for the new payment code and builds the
        /// message that shows it with the user's login. The dialog's extra button requests an
        /// automatic password when the "PAG" function allows it and the device is connected;
        /// otherwise it offers mail.
        /// </summary>
        private void RichiestaCodiceSbloccoPagamento(string CodicePagamentoNew)
        {
            FunzioneSblocco = belvobex.Core.PublicData.Documento.FunzioneSbloccoPagamento(CodicePagamentoNew);

            FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();

            MessaggioBlocco = "Funzione di cambio pagamento cliente bloccata." + System.Environment.NewLine;
            MessaggioBlocco += "Richiedere la password di sblocco per continuare con il salvataggio dei dati";
            MessaggioBlocco += Environment.NewLine + Environment.NewLine + "CODICE DI RICHIESTA SBLOCCO:" + System.Environment.NewLine +
                 belvobex.Core.PublicData.utente.LOGIN + " " + FunzioneSblocco + Environment.NewLine;

            bool passConfig = manager_richiesta_password.FunzioneInPasswordAutomatiche("PAG", belvobex.Core.PublicData.List_Config);
            Android.Net.ConnectivityManager connectivity = (Android.Net.ConnectivityManager)GetSystemService(ConnectivityService);
            if (passConfig && belvobex.Core.PublicData.ISConnect(connectivity))
                belvobex.Core.AlertMessage.ShowDialog(MessaggioBlocco, fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.TextAndMessage, ConfermaCodiceSblocco, null, "PASSWORD AUTOMATICA", RichiestaPasswordAutomatica, null, "", null, belvobex.Core.AlertMessage.TextType.TEXT);
            else
                belvobex.Core.AlertMessage.ShowDialog(MessaggioBlocco, fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.TextAndMessage, ConfermaCodiceSblocco, null, "MAIL CODICE BLOCCO", MailCodiceSblocco, null, "", null, belvobex.Core.AlertMessage.TextType.TEXT);
        }

        /// <summary>
        /// Shows the unlock dialog again so the code can still be typed after the mail is sent. It
        /// then composes a mail to the configured company address with the login and unlock
        /// function in the subject and body.
        /// </summary>
        void MailCodiceSblocco(object s, DialogClickEventArgs e)
        {
            FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();
            belvobex.Core.AlertMessage.ShowDialog(MessaggioBlocco, fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.TextAndMessage, ConfermaCodiceSblocco, null, "MAIL CODICE BLOCCO", MailCodiceSblocco, null, "", null, belvobex.Core.AlertMessage.TextType.TEXT);

            string EMailDitta = MeldaVia.Configurazioni.getEMailDitta(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            bool setGmailAppDefault = MeldaVia.Configurazioni.getSetGmailAppDefault(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));

            var subject = "Richiesta codice sblocco pagamento cliente da agente " + belvobex.Core.PublicData.utente.LOGIN;
            belvobex.Core.PublicData.SendMail(this, EMailDitta, null, "",
                          subject, subject + ":\r\n\r\n" + belvobex.Core.PublicData.utente.LOGIN + " " + FunzioneSblocco, setGmailAppDefault);
        }

        /// <summary>
        /// Asks the password manager for the code matching FunzioneSblocco and the login. A failure
        /// shows an error and returns before any check; otherwise the reply is checked like a typed
        /// code.
        /// </summary>
        public void RichiestaPasswordAutomatica(object s, DialogClickEventArgs e)
        {
            string RispostaCodiceBlocco = "";
            try
            {
                RispostaCodiceBlocco = manager_richiesta_password.RichiestaPasswordAutomatica(FunzioneSblocco, belvobex.Core.PublicData.utente.LOGIN);
            }
            catch (Exception ex)
            {
                FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog("Errore durante la richiesta della password automatica:\r\n" + ex.Message, fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }

            ConfermaCodiceSbloccoControllo(RispostaCodiceBlocco);
        }

        /// <summary>
        /// The expected code comes from DecodePwd with the login and FunzioneSblocco. A match saves
        /// it on the document, which stops later spPagamenti_ItemSelected warnings, and then saves
        /// through SalvaDati. A mismatch only shows an error.
        /// </summary>
        private void ConfermaCodiceSbloccoControllo(string codice_sblocco_utente)
        {
            string DecodePwd = MeldaVia.Func_Generiche.DecodePwd(belvobex.Core.PublicData.utente.LOGIN, FunzioneSblocco);
            if (DecodePwd == codice_sblocco_utente.Trim())
            {
                belvobex.Core.PublicData.Documento.PwdSbloccoPagamentoSave = DecodePwd;
                SalvaDati();
            }
            else
            {
                FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog("Codice Sblocco non corretto!", fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Reads the code typed in the dialog's text field (Resource.Id.edt), trims it, and checks
        /// it.
        /// </summary>
        public void ConfermaCodiceSblocco(object s, DialogClickEventArgs e)
        {
            EditText input = (EditText)belvobex.Core.AlertMessage.text_entry_view.FindViewById(Resource.Id.edt);
            if (input != null)
            {
                ConfermaCodiceSbloccoControllo(input.Text.Trim());
            }
        }

        /// <summary>
        /// The check applies only when the delivery-date setting is BLOCCA. It then rejects any
        /// date before today; today itself passes.
        /// </summary>
        private bool ControlliSalvaDati()
        {
            FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();
            if (MeldaVia.Configurazioni.getConfigBloccoDataConsegna(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)) == MeldaVia.Configurazioni.ControlliEnum.BLOCCA)
            {
                if (Convert.ToDateTime(editDataConsegna.Text).Date < DateTime.Now.Date)
                {
                    belvobex.Core.AlertMessage.ShowDialog("La data di consegna deve essere maggiore o uguale della data odierna", fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Errore);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Repeats the date check, then writes every field back to the shared document in order,
        /// adjusts automatic expense lines and the down payment after a payment change, saves the
        /// temporary document and closes the screen.
        /// </summary>
        private void SalvaDati()
        {
            if (!ControlliSalvaDati())
                return;

            FragmentTransaction fragmentSinistroDialog = FragmentManager.BeginTransaction();

            Spinner spDocumenti = FindViewById<Spinner>(Resource.Id.spCmb);
            string CodiceDocumento = "";
            if (listDocana.Count > 0)
            {
                // Relies on the spinner position matching the listDocana index. With an empty
                // list, an empty code is stored.
                int DocumentiSelect = spDocumenti.SelectedItemPosition;
                CodiceDocumento = listDocana[DocumentiSelect].KEY;
            }

            string CodiceDocumentoOld = belvobex.Core.PublicData.Documento.CodiceDocumento;
            belvobex.Core.PublicData.Documento.CodiceDocumento = CodiceDocumento;

            // ImpostaNumero is called only when the document type actually changed.
            if (CodiceDocumentoOld != CodiceDocumento)
                belvobex.Core.PublicData.Documento.ImpostaNumero(belvobex.Core.PublicData.List_Docana, belvobex.Core.PublicData.List_Config);

            try
            {
                var DataSenzaOraModificata = Convert.ToDateTime(editDataConsegna.Text);

                belvobex.Core.PublicData.Documento.DataConsegna = DataSenzaOraModificata;


                // When the delivery date is today or earlier and the document's
                // ConfigBloccoDataConsegna parses, ignoring case, to the ControlliEnum member with
                // value 0, the document date is set to the delivery date. A parse failure lands in
                // the catch below and stops the save with the invalid-date message.
                if (belvobex.Core.PublicData.Documento.DataConsegna.Date <= DateTime.Now.Date && (int)Enum.Parse(typeof(MeldaVia.Configurazioni.ControlliEnum), belvobex.Core.PublicData.Documento.ConfigBloccoDataConsegna, true) == 0)
                {
                    belvobex.Core.PublicData.Documento.DataDocumento = belvobex.Core.PublicData.Documento.DataConsegna;
                }
            }
            catch (Exception)
            {
                belvobex.Core.AlertMessage.ShowDialog("Data di consegna non valida!", fragmentSinistroDialog, belvobex.Core.AlertMessage.TipoAlert.Errore);
                return;
            }

            if (DocumentoConsegnaPomeridiana)
            {
                //CONSEGNA POMERIDIANA
                CheckBox ckConsPomeridiana = FindViewById<CheckBox>(Resource.Id.ckConsegnaPom);
                Spinner spTipiConsegna = FindViewById<Spinner>(Resource.Id.spTipiConsegna);
                // Mirrors the load logic: with delivery types, the selected type's code is saved;
                // without them, the checkbox state is saved.
                if (listTipiConsegna.Count > 0)
                {
                    int SelectTipoConsegna = spTipiConsegna.SelectedItemPosition;
                    belvobex.Core.PublicData.Documento.TipoConsegna = listTipiConsegna[SelectTipoConsegna].CODICE;
                }
                else
                {
                    belvobex.Core.PublicData.Documento.ConsegnaPomeridiana = ckConsPomeridiana.Checked;
                }
            }

            Spinner spPagamenti = FindViewById<Spinner>(Resource.Id.spPagamenti);
            string codicePagamento = "";
            if (listpagamenti.Count > 0)
            {
                int CodicePagamentoSelect = spPagamenti.SelectedItemPosition;
                codicePagamento = listpagamenti[CodicePagamentoSelect].KEY;
            }

            // The change is measured against the document's previous payment, before it is
            // overwritten on the next lines.
            bool CodicePagamentoModificato = belvobex.Core.PublicData.Documento.CodicePagamento != codicePagamento;

            string codicePagamentoOld = belvobex.Core.PublicData.Documento.CodicePagamento;
            belvobex.Core.PublicData.Documento.CodicePagamento = codicePagamento;

            // The valuation type is written only when its editing is configured. Otherwise the
            // document keeps its existing value.
            if (MeldaVia.Configurazioni.getModificaTipovalorizzazione(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)) && ListValorizzazioniDDT.Count > 0)
            {
                Spinner spTipoValorizzazione = FindViewById<Spinner>(Resource.Id.spTipovalorizzazione);
                int SelectTipoValorizzazione = spTipoValorizzazione.SelectedItemPosition;
                belvobex.Core.PublicData.Documento.TipoValorizzazioneDDT = ListValorizzazioniDDT[SelectTipoValorizzazione].KEY;
            }

            // The exemption code is written only under the same condition that enabled its
            // spinner: the configuration allows it and there are no rows.
            if (MeldaVia.Configurazioni.getModificaEsenzioneIvaCliente(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this)) && (belvobex.Core.PublicData.Documento.STDT_Docrig.Count() == 0))
            {
                Spinner spCodiceIva = FindViewById<Spinner>(Resource.Id.spCodiciIva);
                int SelectCodiceIva = spCodiceIva.SelectedItemPosition;
                var CodiceIva = ListAliquoteEsenzione[SelectCodiceIva].CODICE;
                belvobex.Core.PublicData.Documento.CodiceEsenzioneCliente = CodiceIva.Trim();
            }

            Spinner spCedSpe = FindViewById<Spinner>(Resource.Id.spCedSpe);
            string CodiceCessionario = "";
            // With only the placeholder selected, KEY is empty, so an empty assignee code is
            // saved.
            if (listCessionari.Count > 0)
            {
                int CessionariSelect = spCedSpe.SelectedItemPosition;
                CodiceCessionario = listCessionari[CessionariSelect].KEY;
            }
            belvobex.Core.PublicData.Documento.CodiceCessionario = CodiceCessionario;

            Spinner spMacchina = FindViewById<Spinner>(Resource.Id.spMacchina);
            string CodiceMacchinario = "";
            if (listMacchinari.Count > 0)
            {
                int MacchinaSelect = spMacchina.SelectedItemPosition;
                CodiceMacchinario = listMacchinari[MacchinaSelect].KEY;
            }
            belvobex.Core.PublicData.Documento.CodiceMacchinario = CodiceMacchinario;

            EditText edNote = FindViewById<EditText>(Resource.Id.edNote);
            belvobex.Core.PublicData.Documento.NoteTesta = edNote.Text;

            EditText edNumColli = FindViewById<EditText>(Resource.Id.edNumColli);
            belvobex.Core.PublicData.Documento.NumeroColli = edNumColli.Text;

            EditText edSconto = FindViewById<EditText>(Resource.Id.edSconto);
            // Dots become commas and every minus becomes a plus, and a leading minus is then
            // restored. For example, "-5.5-2" becomes "+5,5+2" and then "-5,5+2".
            belvobex.Core.PublicData.Documento.ScontoTestata = edSconto.Text.Replace(".", ",").Replace("-", "+");
            if (edSconto.Text.StartsWith("-"))
                belvobex.Core.PublicData.Documento.ScontoTestata = "-" + belvobex.Core.PublicData.Documento.ScontoTestata.Substring(1);


            var ExistsConfigRigheSpeseInInizializza = MeldaVia.Configurazioni.getRigheSpeseInInizializza(ref belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.getFileXmlConfigUtente(this));
            // Automatic expense lines are recalculated only when the payment changed and the
            // RigheSpeseInInizializza configuration is on.
            if (CodicePagamentoModificato && ExistsConfigRigheSpeseInInizializza)
            {
                try
                {
                    MeldaVia.Func_Generiche.AggiornaVociSpeseAutomatiche(ref belvobex.Core.PublicData.Documento, belvobex.Core.PublicData.List_PagUltimaFat, belvobex.Core.PublicData.List_PagSpese, belvobex.Core.PublicData.List_Scadenze, belvobex.Core.PublicData.List_Config, belvobex.Core.PublicData.List_Docana, belvobex.Core.PublicData.List_ModuliConfig);
                }
                catch (Exception)
                {
                }
            }

            // After a payment change, the down payment (Acconto) is reset to zero only if the old
            // code appears in PagamentiIncassoAutomatico or DocumentiIncassoAutomatico and the new
            // code appears in neither. For example, old "RD" listed and new "RB" unlisted resets
            // it, while both listed keeps it.
            if (codicePagamentoOld != codicePagamento)
            {
                bool EliminaIncassoAutomaticoVecchioCodicePagamento = false;
                bool InserisciNuovoIncassoAutomaticoINuovoCodicePagamento = false;

                //Verifica attivevile del vecchio Codice Pagamento da eliminare
                if (belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico.Count > 0 && belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico.Exists(exi => exi == codicePagamentoOld))
                    EliminaIncassoAutomaticoVecchioCodicePagamento = true;
                if(belvobex.Core.PublicData.Documento.DocumentiIncassoAutomatico.Count > 0 && belvobex.Core.PublicData.Documento.DocumentiIncassoAutomatico.Exists(exi => exi == codicePagamentoOld))
                    EliminaIncassoAutomaticoVecchioCodicePagamento = true;                

                //Verifica attivabile del nuovo Codice Pagamento
                if (belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico.Count > 0 && belvobex.Core.PublicData.Documento.PagamentiIncassoAutomatico.Exists(exi => exi == codicePagamento))
                    InserisciNuovoIncassoAutomaticoINuovoCodicePagamento = true;
                if (belvobex.Core.PublicData.Documento.DocumentiIncassoAutomatico.Count > 0 && belvobex.Core.PublicData.Documento.DocumentiIncassoAutomatico.Exists(exi => exi == codicePagamento))
                    InserisciNuovoIncassoAutomaticoINuovoCodicePagamento = true;

                if (EliminaIncassoAutomaticoVecchioCodicePagamento && !InserisciNuovoIncassoAutomaticoINuovoCodicePagamento)
                    belvobex.Core.PublicData.Documento.Acconto = new decimal();
            }

            // Stores the updated document as the temporary document before the screen closes.
            SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this);
            Finish();
        }
    }
}
