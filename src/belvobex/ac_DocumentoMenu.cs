/*
 * Android activity that acts as the hub for building, editing or viewing one document, kept in the
 * shared Core.PublicData.Documento. OnCreate reads the intent extras (operation mode, reset,
 * recovery, pre-document pull), reloads the saved shared memory, locks the screen orientation,
 * builds the menu list, and may auto-click one configured entry. Each menu entry starts a child
 * activity under its own request code. OnActivityResult sends every article-picker return on to
 * the lines screen and reloads the menu. Saving runs SalvaDocumento, SalvaDocumentoPre,
 * SalvaDocumentoFinale, then DocumentoSalva, with confirmation, unblock-code and cessionario
 * dialogs in between, and a background wait on SalvaDocumentoFinish closes the activity. Back and
 * Home ask before leaving and, in MODIFICA, restore the document.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Orientation = Android.Content.Res.Orientation;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using belvobex.Core;
using SOLLETIX;
using RENRIRIA.BL.Managers;
using MeldaVia;

namespace belvobex
{
    /// <summary>
    /// Declaring KeyboardHidden and Orientation as handled changes keeps Android from recreating
    /// the activity when the device rotates or the keyboard hides. OnConfigurationChanged is called
    /// instead, so the shared document, the adapter and the click handler survive. OnCreate also
    /// locks the orientation explicitly.
    /// </summary>
    [Activity(Label = "@string/ac_menu_documento_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation)]

    public class ac_DocumentoMenu : Activity
    {
        /// <summary>
        /// Created once by CaricaMenu(true), which also hooks menu_ItemClick. CaricaMenu(false)
        /// reloads it. It stays null until then, and menu_ItemClick and the ESTRATTO_CONTO branch
        /// of OnActivityResult both read it.
        /// </summary>
        MenuDocumentoItemListAdapter listAdapterVociMenuDocumento;
        /// <summary>
        /// Read from the user configuration in OnCreate. It is copied onto the document only for
        /// block levels 1 and 2 and in MailCodiceSblocco, just before DescrizioneBlocco is read for
        /// the dialog text.
        /// </summary>
        string EtichettaMarginalita = "";
        /// <summary>
        /// One instance per activity. SalvaDocumentoPre uses it to decide whether the
        /// automatic-password button is offered, and RichiestaPasswordAutomatica uses it to fetch
        /// that password.
        /// </summary>
        private RichiestaPasswordAutomatiche manager_richiesta_password = new RichiestaPasswordAutomatiche();
        /// <summary>
        /// Decimal count from the user configuration, pushed onto the document together with
        /// EtichettaMarginalita whenever a block description is built.
        /// </summary>
        int NumeroDecimali;
        string NumeroDocumento = "";
        /// <summary>
        /// Holds what the last save call returned. AttesaSalvaDocumento reads it from a pool thread
        /// once SalvaDocumentoFinish turns true. An empty or whitespace-only value means success
        /// and closes the activity.
        /// </summary>
        string errori = "";

        /// <summary>
        /// Request codes given to StartActivityForResult and matched in the switch of
        /// OnActivityResult, so each value must stay distinct. The signature screen comes back
        /// under the literal 9999, which is handled there separately.
        /// </summary>
        const int INFO_CLIENTE = 1;
        const int TESTATA_DOCUMENTO = 2;
        const int RIGHE_DOCUMENTO = 3;
        const int SELEZIONA_ARTICOLI = 4;
        const int SELEZIONA_ARTICOLI_FREQUENTI = 5;
        const int SELEZIONA_ARTICOLI_OFFERTE = 6;
        const int RIEPILOGO = 7;
        const int SALVA = 8;
        const int SELEZIONA_CANVAS = 9;
        const int SELEZIONA_ARTICOLI_REFERENZE = 10;
        const int SELEZIONA_ARTICOLI_LISTINI = 11;
        const int SELEZIONA_ARTICOLI_DISPONIBILI = 12;
        const int ESTRATTO_CONTO = 13;
        const int SELEZIONA_ARTICOLI_RESI = 14;
        const int CHECK_PICKING = 16;

        /// <summary>
        /// Set to true by RichiestaConfermaUscita and back to false by AnnullaUscita.
        /// ConfermaUscita rolls the document back only when this is true in MODIFICA. When
        /// ConfermaUscita is reached from a lines or picking return instead, the flag keeps
        /// whatever the last exit dialog left.
        /// </summary>
        bool RichiestaAnnulla;
        /// <summary>
        /// Stays at NUOVO, the enum's zero value, when the intent carries no OPERAZIONE_DOCUMENTO
        /// extra.
        /// </summary>
        public OperazioneDocumento mOperazioneDocumento;

        /// <summary>
        /// True when Core.Memory.LoadData reports that saved data was loaded. In that case OnCreate
        /// reads NumeroDocumento from preferences and skips both building the menu and setting the
        /// title.
        /// </summary>
        bool AppLoadMemory;
        ActionBar bar;
        bool reset;

        /// <summary>
        /// CONSULTA makes the adapter read-only, sends CONSULTA "1" to the header and lines
        /// screens, turns off the configured auto-open, and lets Back and Home leave without
        /// confirmation.
        /// </summary>
        public enum OperazioneDocumento
        {
            NUOVO,
            MODIFICA,
            CONSULTA,
        }

        /// <summary>
        /// The order of steps matters. The memory load comes before reading preferences. The theme
        /// is set before SetContentView so it applies to the inflated layout. The pre-document rows
        /// are copied before CaricaMenu so the menu shows them. The list must exist before the
        /// auto-click.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            ISharedPreferences preferencias = PreferenceManager.GetDefaultSharedPreferences(this);
            reset = false;
            // Any value at all under the RESET key sets the flag; only its absence leaves it
            // false.
            if (Intent.GetStringExtra("RESET") != null)
            {
                reset = true;
            }
			

            // Both flags are passed as true here, while OnStop saves through Core.Memory.SaveData
            // with the same default preferences. The boolean result decides the memory-dependent
            // branches below.
            AppLoadMemory = Core.Memory.LoadData(preferencias, this, true, true);
            if (AppLoadMemory)
            {
                NumeroDocumento = preferencias.GetString("NumeroDocumento", "");
            }

            // Core.PublicData.SetTheme works out mThemeId from the bundle. It has to run before
            // SetTheme and SetContentView, or the layout inflates with the default theme.
            Core.PublicData.SetTheme(bundle, this);
            SetTheme(Core.PublicData.mThemeId);

            SetContentView(Resource.Layout.DocumentoMenu);

            // Locks the screen to the orientation recorded in ApplicationStatic. Portrait with
            // Rotation180 becomes ReversePortrait, and landscape with Rotation270 becomes
            // ReverseLandscape. Any other rotation gets the plain form, so landscape at Rotation90
            // maps to Landscape.
            if (ApplicationStatic.Orientazione == Orientation.Portrait)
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
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                }
            }

            bar = this.ActionBar;
            // ShowCustom and UseLogo are combined with HomeAsUp, so the Home button reaches
            // OnOptionsItemSelected as Android.Resource.Id.Home.
            bar.DisplayOptions = (ActionBarDisplayOptions.ShowHome
                                      | ActionBarDisplayOptions.ShowTitle
                                      | ActionBarDisplayOptions.HomeAsUp
                                      | ActionBarDisplayOptions.UseLogo
                                      | ActionBarDisplayOptions.ShowCustom);
            bar.SetDisplayShowHomeEnabled(true);

            // Each configuration getter receives the shared List_Config by ref together with the
            // per-user XML file path. This is the same pattern used for every configuration read
            // in this activity.
            NumeroDecimali = Configurazioni.getNumeroDecimali(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
 
            EtichettaMarginalita = Configurazioni.getEtichettaRicaricoMargine(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));

            if (Intent.GetStringExtra("OPERAZIONE_DOCUMENTO") != null)
            {
                // The text is upper-cased before parsing, so "modifica" maps to MODIFICA. A value
                // that matches no member makes Enum.Parse throw ArgumentException, and nothing in
                // OnCreate catches it.
                mOperazioneDocumento = (OperazioneDocumento)Enum.Parse(typeof(OperazioneDocumento), Intent.GetStringExtra("OPERAZIONE_DOCUMENTO").ToString().ToUpper());
            }

            bool recupero_documento = false;
            // Only the exact value "SI" marks a recovery. Any other value, or none, leaves it
            // false.
            if (Intent.GetStringExtra("RECUPERODOCUMENTO") != null && Intent.GetStringExtra("RECUPERODOCUMENTO") == "SI")
            {   
                recupero_documento = true;
            }

            // Rows are pulled from the pre-document only when asked for and only when this is not
            // a recovery. This keeps a recovered document from receiving the same rows a second
            // time. The grouping class is trimmed and falls back to empty when the extra is
            // missing.
            if (Intent.GetStringExtra("PRELEVAPREDOCUMENTO") != null && !recupero_documento)
            {
                string classe_raggruppamento = "";
                if (Intent.GetStringExtra("PRELEVAPREDOCUMENTO_CLASSERAGGRUPPAMENTO") != null)
                {
                    classe_raggruppamento = Intent.GetStringExtra("PRELEVAPREDOCUMENTO_CLASSERAGGRUPPAMENTO").ToString().Trim();
                }
                PrelevaPreDocumento(classe_raggruppamento);
            }

            if (!AppLoadMemory)
            {
                CaricaMenu(true);
            }

            if (!AppLoadMemory)
            {
                TestataActivity();
            }


            // Opens one menu entry at once by clicking the list programmatically, which runs
            // menu_ItemClick exactly as a tap would. Each configured mask maps to a fixed list
            // position from 0 to 9, so this depends on the adapter listing its entries in that
            // order. It is skipped for NESSUNA and in CONSULTA.
            Configurazioni.MascheraOpenDocumentoCompleto mascheraOpen = Configurazioni.getDocumentoCompletoApriMascheraDiretta(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            if (mascheraOpen != Configurazioni.MascheraOpenDocumentoCompleto.NESSUNA && mOperazioneDocumento != OperazioneDocumento.CONSULTA)
            {
                ListView list = FindViewById<ListView>(Resource.Id.ls_menu_documento);

                switch (mascheraOpen)
                {
                    case Configurazioni.MascheraOpenDocumentoCompleto.SCHEDA_CLIENTE:
                        list.PerformItemClick(list, 0, list.GetItemIdAtPosition(0));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.TESTATA_DOCUMENTO:
                        list.PerformItemClick(list, 1, list.GetItemIdAtPosition(1));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.RIGHE_DOCUMENTO:
                        list.PerformItemClick(list, 2, list.GetItemIdAtPosition(2));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.SELEZIONE_ARTICOLI:
                        list.PerformItemClick(list, 3, list.GetItemIdAtPosition(3));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.SELEZIONE_ARTICOLI_DA_FREQUENTI:
                        list.PerformItemClick(list, 4, list.GetItemIdAtPosition(4));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.SELEZIONE_ARTICOLI_DA_OFFERTE:
                        list.PerformItemClick(list, 5, list.GetItemIdAtPosition(5));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.SELEZIONE_ARTICOLI_DA_LISTINI:
                        list.PerformItemClick(list, 6, list.GetItemIdAtPosition(6));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.SELEZIONE_ARTICOLI_DA_REFERENZE:
                        list.PerformItemClick(list, 7, list.GetItemIdAtPosition(7));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.SELEZIONE_ARTICOLI_DA_DISPONIBILI:
                        list.PerformItemClick(list, 8, list.GetItemIdAtPosition(8));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.SELEZIONE_CANVAS:
                        list.PerformItemClick(list, 9, list.GetItemIdAtPosition(9));
                        break;
                    case Configurazioni.MascheraOpenDocumentoCompleto.ESTRATTO_CONTO:
                        // The position and id come from SELEZIONA_ARTICOLI_REFERENZE, whose value
                        // is 10, so the extract entry is expected at list position 10.
                        list.PerformItemClick(list, SELEZIONA_ARTICOLI_REFERENZE, list.GetItemIdAtPosition(SELEZIONA_ARTICOLI_REFERENZE));
                        break;
                }
            }
        }

        /// <summary>
        /// Only reached for the keyboard and orientation changes declared on the Activity
        /// attribute. Passing them to base is enough, because the layout is not rebuilt.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Reads every pricing, decimal and discount setting once, then hands them with the shared
        /// lists to Func_Generiche.CopiaRigheDaPredocumento. That call fills
        /// Core.PublicData.Documento and List_Predocumento by ref. Any exception is shown in a
        /// dialog and OnCreate carries on with whatever the document then holds.
        /// </summary>
        void PrelevaPreDocumento(string classe_raggruppamento)
        {
            bool EspandiArticoliConVarianti = Configurazioni.getEspandiArticoliConVarianti(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            int DecimaliQta = Configurazioni.getNumeroDecimaliQta(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            int DecimaliPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            int DecimaliSconti = Configurazioni.getNumeroDecimaliSconti(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            bool ScontoListinoBase = Configurazioni.getScontoListinoBase(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            bool ScontoAssegnaScontoListinoZeroOVuoto = Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            int ListinoBasePrezzo0 = Configurazioni.getListinoBasePrezzo0(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati = Configurazioni.getVerificaValiditaListiniPersonalizzati(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            bool RiapplicaPrezzoPreDocumento = Configurazioni.getRiapplicaPrezzoPreDocumento(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            bool RiapplicaPrezzoPreDocumentoGestionale = Configurazioni.getRiapplicaPrezzoPreDocumentoGestionale(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            bool InizializzaRigaZero = Configurazioni.getInizializzaRigaZero(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            // Builds the price-list XML path by replacing the @ditta placeholder in the resource
            // string with the name of the logged-in company.
            string FilePathXML = Core.PublicData.FilePathXML + GetString(Resource.String.table_listini).Replace("@ditta", ApplicationStatic.NomeDittaLogon); 
                                                    
            try
            {
                Func_Generiche.CopiaRigheDaPredocumento(ref Core.PublicData.Documento, ref Core.PublicData.List_Predocumento, Core.PublicData.List_Docana, Core.PublicData.List_ModuliConfig, Core.PublicData.List_Config, Core.PublicData.List_Cessionari, Core.PublicData.utente, Core.PublicData.List_Pagament, Core.PublicData.List_Prodalt, Core.PublicData.List_SchedaArticolo, Core.PublicData.List_Listini, EspandiArticoliConVarianti, DecimaliQta, DecimaliPrezzi, DecimaliSconti, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, RiapplicaPrezzoPreDocumento, RiapplicaPrezzoPreDocumentoGestionale, InizializzaRigaZero, FilePathXML, classe_raggruppamento);
            }
            catch (Exception ex)
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante il preleva righe da predocumento!Contattare il responsabile: " + ex.Message, ft);
            }
        }
               
        /// <summary>
        /// Sets the title from the operation mode. NUOVO shows "PRE Documento" when the shared
        /// document is flagged predocumento. The subtitle combines the customer code with the
        /// destination description.
        /// </summary>
        void TestataActivity()
        {
            string titolo_documento = "";
            switch (mOperazioneDocumento)
            {
                case OperazioneDocumento.NUOVO:
                    titolo_documento = "Nuovo Documento";
                    if (Core.PublicData.Documento != null && Core.PublicData.Documento.predocumento)
                    {
                        titolo_documento = "PRE Documento";
                    }
                    break;
                case OperazioneDocumento.MODIFICA:
                    titolo_documento = "Modifica Documento";
                    break;
                case OperazioneDocumento.CONSULTA:
                    titolo_documento = "Consulta Documento";
                    break;
            }

            Title = titolo_documento;
            var documento = Core.PublicData.Documento;

            // The subtitle reads the destination, so a document without one keeps no subtitle.
            if (Core.PublicData.Documento!=null && Core.PublicData.Documento.STDT_Destinazione != null)
            {
                bar.Subtitle = "Intestato a " + Core.PublicData.Documento.CodiceCliente + " - " + Core.PublicData.Documento.STDT_Destinazione.Descrizione;
            }
        }

        public void OnInit(int status)
        {
        }

        /// <summary>
        /// Does nothing unless the document and its header both exist, so the list stays empty and
        /// unclickable without a header. With inizializza true it creates the adapter and hooks the
        /// click handler. With false it reloads the adapter's data and redraws. Errors are shown in
        /// a dialog and never rethrown.
        /// </summary>
        private void CaricaMenu(bool inizializza)
        {
            try
            {
                if (Core.PublicData.Documento != null && Core.PublicData.Documento.STDT_Intestazione != null)
                {
                    if (inizializza)
                    {
                        ListView list = FindViewById<ListView>(Resource.Id.ls_menu_documento);
                        bool Consulta = false;
                        if (mOperazioneDocumento == OperazioneDocumento.CONSULTA)
                        {
                            Consulta = true;
                        }
                        // The Consulta flag is fixed when the adapter is created. Later reloads
                        // through CaricaMenu(false) keep the same adapter and its mode.
                        listAdapterVociMenuDocumento = new MenuDocumentoItemListAdapter(this, Consulta);
                        list.Adapter = listAdapterVociMenuDocumento;
                        // Subscribed only on the initializing call. Each further call with true
                        // would add one more handler, so one tap would run the dispatch more than
                        // once.
                        list.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(menu_ItemClick);
                    }
                    else
                    {
                        listAdapterVociMenuDocumento.CaricaDatiMenu();
                        listAdapterVociMenuDocumento.NotifyDataSetChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                string erroreDesc = "Errore durante il caricamento del menù documento:\r\n" + ex.Message;
                FragmentTransaction ft1 = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(erroreDesc, ft1);
            }
        }

        /// <summary>
        /// Dispatches on the Voce text of the tapped entry, and any unknown text does nothing. The
        /// header and lines screens get CONSULTA "0" or "1" from the mode. All article pickers
        /// share ac_ArticoliRicerca and differ only in TIPOARTICOLI and request code, which
        /// OnActivityResult then turns into opening the lines screen.
        /// </summary>
        void menu_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            MenuVociDocumento item_menu = listAdapterVociMenuDocumento.GetItemAtPosition(e.Position);
            string consulta = "0";
            if (mOperazioneDocumento == OperazioneDocumento.CONSULTA)
            {
                consulta = "1";
            }

            string item = item_menu.Voce;

            switch (item)
            {
                // InfoCliente and SchedaCliente open the same customer screen under the same
                // request code. The first passes codice_anagrafica, the second passes
                // cliente_select with CHIAMANTE INFO.
                case "InfoCliente":
                    {

                        Intent intent = new Intent(this, typeof(ac_ClienteView));
                        intent.PutExtra("codice_anagrafica", Core.PublicData.Documento.CodiceCliente);
                        StartActivityForResult(intent, INFO_CLIENTE);

                        break;
                    }
                case "SchedaCliente":
                    {
                        Intent intent = new Intent(this, typeof(ac_ClienteView));
                        intent.PutExtra("cliente_select", Core.PublicData.Documento.CodiceCliente);
                        intent.PutExtra("CHIAMANTE", "INFO");
                        StartActivityForResult(intent, INFO_CLIENTE);
                        break;
                    }
                case "TestataDocumento":
                    {
                        Intent intent = new Intent(this, typeof(ac_DocumentoTestata));
                        intent.PutExtra("CONSULTA", consulta);
                        StartActivityForResult(intent, TESTATA_DOCUMENTO);
                    }
                    break;
                case "RigheDocumento":
                    {
                        Intent intent = new Intent(this, typeof(ac_DocumentoRighe));
                        intent.PutExtra("CONSULTA", consulta);
                        StartActivityForResult(intent, RIGHE_DOCUMENTO);
                    }
                    break;
                case "SelezionaArticoli":
                    {
                        Intent intent = new Intent(this, typeof(ac_ArticoliRicerca));
                        intent.PutExtra("CHIAMANTE", "DOCUMENTO");
                        intent.PutExtra("TIPOARTICOLI", "TUTTI");
                        StartActivityForResult(intent, SELEZIONA_ARTICOLI);
                    }
                    break;
                case "SelezionaFrequenti":
                    {
                        Intent intent = new Intent(this, typeof(ac_ArticoliRicerca));
                        intent.PutExtra("CHIAMANTE", "DOCUMENTO");
                        intent.PutExtra("TIPOARTICOLI", "FREQUENTI");
                        StartActivityForResult(intent, SELEZIONA_ARTICOLI_FREQUENTI);
                    }
                    break;
                case "SelezionaOfferte":
                    {
                        Intent intent = new Intent(this, typeof(ac_ArticoliRicerca));
                        intent.PutExtra("CHIAMANTE", "DOCUMENTO");
                        intent.PutExtra("TIPOARTICOLI", "OFFERTE");
                        StartActivityForResult(intent, SELEZIONA_ARTICOLI_OFFERTE);
                    }
                    break;
                case "SelezionaReferenze":
                    {
                        Intent intent = new Intent(this, typeof(ac_ArticoliRicerca));
                        intent.PutExtra("CHIAMANTE", "DOCUMENTO");
                        intent.PutExtra("TIPOARTICOLI", "REFERENZE");
                        StartActivityForResult(intent, SELEZIONA_ARTICOLI_REFERENZE);
                    }
                    break;
                case "SelezionaListini":
                    {
                        Intent intent = new Intent(this, typeof(ac_ArticoliRicerca));
                        intent.PutExtra("CHIAMANTE", "DOCUMENTO");
                        intent.PutExtra("TIPOARTICOLI", "LISTINI");
                        StartActivityForResult(intent, SELEZIONA_ARTICOLI_LISTINI);
                    }
                    break;
                case "SelezionaDisponibili":
                    {
                        Intent intent = new Intent(this, typeof(ac_ArticoliRicerca));
                        intent.PutExtra("CHIAMANTE", "DOCUMENTO");
                        intent.PutExtra("TIPOARTICOLI", "DISPONIBILI");
                        StartActivityForResult(intent, SELEZIONA_ARTICOLI_DISPONIBILI);
                    }
                    break;
                case "SelezionaCanvas":
                    {
                        Intent intent = new Intent(this, typeof(ac_CanvasRicerca));
                        intent.PutExtra("CHIAMANTE", "DOCUMENTO");
                        StartActivityForResult(intent, SELEZIONA_CANVAS);
                    }
                    break;
                case "EstrattoConto":
                    {
                        Intent intent = new Intent(this, typeof(ac_EstrattoContoNew));
                        // The extract is opened for the destination's CODICE, not for
                        // CodiceCliente, and the same code is used when the exposure is recomputed
                        // on return.
                        intent.PutExtra("codice_cliente", Core.PublicData.Documento.STDT_Destinazione.CODICE);
                        StartActivityForResult(intent, ESTRATTO_CONTO);
                    }
                    break;
                case "Salva":
                    // Runs the whole save chain in place: discount tiers, validations, block
                    // checks and finally the background wait that closes the activity.
                    SalvaDocumento();
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Whenever an article picker returns, the lines screen opens next, whatever the result.
        /// When the lines screen returns FirstUser (the document was saved there) or the picking
        /// check returns Ok, the hub closes through ConfermaUscita. RichiestaAnnulla is then
        /// normally false, so no rollback happens.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Request codes not listed here, such as INFO_CLIENTE and TESTATA_DOCUMENTO, fall
            // straight through to the menu reload below.
            switch (requestCode)
            {
                case RIGHE_DOCUMENTO:
                    if (resultCode == Result.FirstUser)
                    {
                        ConfermaUscita(null, null);
                    }
                    break;
                case SELEZIONA_ARTICOLI:
                case SELEZIONA_ARTICOLI_FREQUENTI:
                case SELEZIONA_ARTICOLI_OFFERTE:
                case SELEZIONA_ARTICOLI_REFERENZE:
                case SELEZIONA_ARTICOLI_LISTINI:
                case SELEZIONA_ARTICOLI_DISPONIBILI:
                case SELEZIONA_ARTICOLI_RESI:
                    {
                        Intent intent = new Intent(this, typeof(ac_DocumentoRighe));
                        string consulta = "0";
                        if (mOperazioneDocumento == OperazioneDocumento.CONSULTA)
                        {
                            consulta = "1";
                        }
                        intent.PutExtra("CONSULTA", consulta);
                        StartActivityForResult(intent, RIGHE_DOCUMENTO);
                    }
                    break;
                case SELEZIONA_CANVAS:
                    {
                        Intent intent = new Intent(this, typeof(ac_DocumentoRighe));
                        string consulta = "0";
                        if (mOperazioneDocumento == OperazioneDocumento.CONSULTA)
                        {
                            consulta = "1";
                        }
                        intent.PutExtra("CONSULTA", consulta);
                        StartActivityForResult(intent, RIGHE_DOCUMENTO);
                    }
                    break;
                case CHECK_PICKING:
                    if (resultCode == Result.Ok)
                    {
                        ConfermaUscita(null, null);
                    }
                    break;
                // Recomputes the document's exposure from the shared due dates for the destination
                // code, then redraws the list. The configuration is read here with an empty
                // user-file path, unlike the other reads in this activity.
                case ESTRATTO_CONTO:
                    bool EstrattoContoDestinazione = Configurazioni.getEstrattoContoDestinazione(ref Core.PublicData.List_Config, "");
                    Core.PublicData.Documento.ImpostaEsposizioneDodumento(Core.PublicData.List_Scadenze, Core.PublicData.List_Config, Core.PublicData.Documento.STDT_Destinazione.CODICE, EstrattoContoDestinazione);
                    listAdapterVociMenuDocumento.NotifyDataSetChanged();
                    break;
                // Hands the signature result to SalvaIncassoContestuale with the static flag, then
                // clears that flag so a later return does not reuse it. The early return skips the
                // menu reload and the base call.
                case 9999:// ac_FirmaPdf
                    Core.PublicData.SalvaIncassoContestuale(data, ac_FirmaPdf.AcquisizioneFirmaReportAccodamento);
                    ac_FirmaPdf.AcquisizioneFirmaReportAccodamento = false;
                    return;
            }

            // Runs for every request code except 9999, so after each child screen returns the menu
            // shows the current document totals.
            CaricaMenu(false);
            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Each save attempt starts by clearing ForzatoNonConsolidato, so a forced non-consolidated
        /// save set by an earlier unblock attempt does not carry over. With the reassign-discounts
        /// option on, the user must confirm in a dialog before SalvaDocumentoPre runs, whether or
        /// not tiers were found. Cancelling stops the save.
        /// </summary>
        private void SalvaDocumento()
        {
            Core.PublicData.Documento.ForzatoNonConsolidato = 0;

            // FINE SCONTI
            if (Configurazioni.getChkRiassegnaSconti(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this)))
            {
                // The tier results are only displayed here. SalvaDocumentoPre calls
                // SetScontiFineDoc again on the document before saving.
                List<ReturnScontiScaglione> list_risultato = Func_Generiche.SetScontiFineDoc(ref Core.PublicData.Documento, Core.PublicData.List_RiassegnaSconti, Core.PublicData.List_Config);

                if (list_risultato.Count > 0)
                {
                    TableLayout tableLayout = Core.PublicData.SetTabellaScaglioniSconti(list_risultato, this);
                    FragmentTransaction ft1 = FragmentManager.BeginTransaction();
                    AlertCustomLayout.ShowDialog("Scaglioni Sconti Applicati", ft1, ConfermaSalvaDocumentoRiassegnaSconti, null, "CONFERMA SALVATAGGIO DOCUMENTO", "ANNULLA", tableLayout);

                    return;
                }
                else
                {
                    string messaggio_conferma = "Non sono stati trovati scaglioni di sconti da applicare!\r\nSi desidera continuare con il salvataggio del documento?";
                    FragmentTransaction ft1 = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(messaggio_conferma, ft1, AlertMessage.TipoAlert.Domanda, ConfermaSalvaDocumentoRiassegnaSconti);

                    return;
                }
            }

            SalvaDocumentoPre();
        }

        public void ConfermaSalvaDocumentoRiassegnaSconti(object s, DialogClickEventArgs e)
        {
            SalvaDocumentoPre();
        }

        /// <summary>
        /// The checks run in a fixed order: a null document, then the pre-document shortcut, which
        /// skips the row checks, then null or empty rows, end-of-document discounts, the picking
        /// check, and last the block level. Every stop shows a dialog and returns without saving.
        /// </summary>
        private void SalvaDocumentoPre()
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();

            if (Core.PublicData.Documento == null)
            {
                AlertMessage.ShowDialog("Il documento risulta non valorizzato!Contattare il produttore", ft);
                return;
            }

            if (Core.PublicData.Documento.predocumento)
            {
                SalvaPreDocumento();
                return;
            }

            if (Core.PublicData.Documento.STDT_Docrig == null)
            {
                AlertMessage.ShowDialog("Non hai inserito articoli nel documento", ft);
                return;
            }

            if (Core.PublicData.Documento.STDT_Docrig.Count == 0)
            {
                AlertMessage.ShowDialog("Non hai inserito articoli nel documento", ft);
                return;
            }

            try
            {
                Func_Generiche.SetScontiFineDoc(ref Core.PublicData.Documento, Core.PublicData.List_RiassegnaSconti, Core.PublicData.List_Config);
            }
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("Errori durante l'impostazione fine sconti: " + ex.Message, ft);
                return;
            }

            // A picking document is not saved from here. The check screen is opened, and only its
            // Ok result makes OnActivityResult close through ConfermaUscita.
            if (Core.PublicData.Documento.predocumento_picking)
            {
                Intent intent = new Intent(this, typeof(ac_DocumentoCheckPicking));
                StartActivityForResult(intent, CHECK_PICKING);
                return;
            }

            try
            {
                bool richiestaConfermaSalvataggio = Configurazioni.getRichiestaConfermaSalvataggioDocumento(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
                string errori_descr = "";
                // BloccoTesta 0 saves at once, or after a yes/no dialog when confirmation is
                // configured. 1 shows the block description and lets the user save anyway. 2
                // refuses unless a valid unblock code is entered. Any other value shows nothing
                // and saves nothing.
                switch (Core.PublicData.Documento.BloccoTesta)
                {
                    case 0:
                        if (!richiestaConfermaSalvataggio)
                        {
                            SalvaDocumentoFinale();
                        }
                        else
                        {
                            errori_descr = "Vuoi salvare il documento?";
                            AlertMessage.ShowDialog(errori_descr, ft, AlertMessage.TipoAlert.Conferma, ConfermaSalvaDocumento);
                        }
                        break;
                    case 1:
                        Core.PublicData.Documento.NumeroDecimali = NumeroDecimali;
                        Core.PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
                        errori_descr = Core.PublicData.Documento.DescrizioneBlocco + "\r\n";
                        errori_descr = errori_descr + "Vuoi comunque salvare il documento?";
                        AlertMessage.ShowDialog(errori_descr, ft, AlertMessage.TipoAlert.Conferma, ConfermaSalvaDocumento);
                        break;
                    case 2:
                        Core.PublicData.Documento.NumeroDecimali = NumeroDecimali;
                        Core.PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
                        errori_descr = Core.PublicData.Documento.DescrizioneBlocco + "\r\n";
                        errori_descr = errori_descr + "Non puoi salvare il documento.";

                        // The automatic-password button is offered only when the manager enables
                        // it for this document and a connection is present. Otherwise the second
                        // button mails a request for the code. Either way, confirming the typed
                        // text goes to ConfermaCodiceSblocco.
                        bool attiva_password_automatiche = manager_richiesta_password.FunzioneInPasswordAutomatiche(Core.PublicData.Documento, Core.PublicData.List_Config);
                        ConnectivityManager connectivityManager = (ConnectivityManager)this.GetSystemService(Context.ConnectivityService);
                        if (attiva_password_automatiche && Core.PublicData.ISConnect(connectivityManager))
                        {
                            AlertMessage.ShowDialog(errori_descr, ft, AlertMessage.TipoAlert.TextAndMessage, ConfermaCodiceSblocco, null, "PASSWORD AUTOMATICA", RichiestaPasswordAutomatica, null, null, null, AlertMessage.TextType.NONE);
                        }
                        else
                        {
                            AlertMessage.ShowDialog(errori_descr, ft, AlertMessage.TipoAlert.TextAndMessage, ConfermaCodiceSblocco, null, "MAIL CODICE BLOCCO", MailCodiceSblocco, null, null, null, AlertMessage.TextType.NONE);
                        }

                        break;
                }
            }   
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("Errore durante il salvataggio del documento.\r\n" + ex.Message, ft);
            }
        }

        /// <summary>
        /// Reopens the same block dialog, with this method as its neutral button again, so code
        /// entry stays available. It then composes a mail to the company address containing the
        /// agent code and the document's unblock function text.
        /// </summary>
        private void MailCodiceSblocco(object s, DialogClickEventArgs e)
        {
            Core.PublicData.Documento.NumeroDecimali = NumeroDecimali;
            Core.PublicData.Documento.EtichettaMarginalita = EtichettaMarginalita;
            string descr_fido = Core.PublicData.Documento.DescrizioneBlocco + "\r\n";
            // This local hides the errori field with the same name, so the field that
            // AttesaSalvaDocumento reads is left as it was.
            string errori = descr_fido + "Non puoi salvare il documento.";

            FragmentTransaction ft1 = FragmentManager.BeginTransaction();
            AlertMessage.ShowDialog(errori, ft1, AlertMessage.TipoAlert.TextAndMessage, ConfermaCodiceSblocco, null, "MAIL CODICE BLOCCO", MailCodiceSblocco, null, null, null, AlertMessage.TextType.NONE);

            string mail = Configurazioni.getEMailDitta(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            bool SetGmailAppDefault = Configurazioni.getSetGmailAppDefault(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            Core.PublicData.SendMail(this, mail, null, "", "Richiesta codice sblocco cliente da agente " + Core.PublicData.utente.LOGIN, "Richiesta codice sblocco cliente da agente " + Core.PublicData.utente.LOGIN + ":\r\n\r\n" + Core.PublicData.Documento.CodiceAgente + " " + Core.PublicData.Documento.GetFunzioneSblocco, SetGmailAppDefault);
        }

        /// <summary>
        /// Fetches the password from the manager using the unblock function and agent code, then
        /// sends it through the same check as a typed code. A failed request shows the error and
        /// saves nothing.
        /// </summary>
        public void RichiestaPasswordAutomatica(object s, DialogClickEventArgs e)
        {
            string password_restituita = "";

            try
            {
                password_restituita = manager_richiesta_password.RichiestaPasswordAutomatica(Core.PublicData.Documento.GetFunzioneSblocco, Core.PublicData.Documento.CodiceAgente);
            }
            catch (Exception ex)
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante la richiesta della password automatica:\r\n" + ex.Message, ft);
                return;
            }

            ConfermaCodiceSbloccoControllo(password_restituita);
        }

        /// <summary>
        /// Func_Generiche.CheckExtraFido returns the value compared with PwdSblocco, and its out
        /// values decide whether the available-credit check runs and with what limit. An unblock
        /// function containing '[' requires the entered code to contain '[' as well. On a match
        /// with the check active, saving needs Disponibile &gt;= -limit. For example, a limit of
        /// 500 allows Disponibile -300 but refuses -700.
        /// </summary>
        public void ConfermaCodiceSbloccoControllo(string codice_sblocco_utente)
        {
            bool extrafido = Core.PublicData.Documento.GetFunzioneSblocco.Contains("[");
            bool extrafidoControllo;
            double extrafidoValore;
            string pwd_automatica = Func_Generiche.CheckExtraFido(codice_sblocco_utente, out extrafidoControllo, out extrafidoValore);

            if (extrafido && !codice_sblocco_utente.Trim().Contains("["))
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Codice Sblocco non corretto!", ft);
                return;
            }

            bool sbloccoconsolidato = Configurazioni.getBloccoOrdineSalvaNonConsolidato(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
            // This branch is taken on a code that does not match, for an order (TipoDocumento "O")
            // when the configuration allows it. The document is saved unconsolidated with
            // ForzatoNonConsolidato set to 1 instead of being rejected.
            if (Core.PublicData.Documento.PwdSblocco != pwd_automatica.Trim() && Core.PublicData.Documento.TipoDocumento == "O" && sbloccoconsolidato)
            {
                Core.PublicData.Documento.Consolida(false);
                Core.PublicData.Documento.ForzatoNonConsolidato = 1;
                SalvaDocumentoFinale();
            }
            else
            {
                if (Core.PublicData.Documento.PwdSblocco == pwd_automatica.Trim())
                {
                    if (extrafidoControllo)
                    {
                        if (Core.PublicData.Documento.Disponibile >= -Convert.ToDecimal(extrafidoValore))
                        {
                            SalvaDocumentoFinale();
                        } else
                        {
                            FragmentTransaction ft = FragmentManager.BeginTransaction();
                            // The message shows the granted extra amount against the uncovered
                            // amount, the negated Disponibile, so -700 prints as 700.
                            AlertMessage.ShowDialog("Non è possibile salvare perchè importo concesso Extra Fido è di " + extrafidoValore.ToString() + " su " + (-Core.PublicData.Documento.Disponibile).ToString(), ft);
                        }
                    } else
                    {
                        SalvaDocumentoFinale();
                    }
                }
                else
                {
                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Codice Sblocco non corretto!", ft);
                }
            }
        }

        /// <summary>
        /// Reads the typed code from the EditText inside AlertMessage's static text-entry view. If
        /// that view holds no such field, nothing happens and the dialog result is dropped.
        /// </summary>
        public void ConfermaCodiceSblocco(object s, DialogClickEventArgs e)
        {
            EditText edittext = (EditText)AlertMessage.text_entry_view.FindViewById(Resource.Id.edt);
            if (edittext != null)
            {
                string codice_sblocco = edittext.Text;
                ConfermaCodiceSbloccoControllo(codice_sblocco);
            }
        }

        /// <summary>
        /// When the destination manages cessionari ("S") and any row has a CodiceCessionario other
        /// than empty, the save can split the document by cessionario, either after a question or
        /// at once, as configured. A null code also counts as set. Otherwise the document is saved
        /// whole. A null destination throws, which ends in the error dialog.
        /// </summary>
        private void SalvaDocumentoFinale()
        {
            try
            {
                FragmentTransaction ft1 = FragmentManager.BeginTransaction();

                bool richiesta_conferma_cessionari = Configurazioni.getRichiestaConfermaSalvataggioDocumentoCessionari(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));

                var documento = Core.PublicData.Documento;
                if (Core.PublicData.Documento.STDT_Destinazione.GestioneCessionario == "S")
                {
                    if (Core.PublicData.Documento.STDT_Docrig.Count(a => a.CodiceCessionario != "") > 0)
                    {
                        //Alert il documento contiene cessionari vuoi creare i documenti per cessionario
                        if (richiesta_conferma_cessionari)
                        {
                            AlertMessage.ShowDialog("Vuoi creare i documenti per cessionario?", ft1, AlertMessage.TipoAlert.Domanda, DocumentoCreaCessionari, DocumentoNonCreaCessionari);
                        }
                        else
                        {
                            DocumentoCreaCessionari(null, null);
                        }
                    }
                    else
                    {
                        DocumentoSalva(false);
                    }
                }
                else
                {
                    DocumentoSalva(false);
                }
            }
            catch (Exception ex)
            {
                FragmentTransaction ft1 = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore durante il salvataggio del documento.\r\n" + ex.Message, ft1);
            }
        }

        /// <summary>
        /// Clears SalvaDocumentoFinish before the save call, so the wait loop reacts only to a
        /// completion from this save, and keeps the returned error text in the field. The wait then
        /// runs off the UI thread and decides whether the activity closes.
        /// </summary>
        private void DocumentoSalva(bool CreaCessionari)
        {
            errori = "";
            Core.PublicData.SalvaDocumentoFinish = false;
            errori = Core.PublicData.SalvaNuovoDocumento(CreaCessionari, this, false);

            try
            {
                // The wait loop runs on a pool thread, not on the calling thread.
                Task.Factory.StartNew(() => AttesaSalvaDocumento());
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Follows the same flag-and-wait pattern as DocumentoSalva, but calls the pre-document
        /// save and passes no cessionario option.
        /// </summary>
        private void SalvaPreDocumento()
        {
            errori = "";
            Core.PublicData.SalvaDocumentoFinish = false;
            errori = Core.PublicData.SalvaNuovoDocumentoPre(this);

            try
            {
                Task.Factory.StartNew(() => AttesaSalvaDocumento());
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Spins until another part of the program sets SalvaDocumentoFinish. On an empty error
        /// text it finishes the activity through RunOnUiThread, because activity calls belong on
        /// the UI thread. Otherwise it passes the errors to SalvataggioAvvenutoErrori from this
        /// pool thread.
        /// </summary>
        private void AttesaSalvaDocumento()
        {
            do
            {

            } while (!Core.PublicData.SalvaDocumentoFinish);

            if (errori.Trim().Length == 0)
            {
                RunOnUiThread(() => Finish());
            }
            else
            {
                Core.PublicData.SalvataggioAvvenutoErrori(this, errori);
            }
           
        }

        /// <summary>
        /// Confirm handler for the block 0 and block 1 dialogs. It goes straight to the cessionario
        /// decision and the final save.
        /// </summary>
        public void ConfermaSalvaDocumento(object s, DialogClickEventArgs e)
        {
            SalvaDocumentoFinale();
        }

        public void DocumentoCreaCessionari(object s, DialogClickEventArgs e)
        {
            DocumentoSalva(true);
        }

        public void DocumentoNonCreaCessionari(object s, DialogClickEventArgs e)
        {
            DocumentoSalva(false);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.docmenu, menu);
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        /// <summary>
        /// Home in NUOVO or MODIFICA asks before leaving. In CONSULTA it replaces the shared
        /// document with a new empty STDT_Doctes before finishing, so the viewed document is not
        /// left in shared state. Every item returns true, so nothing is handed to base.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);

            switch (item.ItemId)
			{
                case Android.Resource.Id.Home:
                    if (mOperazioneDocumento != OperazioneDocumento.CONSULTA)
                    {
                        RichiestaConfermaUscita();
                    }
                    else
					{
                        Core.PublicData.Documento = new STDT_Doctes();
                        Finish();
                    }
					return true;
				default:
                    return true;
			}

		}


        /// <summary>
        /// Back is consumed in NUOVO and MODIFICA and turned into the exit confirmation. In
        /// CONSULTA it clears the shared document and lets base handle the key, which closes the
        /// activity by default.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                if (mOperazioneDocumento != OperazioneDocumento.CONSULTA)
                {
                    RichiestaConfermaUscita();
                    return true;
                }
                else
                {
                    Core.PublicData.Documento = new STDT_Doctes();
                }
            }
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// The flag is set before the dialog opens, so ConfermaUscita knows the exit was asked for
        /// explicitly and can roll back a MODIFICA. AnnullaUscita clears it again when the user
        /// stays.
        /// </summary>
        private void RichiestaConfermaUscita()
        {
            RichiestaAnnulla = true;
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            AlertMessage.ShowDialog("Uscendo dal menù perderai le modifiche al documento.\r\nSei sicuro di voler uscire?", ft, AlertMessage.TipoAlert.Conferma, ConfermaUscita, AnnullaUscita);
        }

        /// <summary>
        /// Also used as the close path after a successful lines or picking return. A rollback
        /// happens only for MODIFICA after an explicit exit request. The temporary document goes,
        /// a recovered one (opened with RESET) as well, so it does not come back at the next login.
        /// </summary>
        private void ConfermaUscita(object s, DialogClickEventArgs e)
        {
            if (mOperazioneDocumento == OperazioneDocumento.MODIFICA && RichiestaAnnulla)
            {
                try
                {
                    // A failed restore shows the error and returns before the temporary document
                    // is deleted, so the activity stays open and the temporary copy is kept.
                    Core.PublicData.DocumentoRipristina(this);
                }
                catch (Exception ex)
                {
                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Errore durante il ripristino del documento in modifica:" + ex.Message + "\r\nContattare l'amministratore!", ft);
                    return;
                }
            }
            DocumentoTemporaneo.DeleteDocumentoTemp();
            Finish();
        }

        private void AnnullaUscita(object s, DialogClickEventArgs e)
        {
            RichiestaAnnulla = false;
        }

        /// <summary>
        /// The keys "theme" and "labelTheme" must match those read back in OnRestoreInstanceState,
        /// which writes them back into the shared static fields.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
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

        /// <summary>
        /// Persists the shared memory to the default preferences every time the activity stops.
        /// This is the data that Core.Memory.LoadData reads back in OnCreate when the activity is
        /// recreated.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            Core.Memory.SaveData(prefs, false, this);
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
        /// RefreshList waits on a pool thread, so the busy wait for the data load never blocks the
        /// UI thread.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            ThreadPool.QueueUserWorkItem(o => RefreshList());
        }

        /// <summary>
        /// Spins while Core.PublicData.OnLoadDati is true, then posts the temporary-document check
        /// to the UI thread. Any exception while posting is shown in a dialog.
        /// </summary>
        private void RefreshList()
        {
            do
            {

            } while (Core.PublicData.OnLoadDati);


            FragmentTransaction ft = FragmentManager.BeginTransaction();
            try
            {
                this.RunOnUiThread(() =>
                {
                    if (!DocumentoTemporaneo.DocumentoTempExist())
                    {
                        if (Core.PublicData.Documento != null)
                        {
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + ex.Message, ft);
            }
        }
    }
}
