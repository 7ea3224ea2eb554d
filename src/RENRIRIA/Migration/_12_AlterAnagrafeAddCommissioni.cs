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
                    // Positional copy appending both columns as 0, in this order after all old
                    // columns. Errors are ignored.
                    query = "INSERT INTO ANAGRAFE SELECT *,0 as PercentualeCommissioniPOS,0 as ImportoFissoCommissioniPOS FROM ANAGRAFE_COMMISSIONI";
                    db.context.Execute(query);
                }
                catch (Exception ex) { }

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
