/*
 * Drives the app's screens and list adapters against shared static state and, in the second class,
 * a company database on disk, then checks what the screens show and what they store. Each class
 * reads the statics it changes in field initializers and writes them back in Dispose, so one
 * test's customer, document, configuration or culture does not carry into the next. Most screen
 * tests follow one order: seed data and statics, pick a customer when a document is needed, launch
 * the activity through StandIn.Device and run it until idle. They then send text commands and
 * search the returned screen text for the expected rows and field values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaVia;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// Being in the "Database" collection makes xUnit run these tests one after another with the
    /// other classes in that collection, which the shared statics need.
    /// </summary>
    [Collection("Database")]
    public class ScreensTests : IDisposable
    {
        // The app's statics these tests change, put back for the tests that follow.
        readonly STDT_Utenti utente = belvobex.Core.PublicData.utente;
        readonly List<STDT_CONF_MENU> configurazioneMenu = belvobex.Core.PublicData.List_ConfigurazioneMenu;

        public void Dispose()
        {
            belvobex.Core.PublicData.utente = utente;
            belvobex.Core.PublicData.List_ConfigurazioneMenu = configurazioneMenu;
        }

        // The picking check (ac_DocumentoCheckPicking) rests on these rows: an expected line is
        // OK only when the picked lines with its key add up exactly to its quantity, and a picked
        // line the pre-document did not expect is never OK.
        [Fact]
        public void PickingLineIsOkOnlyWhenThePicksMatchTheRequestedQuantity()
        {
            var attesa = new STDT_Predocumento { CodiceArticolo = "A1", Quantita = 10 };
            var parziale = new RIGA_CHECK_PICKING { RIGA_PREDOCUMENTO = attesa };
            parziale.RIGHE_DOCUMENTO.Add(new STDT_Docrig { CodiceArticolo = "A1", Quantita = 4 });
            parziale.RIGHE_DOCUMENTO.Add(new STDT_Docrig { CodiceArticolo = "A1", Quantita = 3 });
            // Picks of 4 and 3 give 7 fulfilled, leaving 10 - 7 = 3, so the line is not yet OK.
            Assert.Equal(7, parziale.QtaEvasa);
            Assert.Equal(3, parziale.QTARimanente);
            Assert.False(parziale.CheckOK);

            // A third pick of 3 brings the total to exactly 10.
            parziale.RIGHE_DOCUMENTO.Add(new STDT_Docrig { CodiceArticolo = "A1", Quantita = 3 });
            Assert.True(parziale.CheckOK);

            // With no expected line, the remaining quantity is the picked 2 taken as negative, and
            // the row is marked as not coming from the pre-document.
            var nonAttesa = new RIGA_CHECK_PICKING { RIGA_DOCUMENTO_NON_PREDOCUMENTO = new STDT_Docrig { CodiceArticolo = "B2", Quantita = 2 } };
            Assert.True(nonAttesa.RigaNonPredocumento);
            Assert.Equal(-2, nonAttesa.QTARimanente);
            Assert.False(nonAttesa.CheckOK);
        }

        // The main menu (ac_Menu) shows MenuItemListAdapter's entries: the menu configuration
        // hides an entry for the role it names (or for everyone when it names none), and "Altro"
        // always closes the list.
        [Fact]
        public void MainMenuHidesTheEntriesConfiguredOffForTheUsersRole()
        {
            // Climbs five folders from the test build output and goes into src/belvobex/Resources;
            // each run gets its own temp folder through a new Guid.
            string risorse = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../../src/belvobex/Resources"));
            StandIn.Device.Start(typeof(Resource), risorse, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "screens-menu-" + Guid.NewGuid()));
            var contesto = new Android.App.Activity();
            // The entry's label is read from the resources, so the test does not depend on the
            // text of the strings.
            string clienti = contesto.GetString(Resource.String.MainActivityScegliCliente);

            belvobex.Core.PublicData.utente = new STDT_Utenti { LOGIN = "AG1", CodiceRuolo = "AGENTI" };
            // The configured code differs from the label by a leading space and lower case, and
            // the role is lower case while the user's role is upper case; the test expects the
            // entry to be hidden all the same.
            belvobex.Core.PublicData.List_ConfigurazioneMenu = new List<STDT_CONF_MENU> { new STDT_CONF_MENU { CODICE = " " + clienti.ToLower(), RUOLO = "agenti" } };
            var menu = new MenuItemListAdapter(contesto, MenuItemListAdapter.TipoFunzioni.Applicazione);
            Assert.DoesNotContain(menu.items, v => v.Voce == clienti);
            // "Altro" is still the last entry after another entry has been removed.
            Assert.Equal(contesto.GetString(Resource.String.MainActivityAltro), menu.GetItemAtPosition(menu.Count - 1).Voce);

            // The role is changed in place and FilterInit is run again on the same adapter; with
            // the configuration now naming another role, the entry comes back.
            belvobex.Core.PublicData.List_ConfigurazioneMenu[0].RUOLO = "CAPOAREA";
            menu.FilterInit(MenuItemListAdapter.TipoFunzioni.Applicazione);
            Assert.Contains(menu.items, v => v.Voce == clienti);
        }
    }
}

namespace belvobex.Tests
{
    /// <summary>
    /// The warehouse screen's article list on a company database: the list of a kind (here the
    /// articles in stock) and the search by words.
    /// </summary>
    [Collection("Database")]
    public class ScreensMagazzinoTests : IDisposable
    {
        /// <summary>
        /// A random folder for this instance's device files and configuration files; Dispose
        /// deletes it together with its contents.
        /// </summary>
        readonly string cartella = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "screens-test-" + System.IO.Path.GetRandomFileName());

        /// <summary>
        /// Each test starts on a new device and a new company database: the company name is set
        /// before the database is created, and the app's XML path points at the application path.
        /// </summary>
        public ScreensMagazzinoTests()
        {
            StandIn.Device.Start(typeof(Resource), Sorgenti("src", "belvobex", "Resources"), cartella);
            SOLLETIX.ApplicationStatic.NomeDittaLogon = "DITTA";
            belvobex.Core.PublicData.FilePathXML = SOLLETIX.ApplicationStatic.ApplicationPath;
            // The company folder is made before CreaDataBase runs, and Maganer.DB gets a new
            // ZEDatabase only once the database exists.
            System.IO.Directory.CreateDirectory(SOLLETIX.ApplicationStatic.PathDitta);
            SOLLETIX.Inizialize.CreaDataBase();
            RENRIRIA.BL.Managers.Maganer.DB = new PELLEDEX.ZEDatabase();
        }

        // The app's statics these tests change, put back for the tests that follow.
        readonly System.Globalization.CultureInfo cultura = System.Globalization.CultureInfo.CurrentCulture;
        /// <summary>
        /// C# runs field initializers before the constructor body whatever their place in the
        /// class, so this reads the company name from before the constructor sets "DITTA";
        /// filePathXML and database likewise hold the values from before the constructor changes
        /// them.
        /// </summary>
        readonly string ditta = SOLLETIX.ApplicationStatic.NomeDittaLogon;
        readonly string filePathXML = belvobex.Core.PublicData.FilePathXML;
        readonly STDT_Utenti utente = belvobex.Core.PublicData.utente;
        readonly STDT_Doctes documento = belvobex.Core.PublicData.Documento;
        readonly List<STDT_Docana> docana = belvobex.Core.PublicData.List_Docana;
        readonly List<STDT_Config> config = belvobex.Core.PublicData.List_Config;
        readonly List<STDT_Utenti> utenti = belvobex.Core.PublicData.List_Utenti;
        readonly PELLEDEX.ZEDatabase database = RENRIRIA.BL.Managers.Maganer.DB;
        readonly List<STDT_CONFIG_DISTINTA_VERSAMENTO> configDistinta = belvobex.Core.PublicData.List_ConfigDistintaVersamento;
        readonly List<STDT_DISTINTA_VERSAMENTO> distinta = belvobex.Core.PublicData.List_DistintaVersamentoTagli;
        readonly List<STDT_Referenze> referenze = belvobex.Core.PublicData.List_Referenze;
        readonly List<STDT_Frequenti> frequenti = belvobex.Core.PublicData.List_Frequenti;

        /// <summary>
        /// Restores every captured static, then removes the temp folder recursively.
        /// </summary>
        public void Dispose()
        {
            System.Globalization.CultureInfo.CurrentCulture = cultura;
            SOLLETIX.ApplicationStatic.NomeDittaLogon = ditta;
            belvobex.Core.PublicData.FilePathXML = filePathXML;
            belvobex.Core.PublicData.utente = utente;
            belvobex.Core.PublicData.Documento = documento;
            belvobex.Core.PublicData.List_Docana = docana;
            belvobex.Core.PublicData.List_Config = config;
            belvobex.Core.PublicData.List_Utenti = utenti;
            RENRIRIA.BL.Managers.Maganer.DB = database;
            belvobex.Core.PublicData.List_ConfigDistintaVersamento = configDistinta;
            belvobex.Core.PublicData.List_DistintaVersamentoTagli = distinta;
            belvobex.Core.PublicData.List_Referenze = referenze;
            belvobex.Core.PublicData.List_Frequenti = frequenti;
            System.IO.Directory.Delete(cartella, true);
        }

        /// <summary>
        /// CallerFilePath fills sorgente with this source file's path at compile time; two ".."
        /// steps from its folder reach the folder above tests, and a, b and c are appended to it,
        /// giving src/belvobex/Resources in the constructor.
        /// </summary>
        static string Sorgenti(string a, string b, string c, [System.Runtime.CompilerServices.CallerFilePath] string sorgente = "")
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sorgente), "..", "..", a, b, c);
        }

        // An order line through the screens: the customer picked for a fast document, the
        // document's article search (ac_ArticoliRicerca), a tap on an article and the line dialog
        // (InputArticolo) confirmed with a quantity; the line takes the article's list price and
        // the document its total. The device is Italian, as the app's number parsing expects.
        [Fact]
        public void OrderLineEnteredFromTheArticleSearchCountsInTheDocumentTotal()
        {
            // The Italian culture makes the expected screen text use a comma for decimals.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            ImportaClienti();
            var db = RENRIRIA.BL.Managers.Maganer.DB.context;
            // Listino1 of 5.5 is the list price the line takes; 10 loaded and 4 sold match the
            // "Giac. 6" the search row is expected to show.
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A1", Descrizione = "VINO ROSSO 75CL", Listino1 = 5.5m });
            db.Insert(new PELLEDEX.Models.MAGAZZINO { CODICE_ARTICOLO = "A1", Carico = 10, Vendita = 4 });
            belvobex.Core.PublicData.List_Docana = new List<STDT_Docana> { new STDT_Docana { CODICE_DOCUMENTO = "FA", TipoDocumento = "F" } };
            // Selecting customer C0010200 for a fast document fills PublicData.Documento, whose
            // destination and lines the asserts read.
            new ac_ClientiView.OpenActivity(new Android.App.Activity(), ac_ClientiView.OpenActivity.ACTIVITY_LINK.SELEZIONA, "C0010200", ac_ClientiView.CHIAMANTE.DOCUMENTO_FAST).Show();

            var ricerca = new Android.Content.Intent();
            ricerca.PutExtra("CHIAMANTE", "DOCUMENTO");
            StandIn.Device.Launch(typeof(ac_ArticoliRicerca), ricerca);
            StandIn.Device.RunUntilIdle();
            // Picking the first row opens the line dialog; the quantity is typed, the add button
            // is tapped and the screen text returned by the tap is kept.
            StandIn.Device.Do("pick listviewarticoli 0");
            StandIn.Device.Do("type inserimento_articolo_qta 4");
            string schermo = StandIn.Device.Do("tap victoriabutton_inserimento_articolo_aggiungi");

            Assert.Null(StandIn.Device.CrashException);
            Assert.Equal("ALIMENTARI BIANCHI SNC", belvobex.Core.PublicData.Documento.STDT_Destinazione.Descrizione);
            var riga = Assert.Single(belvobex.Core.PublicData.Documento.STDT_Docrig);
            Assert.Equal("A1", riga.CodiceArticolo);
            Assert.Equal(4m, riga.Quantita);
            Assert.Equal(5.5m, riga.PrezzoUnitario);
            // 4 pieces at 5.5 give the 22 expected as the taxable total.
            Assert.Equal(22m, belvobex.Core.PublicData.Documento.TotaleImponibile);
            Assert.Contains("A1 | VINO ROSSO 75CL | Giac. 6 | 4", schermo);
        }

        // The options screen (ac_OpzioniConfigura): ticking a yes/no setting stores "1" in the
        // configuration and writes the role's configuration file.
        [Fact]
        public void SettingTickedInTheOptionsScreenIsSavedForTheRole()
        {
            // FilePathXML ends with a slash, and the role folder DATI/4RUOLO is made under it; the
            // file for the user's role AGENTI is expected there as CONFIG_AGENTI.XML.
            belvobex.Core.PublicData.FilePathXML = cartella + "/";
            System.IO.Directory.CreateDirectory(cartella + "/DATI/4RUOLO");
            belvobex.Core.PublicData.utente = new STDT_Utenti { LOGIN = "MARIO", CodiceRuolo = "AGENTI" };
            // Two settings: a yes/no one for the ANDROID app with the constraint "0|1", and a
            // three-value one for all apps; the intent extra lists the keys to show.
            belvobex.Core.PublicData.List_Config = new List<STDT_Config> {
                new STDT_Config { GRUPPO = "DOCUMENTI", CHIAVE = "StampaAutomatica", Descrizione = "Stampa automatica", Vincolo = "0|1", Valore = "0", App = "ANDROID" },
                new STDT_Config { GRUPPO = "DOCUMENTI", CHIAVE = "NumeroCopie", Descrizione = "Numero copie", Vincolo = "1|2|3", Valore = "1", App = "ALL" } };
            var opzioni = new Android.Content.Intent();
            opzioni.PutStringArrayListExtra("LISTA_CONFIGURAZIONI", new List<string> { "StampaAutomatica", "NumeroCopie" });
            StandIn.Device.Launch(typeof(ac_OpzioniConfigura), opzioni);
            StandIn.Device.RunUntilIdle();

            var lista = StandIn.Device.Current.FindViewById<Android.Widget.ListView>(Resource.Id.lv_confimpostazioni_Elenco);
            // The test expects the adapter's row at position 3 to hold the checkbox of the first
            // setting; a row built by GetView with no view to reuse is ticked directly.
            var riga = lista.Adapter.GetView(3, null, lista);
            riga.FindViewById<Android.Widget.CheckBox>(Resource.Id.tbEstStatoLog).Checked = true;

            // Ticking alone is expected to set the value and write the file, with no save button
            // pressed.
            Assert.Equal("1", belvobex.Core.PublicData.List_Config[0].Valore);
            Assert.Contains("StampaAutomatica", System.IO.File.ReadAllText(cartella + "/DATI/4RUOLO/CONFIG_AGENTI.XML"));
        }

        // The deposit slip (ac_DistintaVersamento): the notes counted for each denomination make
        // the amount paid in, set against the cash collected.
        [Fact]
        public void DepositSlipBalancesWhenTheCountedNotesMatchTheCashCollected()
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            var db = RENRIRIA.BL.Managers.Maganer.DB.context;
            // Two collections from the same customer, 30 of type "C" and 20 of type "A"; only the
            // 30 is expected as cash collected.
            db.Insert(new PELLEDEX.Models.INCASSI { ID = 1, IDCount = 1, ImportoIncasso = 30m, TipoPagamento = "C", CodiceCliente = "C0010200" });
            db.Insert(new PELLEDEX.Models.INCASSI { ID = 2, IDCount = 2, ImportoIncasso = 20m, TipoPagamento = "A", CodiceCliente = "C0010200" });
            // Denominations of 10 and 5; the first row, picked below, is the 10.
            belvobex.Core.PublicData.List_ConfigDistintaVersamento = new List<STDT_CONFIG_DISTINTA_VERSAMENTO> { new STDT_CONFIG_DISTINTA_VERSAMENTO { TAGLIO = 10m }, new STDT_CONFIG_DISTINTA_VERSAMENTO { TAGLIO = 5m } };
            StandIn.Device.Launch(typeof(ac_DistintaVersamento), new Android.Content.Intent());
            StandIn.Device.RunUntilIdle();

            StandIn.Device.Do("pick list_righe_distinta_versamento 0");
            StandIn.Device.Do("type Ed_DialogQta 3");
            // 3 notes of 10 make 30 paid in; against 30 of cash collected the difference is 0,00,
            // written with Italian comma decimals.
            string schermo = StandIn.Device.Do("enter Ed_DialogQta");

            Assert.Null(StandIn.Device.CrashException);
            Assert.Contains("0* 10 | banconota | 3 | 30", schermo);
            Assert.Contains("txt_incassateContanti (EditText): \"30,00\"", schermo);
            Assert.Contains("txt_versamento (EditText): \"30,00\"", schermo);
            Assert.Contains("txt_differenza (EditText): \"0,00\"", schermo);
        }

        // The denominations of the deposit slip (ac_ConfigDistintaVersamento) on a phone whose
        // locale writes decimals with a dot: a coin of 0.50 is stored as typed.
        [Fact]
        public void DenominationTypedWithADecimalPartIsStoredAsTyped()
        {
            // Under en-US the dot is the decimal separator, so "0.50" has to be read as half a
            // unit and not as 50.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            // The list starts empty, so Single finds only the denomination added here.
            belvobex.Core.PublicData.List_ConfigDistintaVersamento = new List<STDT_CONFIG_DISTINTA_VERSAMENTO>();
            StandIn.Device.Launch(typeof(ac_ConfigDistintaVersamento), new Android.Content.Intent());
            StandIn.Device.RunUntilIdle();

            StandIn.Device.Do("type btn_importo_taglio 0.50");
            StandIn.Device.Do("tap btn_add_taglio");

            Assert.Null(StandIn.Device.CrashException);
            Assert.Equal(0.50m, Assert.Single(belvobex.Core.PublicData.List_ConfigDistintaVersamento).TAGLIO);
        }

        // The fast document (ac_EasyDocumento): a tap on an article and a quantity add the line,
        // priced from the list, and the article's row shows the quantity in the document.
        [Fact]
        public void FastDocumentAddsTheLineOfTheQuantityTyped()
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            ImportaClienti();
            RENRIRIA.BL.Managers.Maganer.DB.context.Insert(new PELLEDEX.Models.MAGART { CODICE = "A1", Descrizione = "VINO ROSSO 75CL", Listino1 = 5.5m });
            belvobex.Core.PublicData.List_Docana = new List<STDT_Docana> { new STDT_Docana { CODICE_DOCUMENTO = "FA", TipoDocumento = "F" } };
            new ac_ClientiView.OpenActivity(new Android.App.Activity(), ac_ClientiView.OpenActivity.ACTIVITY_LINK.SELEZIONA, "C0010200", ac_ClientiView.CHIAMANTE.DOCUMENTO_FAST).Show();
            StandIn.Device.Launch(typeof(ac_EasyDocumento), new Android.Content.Intent());
            StandIn.Device.RunUntilIdle();

            // The first article row, a quantity of 2 and Enter in the quantity dialog add the
            // line; 2 at 5.5 shows in the row as "€ 5,50 | 2,00".
            StandIn.Device.Do("pick lv_Source 0");
            StandIn.Device.Do("type Ed_DialogQta 2");
            string schermo = StandIn.Device.Do("enter Ed_DialogQta");

            Assert.Null(StandIn.Device.CrashException);
            var riga = Assert.Single(belvobex.Core.PublicData.Documento.STDT_Docrig);
            Assert.Equal(2m, riga.Quantita);
            Assert.Equal(5.5m, riga.PrezzoUnitario);
            Assert.Contains("A1 | VINO ROSSO 75CL | € 5,50 | 2,00", schermo);
        }

        // The fast document with lots shown by the sellable lot: an article in stock with no line
        // in the document yet has no lot chosen, so its row is drawn with no stock of a lot.
        [Fact]
        public void FastDocumentByLotDrawsAnArticleInStockWithNoLineYet()
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            ImportaClienti();
            var db = RENRIRIA.BL.Managers.Maganer.DB.context;
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A1", Descrizione = "VINO ROSSO 75CL", Listino1 = 5.5m });
            // The only stock row carries lot L1 with 10 loaded.
            db.Insert(new PELLEDEX.Models.MAGAZZINO { CODICE_ARTICOLO = "A1", LOTTO = "L1", Carico = 10 });
            belvobex.Core.PublicData.List_Docana = new List<STDT_Docana> { new STDT_Docana { CODICE_DOCUMENTO = "FA", TipoDocumento = "F", TipologiaVisualizzazioneLotti = TipoLotto.VENDIBILE } };
            new ac_ClientiView.OpenActivity(new Android.App.Activity(), ac_ClientiView.OpenActivity.ACTIVITY_LINK.SELEZIONA, "C0010200", ac_ClientiView.CHIAMANTE.DOCUMENTO_FAST).Show();
            StandIn.Device.Launch(typeof(ac_EasyDocumento), new Android.Content.Intent());
            StandIn.Device.RunUntilIdle();
            // Screen() reads the screen text without sending a command.
            string schermo = StandIn.Device.Screen();

            Assert.Null(StandIn.Device.CrashException);
            Assert.Contains("A1 | VINO ROSSO 75CL | € 5,50", schermo);
            Assert.DoesNotContain("Giacenza", schermo);
        }

        // The fast document's REFERENZE list, with variants shown one a row, keeps each variant of
        // a referenced article.
        [Fact]
        public void FastDocumentReferencesKeepEachVariantOfTheArticle()
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            ImportaClienti();
            var db = RENRIRIA.BL.Managers.Maganer.DB.context;
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A1", Variante1 = "ROSSO", Variante2 = "S", Descrizione = "MAGLIA(ROSSO.S)", Listino1 = 9m });
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A1", Variante1 = "ROSSO", Variante2 = "M", Descrizione = "MAGLIA(ROSSO.M)", Listino1 = 9m });
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A2", Descrizione = "CALZE", Listino1 = 2m });
            belvobex.Core.PublicData.List_Docana = new List<STDT_Docana> { new STDT_Docana { CODICE_DOCUMENTO = "FA", TipoDocumento = "F" } };
            belvobex.Core.PublicData.List_Config = new List<STDT_Config>();
            // The helper adds the variant-expansion setting to List_Config by ref; the next line
            // then switches it on with "1".
            Configurazioni.getEspandiArticoliConVarianti(ref belvobex.Core.PublicData.List_Config, "");
            belvobex.Core.PublicData.List_Config.First(c => c.CHIAVE == Configurazioni.kEspandiArticoliConVarianti).Valore = "1";
            new ac_ClientiView.OpenActivity(new Android.App.Activity(), ac_ClientiView.OpenActivity.ACTIVITY_LINK.SELEZIONA, "C0010200", ac_ClientiView.CHIAMANTE.DOCUMENTO_FAST).Show();
            // The reference list is built after the customer is picked because it takes
            // PtReferenze from the document's destination, which that pick sets.
            belvobex.Core.PublicData.List_Referenze = new List<STDT_Referenze> { new STDT_Referenze { PtReferenze = belvobex.Core.PublicData.Documento.STDT_Destinazione.PtReferenze, CodiceArticolo = "A1" } };
            StandIn.Device.Launch(typeof(ac_EasyDocumento), new Android.Content.Intent());
            StandIn.Device.RunUntilIdle();

            // Position 4 of the selector is the REFERENZE list; only A1 is referenced, so its two
            // variants fill the list and A2 is left out.
            string schermo = StandIn.Device.Do("pick spSelezione 4");

            Assert.Null(StandIn.Device.CrashException);
            Assert.Contains("lv_Source (ListView): 2 rows", schermo);
            Assert.Contains("MAGLIA(ROSSO.S)", schermo);
            Assert.Contains("MAGLIA(ROSSO.M)", schermo);
        }

        // The fast document's FREQUENTI list with the head client's frequent articles: a client
        // code shorter than six characters among them is simply not the document's client.
        [Fact]
        public void FastDocumentFrequentArticlesOfTheHeadClientSkipAShortClientCode()
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            ImportaClienti();
            var db = RENRIRIA.BL.Managers.Maganer.DB.context;
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A1", Descrizione = "VINO ROSSO 75CL", Listino1 = 5.5m });
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A2", Descrizione = "VINO BIANCO 75CL", Listino1 = 5m });
            belvobex.Core.PublicData.List_Docana = new List<STDT_Docana> { new STDT_Docana { CODICE_DOCUMENTO = "FA", TipoDocumento = "F" } };
            belvobex.Core.PublicData.List_Config = new List<STDT_Config>();
            Configurazioni.getVisualizzaFrequentiIntestperDestinazione(ref belvobex.Core.PublicData.List_Config, "");
            belvobex.Core.PublicData.List_Config.First(c => c.CHIAVE == Configurazioni.kVisualizzaFrequentiIntestperDestinazione).Valore = "1";
            // One frequent article belongs to an eight-character client code other than the
            // selected C0010200, the other to a three-character code.
            belvobex.Core.PublicData.List_Frequenti = new List<STDT_Frequenti>
            {
                new STDT_Frequenti { CODICE_CLIENTE = "C0010201", CODICE_ARTICOLO = "A1" },
                new STDT_Frequenti { CODICE_CLIENTE = "C01", CODICE_ARTICOLO = "A2" },
            };
            new ac_ClientiView.OpenActivity(new Android.App.Activity(), ac_ClientiView.OpenActivity.ACTIVITY_LINK.SELEZIONA, "C0010200", ac_ClientiView.CHIAMANTE.DOCUMENTO_FAST).Show();
            StandIn.Device.Launch(typeof(ac_EasyDocumento), new Android.Content.Intent());
            StandIn.Device.RunUntilIdle();

            // Position 2 of the selector is the FREQUENTI list; the test expects a single row, A1,
            // and no crash caused by the short code.
            string schermo = StandIn.Device.Do("pick spSelezione 2");

            Assert.Null(StandIn.Device.CrashException);
            Assert.Contains("lv_Source (ListView): 1 row", schermo);
            Assert.Contains("A1 | VINO ROSSO 75CL", schermo);
        }

        // The line dialog (InputArticolo) checks each quantity typed: above 999999 it is refused
        // with a message and the row's quantity comes back.
        [Fact]
        public void LineQuantityAboveTheLimitIsRefusedAndTheRowQuantityComesBack()
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            ImportaClienti();
            RENRIRIA.BL.Managers.Maganer.DB.context.Insert(new PELLEDEX.Models.MAGART { CODICE = "A1", Descrizione = "VINO ROSSO 75CL", Listino1 = 5.5m });
            belvobex.Core.PublicData.List_Docana = new List<STDT_Docana> { new STDT_Docana { CODICE_DOCUMENTO = "FA", TipoDocumento = "F" } };
            new ac_ClientiView.OpenActivity(new Android.App.Activity(), ac_ClientiView.OpenActivity.ACTIVITY_LINK.SELEZIONA, "C0010200", ac_ClientiView.CHIAMANTE.DOCUMENTO_FAST).Show();
            var ricerca = new Android.Content.Intent();
            ricerca.PutExtra("CHIAMANTE", "DOCUMENTO");
            StandIn.Device.Launch(typeof(ac_ArticoliRicerca), ricerca);
            StandIn.Device.RunUntilIdle();
            StandIn.Device.Do("pick listviewarticoli 0");

            // 1000000 is one above the 999999 limit; typing it, with no tap, is enough to bring up
            // the message and put the quantity back to "1".
            string schermo = StandIn.Device.Do("type inserimento_articolo_qta 1000000");

            Assert.Null(StandIn.Device.CrashException);
            Assert.Contains("Non è possibile imputare questo valore", schermo);
            Assert.Contains("inserimento_articolo_qta (EditText): \"1\"", schermo);
            // Closes the message and cancels the line dialog after the checks.
            StandIn.Device.Do("button positive");
            StandIn.Device.Do("tap victoriabutton_inserimento_articolo_annulla");
        }

        // The line dialog (InputArticolo): with the quantity cleared, the plus button starts the
        // quantity again from 1.
        [Fact]
        public void LineQuantityClearedTakesOneFromThePlusButton()
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            ImportaClienti();
            RENRIRIA.BL.Managers.Maganer.DB.context.Insert(new PELLEDEX.Models.MAGART { CODICE = "A1", Descrizione = "VINO ROSSO 75CL", Listino1 = 5.5m });
            belvobex.Core.PublicData.List_Docana = new List<STDT_Docana> { new STDT_Docana { CODICE_DOCUMENTO = "FA", TipoDocumento = "F" } };
            new ac_ClientiView.OpenActivity(new Android.App.Activity(), ac_ClientiView.OpenActivity.ACTIVITY_LINK.SELEZIONA, "C0010200", ac_ClientiView.CHIAMANTE.DOCUMENTO_FAST).Show();
            var ricerca = new Android.Content.Intent();
            ricerca.PutExtra("CHIAMANTE", "DOCUMENTO");
            StandIn.Device.Launch(typeof(ac_ArticoliRicerca), ricerca);
            StandIn.Device.RunUntilIdle();
            StandIn.Device.Do("pick listviewarticoli 0");
            // The trailing space after the field name types an empty value, clearing the quantity.
            StandIn.Device.Do("type inserimento_articolo_qta ");

            string schermo = StandIn.Device.Do("tap inserimento_articolo_btn_piu_qta");

            Assert.Null(StandIn.Device.CrashException);
            Assert.Contains("inserimento_articolo_qta (EditText): \"1\"", schermo);
            StandIn.Device.Do("tap victoriabutton_inserimento_articolo_annulla");
        }

        // The users screen (ac_Utenti): a user tapped in the list shows in the form beside it.
        [Fact]
        public void UserTappedInTheListShowsInTheFormBeside()
        {
            belvobex.Core.PublicData.List_Utenti = new List<STDT_Utenti> { new STDT_Utenti { LOGIN = "MARIO", Nome = "Mario" }, new STDT_Utenti { LOGIN = "LUIGI", Nome = "Luigi" } };
            StandIn.Device.Launch(typeof(ac_Utenti), new Android.Content.Intent());
            StandIn.Device.RunUntilIdle();

            // Index 1 is the second user; in the screen text the login field is marked "(off)"
            // while the name field is not.
            string schermo = StandIn.Device.Do("pick list 1");

            Assert.Null(StandIn.Device.CrashException);
            Assert.Contains("EdtUtenteLogin (EditText) (off): \"LUIGI\"", schermo);
            Assert.Contains("EdtUtenteNome (EditText): \"Luigi\"", schermo);
        }

        // The role's settings (ac_ConfigurazioniContent): a value typed in the text dialog of a
        // setting is written to the role's configuration file.
        [Fact]
        public void SettingTypedInTheTextDialogIsSavedForTheRole()
        {
            belvobex.Core.PublicData.FilePathXML = cartella + "/";
            System.IO.Directory.CreateDirectory(cartella + "/DATI/4RUOLO");
            var configurazioni = new Android.Content.Intent();
            // The role arrives as an intent extra and not from the logged user.
            configurazioni.PutExtra("ruolo", "AGENTI");
            StandIn.Device.Launch(typeof(ac_ConfigurazioniContent), configurazioni);
            StandIn.Device.RunUntilIdle();

            // Group 1, then setting 5, which the returned text shows as "Utente FTP" with the
            // value "user"; the new value is then typed into the dialog's edt field and confirmed.
            StandIn.Device.Do("pick lstConfigurazioniGruppi 1");
            Assert.Contains("5: Utente FTP | user", StandIn.Device.Do("pick lstConfigurazioniImpostazioni 5"));
            StandIn.Device.Do("type edt mario");
            StandIn.Device.Do("button positive");

            Assert.Null(StandIn.Device.CrashException);
            // Carriage returns are removed so the check does not depend on the line endings the
            // XML writer uses; the new value is expected right after the setting's description.
            Assert.Contains("<Descrizione>Utente FTP</Descrizione>\n    <Valore>mario</Valore>", System.IO.File.ReadAllText(cartella + "/DATI/4RUOLO/CONFIG_AGENTI.XML").Replace("\r", ""));
        }

        static void ImportaClienti()
        {
            string anagrafe = Android.App.Application.Context.GetString(Resource.String.FILE_ANAGRAFE_XML).Replace("/DATI/4DITTA/@ditta/", "");
            System.IO.File.Copy(Dati("ANAGRAFE.XML"), System.IO.Path.Combine(SOLLETIX.ApplicationStatic.PathDitta, anagrafe), true);
            SOLLETIX.ImportXMLToDataBase.ImportXml();
            RENRIRIA.BL.Managers.Maganer.DB = new PELLEDEX.ZEDatabase();
        }

        /// <summary>
        /// Path of a file in Data/Db beside this source file, found through CallerFilePath.
        /// </summary>
        static string Dati(string file, [System.Runtime.CompilerServices.CallerFilePath] string sorgente = "")
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sorgente), "Data", "Db", file);
        }

        /// <summary>
        /// Tests the warehouse adapter alone, with no activity launched: stock is load less sale,
        /// so A1 has 6, A2 has none and A3 has 2.
        /// </summary>
        [Fact]
        public void WarehouseListShowsTheArticlesInStockAndFindsThemByEveryWord()
        {
            var db = RENRIRIA.BL.Managers.Maganer.DB.context;
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A1", Descrizione = "VINO ROSSO 75CL" });
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A2", Descrizione = "VINO BIANCO 75CL" });
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A3", Descrizione = "ACQUA FRIZZANTE" });
            db.Insert(new PELLEDEX.Models.MAGAZZINO { CODICE_ARTICOLO = "A1", Carico = 10, Vendita = 4 });
            db.Insert(new PELLEDEX.Models.MAGAZZINO { CODICE_ARTICOLO = "A2", Carico = 5, Vendita = 5 });
            db.Insert(new PELLEDEX.Models.MAGAZZINO { CODICE_ARTICOLO = "A3", Carico = 2 });
            belvobex.Core.PublicData.Documento = new STDT_Doctes { CodiceDocumento = "CM", STDT_Docrig = new List<STDT_Docrig>() };
            var contesto = new Android.App.Activity();

            var inGiacenza = new ac_Magazzino.ArticoliBaseItemListAdapter(contesto, ac_Magazzino.TipoArticoli.INGIACENZA, ac_Magazzino.CHIAMANTE.DOCUMENTO);
            // Only A3 and A1 are in stock; the expected order matches their descriptions, ACQUA
            // before VINO.
            Assert.Equal(new[] { "A3", "A1" }, inGiacenza.articoliFilter.Select(a => a.CODICE));
            // TotalCountInit counts all three articles, not only the two in stock.
            Assert.Equal(3, inGiacenza.TotalCountInit);

            var tutti = new ac_Magazzino.ArticoliBaseItemListAdapter(contesto, ac_Magazzino.TipoArticoli.TUTTI, ac_Magazzino.CHIAMANTE.DOCUMENTO);
            // Each word must appear, in any order and regardless of case, so both wines match and
            // the water does not.
            tutti.FilterList("75cl vino");
            Assert.Equal(new[] { "A2", "A1" }, tutti.articoliFilter.Select(a => a.CODICE));
            // Quoted words are matched as one phrase, which leaves only VINO ROSSO.
            tutti.FilterList("\"vino rosso\"");
            Assert.Equal(new[] { "A1" }, tutti.articoliFilter.Select(a => a.CODICE));
        }

        // The warehouse screen with the articles expanded by variant: the list of the articles in
        // stock shows each variant in stock once, leaves out the variant with no stock left and
        // keeps the article that has no variants.
        [Fact]
        public void WarehouseListByVariantShowsEachVariantInStockOnce()
        {
            var db = RENRIRIA.BL.Managers.Maganer.DB.context;
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "M1", Variante1 = "ROSSO", Variante2 = "XL", Descrizione = "MAGLIA(ROSSO.XL)" });
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "M1", Variante1 = "BLU", Variante2 = "XL", Descrizione = "MAGLIA(BLU.XL)" });
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "M1", Variante1 = "VERDE", Variante2 = "XL", Descrizione = "MAGLIA(VERDE.XL)" });
            db.Insert(new PELLEDEX.Models.MAGART { CODICE = "A3", Descrizione = "ACQUA FRIZZANTE" });
            db.Insert(new PELLEDEX.Models.MAGAZZINO { CODICE_ARTICOLO = "M1", VARIANTE1 = "ROSSO", VARIANTE2 = "XL", Carico = 3 });
            db.Insert(new PELLEDEX.Models.MAGAZZINO { CODICE_ARTICOLO = "M1", VARIANTE1 = "BLU", VARIANTE2 = "XL", Carico = 2 });
            // VERDE has 1 loaded and 1 sold, so it has no stock left.
            db.Insert(new PELLEDEX.Models.MAGAZZINO { CODICE_ARTICOLO = "M1", VARIANTE1 = "VERDE", VARIANTE2 = "XL", Carico = 1, Vendita = 1 });
            db.Insert(new PELLEDEX.Models.MAGAZZINO { CODICE_ARTICOLO = "A3", Carico = 2 });
            belvobex.Core.PublicData.Documento = new STDT_Doctes { CodiceDocumento = "CM", TipoDocumento = "C", STDT_Docrig = new List<STDT_Docrig>() };
            belvobex.Core.PublicData.List_Config = new List<STDT_Config>();
            Configurazioni.getEspandiArticoliConVarianti(ref belvobex.Core.PublicData.List_Config, "");
            // Single fails unless the helper added the key exactly once.
            belvobex.Core.PublicData.List_Config.Single(c => c.CHIAVE == Configurazioni.kEspandiArticoliConVarianti).Valore = "1";
            // The private static is looked up before the launch, so the finally block can reset it
            // whether or not the asserts pass.
            var espandi = typeof(ac_Magazzino).GetField("ListaArticoliEstasaVarianti", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            try
            {
                StandIn.Device.Launch(typeof(ac_Magazzino), new Android.Content.Intent());
                StandIn.Device.RunUntilIdle();

                // Position 1 of the selector is the list of articles in stock.
                StandIn.Device.Do("pick spSelezione 1");

                Assert.Null(StandIn.Device.CrashException);
                var lista = (ac_Magazzino.ArticoliBaseItemListAdapter)StandIn.Device.Current.FindViewById<Android.Widget.ListView>(Resource.Id.myListArticoli).Adapter;
                // A3 has no variant, so its null Variante1 concatenates as empty and the entry
                // reads "A3 "; VERDE is absent and each other variant appears once.
                Assert.Equal(new[] { "A3 ", "M1 BLU", "M1 ROSSO" }, lista.articoliFilter.Select(a => a.CODICE + " " + a.Variante1));
            }
            finally { espandi.SetValue(null, false); }  // the screen keeps the setting in a static of its own
        }
    }
}
