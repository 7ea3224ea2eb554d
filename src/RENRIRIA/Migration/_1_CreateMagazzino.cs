/*
 * Creates the MAGAZZINO table through ZEDatabase.CreateTable. Failures become an Exception whose
 * message starts with the script tag.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _1_CreateMagazzino
    {
        public _1_CreateMagazzino()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                db.CreateTable<MAGAZZINO>();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_1_CreateMagazzino] {ex.Message}");
            }
        }
    }
}
