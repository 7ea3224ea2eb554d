using belvobex.Core;
using System;
using System.IO;
using PELLEDEX;
using PELLEDEX.Models;
using MeldaVia;

namespace SOLLETIX
{
    /// <summary>
    /// Creates the SQLite database, general or per company, and records its first schema version.
    /// </summary>
    class Inizialize
    {
        /// <summary>
        /// Imposta l'accesso sqlite e struttura del database generale o di ditta e riempe le location preconfigurate
        /// </summary>
        static public void CreaDataBase(string NomeDitta = "")
        {

            ZEDatabase ZEDB = new ZEDatabase(); //inizializzo database

            try
            {
                // A blank NomeDitta selects the general database. A non-blank name switches to
                // that company's database. NomeDitta must not be null.
                if (NomeDitta.Trim().Length > 0)
                    ZEDB.ZEDatabaseWithDitta(NomeDitta);

                ZEDB.DBInizialize();

                var ms = new MigrationHistory();
                ms.MigrationId = MigrationDataBase.VersionDataBase;
                ms.MigrationScriptName = "InitialMigration";
                ms.DataUpdate = DateTime.Now;
                ms.ProductVersion = PublicData.getVersioneApp();

                // DBInizialize closed the connection: the same database is opened again before
                // the insert, so the version row goes into the same database as the schema.
                if (NomeDitta.Trim().Length > 0)
                    ZEDB.ZEDatabaseWithDitta(NomeDitta);
                else
                    ZEDB = new ZEDatabase();

                ZEDB.AddItem<MigrationHistory>(ms);
            }
            catch (Exception ex)
            {
                // On failure, only the general database file is deleted. A company database file
                // is left on disk.
                if (System.IO.File.Exists(ZEDB.DatabaseFilePath) && NomeDitta.Trim().Length == 0) //cancella il database se non è il database di ditta
                    System.IO.File.Delete(ZEDB.DatabaseFilePath);

                throw new Exception("errore durante la generazione del data base struttura della ditta: "+ ex.Message);
            }

        }

        static public bool GenerateDataBase()
        {
            var dbname = ApplicationStatic.NomeDataBase;

        
                // Returns false when the database file already exists in the company folder,
                // meaning there is nothing to generate.
                if (System.IO.File.Exists(System.IO.Path.Combine(ApplicationStatic.PathDitta, dbname))) return false;
                
            return true;

        }



    }
}
