/*
 * Rebuilds ANAGRAFE from its model: the table is renamed to ANAGRAFE_TEMP, created again, refilled
 * from the temp table, and the temp table is dropped. Unlike the column-adding steps, this one has
 * no early exit and no resume path.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _6_AlterAnagrafeChangeDefault
    {
        public _6_AlterAnagrafeChangeDefault()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                string query = "ALTER TABLE ANAGRAFE RENAME TO ANAGRAFE_TEMP";
                db.context.Execute(query);

                db.CreateTable<ANAGRAFE>();

                // SELECT * matches columns by position, so the new table must have the same number
                // and order of columns as ANAGRAFE_TEMP.
                query = "INSERT INTO ANAGRAFE SELECT * FROM ANAGRAFE_TEMP";
                db.context.Execute(query);

                query = "DROP TABLE ANAGRAFE_TEMP";
                db.context.Execute(query);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_6_AlterAnagrafeChangeDefault] {ex.Message}");
            }
        }
    }
}
