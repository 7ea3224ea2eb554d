/*
 * Creates the SYSTEM_CONTATORI table through ZEDatabase.CreateTable. Any error is rethrown as an
 * Exception prefixed with the script tag.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _4_SystemContatori
    {
        public _4_SystemContatori()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                db.CreateTable<SYSTEM_CONTATORI>();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_4_SystemContatori] {ex.Message}");
            }
        }
    }
}
