/*
 * Creates the LISTINI_BASE_A_VALIDITA table through ZEDatabase.CreateTable. A failure is rethrown
 * as an Exception with the script tag in front of the original message.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _15_CreateListiniBaseAValidita
    {
        public _15_CreateListiniBaseAValidita()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                db.CreateTable<LISTINI_BASE_A_VALIDITA>();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_15_CreateListiniBaseAValidita] {ex.Message}");
            }
        }
    }
}
