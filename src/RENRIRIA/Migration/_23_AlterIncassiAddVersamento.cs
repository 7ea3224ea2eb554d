/*
 * Adds Versamento to INCASSI by renaming it to INCASSI_TEMP, recreating it from the INCASSI model,
 * copying all rows back with 'N' in the new column and dropping the copy. A non-empty INCASSI_TEMP
 * means an earlier run stopped after the rename, and the run resumes at the copy.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _23_AlterIncassiAddVersamento
    {
        public _23_AlterIncassiAddVersamento() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                try
                {
                    // This copy-table name differs from the one the ImportoCommissione step uses
                    // on INCASSI, so a leftover from one step never puts the other into resume
                    // mode.
                    var v = db.context.GetTableInfo("INCASSI_TEMP");
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    var v = db.context.GetTableInfo("INCASSI")
                                .FirstOrDefault(fi => fi.Name == "Versamento");
                    // Versamento already present: nothing left to do.
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {                  
                    cmd_sql = "ALTER TABLE INCASSI RENAME TO INCASSI_TEMP";
                    db.context.Execute(cmd_sql);
                    db.CreateTable<INCASSI>();
                }
                else
                {  
                    try
                    {
                        if (db.context.GetTableInfo("INCASSI").Count == 0) db.CreateTable<INCASSI>();
                    }
                    catch (Exception) { }
                }

                try
                {
                    var vcols = db.context.GetTableInfo("INCASSI_TEMP");
                    string columns = "";
                    foreach (var c in vcols)
                    {
                        if (columns != "") columns += ",";
                        columns += c.Name;
                    }

                    // 'N' is the same value the INCASSI model's Versamento accessors pass to
                    // DataConversion.ToDefaultValue, so old rows match what the model uses.
                    cmd_sql = @"INSERT INTO INCASSI (" + columns + ",Versamento) " +
                                "SELECT " + columns + ",'N' as Versamento " +
                                "FROM INCASSI_TEMP";
              
                    // The insert lists every column of the copy, so each of them must still exist
                    // in the recreated INCASSI or SQLite rejects the statement and the copy is
                    // kept.
                    db.context.Execute(cmd_sql);

                }
                catch (Exception) { throw; }

                // The drop runs only after a successful insert.
                cmd_sql = "DROP TABLE INCASSI_TEMP";
                db.context.Execute(cmd_sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_23_AlterIncassiAddVersamento] " + ex.Message);
            }
        }
    }
}
