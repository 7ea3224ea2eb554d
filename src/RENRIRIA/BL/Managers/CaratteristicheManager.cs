/*
 * Reads characteristics and their links to articles from the local database, holding
 * Maganer.DB.locker during each query and returning the results as lists. CARATTERISTICHE holds
 * the characteristics, and CARATTERISTICHE_ARTICOLI pairs an article code with a characteristic
 * code. The lookups go from an article to its characteristics, from a characteristic to its link
 * rows, or from a set of characteristic codes to article codes.
 */
using PELLEDEX.Models;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using PELLEDEX;

namespace RENRIRIA.BL.Managers
{
    class CaratteristicheManager
    {
        public List<CARATTERISTICHE> GetCaratteristiche()
        {
            lock (Maganer.DB.locker)
            {
                // Sorted by Descrizione; the other queries apply no ordering.
                List<CARATTERISTICHE> _query = (from item in Maganer.DB.context.Table<CARATTERISTICHE>()
                                                   orderby item.Descrizione
                                                   select item).ToList();
                return _query;
            }

        }

        public List<CARATTERISTICHE_ARTICOLI> GetCaratteristicheArticoli()
        {
            lock (Maganer.DB.locker)
            {
                List<CARATTERISTICHE_ARTICOLI> _query = (from item in Maganer.DB.context.Table<CARATTERISTICHE_ARTICOLI>()
                                                select item).ToList();
                return _query;
            }
        }

        public List<CARATTERISTICHE> GetCaratteristicheArticoliByArticolo(string CodiceArticolo)
        {
            lock (Maganer.DB.locker)
            {
                // Link rows are matched to characteristics where CodiceCaratteristica equals
                // CODICE; a link with no matching characteristic row is dropped, and a
                // characteristic linked twice to the article appears twice.
                List<CARATTERISTICHE> _query = (from item in Maganer.DB.context.Table<CARATTERISTICHE_ARTICOLI>().Join(
                                                                                Maganer.DB.context.Table<CARATTERISTICHE>(),
                                                                                item => item.CodiceCaratteristica,
                                                                                caratteristiche => caratteristiche.CODICE,
                                                                                (item, caratteristiche) => new { item, caratteristiche })
                                             where item.item.CodiceArticolo == CodiceArticolo
                                             select item.caratteristiche).ToList();
                return _query;
            }
        }

        public List<CARATTERISTICHE_ARTICOLI> GetCaratteristicheArticoliByCaratteristica(string CodiceCaratteristica)
        {
            lock (Maganer.DB.locker)
            {
                List<CARATTERISTICHE_ARTICOLI> _query = (from item in Maganer.DB.context.Table<CARATTERISTICHE_ARTICOLI>()
                                                         where item.CodiceCaratteristica == CodiceCaratteristica
                                                         select item).ToList();
                return _query;
            }
        }

        public List<string> GetArticoliByCaratteristiche(List<string> Caratteristiche)
        {
            lock (Maganer.DB.locker)
            {
                // An article is returned once for each of its link rows whose code is in the list,
                // so this is a union with repeats: an article linked to two requested codes
                // appears twice, and an empty list gives an empty result.
                List<string> _query = (from item in Maganer.DB.context.Table<CARATTERISTICHE_ARTICOLI>()
                                       join c in Caratteristiche on item.CodiceCaratteristica equals c
                                       select item.CodiceArticolo).ToList();
                return _query;
            }
        }
    }
}
