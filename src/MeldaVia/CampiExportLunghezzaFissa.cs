/*
 * Holds public static integer lengths, grouped by the comments into document header, document row
 * and incasso sets, plus a set named after base data types. The values are plain static fields,
 * not const or readonly, so an assignment anywhere in the process changes what every later reader
 * sees.
 */
using PELLEDEX.Models;
using MeldaVia;

namespace MeldaVia
{
    public static class CampiExportLunghezzaFissa
    {
        //Lunghezze campi testa documento
        public static int NcharTestaDocumentoCodiceDocumento = 3;
        public static int NcharTestaDocumentoNumeroDocumento = 10;
        public static int NcharTestaDocumentoCodiceCliente = 8;
        public static int NcharTestaDocumentoCodiceAgente = 3;
        public static int NcharTestaDocumentoValuta = 4;
        public static int NcharTestaDocumentoCodicePagamento = 6;
        /// <summary>
        /// ScontoTestata (20) and ScontiTestata (6) differ by one letter and hold different values,
        /// so pick the field by its exact name.
        /// </summary>
        public static int NcharTestaDocumentoScontoTestata = 20;
        public static int NcharTestaDocumentoNoteTesta = 255;
        public static int NcharTestaDocumentoCodiceCessionario= 8;
        public static int NcharTestaDocumentoScontiTestata = 6;


        //Lunghezza dei campi righe
        public static int NcharRigaDocumentoRiga = 15;
        /// <summary>
        /// Row code and number lengths repeat the header values 3 and 10, but they are separate
        /// fields, so changing one set does not change the other.
        /// </summary>
        public static int NcharRigaDocumentoCodiceDocumento = 3;
        public static int NcharRigaDocumentoNumeroDocumento = 10;
        public static int NcharRigaDocumentoCodiceArticolo = 25;
        public static int NcharRigaDocumentoUnitaMisura = 3;
        public static int NcharRigaDocumentoSconti = 40;
        public static int NcharRigaDocumentoCodiceIVA = 4;
        public static int NcharRigaDocumentoDescrizione = 80;
        public static int NcharRigaDocumentoLotto = 25;
        public static int NcharRigaDocumentoNoteRiga = 40;
        public static int NcharRigaDocumentoVariante1 = 20;
        public static int NcharRigaDocumentoVariante2 = 20;
        public static int NcharRigaDocumentoCodiceCanvas = 20;
        public static int NcharRigaDocumentoGruppoCanvas = 20;
        public static int NcharRigaDocumentoRigaCanvas = 20;
        public static int NcharRiga50 = 50;

        //Lunghezza dei campi incassi
        public static int NcharIncassoNumeroDocumento = 20;
        public static int NcharIncassoCodiceCliente = 8;
        public static int NcharIncassoCodiceDocumento = 3;
        public static int NcharIncassoDescrizione = 50;
        public static int NcharIncassoNumeroAssegno = 20;
        public static int NcharIncassoTipoPagamento=5;

        public static int NcharBaseSmallint = 5;
        public static int NcharBaseBit = 5;
        public static int NcharBaseInteger = 15;
        public static int NcharBaseFloat = 15;
        public static int NcharBaseData = 10;
    }
}
