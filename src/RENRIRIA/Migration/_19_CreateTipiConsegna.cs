/*
 * Creates the TIPI_CONSEGNA table through ZEDatabase.CreateTable. Any error is rethrown as an
 * Exception with the step's script tag in front of its message.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _19_CreateTipiConsegna
    {
        public _19_CreateTipiConsegna()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                db.CreateTable<TIPI_CONSEGNA>();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_19_CreateTipiConsegna] {ex.Message}");
            }
        }
    }
}
