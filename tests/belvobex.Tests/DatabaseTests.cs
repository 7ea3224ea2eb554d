/*
 * Runs the company database against a real SQLite file in a temporary folder. The constructor
 * starts the device on the app's resources and this test's folder, logs on company "DITTA" and
 * creates its folder; Dispose deletes the folder. Tests create the database, fake older versions
 * by dropping tables or columns and rewinding MigrationHistory, then migrate, or copy the
 * company's XML files in and import them. Managers read through Maganer.DB, so it is given a new
 * ZEDatabase after the database is created and filled and before any manager reads.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using PELLEDEX;
using RENRIRIA.BL.Managers;
using SOLLETIX;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// The device and the company logged on are the app's statics: these tests run alone.
    /// </summary>
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class DatabaseCollection { }

    /// <summary>
    /// The company database on a real SQLite file: created, migrated, filled from the company's XML
    /// files and read and changed through the managers.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own random folder.
        /// </summary>
        readonly string cartella = Path.Combine(Path.GetTempPath(), "db-test-" + Path.GetRandomFileName());

        public DatabaseTests()
        {
            // The device is started first, and the logon company name is set before PathDitta is
            // read on the next line.
            StandIn.Device.Start(typeof(Resource), Sorgenti("src", "belvobex", "Resources"), cartella);
            ApplicationStatic.NomeDittaLogon = "DITTA";
            Directory.CreateDirectory(ApplicationStatic.PathDitta);
        }

        public void Dispose()
        {
            // Recursive delete removes the database and the copied files, so no test sees
            // another's data.
            Directory.Delete(cartella, true);
        }

        /// <summary>
        /// The source file's path, supplied through CallerFilePath, is walked up two folders from
        /// tests/belvobex.Tests to the repository root; Sorgenti("src", "belvobex", "Resources")
        /// gives root/src/belvobex/Resources.
        /// </summary>
        static string Sorgenti(string a, string b, string c, [CallerFilePath] string sorgente = "")
        {
            return Path.Combine(Path.GetDirectoryName(sorgente), "..", "..", a, b, c);
        }

        static string Dati(string file, [CallerFilePath] string sorgente = "")
        {
            // Test data lives in Data/Db beside this source file.
            return Path.Combine(Path.GetDirectoryName(sorgente), "Data", "Db", file);
        }

        /// <summary>
        /// Puts the company's files in its folder, under the names the app looks for.
        /// </summary>
        static string FileDitta(string file, int nome)
        {
            // The resource string holds the app's path for the file; stripping the
            // "/DATI/4DITTA/@ditta/" prefix leaves the name relative to the company folder.
            string nomeFile = Android.App.Application.Context.GetString(nome).Replace("/DATI/4DITTA/@ditta/", "");
            string path = Path.Combine(ApplicationStatic.PathDitta, nomeFile);
            // Overwrite is on because a test can copy a file DittaConArchivi has already placed,
            // as the unreadable-file test does with MAGART.XML.
            File.Copy(Dati(file), path, true);
            return path;
        }

        static void DittaConArchivi()
        {
            // The order matters: the database must exist before the import, and the import must
            // finish before Maganer.DB is replaced for the managers.
            Inizialize.CreaDataBase();
            FileDitta("ANAGRAFE.XML", Resource.String.FILE_ANAGRAFE_XML);
            FileDitta("MAGART.XML", Resource.String.FILE_MAGART_XML);
            ImportXMLToDataBase.ImportXml();
            Maganer.DB = new ZEDatabase();
        }

        [Fact]
        public void NuovaDitta_CreataAllUltimaVersione()
        {
            // GenerateDataBase is true while no database exists and false once CreaDataBase has
            // made one.
            Assert.True(Inizialize.GenerateDataBase());

            Inizialize.CreaDataBase();

            Assert.False(Inizialize.GenerateDataBase());
            // A new database is written straight at VersionDataBase, so no migration is left
            // pending.
            Assert.Equal(MigrationDataBase.VersionDataBase, MigrationDataBase.GetVersioneDB());
            Assert.False(MigrationDataBase.IsMigrationDB());
        }

        [Fact]
        public void DittaVersione4_PortataAllUltimaMigrazione()
        {
            // A database of version 4: the article tables came with migration 5.
            Inizialize.CreaDataBase();
            var db = new ZEDatabase();
            db.context.Execute("DROP TABLE MAGART");
            // Dropping MAGART and rewinding the history to 4 makes the file look like a version-4
            // database.
            db.context.Execute("UPDATE MigrationHistory SET MigrationId = 4");
            Assert.True(MigrationDataBase.IsMigrationDB());

            MigrationDataBase.MigrationDB();

            // 33 is the version this test expects the chain to end on; it must change when a
            // migration is added.
            Assert.Equal(33, MigrationDataBase.GetVersioneDB());
            Assert.False(MigrationDataBase.IsMigrationDB());
            // ShelfLife on the recreated MAGART shows that the later migrations ran on it too.
            Assert.Contains(db.context.GetTableInfo("MAGART"), c => c.Name == "ShelfLife");
        }

        [Fact]
        public void MigrazioneFallita_MessaggioDelloScriptEVersioneFerma()
        {
            Inizialize.CreaDataBase();
            var db = new ZEDatabase();
            db.context.Execute("DROP TABLE INCASSI");
            // At version 9 with INCASSI gone, script 10, which alters INCASSI, cannot run.
            db.context.Execute("UPDATE MigrationHistory SET MigrationId = 9");

            var ex = Assert.Throws<System.Exception>(() => MigrationDataBase.MigrationDB());

            // The exception message begins with the failing script's name in brackets, and the
            // version stays at 9, so the failed script is not recorded.
            Assert.StartsWith("[SCRIPT_10_AlterIncassiAddImportoCommissione]", ex.Message);
            Assert.Equal(9, MigrationDataBase.GetVersioneDB());
        }

        /// <summary>
        /// Gives the table, rows kept, the shape an older version made: without the columns named.
        /// </summary>
        static void TabellaVecchia(ZEDatabase db, string tabella, params string[] colonneNuove)
        {
            // The columns kept are the table's current ones minus those named.
            var colonne = db.context.GetTableInfo(tabella).Select(c => c.Name).Where(n => !colonneNuove.Contains(n));
            db.context.Execute($"ALTER TABLE {tabella} RENAME TO {tabella}_NUOVA");
            // CREATE TABLE AS SELECT copies every row but only the kept columns into a table under
            // the original name.
            db.context.Execute($"CREATE TABLE {tabella} AS SELECT {string.Join(",", colonne)} FROM {tabella}_NUOVA");
            db.context.Execute($"DROP TABLE {tabella}_NUOVA");
        }

        [Fact]
        public void DittaVersione9_IncassiArticoliEClientiConservati()
        {
            // A database of version 9: its collections, articles and clients lack the columns
            // that later versions added.
            Inizialize.CreaDataBase();
            var db = new ZEDatabase();
            // One row per table is written before the columns are removed, so the migration must
            // carry existing rows through.
            db.AddItem(new PELLEDEX.Models.INCASSI { ID = 1, RaggruppamentoIDIncasso = 1, CodiceCliente = "C0010100", ImportoIncasso = 120.50m });
            db.AddItem(new PELLEDEX.Models.MAGART { CODICE = "ART001", Descrizione = "ACQUA NATURALE" });
            db.AddItem(new PELLEDEX.Models.ANAGRAFE { CODICE = "C0010100", Descrizione = "BAR CENTRALE" });
            TabellaVecchia(db, "INCASSI", "IDCount", "ImportoCommissione", "Versamento");
            TabellaVecchia(db, "MAGART", "ID", "StampaNotePiede", "BLinkSchedaTecnica", "ShelfLife");
            TabellaVecchia(db, "ANAGRAFE", "PercentualeCommissioniPOS", "ImportoFissoCommissioniPOS", "NumeroMassimoGSNonIncasso",
                "DataUltimaVisita", "SplitPayment", "CodiceDestinatarioSDI", "PecSDI", "ModificaScontoImportoAbilitata");
            db.context.Execute("UPDATE MigrationHistory SET MigrationId = 9");

            MigrationDataBase.MigrationDB();

            Assert.Equal(33, MigrationDataBase.GetVersioneDB());
            // A new ZEDatabase reads the migrated tables afresh.
            db = new ZEDatabase();
            Assert.Equal(120.50m, db.context.Table<PELLEDEX.Models.INCASSI>().Single().ImportoIncasso);
            Assert.Equal("ACQUA NATURALE", db.context.Table<PELLEDEX.Models.MAGART>().Single().Descrizione);
            Assert.Equal("BAR CENTRALE", db.context.Table<PELLEDEX.Models.ANAGRAFE>().Single().Descrizione);
        }

        [Fact]
        public void ImportXml_ClientiEArticoli_LettiDaiManager()
        {
            Inizialize.CreaDataBase();
            FileDitta("ANAGRAFE.XML", Resource.String.FILE_ANAGRAFE_XML);
            FileDitta("MAGART.XML", Resource.String.FILE_MAGART_XML);
            // ExecImportXml is true while XML files wait to be imported, and false once ImportXml
            // has run.
            Assert.True(ImportXMLToDataBase.ExecImportXml());

            // ImportXml returns the path of the log it writes.
            string log = ImportXMLToDataBase.ImportXml();

            Assert.True(File.Exists(log));
            Assert.False(ImportXMLToDataBase.ExecImportXml());
            Maganer.DB = new ZEDatabase();
            Assert.Equal("ALIMENTARI BIANCHI SNC", new AnagrafeManager().GetAnagrafica("C0010200").Descrizione);
            // The data set's ANAGRAFE.XML holds two clients.
            Assert.Equal(2, new AnagrafeManager().GetAnagrafeCount());
            Assert.Equal(0.35m, new MagartManager().GetMagart("ART001").Listino1);
        }

        [Fact]
        public void ModificaTramiteManager_VistaDallaLetturaSeguente()
        {
            DittaConArchivi();
            var manager = new AnagrafeManager();
            var cliente = manager.GetAnagrafica("C0010100");

            cliente.Descrizione = "BAR CENTRALE SRL";
            // The change is saved by AggiornaAnagrafica, and a fresh manager must read it back.
            manager.AggiornaAnagrafica(cliente);

            Assert.Equal("BAR CENTRALE SRL", new AnagrafeManager().GetAnagrafica("C0010100").Descrizione);
        }

        [Fact]
        public void ImportXml_FileIlleggibile_ArchivioEFileRestano()
        {
            DittaConArchivi();
            string magart = FileDitta("MAGART.XML", Resource.String.FILE_MAGART_XML);
            // Truncated XML cannot be deserialised; the log reports it, the file stays, and the
            // articles from the earlier import remain.
            File.WriteAllText(magart, "<ArrayOfMAGART><MAGART>");

            string log = File.ReadAllText(ImportXMLToDataBase.ImportXml());

            Assert.Contains("Errore durante la deserializzazione", log);
            Assert.True(File.Exists(magart));
            Assert.NotNull(new MagartManager().GetMagart("ART001"));
        }

        [Fact]
        public void ImportXml_ClienteDoppio_SegnalatoEGliAltriImportati()
        {
            Inizialize.CreaDataBase();
            string anagrafe = FileDitta("ANAGRAFE.XML", Resource.String.FILE_ANAGRAFE_XML);
            // The second client takes the first one's code, so record 2 is a duplicate key: it is
            // logged, and the first record is still imported.
            File.WriteAllText(anagrafe, File.ReadAllText(anagrafe).Replace("C0010200", "C0010100"));

            string log = File.ReadAllText(ImportXMLToDataBase.ImportXml());

            Assert.Contains("chiave duplicata in record 2", log);
            Maganer.DB = new ZEDatabase();
            Assert.Equal("BAR CENTRALE DI ROSSI MARIO", new AnagrafeManager().GetAnagrafica("C0010100").Descrizione);
        }
    }
}
