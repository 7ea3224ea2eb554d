/*
 * Adds ShelfLife to MAGART: the table is renamed to MAGART_SL_TEMP, recreated from the MAGART
 * model, filled back with every old column plus ShelfLife 0, and the copy is dropped. When
 * MAGART_SL_TEMP already has columns, an earlier run stopped after the rename, so this run goes
 * straight to the copy.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;
using System.Xml.Serialization;

namespace RENRIRIA.Migration
{
    class _32_AlterMagartAddShelfLife
    {
        public _32_AlterMagartAddShelfLife() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                try
                {
                    // Its own copy name keeps a leftover MAGART_TEMP from the BLinkSchedaTecnica
                    // step from triggering resume mode here.
                    var v = db.context.GetTableInfo("MAGART_SL_TEMP");
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    var v = db.context.GetTableInfo("MAGART")
                                .FirstOrDefault(fi => fi.Name == "ShelfLife");
                    // ShelfLife found: already migrated, return without changes.
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {                  
                    cmd_sql = "ALTER TABLE MAGART RENAME TO MAGART_SL_TEMP";
                    db.context.Execute(cmd_sql);
                    db.CreateTable<MAGART>();
                }
                else
                {  
                    try
                    {
                        // Failures of this check or create are swallowed; a MAGART that already
                        // exists is not recreated.
                        if (db.context.GetTableInfo("MAGART").Count == 0) db.CreateTable<MAGART>();
                    }
                    catch (Exception) { }
                }

                try
                {
                    var vcols = db.context.GetTableInfo("MAGART_SL_TEMP");
                    string columns = "";
                    foreach (var c in vcols)
                    {
                        if (columns != "") columns += ",";
                        columns += c.Name;
                    }

                    // For copy columns A,B this becomes INSERT INTO MAGART (A,B,ShelfLife) SELECT
                    // A,B,0 as ShelfLife FROM MAGART_SL_TEMP.
                    cmd_sql = @"INSERT INTO MAGART (" + columns + ",ShelfLife) " +
                                "SELECT " + columns + ",0 as ShelfLife " +
                                "FROM MAGART_SL_TEMP";

                    // Every copied column must exist in the recreated MAGART, otherwise SQLite
                    // rejects the insert and MAGART_SL_TEMP is kept for the next run.
                    db.context.Execute(cmd_sql);

                }
                catch (Exception) { throw; }

                // This runs only after a successful insert, because the catch above rethrows.
                cmd_sql = "DROP TABLE MAGART_SL_TEMP";
                db.context.Execute(cmd_sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_32_AlterMagartAddShelfLife] " + ex.Message);
            }
        }
        
        
    }
}
