/*
 * Creates the ARTICOLI_NON_VENDIBILI table through ZEDatabase.CreateTable. Any error is rethrown
 * as an Exception whose message is prefixed with the step's script tag.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _17_CreateArticoliNonVendibili
    {
        public _17_CreateArticoliNonVendibili()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                db.CreateTable<ARTICOLI_NON_VENDIBILI>();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_17_CreateArticoliNonVendibili] {ex.Message}");
            }
        }
    }
}
