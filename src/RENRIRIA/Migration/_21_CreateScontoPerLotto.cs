/*
 * Creates the SCONTO_PER_LOTTO table and rethrows any failure as a new exception carrying only the
 * original message behind the script tag.
 */
using System;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _21_CreateScontoPerLotto
    {
        public _21_CreateScontoPerLotto() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();

            try
            {
                db.CreateTable<SCONTO_PER_LOTTO>();
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_21_CreateScontoPerLotto] " + ex.Message);
            }
        }
    }
}
