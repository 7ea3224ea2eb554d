/*
 * Adds a timestamp column to MAGART by renaming the table to MAGART_TEMP, creating MAGART again
 * from its model, copying the old rows in, and dropping MAGART_TEMP. If MAGART_TEMP still exists,
 * a run stopped after the rename, so this run resumes at the copy without renaming again. If
 * timestamp is already a column and MAGART_TEMP is gone, Up returns with no changes. Errors are
 * rethrown with the script tag in front.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _7_AlterMagartAddTimestamp
    {
        public _7_AlterMagartAddTimestamp()
        {

        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                // This is cleared only when MAGART_TEMP has columns. If the lookup throws, the
                // flag stays true and the normal path is taken.
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("MAGART_TEMP").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("MAGART");
                    // The column lookup matches the lower-case name timestamp exactly.
                    if (info.FirstOrDefault(fi => fi.Name == "timestamp") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE MAGART RENAME TO MAGART_TEMP";
                    db.context.Execute(query);

                    db.CreateTable<MAGART>();
                }
                else
                {
                    try
                    {
                        // MAGART is missing only if a run stopped between the rename and the
                        // create. A throw from this check is ignored.
                        if (db.context.GetTableInfo("MAGART").Count == 0)
                        {
                            db.CreateTable<MAGART>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    // The old columns are copied by name, so the columns that later versions add
                    // to the model do not matter. Each copied row gets the local time at which the
                    // copy runs. A copy error is rethrown and MAGART_TEMP is kept.
                    string columnsList = "";
                    foreach (var column in db.context.GetTableInfo("MAGART_TEMP"))
                    {
                        if (columnsList != "") columnsList += ",";
                        columnsList += column.Name;
                    }
                    query = $"INSERT INTO MAGART ({columnsList},timestamp) SELECT {columnsList},(select datetime('now','localtime') as timestamp) FROM MAGART_TEMP";
                    db.context.Execute(query);
                }
                catch (Exception ex) { throw; }

                query = "DROP TABLE MAGART_TEMP";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_7_AlterMagartAddTimestamp] {ex.Message}");
            }
        }
    }
}
