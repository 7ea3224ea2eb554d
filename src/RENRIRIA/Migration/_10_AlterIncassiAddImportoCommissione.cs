/*
 * Adds ImportoCommissione to INCASSI by rebuilding the table: it is renamed to
 * INCASSI_TEMP_IMPORTOCOMMISSIONI, recreated from its model, filled back by column name with 0 in
 * the new column, and the copy is dropped. A non-empty copy table means an earlier run stopped
 * after the rename, so the existence check and the rename are skipped and the run resumes at the
 * copy.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _10_AlterIncassiAddImportoCommissione
    {
        public _10_AlterIncassiAddImportoCommissione() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                try
                {
                    // A missing table yields no columns or an exception; both leave the flag true,
                    // so only a non-empty copy table switches to resume mode.
                    var v = db.context.GetTableInfo("INCASSI_TEMP_IMPORTOCOMMISSIONI");
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    var v = db.context.GetTableInfo("INCASSI")
                                .FirstOrDefault(fi => fi.Name == "ImportoCommissione");
                    // The column already exists, so this migration has already completed and
                    // nothing is changed.
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {                  
                    cmd_sql = "ALTER TABLE INCASSI RENAME TO INCASSI_TEMP_IMPORTOCOMMISSIONI";
                    db.context.Execute(cmd_sql);
                    db.CreateTable<INCASSI>();
                }
                else
                {  
                    try
                    {
                        // In resume mode INCASSI is created only when it has no columns, as when
                        // the earlier run stopped between the rename and the create.
                        if (db.context.GetTableInfo("INCASSI").Count == 0) db.CreateTable<INCASSI>();
                    }
                    catch (Exception) { }
                }

                try
                {
                    // Columns are matched by name, so the columns that later versions add to the
                    // model do not matter; existing rows get ImportoCommissione 0.
                    string columns = "";
                    foreach (var column in db.context.GetTableInfo("INCASSI_TEMP_IMPORTOCOMMISSIONI"))
                    {
                        if (columns != "") columns += ",";
                        columns += column.Name;
                    }
                    // Example: a copy with columns A,B gives INSERT INTO INCASSI
                    // (A,B,ImportoCommissione) SELECT A,B,0 as ImportoCommissione FROM
                    // INCASSI_TEMP_IMPORTOCOMMISSIONI.
                    cmd_sql = "INSERT INTO INCASSI (" + columns + ",ImportoCommissione) SELECT " + columns + ",0 as ImportoCommissione FROM INCASSI_TEMP_IMPORTOCOMMISSIONI";
                    db.context.Execute(cmd_sql);

                }
                catch (Exception) { throw; }

                // The drop runs only after the insert succeeded.
                cmd_sql = "DROP TABLE INCASSI_TEMP_IMPORTOCOMMISSIONI";
                db.context.Execute(cmd_sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_10_AlterIncassiAddImportoCommissione] " + ex.Message);
            }
        }
    }
}
