/*
 * Declares the option sets of the Configurazioni partial class as nested enums, so other code
 * names them as Configurazioni.EnumName, and each member's integer value comes either from an
 * explicit initializer or from counting up by one from the previous member, starting at 0.
 */
namespace MeldaVia {
    public partial class Configurazioni {

        public enum TIPO_RICARICO_MARGINE {
            RICARICO = 0,
            MARGINALITA = 1,
            FATTORE_K = 2
        }

        public enum CalcolatriceTipoMargine {
            TOTALE = 0,
            PERCENTUALE = 1,
            ENTRAMBI = 2
        }

        /// <summary>
        /// Only STAMPA has an explicit value, so APRI_FILE, INVIO_MAIL and RICHIESTA take 1, 2 and
        /// 3 from their position.
        /// </summary>
        public enum ReportTxtApriStampa {
            STAMPA = 0,
            APRI_FILE,
            INVIO_MAIL,
            RICHIESTA
        }

        public enum TipoFtp {
            Nativo = 0,
            Socket,
            FTPS
        }

        public enum TipoQuantita {
            QUANTITA = 0,
            ULTERIORE
        }

        public enum RapportoVisiteOrdine {
            CODICE_ARTICOLO = 0,
            DESCRIZIONE_ARTICOLO
        }

        /// <summary>
        /// The eighteen members take values 0 to 17 in order, so FDNuovaTrattativaStandard is 17.
        /// The trailing comma after it is legal C# and adds no member. Inserting a member anywhere
        /// but the end shifts the value of every member after it.
        /// </summary>
        public enum FUNZIONI_DISABILITATE {
            FDModificaContatori = 0,
            FDEliminaDefinitivaDocumenti,
            FDEliminaDocumentiMagazzino,
            FDEliminaDocumentiVendita,
            FDEliminaDocumentiMagazzinoDiversoUltimo,
            FDEliminaDocumentiVenditaDiversoUltimo,
            FDModificaDocumentiVendita,
            FDConsolidaDocumento,
            FDEliminaConsolidaDocumento,
            FDEliminaIncassi,
            FDRinvioDocumenti,
            FDInizioGiornataRimborsi,
            FDAzzeraContatoriIncassi,
            FDRipristinoContatoriIncassi,
            FDAzzeraContatoriDocumenti,
            FDAzzeraContatoriDistinta,
            FDNuovoClienteStandard,
            FDNuovaTrattativaStandard,
        }

        #region Enumeratori
        /// <summary>
        /// No member has an initializer, so BLUETOOTH_TXT is 0 and also the value of an unassigned
        /// field of this type, and EPSON_IPRINT is 5.
        /// </summary>
        public enum MetodoStampa {
            BLUETOOTH_TXT,
            BLUETOOTH_DACOM,
            APRI_FILE,
            PRINT_SHARE,
            PRINT_HAND,
            EPSON_IPRINT
        }

        public enum TipoOrdinamentoRigheDocumento {
            ASC,
            DESC
        }

        public enum MagazzinoFiltroDefaultTipi {
            TUTTI,
            INGIACENZA,
            INGIACENZABOX,
            VENDUTI,
            RESI,
            INDOCUMENTO
        }

        public enum DocumentoFastDefaultFiltro {
            TUTTI,
            DISPONIBILI,
            FREQUENTI,
            OFFERTE,
            REFERENZE,
            INDOCUMENTO
        }

        public enum CessionarioModalita {
            ARTICOLI,
            CLIENTE
        }

        /// <summary>
        /// Each value is one less than the digit in its name, so Listino1 is 0 and Listino9 is 8.
        /// Casting a member to int gives a zero-based index.
        /// </summary>
        public enum NumeroListino {
            Listino1,
            Listino2,
            Listino3,
            Listino4,
            Listino5,
            Listino6,
            Listino7,
            Listino8,
            Listino9
        }

        /// <summary>
        /// Definisce il numero di giorni da considerare se si effettua una ricerca in base a DALLA DATA - ALLA DATA
        /// </summary>
        public enum TipoFiltroGestioneDocumenti {
            /// <summary>
            /// ULTIMI_7_GIORNI is the zero value, so a field of this type that is never assigned
            /// holds it, not NON_SELEZIONATO, which is 2.
            /// </summary>
            ULTIMI_7_GIORNI = 0,
            INIZIO_MESE,
            NON_SELEZIONATO
        }

        /// <summary>
        /// CODICE, DESCRIZIONE, SEQUENZA
        /// </summary>
        public enum TipoOrdinamentoClienti {
            /// <summary>
            /// Values run from DEFAULT at 0 to SEQUENZA at 7. The ZONA and LOCALITA pairs sit
            /// between DESCRIZIONE at 2 and SEQUENZA.
            /// </summary>
            DEFAULT = 0,
            CODICE,
            DESCRIZIONE,
            ZONA_CODICE,
            ZONA_DESCRIZIONE,
            LOCALITA_CODICE,
            LOCALITA_DESCRIZIONE,
            SEQUENZA
        }
        public enum ControlliEnum {
            NO = 0,
            AVVISA,
            BLOCCA
        }

