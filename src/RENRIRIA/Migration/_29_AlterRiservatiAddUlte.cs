/*
 * Adds QtaUlteRiservata and QtaUlteConsumata to RISERVATI by renaming it to RISERVATI_TEMP,
 * recreating it from the RISERVATI model, copying every row back with 0 in both new columns and
 * dropping the copy. A non-empty RISERVATI_TEMP makes the step skip the rename and resume at the
 * copy.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;
using System.Xml.Serialization;

namespace RENRIRIA.Migration
{
    class _29_AlterRiservatiAddUlte
    {
        public _29_AlterRiservatiAddUlte() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                try
                {
                    // A thrown exception here is ignored and the flag stays true.
                    var v = db.context.GetTableInfo("RISERVATI_TEMP");
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    var v = db.context.GetTableInfo("RISERVATI")
                                .FirstOrDefault(fi => fi.Name == "QtaUlteRiservata");
                    // Only QtaUlteRiservata is looked for; if RISERVATI was created from a model
                    // that already had it, this step returns without a rebuild.
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {                  
                    cmd_sql = "ALTER TABLE RISERVATI RENAME TO RISERVATI_TEMP";
                    db.context.Execute(cmd_sql);
                    // Renaming first frees the name RISERVATI, so the new table can be created
                    // under it.
                    db.CreateTable<RISERVATI>();
                }
                else
                {  
                    try
                    {
                        if (db.context.GetTableInfo("RISERVATI").Count == 0) db.CreateTable<RISERVATI>();
                    }
                    catch (Exception) { }
                }

                try
                {
                    var vcols = db.context.GetTableInfo("RISERVATI_TEMP");
                    string columns = "";
                    foreach (var c in vcols)
                    {
                        if (columns != "") columns += ",";
                        columns += c.Name;
                    }

                    // Example: copy columns A,B give INSERT INTO RISERVATI
                    // (A,B,QtaUlteRiservata,QtaUlteConsumata) SELECT A,B,0 as QtaUlteRiservata,0
                    // as QtaUlteConsumata FROM RISERVATI_TEMP.
                    cmd_sql = @"INSERT INTO RISERVATI (" + columns + ",QtaUlteRiservata,QtaUlteConsumata) " +
                                "SELECT " + columns + ",0 as QtaUlteRiservata,0 as QtaUlteConsumata " +
                                "FROM RISERVATI_TEMP";

                    db.context.Execute(cmd_sql);

                }
                catch (Exception) { throw; }

                // The temp table is dropped only after the insert above has succeeded.
                cmd_sql = "DROP TABLE RISERVATI_TEMP";
                db.context.Execute(cmd_sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_29_AlterRiservatiAddUlte] " + ex.Message);
            }
        }
    }
}
