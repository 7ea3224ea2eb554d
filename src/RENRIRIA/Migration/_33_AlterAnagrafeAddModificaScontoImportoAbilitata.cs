/*
 * Adds ModificaScontoImportoAbilitata to ANAGRAFE by renaming the table to ANAGRAFE_MSIA_TEMP,
 * recreating it from the ANAGRAFE model, copying every row back with 'S' in the new column and
 * dropping the copy. A non-empty ANAGRAFE_MSIA_TEMP is taken as a copy left by an interrupted run,
 * and the rename is skipped.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;
using System.Xml.Serialization;

namespace RENRIRIA.Migration
{
    class _33_AlterAnagrafeAddModificaScontoImportoAbilitata
    {
        public _33_AlterAnagrafeAddModificaScontoImportoAbilitata() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                try
                {
                    // GetTableInfo on an absent table gives an empty list or an exception; both
                    // keep the flag true.
                    var v = db.context.GetTableInfo("ANAGRAFE_MSIA_TEMP");
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    var v = db.context.GetTableInfo("ANAGRAFE")
                                .FirstOrDefault(fi => fi.Name == "ModificaScontoImportoAbilitata");
                    // The ANAGRAFE rebuild that adds the SDI fields also writes this column with
                    // 'S', so after it this check finds the column and the step returns.
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {                  
                    cmd_sql = "ALTER TABLE ANAGRAFE RENAME TO ANAGRAFE_MSIA_TEMP";
                    db.context.Execute(cmd_sql);
                    // The rename must come first: it frees the ANAGRAFE name for the table built
                    // from the model.
                    db.CreateTable<ANAGRAFE>();
                }
                else
                {  
                    try
                    {
                        // On resume, ANAGRAFE is created only if it has no columns.
                        if (db.context.GetTableInfo("ANAGRAFE").Count == 0) db.CreateTable<ANAGRAFE>();
                    }
                    catch (Exception) { }
                }

                try
                {
                    var vcols = db.context.GetTableInfo("ANAGRAFE_MSIA_TEMP");
                    string columns = "";
                    foreach (var c in vcols)
                    {
                        if (columns != "") columns += ",";
                        columns += c.Name;
                    }

                    // Example: copy columns A,B give INSERT INTO ANAGRAFE
                    // (A,B,ModificaScontoImportoAbilitata) SELECT A,B,'S' as
                    // ModificaScontoImportoAbilitata FROM ANAGRAFE_MSIA_TEMP, so every existing
                    // row gets 'S'.
                    cmd_sql = @"INSERT INTO ANAGRAFE (" + columns + ",ModificaScontoImportoAbilitata) " +
                                "SELECT " + columns + ",'S' as ModificaScontoImportoAbilitata " +
                                "FROM ANAGRAFE_MSIA_TEMP";

                    db.context.Execute(cmd_sql);

                }
                catch (Exception) { throw; }

                // The copy is dropped only after the insert succeeded. If it failed, the error is
                // passed on and the copy is kept, so the next run resumes from the copy step.
                cmd_sql = "DROP TABLE ANAGRAFE_MSIA_TEMP";
                db.context.Execute(cmd_sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_33_AlterAnagrafeAddModificaScontoImportoAbilitata] " + ex.Message);
            }
        }
        
        
    }
}
