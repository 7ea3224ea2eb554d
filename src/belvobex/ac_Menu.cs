using System;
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
    /// The main menu, opened after login. Two grids show the entries of MenuItemListAdapter: the
    /// work functions (vociMenu) and the admin functions (vociFunzioni). A tap opens the screen
    /// of the entry; the options menu reaches the other screens of the app. With "RESET" (a
    /// document was left open when the app stopped) the document screen opens again at once to
    /// recover it.
    /// </summary>
    [Activity(Label = "Menu", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_Menu : Activity
    {
        MenuItemListAdapter adapterApplicazione;
        MenuItemListAdapter adapterAmministrazione;

        // Options menu items: each opens the screen at the same index of SchermateOpzioni.
        static readonly string[] VociOpzioni = {
            "Clienti", "Nuovo cliente", "Articoli", "Magazzino", "Stampa magazzino", "Archivi",
            "Distinta versamento", "Configura distinta", "Report fine giornata", "Trasmissioni",
            "Stampe", "Stampe personalizzate", "Immagini articoli", "Stampante bluetooth",
            "Utenti", "Password", "Moduli documenti", "Opzioni", "Configura schede clienti", "Ripristini" };
        static readonly Type[] SchermateOpzioni = {
            typeof(ac_ClientiView), typeof(ac_ClientiNuovo), typeof(ac_ArticoliRicerca), typeof(ac_Magazzino), typeof(ac_StampaMagazzino), typeof(ac_ArchiviExpandable),
            typeof(ac_DistintaVersamento), typeof(ac_ConfigDistintaVersamento), typeof(ac_ReportFineGiornata), typeof(ac_Trasmissioni),
            typeof(ac_DownloadStampe), typeof(ac_DownloadStampePersonalizzate), typeof(ac_DownloadImage), typeof(ac_AssociaStampanteBluetooth),
            typeof(ac_Utenti), typeof(ac_Password), typeof(ac_ModuliConfig), typeof(ac_OpzioniConfigura), typeof(ac_ClientiViewConfigurazioneSchede), typeof(ac_Ripristini) };
        const int ESCI = 1000;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Memory.LoadData(PreferenceManager.GetDefaultSharedPreferences(this), this);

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
                Intent recupero = new Intent(this, typeof(ac_DocumentoMenu));
                recupero.PutExtra("RECUPERODOCUMENTO", "SI");
                recupero.PutExtra("RESET", "1");
                StartActivity(recupero);
            }
        }

        /// <summary>
        /// Opens the screen of a grid entry, found by its Voce text. Entries whose screen the app
        /// does not have say so.
        /// </summary>
        void ApriVoce(MenuVoci voce)
        {
            string v = voce.Voce;
            Intent intent = null;

            if (v == GetString(Resource.String.MainActivityScegliCliente))
            {
                intent = new Intent(this, typeof(ac_ClientiView));
                intent.PutExtra("CHIAMANTE", ac_ClientiView.CHIAMANTE.CLIENTI.ToString());
            }
            else if (v == GetString(Resource.String.MainActivityStampaReport))
                intent = new Intent(this, typeof(ac_ReportFineGiornata));
            else if (v == GetString(Resource.String.MainActivityVersamentoIncassi))
                intent = new Intent(this, typeof(ac_DistintaVersamento));
            else if (v == GetString(Resource.String.MainActivityStampeDeposito))
                intent = new Intent(this, typeof(ac_StampaMagazzino));
            else if (v == GetString(Resource.String.MainActivityVeicoliInMagazzino))
                intent = new Intent(this, typeof(ac_Magazzino));
            else if (v == GetString(Resource.String.MainActivityAltro))
            {
                OpenOptionsMenu();
                return;
            }

            if (intent == null)
            {
                Toast.MakeText(this, voce.Titolo + ": funzione non disponibile", ToastLength.Short).Show();
                return;
            }
            StartActivity(intent);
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
            {
                Intent intent = new Intent(this, SchermateOpzioni[item.ItemId]);
                if (SchermateOpzioni[item.ItemId] == typeof(ac_ClientiView))
                    intent.PutExtra("CHIAMANTE", ac_ClientiView.CHIAMANTE.CLIENTI.ToString());
                if (SchermateOpzioni[item.ItemId] == typeof(ac_ArticoliRicerca))
                    intent.PutExtra("CHIAMANTE", "DAMENU");
                StartActivity(intent);
            }
            return true;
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
