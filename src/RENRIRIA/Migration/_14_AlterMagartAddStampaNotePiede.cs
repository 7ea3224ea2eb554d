/*
 * Adds a StampaNotePiede column to MAGART by renaming the table to MAGART_TEMP_STAMPANOTEPIEDE,
 * creating MAGART again from its model, copying the old rows in, and dropping the temp table. If
 * the temp table still exists, an earlier run stopped part-way, so the rename is skipped and the
 * copy is done again. If the column already exists and there is no temp table, the step returns at
 * once. Errors reach the caller with the script tag in front of the message.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _14_AlterMagartAddStampaNotePiede
    {
        public _14_AlterMagartAddStampaNotePiede()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                // This is false only when the temp table is found with at least one column. An
                // exception from the lookup leaves it true.
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("MAGART_TEMP_STAMPANOTEPIEDE").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("MAGART");
                    // Finding StampaNotePiede here means the rebuild is already done.
                    if (info.FirstOrDefault(fi => fi.Name == "StampaNotePiede") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE MAGART RENAME TO MAGART_TEMP_STAMPANOTEPIEDE";
                    db.context.Execute(query);

                    db.CreateTable<MAGART>();
                }
                else
                {
                    try
                    {
                        // MAGART is created only if a run stopped between the rename and the
                        // create. If that check itself throws, the error is swallowed.
                        if (db.context.GetTableInfo("MAGART").Count == 0)
                        {
                            db.CreateTable<MAGART>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    // The old columns are copied by name, with StampaNotePiede as 0, so the columns
                    // that later versions add to the model do not matter. Copy errors propagate so
                    // the temp table is kept.
                    string columnsList = "";
                    foreach (var column in db.context.GetTableInfo("MAGART_TEMP_STAMPANOTEPIEDE"))
                    {
                        if (columnsList != "") columnsList += ",";
                        columnsList += column.Name;
                    }
                    query = $"INSERT INTO MAGART ({columnsList},StampaNotePiede) SELECT {columnsList},0 as StampaNotePiede FROM MAGART_TEMP_STAMPANOTEPIEDE";
                    db.context.Execute(query);
                }
                catch (Exception ex) { throw; }

                query = "DROP TABLE MAGART_TEMP_STAMPANOTEPIEDE";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_14_AlterMagartAddStampaNotePiede] {ex.Message}");
            }
        }
    }
}
