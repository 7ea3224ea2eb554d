using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The main menu, opened after login. It loads the company's archives (CaricaArchiviDialog),
    /// and again after a receive in Trasmissioni. Two grids show the entries of MenuItemListAdapter: the
    /// work functions (vociMenu) and the admin functions (vociFunzioni). A tap opens the screen
    /// of the entry; the options menu reaches the other screens of the app. With "RESET" (a
    /// document was left open when the app stopped) the document is read back from its temporary
    /// file and the screen of its kind (warehouse or order) opens again at once to recover it.
    /// </summary>
    [Activity(Label = "Menu", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Menu : Activity
    {
        MenuItemListAdapter adapterApplicazione;
        MenuItemListAdapter adapterAmministrazione;

        // Options menu items: each opens the screen named at the same index of SchermateOpzioni.
        static readonly string[] VociOpzioni = {
            "Clienti", "Nuovo cliente", "Articoli", "Magazzino", "Stampa magazzino", "Archivi",
            "Distinta versamento", "Configura distinta", "Report fine giornata", "Trasmissioni",
            "Stampe", "Stampe personalizzate", "Immagini articoli", "Stampante bluetooth",
            "Utenti", "Password", "Moduli documenti", "Opzioni", "Configura schede clienti", "Ripristini",
            "Ruoli", "Funzioni disabilitate", "Contatori", "Codici ditta", "Crea ditta", "Configurazioni" };
        static readonly string[] SchermateOpzioni = {
            "ac_ClientiView", "ac_ClientiNuovo", "ac_ArticoliRicerca", "ac_Magazzino", "ac_StampaMagazzino", "ac_ArchiviExpandable",
            "ac_DistintaVersamento", "ac_ConfigDistintaVersamento", "ac_ReportFineGiornata", "ac_Trasmissioni",
            "ac_DownloadStampe", "ac_DownloadStampePersonalizzate", "ac_DownloadImage", "ac_AssociaStampanteBluetooth",
            "ac_Utenti", "ac_Password", "ac_ModuliConfig", "ac_OpzioniConfigura", "ac_ClientiViewConfigurazioneSchede", "ac_Ripristini",
            "ac_Ruoli", "ac_FunzioniDisabilitate", "ac_Contatori", "ac_AssegnaCodiciDitta", "ac_CreaDitta", "ac_Configurazioni" };
        // The settings that Opzioni shows, as the article search passes them to ac_OpzioniConfigura.
        static readonly string[] ConfigurazioniOpzioni = {
            "RicercaColaraRigheDiverse", "RicercaFrequentiNumberWeeks", "ClearFilterArticoli", "RicercaArticoliNCharStartQuery",
            "RicercaArticoliSubmitStartQuery", "RicercaArticoliSoloCodice", "ListeImmagini" };
        const int ESCI = 1000;
        const int TRASMISSIONI = 1;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            bool ripristino = Memory.LoadData(PreferenceManager.GetDefaultSharedPreferences(this), this);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.menu);

            Title = SOLLETIX.ApplicationStatic.NomeDittaLogon;

            adapterApplicazione = new MenuItemListAdapter(this, MenuItemListAdapter.TipoFunzioni.Applicazione);
            GridView vociMenu = FindViewById<GridView>(Resource.Id.vociMenu);
            vociMenu.Adapter = adapterApplicazione;
            vociMenu.ItemClick += (s, e) => ApriVoce(adapterApplicazione.GetItemAtPosition(e.Position));

            adapterAmministrazione = new MenuItemListAdapter(this, MenuItemListAdapter.TipoFunzioni.Amministrazione);
            GridView vociFunzioni = FindViewById<GridView>(Resource.Id.vociFunzioni);
            if (vociFunzioni != null)
            {
                vociFunzioni.Adapter = adapterAmministrazione;
                vociFunzioni.ItemClick += (s, e) => ApriVoce(adapterAmministrazione.GetItemAtPosition(e.Position));
            }

            if (Intent.GetStringExtra("RESET") != null)
            {
                SOLLETIX.DocumentoTemporaneo.LoadDocumentoTemp();
                Type documento = Schermata(PublicData.Documento.IsDocumentoVendita ? "ac_DocumentoMenu" : "ac_Magazzino");
                if (documento != null)
                {
                    Intent recupero = new Intent(this, documento);
                    recupero.PutExtra("RECUPERODOCUMENTO", "SI");
                    recupero.PutExtra("RESET", "1");
                    StartActivity(recupero);
                }
            }
            else if (!ripristino)
                CaricaArchivi();
        }

        /// <summary>
        /// Loads the company's archives into PublicData; at the end Memory's handler starts the
        /// location listener and recovers a pending temporary document.
        /// </summary>
        void CaricaArchivi()
        {
            PublicData.OnLoadDati = true;
            CaricaArchiviDialog archivi_dialog = new CaricaArchiviDialog();
            archivi_dialog.CaricaArchiviDialogEnd += Memory.archivi_dialog_CaricaArchiviDialogEnd;
            archivi_dialog.ShowDialog(this);
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == TRASMISSIONI && resultCode == Result.Ok)
                CaricaArchivi();
        }

        /// <summary>
        /// The screen class with the given name, or null when the app does not hold it.
        /// </summary>
        public static Type Schermata(string nome)
        {
            return typeof(ac_Menu).Assembly.GetType(typeof(ac_Menu).Namespace + "." + nome);
        }

        /// <summary>
        /// Opens the screen of a grid entry, found by its Voce text. Entries whose screen the app
        /// does not have say so.
        /// </summary>
        void ApriVoce(MenuVoci voce)
        {
            string v = voce.Voce;
            string nome = null;

            if (v == GetString(Resource.String.MainActivityScegliCliente))
                nome = "ac_ClientiView";
            else if (v == GetString(Resource.String.MainActivityStampaReport))
                nome = "ac_ReportFineGiornata";
            else if (v == GetString(Resource.String.MainActivityVersamentoIncassi) || v == GetString(Resource.String.MainActivityVersamenti))
                nome = "ac_DistintaVersamento";
            else if (v == GetString(Resource.String.MainActivityApriChiudiGiornata))
            {
                InputKmIniziali.ShowDialogInput(this, FragmentManager.BeginTransaction(), (s, e) => { });
                return;
            }
            else if (v == GetString(Resource.String.MainActivityStampeDeposito))
                nome = "ac_StampaMagazzino";
            else if (v == GetString(Resource.String.MainActivityVeicoliInMagazzino))
                nome = "ac_Magazzino";
            else if (v == GetString(Resource.String.MainActivityAltro))
            {
                OpenOptionsMenu();
                return;
            }

            Apri(nome, voce.Titolo);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            for (int i = 0; i < VociOpzioni.Length; i++)
                menu.Add(0, i, i, VociOpzioni[i]);
            menu.Add(0, ESCI, VociOpzioni.Length, "Esci");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == ESCI)
            {
                Finish();
                return true;
            }
            if (item.ItemId >= 0 && item.ItemId < SchermateOpzioni.Length)
                Apri(SchermateOpzioni[item.ItemId], VociOpzioni[item.ItemId]);
            return true;
        }

        /// <summary>
        /// Starts the named screen; the customer list as opened from the menu, the article search
        /// as opened from the menu.
        /// </summary>
        void Apri(string nome, string titolo)
        {
            Type schermata = nome == null ? null : Schermata(nome);
            if (schermata == null)
            {
                Toast.MakeText(this, titolo + ": funzione non disponibile", ToastLength.Short).Show();
                return;
            }
            if (nome == "ac_Magazzino")
            {
                ScegliDocumentoMagazzino(schermata);
                return;
            }
            Intent intent = new Intent(this, schermata);
            if (nome == "ac_ClientiView")
                intent.PutExtra("CHIAMANTE", "CLIENTI");
            if (nome == "ac_ArticoliRicerca")
                intent.PutExtra("CHIAMANTE", "ALTRO");
            if (nome == "ac_OpzioniConfigura")
                intent.PutStringArrayListExtra("LISTA_CONFIGURAZIONI", ConfigurazioniOpzioni);
            if (nome == "ac_Trasmissioni")
                StartActivityForResult(intent, TRASMISSIONI);
            else
                StartActivity(intent);
        }

        /// <summary>
        /// The warehouse screen works on a new warehouse document (load, unload, transfer, stock
        /// take: the document types that the order header leaves out), made by
        /// PublicData.CreaNuovoDocumentoMagazzino on the type picked.
        /// </summary>
        void ScegliDocumentoMagazzino(Type schermata)
        {
            var tipi = PublicData.List_Docana.Where(d => d.TipoDocumento == "C" || d.TipoDocumento == "X" || d.TipoDocumento == "Y" || d.TipoDocumento == "S" || d.TipoDocumento == "I").ToList();
            if (tipi.Count == 0)
            {
                Toast.MakeText(this, "Nessun documento di magazzino", ToastLength.Short).Show();
                return;
            }
            string[] voci = tipi.Select(d => d.CODICE_DOCUMENTO + " " + d.Descrizione).ToArray();
            AlertMessage.ShowDialog("Documento di magazzino", FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Option, (s, e) =>
            {
                if (AlertMessage.OptionSelect < 0)
                    return;
                try
                {
                    PublicData.CreaNuovoDocumentoMagazzino(tipi[AlertMessage.OptionSelect].CODICE_DOCUMENTO, new System.Collections.Generic.List<string>());
                    StartActivity(new Intent(this, schermata));
                }
                catch (Exception ex)
                {
                    AlertMessage.ShowDialog(ex.Message, FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
                }
            }, null, voci);
        }

        protected override void OnResume()
        {
            base.OnResume();
            adapterApplicazione.FilterInit(MenuItemListAdapter.TipoFunzioni.Applicazione);
            adapterApplicazione.NotifyDataSetChanged();
        }

        protected override void OnStop()
        {
            base.OnStop();
            Memory.SaveData(PreferenceManager.GetDefaultSharedPreferences(this), false, this);
        }
    }
}
