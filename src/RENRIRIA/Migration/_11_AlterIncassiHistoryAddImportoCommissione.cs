/*
 * Adds an ImportoCommissione column to INCASSI_HISTORY by rebuilding the table. The old table is
 * renamed to INCASSI_HISTORY_TEMP_IMPORTOCOMMISSIONI, INCASSI_HISTORY is created again from its
 * model, the old rows are copied across, and the temp table is dropped. The temp table also marks
 * progress: if it still exists, a run stopped after the rename, so this run skips the rename and
 * goes straight to the copy. If the column is already there and no temp table is left, Up returns
 * without changing anything.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _11_AlterIncassiHistoryAddImportoCommissione
    {
        public _11_AlterIncassiHistoryAddImportoCommissione()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                // This stays true only when no temp table with columns is found. If reading the
                // temp table's info throws, the flag also stays true.
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("INCASSI_HISTORY_TEMP_IMPORTOCOMMISSIONI").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("INCASSI_HISTORY");
                    // The column is present and no temp table is left, so the step has already
                    // completed and there is nothing to do.
                    if (info.FirstOrDefault(fi => fi.Name == "ImportoCommissione") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE INCASSI_HISTORY RENAME TO INCASSI_HISTORY_TEMP_IMPORTOCOMMISSIONI";
                    db.context.Execute(query);

                    db.CreateTable<INCASSI_HISTORY>();
                }
                else
                {
                    try
                    {
                        // On a resumed run, INCASSI_HISTORY is missing if the earlier run stopped
                        // between the rename and the create. Any error from this check is ignored.
                        if (db.context.GetTableInfo("INCASSI_HISTORY").Count == 0)
                        {
                            db.CreateTable<INCASSI_HISTORY>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    // The old columns are copied by name, so the columns that later versions add
                    // to the model do not matter; existing rows get ImportoCommissione 0. A failed
                    // copy is reported, and the temp table is kept so a later run can retry the copy.
                    string columnsList = "";
                    foreach (var column in db.context.GetTableInfo("INCASSI_HISTORY_TEMP_IMPORTOCOMMISSIONI"))
                    {
                        if (columnsList != "") columnsList += ",";
                        columnsList += column.Name;
                    }
                    query = $"INSERT INTO INCASSI_HISTORY ({columnsList},ImportoCommissione) SELECT {columnsList},0 as ImportoCommissione FROM INCASSI_HISTORY_TEMP_IMPORTOCOMMISSIONI";
                    db.context.Execute(query);
                }
                catch (Exception ex) { throw; }

                query = "DROP TABLE INCASSI_HISTORY_TEMP_IMPORTOCOMMISSIONI";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                // The script tag is placed ahead of the original message. The inner exception is
                // not attached.
                throw new System.Exception($"[SCRIPT_10_AlterIncassiHistoryAddImportoCommissione] {ex.Message}");
            }
        }
    }
}
