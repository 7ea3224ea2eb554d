/*
 * Creates the RISERVATI and UMULTEXDO tables in that order; on failure the message is rethrown
 * behind the script tag, and a table created before the failure remains.
 */
using System;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;
using System.Xml.Serialization;

namespace RENRIRIA.Migration
{
    class _27_CreateRiservatiUMULTEXDO
    {
        public _27_CreateRiservatiUMULTEXDO() { }

        public static void Up()
        {
            ZEDatabase db = new ZEDatabase();
           
            try
            {
                db.CreateTable<RISERVATI>();
                db.CreateTable<UMULTEXDO>();
            }
            catch (Exception ex)
            {
                throw new Exception("[SCRIPT_27_CreateRiservatiUMULTEXDO] " + ex.Message);
            }
        }
    }
}
