/*
 * Creates the MAGART, GRUPPO, GRUPPOVARIANTI, PROGRU1GRU2 and VARIANTI tables in that order
 * through ZEDatabase.CreateTable. A throw stops the sequence, leaving earlier tables created and
 * later ones not. The error is rethrown with the script tag in front.
 */
using System;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _5_MagartVarianti
    {
        public _5_MagartVarianti()
        {
        }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
            try
            {
                db.CreateTable<MAGART>();
                db.CreateTable<GRUPPO>();
                db.CreateTable<GRUPPOVARIANTI>();
                db.CreateTable<PROGRU1GRU2>();
                db.CreateTable<VARIANTI>();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"[SCRIPT_5_MagartVarianti] {ex.Message}");
            }
        }
    }
}
