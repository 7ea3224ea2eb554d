/*
 * Adds PromoPubblicitario and ApplicaPrezzo0 to ARTICOLI_SCONTONATURA_BLOCCATI by the same rename,
 * recreate, copy and drop sequence, resuming at the copy when ARTICOLI_SCONTONATURA_BLOCCATI_TEMP
 * already holds columns. Existing rows get PromoPubblicitario 0 and ApplicaPrezzo0 1.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _22_AlterArticoliScontoNaturaBloccatiAddColumns
    {
        public _22_AlterArticoliScontoNaturaBloccatiAddColumns() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                try
                {
                    // Any exception, such as a failing table-info call, is ignored and leaves the
                    // flag true, so the normal path runs.
                    var v = db.context.GetTableInfo("ARTICOLI_SCONTONATURA_BLOCCATI_TEMP");
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    var v = db.context.GetTableInfo("ARTICOLI_SCONTONATURA_BLOCCATI")
                                .FirstOrDefault(fi => fi.Name == "PromoPubblicitario");
                    // Only PromoPubblicitario is checked: once it exists the table is taken as
                    // fully migrated, since this step adds the two columns together.
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {                  
                    cmd_sql = "ALTER TABLE ARTICOLI_SCONTONATURA_BLOCCATI RENAME TO ARTICOLI_SCONTONATURA_BLOCCATI_TEMP";
                    db.context.Execute(cmd_sql);
                    // After the rename the original name is free, so the table can be recreated
                    // under it from the ARTICOLI_SCONTONATURA_BLOCCATI model.
                    db.CreateTable<ARTICOLI_SCONTONATURA_BLOCCATI>();
                }
                else
                {  
                    try
                    {
                        // Resume mode: the table is recreated only when it has no columns; if it
                        // already exists it is reused as it is.
                        if (db.context.GetTableInfo("ARTICOLI_SCONTONATURA_BLOCCATI").Count == 0) db.CreateTable<ARTICOLI_SCONTONATURA_BLOCCATI>();
                    }
                    catch (Exception) { }
                }

                try
                {
                    var vcols = db.context.GetTableInfo("ARTICOLI_SCONTONATURA_BLOCCATI_TEMP");
                    string columns = "";
                    foreach (var c in vcols)
                    {
                        if (columns != "") columns += ",";
                        columns += c.Name;
                    }

                    // For old columns A,B the statement is INSERT INTO
                    // ARTICOLI_SCONTONATURA_BLOCCATI (A,B,PromoPubblicitario,ApplicaPrezzo0)
                    // SELECT A,B,0 as PromoPubblicitario,1 as ApplicaPrezzo0 FROM the copy, so
                    // each old row keeps its values and gains the two defaults.
                    cmd_sql = @"INSERT INTO ARTICOLI_SCONTONATURA_BLOCCATI (" + columns + ",PromoPubblicitario,ApplicaPrezzo0) " +
                                "SELECT " + columns + ",0 as PromoPubblicitario,1 as ApplicaPrezzo0 " +
                                "FROM ARTICOLI_SCONTONATURA_BLOCCATI_TEMP";
              
                    db.context.Execute(cmd_sql);

                }
                catch (Exception) { throw; }

                // The drop runs only after the copy succeeded.
                cmd_sql = "DROP TABLE ARTICOLI_SCONTONATURA_BLOCCATI_TEMP";
                db.context.Execute(cmd_sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_22_AlterArticoliScontoNaturaBloccatiAddColumns] " + ex.Message);
            }
        }
    }
}
