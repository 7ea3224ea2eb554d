/*
 * Creates the ARTICOLI_SCONTONATURA_BLOCCATI table through ZEDatabase.CreateTable. Any error is
 * rethrown as an Exception whose message starts with this step's script tag.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _13_CreateArticoliScontoNaturaBloccati
    {
        public _13_CreateArticoliScontoNaturaBloccati()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                db.CreateTable<ARTICOLI_SCONTONATURA_BLOCCATI>();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_13_CreateArticoliScontoNaturaBloccati] {ex.Message}");
            }
        }
    }
}
