/*
 * Creates the CARATTERISTICHE table and then CARATTERISTICHE_ARTICOLI; if the second fails the
 * first stays created, and the failure is rethrown with only its message behind the script tag.
 */
using System;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;
using System.Xml.Serialization;

namespace RENRIRIA.Migration
{
    class _25_CreateCaratteristiche
    {
        public _25_CreateCaratteristiche() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();           
            try
            {
                db.CreateTable<CARATTERISTICHE>();
                db.CreateTable<CARATTERISTICHE_ARTICOLI>();
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_25_CreateCaratteristiche] " + ex.Message);
            }
        }
    }
}
