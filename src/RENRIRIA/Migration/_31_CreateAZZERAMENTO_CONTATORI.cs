/*
 * Creates the AZZERAMENTO_CONTATORI table, turning any failure into a new exception whose message
 * is the original one behind the script tag.
 */
using System;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;
using System.Xml.Serialization;

namespace RENRIRIA.Migration
{
    class _31_CreateAZZERAMENTO_CONTATORI
    {
        public _31_CreateAZZERAMENTO_CONTATORI() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();

            try
            {
                db.CreateTable<AZZERAMENTO_CONTATORI>();
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_31_CreateAZZERAMENTO_CONTATORI] " + ex.Message);
            }
        }
    }
}
