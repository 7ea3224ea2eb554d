/*
 * Creates ALIAS and then ALIQUOTE through ZEDatabase.CreateTable. If ALIQUOTE fails, ALIAS stays
 * created. Errors are rethrown with a script tag in front of the message.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _3_AliasAliquote
    {
        public _3_AliasAliquote()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                db.CreateTable<ALIAS>();
                db.CreateTable<ALIQUOTE>();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_3_CreateAliasAliquote] {ex.Message}");
            }
        }
    }
}
