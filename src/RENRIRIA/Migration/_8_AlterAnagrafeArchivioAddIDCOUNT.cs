/*
 * Adds IDCOUNT to ANAGRAFE_ARCHIVIO by renaming the table to ANAGRAFE_ARCHIVIO_TEMP, creating it
 * again from its model, copying the shared columns, and dropping the temp table. If the temp table
 * still exists, an earlier run stopped after the rename, so the copy is resumed without renaming
 * again. If IDCOUNT is already present and no temp table is left, nothing is done. Errors are
 * rethrown with the script tag in front.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _8_AlterAnagrafeArchivioAddIDCOUNT
    {
        public _8_AlterAnagrafeArchivioAddIDCOUNT()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                // This is false only when ANAGRAFE_ARCHIVIO_TEMP is found with columns.
                bool renameTable = true;
                try
                {
                    if (db.context.GetTableInfo("ANAGRAFE_ARCHIVIO_TEMP").Count > 0)
                    {
                        renameTable = false;
                    }
                }
                catch (Exception ex) { }

                if (renameTable)
                {
                    var info = db.context.GetTableInfo("ANAGRAFE_ARCHIVIO");
                    if (info.FirstOrDefault(fi => fi.Name == "IDCOUNT") != null) return;
                }

                string query = "";

                if (renameTable)
                {
                    query = "ALTER TABLE ANAGRAFE_ARCHIVIO RENAME TO ANAGRAFE_ARCHIVIO_TEMP";
                    db.context.Execute(query);

                    db.CreateTable<ANAGRAFE_ARCHIVIO>();
                }
                else
                {
                    try
                    {
                        if (db.context.GetTableInfo("ANAGRAFE_ARCHIVIO").Count == 0)
                        {
                            db.CreateTable<ANAGRAFE_ARCHIVIO>();
                        }
                    }
                    catch (Exception ex) { }
                }

                try
                {
                    // Only the columns present in both tables are copied, so IDCOUNT takes its
                    // default. On error the temp table is kept so the step can resume.
                    var newColumns = db.context.GetTableInfo("ANAGRAFE_ARCHIVIO").Select(c => c.Name).ToList();
                    // For example, with old columns A,B,X and new columns A,B,IDCOUNT, this
                    // produces "A", "B". Double quotes make each name an SQL identifier, and X is
                    // left out.
                    string columns = string.Join(", ", db.context.GetTableInfo("ANAGRAFE_ARCHIVIO_TEMP")
                        .Select(c => c.Name)
                        .Where(n => newColumns.Contains(n))
                        .Select(n => "\"" + n + "\""));
                    query = $"INSERT INTO ANAGRAFE_ARCHIVIO ({columns}) SELECT {columns} FROM ANAGRAFE_ARCHIVIO_TEMP";
                    db.context.Execute(query);
                }
                catch (Exception ex) { throw; }

                query = "DROP TABLE ANAGRAFE_ARCHIVIO_TEMP";
                db.context.Execute(query);

            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_8_AlterAnagrafeArchivioAddIDCOUNT] {ex.Message}");
            }
        }
    }
}
