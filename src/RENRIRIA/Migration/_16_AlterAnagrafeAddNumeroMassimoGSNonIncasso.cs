/*
 * Adds NumeroMassimoGSNonIncasso to ANAGRAFE by rebuilding the table. ANAGRAFE is renamed to
 * ANAGRAFE_TEMP_NMS, created again from the ANAGRAFE model, filled from the temp table, and the
 * temp table is dropped. A temp table that is still present shows that a run stopped after the
 * rename, and this run resumes at the copy. When the column already exists and the temp table is
 * gone, nothing is done. Errors are rethrown with this step's script tag in front of the message.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _16_AlterAnagrafeAddNumeroMassimoGSNonIncasso
    {
        public _16_AlterAnagrafeAddNumeroMassimoGSNonIncasso()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                // This flag decides both the early-exit check and whether the rename runs. It is
                // set to false only when ANAGRAFE_TEMP_NMS has columns.
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("ANAGRAFE_TEMP_NMS").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("ANAGRAFE");
                    // The column is already present, so an earlier run has completed the rebuild.
                    if (info.FirstOrDefault(fi => fi.Name == "NumeroMassimoGSNonIncasso") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE ANAGRAFE RENAME TO ANAGRAFE_TEMP_NMS";
                    db.context.Execute(query);

                    db.CreateTable<ANAGRAFE>();
                }
                else
                {
                    try
                    {
                        // This covers a stop between the rename and CreateTable, which leaves no
                        // ANAGRAFE table. An error from the check is ignored.
                        if (db.context.GetTableInfo("ANAGRAFE").Count == 0)
                        {
                            db.CreateTable<ANAGRAFE>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    // The column list comes only from the old table. For example, old columns A,B
                    // give "A,B", and the INSERT then adds the two new column values after them.
                    var columns = db.context.GetTableInfo("ANAGRAFE_TEMP_NMS");
                    string columnsList = "";
                    foreach (var column in columns)
                    {
                        if (columnsList != "") columnsList += ",";
                        columnsList += column.Name;
                    }

                    // Existing rows get -1. Any error stops the step before the temp table is
                    // dropped.
                    // The old table lacks ModificaScontoImportoAbilitata, NOT NULL in the model:
                    // existing rows get 'S', as the step that adds that column gives them.
                    query = $"INSERT INTO ANAGRAFE ({columnsList},NumeroMassimoGSNonIncasso,ModificaScontoImportoAbilitata) SELECT {columnsList},-1 as NumeroMassimoGSNonIncasso,'S' as ModificaScontoImportoAbilitata FROM ANAGRAFE_TEMP_NMS";
                    db.context.Execute(query);
                }
                catch (Exception ex) { throw; }

                query = "DROP TABLE ANAGRAFE_TEMP_NMS";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                // The script tag is added to the message; the original exception object is not
                // kept.
                throw new System.Exception($"[SCRIPT_16_AlterAnagrafeAddNumeroMassimoGSNonIncasso] {ex.Message}");
            }
        }
    }
}
