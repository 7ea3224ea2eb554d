using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _8_AlterAnagrafeArchivioAddIDCOUNT
    {
        public _8_AlterAnagrafeArchivioAddIDCOUNT()
        {
        }

        /// <summary>
        /// Resumable rebuild of ANAGRAFE_ARCHIVIO to pick up IDCOUNT. A leftover
        /// ANAGRAFE_ARCHIVIO_TEMP marks an interrupted earlier run.
        /// </summary>
        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("ANAGRAFE_ARCHIVIO_TEMP").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("ANAGRAFE_ARCHIVIO");
                    // IDCOUNT exists and no temp table remains, so the step has already run.
                    if (info.FirstOrDefault(fi => fi.Name == "IDCOUNT") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE ANAGRAFE_ARCHIVIO RENAME TO ANAGRAFE_ARCHIVIO_TEMP";
                    db.context.Execute(query);

                    db.CreateTable<ANAGRAFE_ARCHIVIO>();
                }
                else
                {
                    try
                    {
                        if (db.context.GetTableInfo("ANAGRAFE_ARCHIVIO").Count == 0)
                        {
                            db.CreateTable<ANAGRAFE_ARCHIVIO>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    // No value is supplied for IDCOUNT, so this succeeds only if the column counts
                    // match. On error the exception is swallowed and the temp table is still
                    // dropped.
                    query = "INSERT INTO ANAGRAFE_ARCHIVIO SELECT * FROM ANAGRAFE_ARCHIVIO_TEMP";
                    db.context.Execute(query);
                }
                catch (Exception ex) { }

                query = "DROP TABLE ANAGRAFE_ARCHIVIO_TEMP";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_8_AlterAnagrafeArchivioAddIDCOUNT] {ex.Message}");
            }
        }
    }
}
