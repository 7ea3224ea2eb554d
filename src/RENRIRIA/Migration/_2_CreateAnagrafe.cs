/*
 * Creates ANAGRAFE, ANAGRAFE_CAMPI_PERSONALIZZATI and ANAGRAFE_ARCHIVIO in that order through
 * ZEDatabase.CreateTable. If one of them throws, the tables created before it remain and the later
 * ones are not created. The error is rethrown with the script tag in front of the message.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _2_CreateAnagrafe
    {
        public _2_CreateAnagrafe()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                db.CreateTable<ANAGRAFE>();
                db.CreateTable<ANAGRAFE_CAMPI_PERSONALIZZATI>();
                db.CreateTable<ANAGRAFE_ARCHIVIO>();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_2_CreateAnagrafe] {ex.Message}");
            }
        }
    }
}
