/*
 * Adds SplitPayment to ANAGRAFE by rebuilding the table: ANAGRAFE is renamed to ANAGRAFE_TEMP_SP,
 * created again from the model, filled with the old rows, and the temp table is dropped. If
 * ANAGRAFE_TEMP_SP is still present, a run stopped after the rename, so this run skips the rename
 * and repeats the copy. If SplitPayment exists and there is no temp table, Up returns straight
 * away. Errors are rethrown with the script tag prefixed.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _20_AlterAnagrafeAddSplitPayment
    {
        public _20_AlterAnagrafeAddSplitPayment()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                // This becomes false only if the temp table is found with columns. An exception
                // from that lookup leaves it true.
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("ANAGRAFE_TEMP_SP").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("ANAGRAFE");
                    // An existing SplitPayment column means the rebuild has already finished.
                    if (info.FirstOrDefault(fi => fi.Name == "SplitPayment") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE ANAGRAFE RENAME TO ANAGRAFE_TEMP_SP";
                    db.context.Execute(query);

                    db.CreateTable<ANAGRAFE>();
                }
                else
                {
                    try
                    {
                        // This recreates ANAGRAFE only when a run stopped between the rename and
                        // CreateTable. Any error from the check is ignored.
                        if (db.context.GetTableInfo("ANAGRAFE").Count == 0)
                        {
                            db.CreateTable<ANAGRAFE>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    var columns = db.context.GetTableInfo("ANAGRAFE_TEMP_SP");
                    string columnsList = "";
                    foreach (var column in columns)
                    {
                        if (columnsList != "") columnsList += ",";
                        columnsList += column.Name;
                    }

                    // Existing rows get SplitPayment 0. A failed copy is rethrown and the temp
                    // table is kept for a later run.
                    // The old table lacks ModificaScontoImportoAbilitata, NOT NULL in the model:
                    // existing rows get 'S', as the step that adds that column gives them.
                    query = $"INSERT INTO ANAGRAFE ({columnsList},SplitPayment,ModificaScontoImportoAbilitata) SELECT {columnsList},0 as SplitPayment,'S' as ModificaScontoImportoAbilitata FROM ANAGRAFE_TEMP_SP";
                    db.context.Execute(query);
                }
                catch (Exception ex) { throw; }

                query = "DROP TABLE ANAGRAFE_TEMP_SP";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                // Only the message is kept, after the script tag; the inner exception is not
                // passed on.
                throw new System.Exception($"[SCRIPT_20_AlterAnagrafeAddSplitPayment] {ex.Message}");
            }
        }
    }
}
