/*
 * Adds Versamento to INCASSI_HISTORY with the rename, recreate, copy and drop sequence, using
 * INCASSI_HISTORY_TEMP as the copy table and resuming at the copy when that table already has
 * columns. Existing history rows get an empty string in Versamento, not the 'N' that the INCASSI
 * step writes.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _24_AlterIncassiHistoryAddVersamento
    {
        public _24_AlterIncassiHistoryAddVersamento() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                try
                {
                    // If this lookup throws, the exception is swallowed and the step behaves as a
                    // first run.
                    var v = db.context.GetTableInfo("INCASSI_HISTORY_TEMP");
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    var v = db.context.GetTableInfo("INCASSI_HISTORY")
                                .FirstOrDefault(fi => fi.Name == "Versamento");
                    // A history table that already has Versamento is left untouched.
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {                  
                    cmd_sql = "ALTER TABLE INCASSI_HISTORY RENAME TO INCASSI_HISTORY_TEMP";
                    db.context.Execute(cmd_sql);
                    db.CreateTable<INCASSI_HISTORY>();
                }
                else
                {  
                    try
                    {
                        // Recreates INCASSI_HISTORY only when it has no columns, as after a run
                        // that stopped right after the rename.
                        if (db.context.GetTableInfo("INCASSI_HISTORY").Count == 0) db.CreateTable<INCASSI_HISTORY>();
                    }
                    catch (Exception) { }
                }

                try
                {
                    var vcols = db.context.GetTableInfo("INCASSI_HISTORY_TEMP");
                    string columns = "";
                    foreach (var c in vcols)
                    {
                        if (columns != "") columns += ",";
                        columns += c.Name;
                    }

                    // Example: copy columns A,B produce INSERT INTO INCASSI_HISTORY
                    // (A,B,Versamento) SELECT A,B,'' as Versamento FROM INCASSI_HISTORY_TEMP.
                    cmd_sql = @"INSERT INTO INCASSI_HISTORY (" + columns + ",Versamento) " +
                                "SELECT " + columns + ",'' as Versamento " +
                                "FROM INCASSI_HISTORY_TEMP";
              
                    db.context.Execute(cmd_sql);

                }
                catch (Exception) { throw; }

                // The drop runs only after the copy above has succeeded.
                cmd_sql = "DROP TABLE INCASSI_HISTORY_TEMP";
                db.context.Execute(cmd_sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_24_AlterIncassiHistoryAddVersamento] " + ex.Message);
            }
        }
    }
}
