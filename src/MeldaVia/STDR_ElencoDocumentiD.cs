/*
 * One row of the document list, filled either from a document or from an incasso. Text fields
 * carry preformatted values shown next to their numeric counterparts.
 */
using System;
namespace MeldaVia
{
    public class STDR_ElencoDocumentiD
    {
        public String CodiceDocumento { get; set; }
        public String NumeroDocumento { get; set; }

        /// <summary>
        /// Display text: a dd/MM/yyyy date for documents or "Recup." for incasso rows. Sorting uses
        /// DataDocumentoDateTime instead.
        /// </summary>
        public string DataDocumento { get; set; }
        public DateTime DataDocumentoDateTime { get; set; }

        public String Cliente { get; set; }
        public String ClienteDescrizione { get; set; }
        public decimal TotaleDocumento { get; set; }
        public decimal NettoAPagare { get; set; }
        public String TotaleDocumentoPuntoMigliaia { get; set; }
        public decimal TotaleImponibile { get; set; }
        public String TotaleImponibilePuntoMigliaia { get; set; }

        public decimal TotaleIncasso { get; set; }
        public String CodicePagamento { get; set; }

        public decimal TotaleMarginalitaDocumento { get; set; }
        public decimal PercentualeMarginalitaDocumento { get; set; }

    }
}
