using System;
using PELLEDEX.Models;

namespace belvobex
{
    public partial class ac_ArticoliRicerca
    {
        /// <summary>
        /// Which articles the list shows. The names are stored in preferences and passed as
        /// "TIPOARTICOLI" extras, so they are parsed back by name.
        /// </summary>
        public enum TipoArticoli { TUTTI, FREQUENTI, OFFERTE, REFERENZE, LISTINI, DISPONIBILI, INGIACENZA, INGIACENZABOX, VENDUTI, RESI, INDOCUMENTO }

        /// <summary>
        /// Who opened the search: a document, the menu, a print that needs an article code, or
        /// any other screen. Passed by name in the "CHIAMANTE" extra.
        /// </summary>
        public enum CHIAMANTE { ALTRO, DOCUMENTO, DAMENU, STAMPE, AltroDocumentoOrdine }

        public partial class ArticoliBaseItemListAdapter
        {
            /// <summary>
            /// Sort orders of the advanced search; the spinner lists these names.
            /// </summary>
            public enum TipoOrdinamento { DEFAULT, DESCRIZIONE, CODICE, GRUPPO_SOTTOGRUPPO_DESCRIZIONE, GRUPPO_SOTTOGRUPPO_CODICE }

            /// <summary>
            /// The article data of a row, kept once read so scrolling back does not read it again.
            /// </summary>
            public class ViewHolderDati
            {
                public string CODICE_ARTICOLO;
                public string VARIANTE1;
                public string VARIANTE2;
                public MAGART magart;
            }
        }
    }

    public partial class ac_EasyDocumento
    {
        public partial class ArticoliBaseItemListAdapter
        {
            /// <summary>
            /// The article data of a row, kept once read so scrolling back does not read it again.
            /// </summary>
            public class ViewHolderDati
            {
                public string CODICE_ARTICOLO;
                public string VARIANTE1;
                public string VARIANTE2;
                public MAGART magart;
            }
        }
    }
}
