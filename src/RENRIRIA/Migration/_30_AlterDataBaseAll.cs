/*
 * Rebuilds eleven tables, one after another, so that each gains its key column: ID, or IDCount for
 * INCASSI. Up_table renames a table to its _DBALL_TEMP copy, recreates it from the model type T,
 * copies every column of the copy back and drops the copy; each call uses its own ZEDatabase and
 * closes that connection. The first failure stops the sequence; tables already rebuilt keep their
 * key column, so a rerun returns early for them.
 */
using System;
using System.Linq;
using SQLite;
using PELLEDEX;
using PELLEDEX.Models;

namespace RENRIRIA.Migration
{
    class _30_AlterDataBaseAll
    {
        public _30_AlterDataBaseAll() { }
        public static void Up()
        {
          
            try
            {
                Up_table<ANAGRAFE_CAMPI_PERSONALIZZATI>("ANAGRAFE_CAMPI_PERSONALIZZATI", "ANAGRAFE_CAMPI_PERSONALIZZATI_DBALL_TEMP", "ID");
                Up_table<ARTICOLI_NON_VENDIBILI>("ARTICOLI_NON_VENDIBILI", "ARTICOLI_NON_VENDIBILI_DBALL_TEMP", "ID");
                Up_table<CARATTERISTICHE_ARTICOLI>("CARATTERISTICHE_ARTICOLI", "CARATTERISTICHE_ARTICOLI_DBALL_TEMP", "ID");
                Up_table<GRUPPOVARIANTI>("GRUPPOVARIANTI", "GRUPPOVARIANTI_DBALL_TEMP", "ID");
                Up_table<INCASSI>("INCASSI", "INCASSI_DBALL_TEMP", "IDCount");
                Up_table<LISTINI_BASE_A_VALIDITA>("LISTINI_BASE_A_VALIDITA", "LISTINI_BASE_A_VALIDITA_DBALL_TEMP", "ID");
                Up_table<MAGART>("MAGART", "MAGART_DBALL_TEMP", "ID");
                Up_table<MAGAZZINO>("MAGAZZINO", "MAGAZZINO_DBALL_TEMP", "ID");
                Up_table<PROGRU1GRU2>("PROGRU1GRU2", "PROGRU1GRU2_DBALL_TEMP", "ID");
                Up_table<RISERVATI>("RISERVATI", "RISERVATI_DBALL_TEMP", "ID");
                Up_table<UMULTEXDO>("UMULTEXDO", "UMULTEXDO_DBALL_TEMP", "ID");
              
                
            }
            catch (Exception ex)
            {
                // Messages stack across the levels, for example "[SCRIPT_30_AlterDataBaseAll]
                // errore in Up MAGART: errore in importazione dati da temporanea: " followed by
                // the SQLite message.
                throw new Exception("[SCRIPT_30_AlterDataBaseAll] " + ex.Message);
            }
        }

        private static void Up_table<T>(string name_table, string name_table_temp, string column_name_key) 
        {
            var db = new ZEDatabase();
            try
            {
                //--- SE IL DB E' STATO CREATO NELLA VERSIONE 7.11 non serve eseguire la migration
                bool KO_716_mig = true;
                try
                {
                    var v = db.context.GetTableInfo(name_table_temp);
                    if (v.Count > 0) KO_716_mig = false;
                }
                catch (Exception) { }

                if (KO_716_mig)
                {
                    // The key column is the marker: a table that already has it counts as rebuilt
                    // and is left alone.
                    var v = db.context.GetTableInfo(name_table)
                                .FirstOrDefault(fi => fi.Name == column_name_key);
                    if (v != null) return;
                }


                string cmd_sql = "";


                if (KO_716_mig)
                {
                    cmd_sql = "ALTER TABLE " + name_table + " RENAME TO " + name_table_temp;
                    db.context.Execute(cmd_sql);
                    // CreateFlags.None builds the table from T's mapping alone, with no implicit
                    // primary key or index added.
                    db.context.CreateTable<T>(CreateFlags.None);
                }
                else
                {
                    try
                    {
                        if (db.context.GetTableInfo(name_table).Count == 0) db.context.CreateTable<T>(CreateFlags.None);
                    }
                    catch (Exception) { }
                }

                try
                {
                    var vcols = db.context.GetTableInfo(name_table_temp);
                    string columns = "";
                    foreach (var c in vcols)
                    {
                        // A copy that already has the key column ends the method here, with no
                        // insert and no drop; the finally block still closes the connection.
                        if (c.Name == column_name_key)
                        {
                            return;
                        }
                        if (columns != "") columns += ",";
                        columns += c.Name;
                    }

                    // The key column is never in the list, so the new table fills it itself: for
                    // INCASSI, whose IDCount is an autoincrement primary key, the copied rows get
                    // fresh IDCount values from SQLite, starting at 1 in the new table.
                    cmd_sql = "INSERT INTO " + name_table + " (" + columns + ") " +
                              "SELECT " + columns + " FROM " + name_table_temp;
                    db.context.Execute(cmd_sql);
                }
                catch (Exception ex)
                {
                    throw new Exception("errore in importazione dati da temporanea: " + ex.Message);
                }

                cmd_sql = "DROP TABLE " + name_table_temp;
                db.context.Execute(cmd_sql);

                return;
            }
            catch (Exception ex)
            {
                throw new Exception("errore in Up " + name_table + ": " + ex.Message);
            }
            finally
            {
                // Runs on every exit, including the early returns, so each Up_table call releases
                // its own connection.
                db.context.Close();
            }
        }
    }
}
