using System.Collections.Generic;
using System.IO;
using belvobex.Core;
using MeldaVia;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// The admin's screens from the main menu of a new company (admin/segreta): users, roles, role settings, options,
    /// document counters, a new company.
    /// </summary>
    [Collection("Database")]
    public class AdminTests
    {
        static string Comuni(string device, string file) => Path.Combine(device, "sdcard", "ZippyEvo", "DATI", "COMUNI", file);
        static string Ruolo(string device, string ruolo) => Path.Combine(device, "sdcard", "ZippyEvo", "DATI", "4RUOLO", "CONFIG_" + ruolo + ".XML");

        // A login typed with an inner space is saved without it, the form shows the user saved, and the same login
        // typed again with a space elsewhere is refused.
        [Fact]
        public void NewUserIsSavedWithoutSpacesAndTheSameLoginAgainIsRefused()
        {
            string device = Telefono.NuovaDitta("utenti");
            try
            {
                Telefono.Entra(device);
                Device.Do("menu #14");
                Device.Do("menu menu_nuovo");
                Device.Do("type EdtUtenteLogin luca bianchi");
                Assert.Contains("EdtUtenteLogin (EditText) (off): \"lucabianchi\"", Device.Do("menu menu_salva"));
                Device.Do("button positive");
                Device.Do("menu menu_nuovo");
                Device.Do("type EdtUtenteLogin lu cabianchi");

                Assert.Contains("Utente già esistente in archivio", Device.Do("menu menu_salva"));
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(Comuni(device, "UTENTI.XML")), "<LOGIN>lucabianchi</LOGIN>"));
            }
            finally { Telefono.Elimina(device); }
        }

        // In the two-pane password screen a user picked in the list loads in the form beside it; no second form opens.
        [Fact]
        public void PasswordScreenLoadsThePickedUserBesideTheList()
        {
            string device = Telefono.NuovaDitta("password");
            try
            {
                Telefono.Entra(device);
                Device.Do("menu #15");
                Device.Do("pick list 0");
                Device.Do("type txtNewPassword nuova");
                Device.Do("type txtConPassword nuova");
                Device.Do("menu menu_salva");
                Device.Do("button positive");

                Assert.IsType<ac_Password>(Device.Current);
                Assert.Contains("<Password>nuova</Password>", File.ReadAllText(Comuni(device, "UTENTI.XML")));
                Device.Do("back");
                Assert.IsType<ac_Menu>(Device.Current);
            }
            finally { Telefono.Elimina(device); }
        }

        // A new role (no Cancella while it is new) needs a description; saved, it gets its own settings file. A role
        // picked in the list takes a new description.
        [Fact]
        public void RoleIsAddedWithItsSettingsFileAndChanged()
        {
            string device = Telefono.NuovaDitta("ruoli");
            try
            {
                Telefono.Entra(device);
                Device.Do("menu #20");
                Assert.DoesNotContain("#2 \"Cancella\"", Device.Do("menu #0"));
                Device.Do("type txt_codice VEN");
                Assert.Contains("Descrizione ruolo obbligatoria", Device.Do("menu #1"));
                Device.Do("button positive");
                Device.Do("type txt_descrizione Venditori");
                Assert.Contains("4* VEN", Device.Do("menu #1"));
                Device.Do("button positive");
                Device.Do("pick list 1");
                Device.Do("type txt_descrizione Agente di zona");
                Device.Do("menu #1");

                string ruoli = File.ReadAllText(Comuni(device, "UTENTI_RUOLI.XML"));
                Assert.Contains("<Descrizione>Venditori</Descrizione>", ruoli);
                Assert.Contains("<Descrizione>Agente di zona</Descrizione>", ruoli);
                Assert.True(File.Exists(Ruolo(device, "VEN")));
            }
            finally { Telefono.Elimina(device); }
        }

        // A new role with a description and no code is refused: no role with an empty code and no settings file
        // without a code are written.
        [Fact]
        public void NewRoleWithoutCodeIsRefused()
        {
            string device = Telefono.NuovaDitta("ruolovuoto");
            try
            {
                Telefono.Entra(device);
                Device.Do("menu #20");
                Device.Do("menu #0");
                Device.Do("type txt_descrizione Venditori");
                Assert.Contains("Codice ruolo obbligatorio", Device.Do("menu #1"));

                Assert.DoesNotContain("<Descrizione>Venditori</Descrizione>", File.ReadAllText(Comuni(device, "UTENTI_RUOLI.XML")));
                Assert.False(File.Exists(Ruolo(device, "")));
            }
            finally { Telefono.Elimina(device); }
        }

        // The admin sets the FTP server of role AGE (a typed user, a client type picked) and disables a function for
        // it; leaving, the admin's own settings are back, and the next login of an AGE user reads the role's.
        [Fact]
        public void RoleSettingsSetByTheAdminAreReadAtTheLoginOfAUserOfThatRole()
        {
            string device = Telefono.NuovaDitta("configurazioni");
            try
            {
                var utenti = new List<STDT_Utenti>();
                Func_Serializer.ListFromXML(ref utenti, Comuni(device, "UTENTI.XML"));
                utenti.Add(new STDT_Utenti { LOGIN = "mario", Password = "m1", CodiceRuolo = "AGE" });
                Func_Serializer.ListToXML(ref utenti, Comuni(device, "UTENTI.XML"));
                Telefono.Entra(device);
                Device.Do("menu #25");
                Device.Do("pick list 1");
                Device.Do("pick lstConfigurazioniGruppi 1");
                Device.Do("pick lstConfigurazioniImpostazioni 5");
                Device.Do("type edt agente");
                Device.Do("button positive");
                Device.Do("pick lstConfigurazioniImpostazioni 11");
                Device.Do("item 1");
                Assert.Contains("11: Tipo ftp da utilizzare | Socket", Device.Do("button positive"));
                Device.Do("back");
                Device.Do("pick list 1");
                Device.Do("pick lstConfigurazioniGruppi 21");
                Assert.Contains("3: [x]  | Disabilita modifica contatori", Device.Do("tap lstConfigurazioniImpostazioni 3 chkItem"));
                Device.Do("back");
                Device.Do("back");
                Assert.Equal(Configurazioni.TipoFtp.FTPS, Configurazioni.getTIPOFTP(ref PublicData.List_Config, ""));

                Telefono.Entra(device, "mario", "m1");
                Assert.Equal("agente", Configurazioni.getFTPUserName(ref PublicData.List_Config, ""));
                Assert.Equal(Configurazioni.TipoFtp.Socket, Configurazioni.getTIPOFTP(ref PublicData.List_Config, ""));
                Assert.True(PublicData.getFunzioneDisabilitata(Configurazioni.FUNZIONI_DISABILITATE.FDModificaContatori));
            }
            finally { Telefono.Elimina(device); }
        }

        // A function disabled for role AGE, whose settings file is cut short, is moved at the app's start without
        // writing over that file.
        [Fact]
        public void UnreadableRoleSettingsFileIsKeptWhenItsDisabledFunctionsAreMoved()
        {
            string device = Telefono.NuovaDitta("ruolorotto");
            try
            {
                var disabilitate = new List<STDT_Utenti_FunzioniDisabilitate> { new STDT_Utenti_FunzioniDisabilitate { CODICE_RUOLO = "AGE", CODICE_FUNZIONE = "MODIFICA_CONTATORI" } };
                Func_Serializer.ListToXML(ref disabilitate, Comuni(device, "UTENTI_FUNZIONI_DISABILITATE.XML"));
                byte[] tronco = File.ReadAllBytes(Ruolo(device, "AGE"))[..200];
                File.WriteAllBytes(Ruolo(device, "AGE"), tronco);

                Telefono.Entra(device);

                Assert.False(File.Exists(Comuni(device, "UTENTI_FUNZIONI_DISABILITATE.XML")));
                Assert.Equal(tronco, File.ReadAllBytes(Ruolo(device, "AGE")));
            }
            finally { Telefono.Elimina(device); }
        }

        // The options of the main menu: a tick and a value picked are saved for the role and read at the next login.
        [Fact]
        public void OptionsTickedAndPickedAreReadAtTheNextLogin()
        {
            string device = Telefono.NuovaDitta("opzioni");
            try
            {
                Telefono.Entra(device);
                Device.Do("menu #17");
                Device.Do("tap lv_confimpostazioni_Elenco 3 tbEstStatoLog");
                Device.Do("pick lv_confimpostazioni_Elenco 1");
                Device.Do("item 2");
                Assert.Contains("1: In ricerca articoli numero minimo di caratteri per far partire la ricerca | 3", Device.Do("button positive"));

                Telefono.Entra(device);
                Assert.Equal("1", PublicData.List_Config.Find(c => c.CHIAVE == "RicercaColaraRigheDiverse").Valore);
                Assert.Equal("3", PublicData.List_Config.Find(c => c.CHIAVE == "RicercaArticoliNCharStartQuery").Valore);
            }
            finally { Telefono.Elimina(device); }
        }

        // The counters list the company's document types: a counter that is no number is refused, a number is saved
        // and a new document takes the next one. A module setting changed is saved for the company.
        [Fact]
        public void CounterSavedIsTakenByTheNextDocumentAndAModuleSettingIsSaved()
        {
            string device = Telefono.NuovaDitta("contatori");
            try
            {
                File.WriteAllText(Path.Combine(Telefono.CartellaDitta(device), "DOCANA.XML"),
                    "<ArrayOfSTDT_Docana><STDT_Docana><CODICE_DOCUMENTO>CM</CODICE_DOCUMENTO><Descrizione>Carico magazzino</Descrizione><TipoDocumento>C</TipoDocumento><Contatore>2</Contatore></STDT_Docana>" +
                    "<STDT_Docana><CODICE_DOCUMENTO>OC</CODICE_DOCUMENTO><Descrizione>Ordine</Descrizione><TipoDocumento>O</TipoDocumento><Contatore>7</Contatore></STDT_Docana></ArrayOfSTDT_Docana>");
                Telefono.Entra(device);
                Assert.True(Device.WaitFor(() => !PublicData.OnLoadDati), Device.Screen());
                Assert.Contains("1: OC", Device.Do("menu #22"));
                Device.Do("type docanacontatore 12a");
                Assert.Contains("Il contatore deve essere numerico", Device.Do("menu #1"));
                Device.Do("button positive");
                Device.Do("type docanacontatore 40");
                Device.Do("menu #1");
                Device.Do("button positive");
                Device.Do("back");
                Device.Do("menu #3");
                Device.Do("item 0");
                Device.Do("button positive");
                Assert.Equal("41", PublicData.Documento.NumeroDocumento);

                Device.Do("back");
                Device.Do("menu #16");
                Device.Do("pick list 4");
                Device.Do("type txtFormatNomeFileStampa FATT_@numero");
                Device.Do("menu SalvaFormModuloConfig");
                Assert.Contains("<FormatNomeFileStampaEmail>FATT_@numero</FormatNomeFileStampaEmail>", File.ReadAllText(Path.Combine(Telefono.CartellaDitta(device), "MODULI_CONFIG.XML")));
            }
            finally { Telefono.Elimina(device); }
        }

        // Two print modules with the same description both show in the module list; the second one, picked while
        // the format is on its placeholder, is the one saved.
        [Fact]
        public void SecondOfTwoModulesWithTheSameDescriptionIsSaved()
        {
            string device = Telefono.NuovaDitta("moduli");
            try
            {
                File.WriteAllText(Comuni(device, "LIST_STAMPE.XML"), "<ArrayOfSTDT_Stampe>" +
                    "<STDT_Stampe><CODICE>F1</CODICE><DESCRIZIONE>Fattura</DESCRIZIONE><TIPO>M</TIPO><EST>P</EST></STDT_Stampe>" +
                    "<STDT_Stampe><CODICE>F2</CODICE><DESCRIZIONE>Fattura</DESCRIZIONE><TIPO>M</TIPO><EST>P</EST></STDT_Stampe></ArrayOfSTDT_Stampe>");
                Telefono.Entra(device);
                Device.Do("menu #16");
                Device.Do("pick list 4");
                Device.Do("tap chkFlagStampa");
                Device.Do("pick ddlModuloStampa 1");
                Device.Do("pick ddlTipoStampa 0");
                Device.Do("pick ddlModuloStampa 2");
                Device.Do("pick ddlTipoStampa 1");
                Device.Do("menu SalvaFormModuloConfig");

                Assert.Contains("<ModuloStampa>F2</ModuloStampa>", File.ReadAllText(Path.Combine(Telefono.CartellaDitta(device), "MODULI_CONFIG.XML")));
            }
            finally { Telefono.Elimina(device); }
        }

        // A company created by the admin (a name is needed) shows in the login's company list and opens.
        [Fact]
        public void NewCompanyShowsAtTheLoginAndOpens()
        {
            string device = Telefono.NuovaDitta("ditta");
            try
            {
                Telefono.Entra(device);
                Device.Do("menu #24");
                Assert.Contains("Ditta obbligatoria", Device.Do("menu creadittamenu_crea"));
                Device.Do("button positive");
                Device.Do("type listini_nome BETA");
                Device.Do("menu creadittamenu_crea");
                Device.Do("button positive");
                Device.Do("back");

                Assert.Contains("spinnDitta (Spinner): 1 \"BETA\"  [0 ACME | 1 BETA]", Device.Do("pick spinnDitta 1"));
                Device.Do("type txtLogin admin");
                Device.Do("type txtPassword segreta");
                Device.Do("menu action_settings");
                Assert.True(Device.WaitFor(() => Device.Current is ac_Menu), Device.Screen());
                Assert.Equal("BETA", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                Assert.True(File.Exists(Path.Combine(Telefono.CartellaDitta(device), "..", "BETA", "ZEDatabase.db3")));
            }
            finally { Telefono.Elimina(device); }
        }
    }
}
