/*
 * Reads per-lot discounts and applies one to a sale price, under Maganer.DB.locker, by looking up
 * the SCONTO_PER_LOTTO row whose CODICE is the article code followed by the lot.
 */
using System;
using PELLEDEX.Models;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Xml.Serialization;
using MeldaVia;
using PELLEDEX;

namespace RENRIRIA.BL.Managers
{
    class ScontiPerLottiManager
    {
        public List<SCONTO_PER_LOTTO> GetScontiPerLotti()
        {
            lock (Maganer.DB.locker)
            {
                List<SCONTO_PER_LOTTO> _query = (from item in Maganer.DB.context.Table<SCONTO_PER_LOTTO>()
                                                   select item).ToList();
                return _query;
            }

        }

        public int GetScontiPerLottiCount()
        {
            lock (Maganer.DB.locker)
            {
                int _query = (from item in Maganer.DB.context.Table<SCONTO_PER_LOTTO>()
                                                 select item).Count();
                return _query;
            }
        }

        public decimal ScontoPerLotto(string CodiceArticolo, string Lotto, decimal PrezzoVendita, int NumeroDecimaliPrezzi)
        {
            lock (Maganer.DB.locker)
            {
                var codice = CodiceArticolo + Lotto;
                SCONTO_PER_LOTTO _query = Maganer.DB.context.Table<SCONTO_PER_LOTTO>().Where(item => item.CODICE == codice).FirstOrDefault();
                if (_query != null)
                {
                    // Func_Generiche.CalcolaSconti turns the stored Sconto into a percentage: if
                    // it gives 10, a price of 25.00 becomes 22.50. Midpoints round away from zero,
                    // so 2.345 at two decimals gives 2.35; when no row matches, the price comes
                    // back unrounded.
                    PrezzoVendita = decimal.Round((PrezzoVendita * (1 - (Func_Generiche.CalcolaSconti(_query.Sconto, false) / 100))), NumeroDecimaliPrezzi, MidpointRounding.AwayFromZero);
                }
                
                return PrezzoVendita;
            }
        }

    }
}