        public enum FormatoImmagineArticolo {
            CODICE = 0,
            CODICE_VARIANTE1,
            CODICE_VARIANTE2,
            CODICE_VARIANTE1_VARIANTE2
        }

        /// <summary>
        /// The blank lines do not reset the count. RIGHE_DOCUMENTO is 3, SELEZIONE_ARTICOLI is 4,
        /// SELEZIONE_CANVAS is 10 and ESTRATTO_CONTO is 11.
        /// </summary>
        public enum MascheraOpenDocumentoCompleto {
            NESSUNA,
            SCHEDA_CLIENTE,
            TESTATA_DOCUMENTO,
            RIGHE_DOCUMENTO,

            SELEZIONE_ARTICOLI,
            SELEZIONE_ARTICOLI_DA_FREQUENTI,
            SELEZIONE_ARTICOLI_DA_OFFERTE,
            SELEZIONE_ARTICOLI_DA_LISTINI,
            SELEZIONE_ARTICOLI_DA_REFERENZE,
            SELEZIONE_ARTICOLI_DA_DISPONIBILI,
            SELEZIONE_CANVAS,
            
            ESTRATTO_CONTO
        }

        public enum TipoHostFTP {
            PUBBLICO = 0,
            PRIVATO,
        }

        public enum TipoInvioAutomaticoDocumento {
            MAI = 0,
            SEMPRE,
            CHIEDERE
        }

        public enum TipoTotaliDocumento {
            TOTALE_DOCUMENTO = 0,
            IMPONIBILE_DOCUMENTO,
            IMPONIBILE_ESCLUDI_OMAGGI
        }

        /// <summary>
        /// This enum has the same member names and values as TipoInvioAutomaticoDocumento (MAI 0,
        /// SEMPRE 1, CHIEDERE 2), but the two are distinct types. Moving a value from one to the
        /// other needs an explicit cast.
        /// </summary>
        public enum TipoIncassoContestuale {
            MAI = 0,
            SEMPRE,
            CHIEDERE
        }

        public enum VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO {
            MAI = 0,
            DATA_CONSEGNA,
            DATA_CORRENTE
        }

        public enum BarcodeLetturaUguale {
            /// <summary>
            /// Members are written two per line but still count up in order: SOMMA_QTA is 0,
            /// DOMANDA_SOMMA_QTA is 3 and UGUALE_VENDITA is 5.
            /// </summary>
            SOMMA_QTA = 0, NUOVA_RIGA_DOCUMENTO,
            BLOCCA, DOMANDA_SOMMA_QTA,
            GENERICO, UGUALE_VENDITA
        }

        /// <summary>
        /// QUANTITA, PREZZO
        /// </summary>
        public enum ItemFocusPopupArticoloInput {
            /// <summary>
            /// QUANTITA_ULTERIORE sits between the two members named in the summary, so it takes 1
            /// and PREZZO takes 2.
            /// </summary>
            QUANTITA,
            QUANTITA_ULTERIORE,
            PREZZO
        }

        #region Client Base
        public enum CaricoIntegrativoColonna {
            CARICO, RETTIFICA_POSITIVA
        }

        /// <summary>
        /// MAI, PRIMA, DOPO, PRIMA_SOLO_LISTINO_BASE, DOPO_SOLO_LISTINO_BASE
        /// </summary>
        public enum SommaScontiClientiArticoli {
            MAI = 0, PRIMA, DOPO,
            PRIMA_SOLO_LISTINO_BASE,
            DOPO_SOLO_LISTINO_BASE
        }

        public enum AlertNoteCliFont {
            DEFAULT = 0, MONOSPACE
        }

        public enum EstensioniImmagini {
            /// <summary>
            /// The member names are lowercase, so ToString on a member yields strings such as
            /// "png", whose value is 2.
            /// </summary>
            jpg = 0, gif, png, bmp
        }

        public enum ClientiVieOpenFormLink {
            MENU_OPZIONI = 0, SCHEDA_CLIENTE, DOCUMENTO_NUOVO, DOCUMENTO_FAST
        }
        #endregion

        #endregion

        /// <summary>
        /// AUTOMATISMO: the canvas is added by itself when its sold article reaches the quantity.
        /// </summary>
        public enum TIPOLOGIA_CANVAS_AUTOMATICI {
            /// <summary>
            /// As the only member, AUTOMATISMO has value 0, which is also the default of the type.
            /// </summary>
            AUTOMATISMO
        }
    }
}
