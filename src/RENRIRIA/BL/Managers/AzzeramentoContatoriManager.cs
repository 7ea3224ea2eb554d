/*
 * Keeps one stored next-reset date for automatic counter zeroing and applies it. When that date is
 * today or past, AzzeramentoAutomaticoContatori zeroes every counter in the given STDT_Docana
 * list, saves the list to XML and stores 1 January of the following year as the new date.
 * SetUnsetAzzeramentoAutomatico turns the feature on by writing the first date and off by clearing
 * the records, so an empty table means the feature is off. Database reads and writes run under
 * Maganer.DB.locker.
 */
using System;
using PELLEDEX.Models;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using MeldaVia;
using PELLEDEX;

namespace RENRIRIA.BL.Managers
{
    class AzzeramentoContatoriManager
    {
        public List<AZZERAMENTO_CONTATORI> GetAzzeramentoContatoris()
        {
            lock (Maganer.DB.locker)
            {
                List<AZZERAMENTO_CONTATORI> _query = (from item in Maganer.DB.context.Table<AZZERAMENTO_CONTATORI>()
                                                 select item).ToList();
                return _query;
            }

        }

        /// <summary>
        /// Returns null both when there is no record and when the stored text cannot be read, so
        /// callers treat either case as the feature being off.
        /// </summary>
        public DateTime? GetDataNextAzzeramentoContatori()
        {
            lock (Maganer.DB.locker)
            {
                List<AZZERAMENTO_CONTATORI> _query = (from item in Maganer.DB.context.Table<AZZERAMENTO_CONTATORI>()
                                                      select item).ToList();
                if (_query.Count == 0) { return null; }
                try
                {
                    // Only the first row is used, and its text is read by fixed positions as
                    // dd/MM/yyyy, so 05/11/yyyy gives giorno 5 and mese 11; a null or too short
                    // string, or an impossible date, throws and falls into the catch.
                    string DataAzzeramento = _query.FirstOrDefault().data_azzeramento_next;
                    int anno = Convert.ToInt32(DataAzzeramento.Trim().Substring(6, 4));
                    int mese = Convert.ToInt32(DataAzzeramento.Trim().Substring(3, 2));
                    int giorno = Convert.ToInt32(DataAzzeramento.Trim().Substring(0, 2));
                    return new DateTime(anno, mese, giorno);
                }
                catch
                {
                    return null;
                }
            }
        }

        public void InizializzaDataAggiornamento()
        {
            lock (Maganer.DB.locker)
            {
                AZZERAMENTO_CONTATORI _azzeramento = new AZZERAMENTO_CONTATORI()
                {
                    data_azzeramento_next = new DateTime(DateTime.Now.Year + 1, 1, 1).ToString("dd/MM/yyyy")
                };
                List<AZZERAMENTO_CONTATORI> Datas = new List<AZZERAMENTO_CONTATORI>();
                Datas.Add(_azzeramento);

                string mRetMsg = Maganer.DB.AddItems(Datas, true, true, true);
                if (mRetMsg.Trim().Length > 0) { throw new Exception("Errore in inizializzazione impostazione azzeramento automatico contatori: " + mRetMsg); }
            }
        }

        public void EliminaDataAggiornamento()
        {
            lock (Maganer.DB.locker)
            {
                //Cancellazione di tutti i record
                List<AZZERAMENTO_CONTATORI> Datas = new List<AZZERAMENTO_CONTATORI>();
                // An empty list, passed with the same flags InizializzaDataAggiornamento uses, is
                // what clears the records here.
                string mRetMsg = Maganer.DB.AddItems(Datas, true, true, true);
                if (mRetMsg.Trim().Length > 0) { throw new Exception("Errore in elimina impostazione azzeramento automatico contatori: " + mRetMsg); }
            }
        }

        public void SetUnsetAzzeramentoAutomatico(bool set)
        {
            List<AZZERAMENTO_CONTATORI> Datas = GetAzzeramentoContatoris();
            // Each branch acts only when the stored state differs from the one requested, so
            // repeating a call changes nothing.
            if (set && Datas.Count == 0) { InizializzaDataAggiornamento(); }
            if (!set && Datas.Count > 0) { EliminaDataAggiornamento(); }
        }

        //Azzerando i contatori imposto la prossima data di azzeramento
        public void AzzeramentoAutomaticoContatori(ref List<STDT_Docana> ListDocana, string filexml)
        {
            DateTime? datanext = GetDataNextAzzeramentoContatori();
            if (datanext == null) { return; }
            if (datanext.Value.Date <= DateTime.Now.Date)
            {
                //Imposto a 0 i contatori
                foreach (var _itemCF in ListDocana)
                {
                    _itemCF.Contatore = 0;
                    _itemCF.DataUltimoDocumento = DateTime.MinValue;
                }
                // The XML is written before the new date is stored; if writing throws, the date is
                // not advanced and the reset runs again on the next call.
                Func_Serializer.ListToXML(ref ListDocana, filexml);

                //Imposto la nuova data di aggiornamento
                //Calcolo la prossima data di Azzeramento
                InizializzaDataAggiornamento();
            }
        }
    }
}
