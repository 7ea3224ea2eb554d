/*
 * Adds a Peso column to MAGART. The table is renamed to MAGART_TEMP_PESO, created again from the
 * MAGART model, the old rows are copied in, and the temp table is dropped. If MAGART_TEMP_PESO
 * still exists, a run stopped after the rename, and this run repeats only the copy and the drop.
 * If Peso exists and there is no temp table, Up returns at once.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _9_AlterMagartAddPeso
    {
        public _9_AlterMagartAddPeso()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                // This is set to false only when MAGART_TEMP_PESO has columns. A throw during the
                // lookup leaves it true.
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("MAGART_TEMP_PESO").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("MAGART");
                    // Peso is already present, so an earlier run has completed this step.
                    if (info.FirstOrDefault(fi => fi.Name == "Peso") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE MAGART RENAME TO MAGART_TEMP_PESO";
                    db.context.Execute(query);

                    db.CreateTable<MAGART>();
                }
                else
                {
                    try
                    {
                        // This handles a stop between the rename and CreateTable, which leaves
                        // MAGART missing. Errors from this check are swallowed.
                        if (db.context.GetTableInfo("MAGART").Count == 0)
                        {
                            db.CreateTable<MAGART>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    // The old columns are copied by name, with Peso as 0, so the columns that later
                    // versions add to the model do not matter. Errors are rethrown so the temp table is kept.
                    string columnsList = "";
                    foreach (var column in db.context.GetTableInfo("MAGART_TEMP_PESO"))
                    {
                        if (columnsList != "") columnsList += ",";
                        columnsList += column.Name;
                    }
                    query = $"INSERT INTO MAGART ({columnsList},Peso) SELECT {columnsList},0 as Peso FROM MAGART_TEMP_PESO";
                    db.context.Execute(query);
                }
                catch (Exception ex) { throw; }

                query = "DROP TABLE MAGART_TEMP_PESO";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_7_AlterMagartAddTimestamp] {ex.Message}");
            }
        }
    }
}
