using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _12_AlterAnagrafeAddCommissioni
    {
        public _12_AlterAnagrafeAddCommissioni()
        {
        }

        /// <summary>
        /// Resumable upgrade adding two POS commission columns to ANAGRAFE. ANAGRAFE_COMMISSIONI is
        /// the temp name, and its presence means a run was interrupted.
        /// </summary>
        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("ANAGRAFE_COMMISSIONI").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("ANAGRAFE");
                    // Only PercentualeCommissioniPOS is checked, so it stands in for both new
                    // columns.
                    if (info.FirstOrDefault(fi => fi.Name == "PercentualeCommissioniPOS") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE ANAGRAFE RENAME TO ANAGRAFE_COMMISSIONI";
                    db.context.Execute(query);

                    db.CreateTable<ANAGRAFE>();
                }
                else
                {
                    try
                    {
                        if (db.context.GetTableInfo("ANAGRAFE").Count == 0)
                        {
                            db.CreateTable<ANAGRAFE>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    // The old columns are copied by name, with both new columns as 0, so the
                    // columns that later versions add to the model do not matter. Errors are
                    // raised and the old table is kept.
                    string columnsList = "";
                    foreach (var column in db.context.GetTableInfo("ANAGRAFE_COMMISSIONI"))
                    {
                        if (columnsList != "") columnsList += ",";
                        columnsList += column.Name;
                    }
                    // The old table lacks ModificaScontoImportoAbilitata, NOT NULL in the model:
                    // existing rows get 'S', as the step that adds that column gives them.
                    query = $"INSERT INTO ANAGRAFE ({columnsList},PercentualeCommissioniPOS,ImportoFissoCommissioniPOS,ModificaScontoImportoAbilitata) SELECT {columnsList},0 as PercentualeCommissioniPOS,0 as ImportoFissoCommissioniPOS,'S' as ModificaScontoImportoAbilitata FROM ANAGRAFE_COMMISSIONI";
                    db.context.Execute(query);
                }
                catch (Exception ex) { throw; }

                query = "DROP TABLE ANAGRAFE_COMMISSIONI";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_10_AlterIncassiHistoryAddImportoCommissione] {ex.Message}");
            }
        }
    }
}
