/*
 * Keeps named integer counters in the SYSTEM_CONTATORI table, one row per CODICE, with some codes
 * defined here as constants. Reads go through GetContatore under the shared lock; the write
 * methods read the row, change the value in memory and then call Update, or Insert when the row is
 * missing, so a counter is created on first use. A missing counter reads as 1 in
 * GetActualContatore and GetNextContatoreNoUpdate, and GetNextContatore also starts at 1. A peek
 * with GetNextContatoreNoUpdate therefore returns the value the next GetNextContatore call will
 * store, provided no other write happens in between. Errors are rethrown as plain Exceptions whose
 * message names the method and the counter code.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;

namespace RENRIRIA.BL.Managers
{
    class SystemContatoriManager
    {
        public const string FILE_EXPORT_INCASSI = "FEXPORTINCASSI";
        public const string SYSTEM_INCASSI = "SYSTEMINCASSI";
        public const string SYSTEM_DISTINTA = "SYSTEMDISTINTA";
        public const string CONTATORE_CONF_ANAGRAFE = "CONFANAGRAFE";
        public List<SYSTEM_CONTATORI> GetContatori()
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<SYSTEM_CONTATORI>().
                    Select(item => item).
                    ToList();
            }
        }
        public SYSTEM_CONTATORI GetContatore(string CodiceContatore)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<SYSTEM_CONTATORI>().
                    Where(item => item.CODICE == CodiceContatore).FirstOrDefault();
            }
        }
        /// <summary>
        /// Increments, persists and returns the new value: a stored 41 becomes 42, and a missing
        /// counter is inserted with 1.
        /// </summary>
        public int GetNextContatore(string CodiceContatore)
        {
            try
            {
                // GetContatore holds the lock only for this read; the Update or Insert that
                // follows runs after it is released.
                SYSTEM_CONTATORI contatore_obj = GetContatore(CodiceContatore);
                if(contatore_obj!=null)
                {
                    contatore_obj.contatore = contatore_obj.contatore + 1;
                    Maganer.DB.context.Update(contatore_obj);
                }
                else
                {
                    contatore_obj = new SYSTEM_CONTATORI();
                    contatore_obj.CODICE = CodiceContatore;
                    contatore_obj.contatore = 1;
                    Maganer.DB.context.Insert(contatore_obj);
                }
                return contatore_obj.contatore;
            }
            catch (Exception ex)
            {
                throw new Exception("[GetNextContatore] Errore in aggiornamento contatore " + CodiceContatore + ": " + ex.Message);
            }
        }

        /// <summary>
        /// restituisco il contatore attuale in quel momento senza aggiornalo
        /// </summary>
        /// <param name="CodiceContatore"></param>
        /// <returns></returns>
        public int GetActualContatore(string CodiceContatore)
        {
            try
            {
                SYSTEM_CONTATORI contatore_obj = GetContatore(CodiceContatore);
                if (contatore_obj != null)
                {
                    return contatore_obj.contatore;
                }
                // A missing counter reports 1 rather than 0, the same value GetNextContatore would
                // assign first.
                return 1;
            }
            catch (Exception ex)
            {
                throw new Exception("[GetActualContatore] Errore in lettura contatore " + CodiceContatore + ": " + ex.Message);
            }
        }

        /// <summary>
        /// restitusco il prossimo contatore ma senza aggiornarlo
        /// </summary>
        /// <param name="CodiceContatore"></param>
        /// <returns></returns>
        public int GetNextContatoreNoUpdate(string CodiceContatore)
        {
            try
            {
                SYSTEM_CONTATORI contatore_obj = GetContatore(CodiceContatore);
                if (contatore_obj != null)
                {
                    return contatore_obj.contatore+1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                throw new Exception("[GetNextContatoreNoUpdate] Errore in aggiornamento contatore " + CodiceContatore + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Writes next_contatore as given, without comparing it with the current value, so the
        /// counter can also move backwards; the row is inserted if absent.
        /// </summary>
        public void UpdateContatore(string CodiceContatore, int next_contatore)
        {
            try
            {
                SYSTEM_CONTATORI contatore_obj = GetContatore(CodiceContatore);
                if (contatore_obj != null)
                {
                    contatore_obj.contatore = next_contatore;
                    Maganer.DB.context.Update(contatore_obj);
                }
                else
                {
                    contatore_obj = new SYSTEM_CONTATORI();
                    contatore_obj.CODICE = CodiceContatore;
                    contatore_obj.contatore = next_contatore;
                    Maganer.DB.context.Insert(contatore_obj);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("[UpdateContatore] Errore in aggiornamento contatore " + CodiceContatore+" - "+ next_contatore+" : " + ex.Message);
            }
        }
        /// <summary>
        /// Same effect as UpdateContatore, overwriting or creating the row with the given value;
        /// only the error message differs.
        /// </summary>
        public void RipristinoContatore(string CodiceContatore,int Contatore)
        {
            try
            {
                SYSTEM_CONTATORI contatore_obj = GetContatore(CodiceContatore);
                if (contatore_obj != null)
                {
                    contatore_obj.contatore = Contatore;
                    Maganer.DB.context.Update(contatore_obj);
                }
                else
                {
                    contatore_obj = new SYSTEM_CONTATORI();
                    contatore_obj.CODICE = CodiceContatore;
                    contatore_obj.contatore = Contatore;
                    Maganer.DB.context.Insert(contatore_obj);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("[RipristinoContatore] Errore in ripristino contatore " + CodiceContatore + ": " + ex.Message);
            }
        }
    }
}
