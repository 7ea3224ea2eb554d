/*
 * Adds DataUltimaVisita to ANAGRAFE. The table is renamed to ANAGRAFE_TEMP_DUV, created again from
 * the ANAGRAFE model, the old rows are copied in, and the temp table is dropped. The temp table
 * acts as a resume marker: while it exists, the rename is skipped and the copy is tried again. If
 * DataUltimaVisita is already a column and no temp table remains, Up returns without changes.
 * Failures are rethrown with the script tag ahead of the message.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _18_AlterAnagrafeAddDataUltimaVisita
    {
        public _18_AlterAnagrafeAddDataUltimaVisita()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                // This is set to false only when ANAGRAFE_TEMP_DUV is found with columns. A throw
                // during the lookup leaves it true.
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("ANAGRAFE_TEMP_DUV").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("ANAGRAFE");
                    // The step is already complete, so there is nothing to rename or copy.
                    if (info.FirstOrDefault(fi => fi.Name == "DataUltimaVisita") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE ANAGRAFE RENAME TO ANAGRAFE_TEMP_DUV";
                    db.context.Execute(query);

                    db.CreateTable<ANAGRAFE>();
                }
                else
                {
                    try
                    {
                        // ANAGRAFE is absent only when a run stopped after the rename and before
                        // the create. Errors from this check are swallowed.
                        if (db.context.GetTableInfo("ANAGRAFE").Count == 0)
                        {
                            db.CreateTable<ANAGRAFE>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    // For example, old columns A,B,C give "A,B,C". The same list is used for both
                    // the target columns and the selected columns, so values line up by name.
                    var columns = db.context.GetTableInfo("ANAGRAFE_TEMP_DUV");
                    string columnsList = "";
                    foreach (var column in columns)
                    {
                        if (columnsList != "") columnsList += ",";
                        columnsList += column.Name;
                    }

                    // Existing rows get DateTime.MinValue as text, "0001-01-01 00:00:00". Copy
                    // errors propagate and keep ANAGRAFE_TEMP_DUV for a later run.
                    // The old table lacks ModificaScontoImportoAbilitata, NOT NULL in the model:
                    // existing rows get 'S', as the step that adds that column gives them.
                    query = $"INSERT INTO ANAGRAFE ({columnsList},DataUltimaVisita,ModificaScontoImportoAbilitata) SELECT {columnsList},'{DateTime.MinValue.ToString("yyyy-MM-dd HH:mm:ss")}' as DataUltimaVisita,'S' as ModificaScontoImportoAbilitata FROM ANAGRAFE_TEMP_DUV";
                    db.context.Execute(query);
                }
                catch (Exception ex) { throw; }

                query = "DROP TABLE ANAGRAFE_TEMP_DUV";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                // The original exception is not attached; only its message is kept, after the
                // script tag.
                throw new System.Exception($"[SCRIPT_18_AlterAnagrafeAddDataUltimaVisita] {ex.Message}");
            }
        }
    }
}
