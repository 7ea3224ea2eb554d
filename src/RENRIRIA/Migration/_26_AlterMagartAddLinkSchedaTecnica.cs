/*
 * Adds BLinkSchedaTecnica to MAGART by renaming MAGART to MAGART_TEMP, recreating it from the
 * MAGART model, copying the rows back with NULL in the new column and dropping the copy. A
 * non-empty MAGART_TEMP tells the step an earlier run stopped after the rename, so it skips to the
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
    class _26_AlterMagartAddLinkSchedaTecnica
    {
        public _26_AlterMagartAddLinkSchedaTecnica() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                try
                {
                    // MAGART is also rebuilt by the ShelfLife step and by _30_AlterDataBaseAll,
                    // each under a different copy-table name, so their leftovers are not mistaken
                    // for this one.
                    var v = db.context.GetTableInfo("MAGART_TEMP");
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    var v = db.context.GetTableInfo("MAGART")
                                .FirstOrDefault(fi => fi.Name == "BLinkSchedaTecnica");
                    // BLinkSchedaTecnica already present means this step has completed.
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {                  
                    cmd_sql = "ALTER TABLE MAGART RENAME TO MAGART_TEMP";
                    db.context.Execute(cmd_sql);
                    db.CreateTable<MAGART>();
                }
                else
                {  
                    try
                    {
                        // On resume MAGART is only created when missing; a MAGART that already
                        // exists is reused as is.
                        if (db.context.GetTableInfo("MAGART").Count == 0) db.CreateTable<MAGART>();
                    }
                    catch (Exception) { }
                }

                try
                {
                    var vcols = db.context.GetTableInfo("MAGART_TEMP");
                    string columns = "";
                    foreach (var c in vcols)
                    {
                        if (columns != "") columns += ",";
                        columns += c.Name;
                    }

                    // Old rows get an explicit NULL in BLinkSchedaTecnica, while every copied
                    // column keeps its value, matched by name.
                    cmd_sql = @"INSERT INTO MAGART (" + columns + ",BLinkSchedaTecnica) " +
                                "SELECT " + columns + ",null as BLinkSchedaTecnica " +
                                "FROM MAGART_TEMP";

                    db.context.Execute(cmd_sql);

                }
                catch (Exception) { throw; }

                // The drop happens only after the insert has succeeded.
                cmd_sql = "DROP TABLE MAGART_TEMP";
                db.context.Execute(cmd_sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_26_AlterMagartAddLinkSchedaTecnica] " + ex.Message);
            }
        }
    }
}
