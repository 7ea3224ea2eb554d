using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;
using System.Xml.Serialization;

namespace RENRIRIA.Migration
{
    /// <summary>
    /// Adds CodiceDestinatarioSDI and PecSDI to ANAGRAFE through ANAGRAFE_TEMP_SDI.
    /// </summary>
    class _28_AlterAnagrafeAddSDI
    {
        public _28_AlterAnagrafeAddSDI() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                // An existing ANAGRAFE_TEMP_SDI marks an interrupted run, so the rename is
                // skipped.
                try
                {
                    var v = db.context.GetTableInfo("ANAGRAFE_TEMP_SDI");
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    var v = db.context.GetTableInfo("ANAGRAFE")
                                .FirstOrDefault(fi => fi.Name == "CodiceDestinatarioSDI");
                    // The presence of CodiceDestinatarioSDI alone counts as proof that the upgrade
                    // is done.
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {                  
                    cmd_sql = "ALTER TABLE ANAGRAFE RENAME TO ANAGRAFE_TEMP_SDI";
                    db.context.Execute(cmd_sql);
                    db.CreateTable<ANAGRAFE>();
                }
                else
                {  
                    try
                    {
                        // Recreates ANAGRAFE if only the renamed copy survived.
                        if (db.context.GetTableInfo("ANAGRAFE").Count == 0) db.CreateTable<ANAGRAFE>();
                    }
                    catch (Exception) { }
                }

                try
                {
                    var vcols = db.context.GetTableInfo("ANAGRAFE_TEMP_SDI");
                    string columns = "";
                    foreach (var c in vcols)
                    {
                        if (columns != "") columns += ",";
                        columns += c.Name;
                    }

                    // Existing customers get empty strings, not nulls, in both new fields.
                    // The old table lacks ModificaScontoImportoAbilitata, NOT NULL in the model:
                    // existing rows get 'S', as the step that adds that column gives them.
                    cmd_sql = @"INSERT INTO ANAGRAFE (" + columns + ",CodiceDestinatarioSDI,PecSDI,ModificaScontoImportoAbilitata) " +
                                "SELECT " + columns + ",'' as CodiceDestinatarioSDI,'' as PecSDI,'S' as ModificaScontoImportoAbilitata " +
                                "FROM ANAGRAFE_TEMP_SDI";

                    db.context.Execute(cmd_sql);

                }
                catch (Exception) { throw; }

                // The drop happens only after the copy has succeeded.
                cmd_sql = "DROP TABLE ANAGRAFE_TEMP_SDI";
                db.context.Execute(cmd_sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_28_AlterAnagrafeAddSDI] " + ex.Message);
            }
        }
    }
}
