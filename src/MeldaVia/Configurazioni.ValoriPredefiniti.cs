/*
 * Builds the built-in catalogue of default settings as a list of STDT_Config entries. Each entry
 * has a GRUPPO section, a CHIAVE key, a readable Descrizione, an optional Vincolo listing the
 * allowed choices separated by |, a default Valore and an App tag. Ordine is read from the list's
 * size while each entry is being built, so entries are numbered in the order they are appended.
 * The #region blocks only group the source; the GRUPPO value is what places an entry in a section,
 * and several entries in the later regions use a group other than the region's name. Nothing is
 * read or shared, and each call returns a new list.
 */
using System.Collections.Generic;

namespace MeldaVia
{
    public partial class Configurazioni
    {
        /// <summary>
        /// Builds a new list on every call, so a caller can sort, filter or change the result
        /// without affecting later calls. The order of the Add calls matters because it fixes each
        /// entry's Ordine, so moving one block renumbers every entry after it.
        /// </summary>
        public static List<STDT_Config> getConfigSystem()
        {
            // For each entry, Ordine is computed inside the object initializer, before Add runs,
            // so configurazioni.Count is the number of entries already in the list. The first
            // entry gets 0 + 1 = 1 and the next gets 2.
            List<STDT_Config> configurazioni = new List<STDT_Config>();

            #region CONTROLLI

            //controllo lotto obbligatorio
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kConfigLottoObbligatorio,
                Descrizione = "Controllo inserimento lotto",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo lotto valido
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kConfigLottoValido,
                Descrizione = "Controlla validità lotto",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo giacenza per lotto quando il lotto è obbligatorio su articoli gestiti a lotto
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kControlloGiacenzaPerLotto,
                Descrizione = "Controlla giacenza per lotto quando il lotto è obbligatorio su articoli gestiti a lotto",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo listino minimo
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kConfigListinoMinimo,
                Descrizione = "Controlla se il prezzo è minore del listino minimo",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "AVVISA",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // This entry works with the minimum price check just above it: that entry chooses NO,
            // AVVISA or BLOCCA, and this one names which of the nine price lists is the floor,
            // with Listino9 as the default. It is the fifth entry appended, so Count is 4 while it
            // is built and its Ordine is 5.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kConfigListinoMinimoNumero,
                Descrizione = "Numero listino sul quale effettuare il controllo del listino minimo",
                Vincolo = "Listino1|Listino2|Listino3|Listino4|Listino5|Listino6|Listino7|Listino8|Listino9",
                Valore = "Listino9",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo prezzo 0
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kConfigPrz0,
                Descrizione = "Controlla che il prezzo sia diverso da 0",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "AVVISA",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo quantità maggiore giacenza
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kConfigBloccoGiacenze,
                Descrizione = "Controlla che la quantità sia minore o uguale alla giacenza",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo quantità maggiore giacenza box
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kConfigBloccoGiacenzeBox,
                Descrizione = "Controlla che la quantità sia minore o uguale alla giacenza BOX",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo quantità maggiore giacenza sede
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kConfigBloccoGiacenzeSede,
                Descrizione = "Controlla che la quantità sia minore o uguale alla giacenza sede",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo che la data di consegna sia maggiore di oggi
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kConfigBloccoDataConsegna,
                Descrizione = "Controlla che la data di consegna sia maggiore della data odierna",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo fido concesso
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kControlloFido,
                Descrizione = "Controlla se il fido concesso > dell'esposizione",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo marginalità corrispondente
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kMarginalitaMin,
                Descrizione = "Controlla se la percentuale di margine del documento è minore di questo valore",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //non controllare il listino minimo se listino personalizzato
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kNoListinoMinimoConListinoPersonalizzato,
                Descrizione = "Non controllare il prezzo di listino minimo quando il prezzo applicato è = al prezzo di listino personalizzato",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //blocca modifica cambio prezzo se minore prezzo listino personalizzato
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kBloccaModificaPrezzoMinoreListinoPersonalizzato,
                Descrizione = "Blocca modifica prezzo listino personalizzato se il prezzo applicato è minore del prezzo di listino personalizzato",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //non calcolare la marginalità se listino minimo = 0
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kNoMarginalitaListinoMinimo0,
                Descrizione = "Non calcolare la marginalità se listino minimo = 0",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //Non controllare la marginalità minima se il totale dell'imponibile è = 0
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kNoMarginalitaControlloImponibile0,
                Descrizione = "Non controllare la marginalità minima se il totale dell'imponibile è = 0",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //Controllo percentuale superamento listino
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kPercentualeSuperamentoListino,
                Descrizione = "Controlla che il prezzo di vendita non sia superiore al prezzo del listino 1 + % impostata in questa configurazione. Per non far fare il controllo impostare -1 questa configurazione.",
                Valore = "-1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo totale imponibile minimo doc
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kImportoMinDoc,
                Descrizione = "Controlla se il totale del documento  è minore di questo valore",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo totale imponibile massimo doc
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kImportoMaxDoc,
                Descrizione = "Controlla se il totale del documento è maggiore di questo valore. Se 0 non viene controllato.",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            //codici documento che obbligano il controllo dell'importo massimo doc
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kCodiciDocumentoImportoMaxDoc,
                Descrizione = "Codici documento separati da; che bloccano il salvataggio del documento se impostata la configurazione Importo massimo Documento",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo totale imponibile minimo da incassare
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kImportoMinDocDaIncassare,
                Descrizione = "Controlla se il totale del documento  è minore di questo valore obbliga l'incasso totale dello stesso (valore predefinito 0)",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //richiedi codice sblocco solo al salvataggio del documento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kRichiestaSbloccoSalvaDocumento,
                Descrizione = "Richiedi codice sblocco cliente solo al salvataggio del documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //richiedi codice sblocco cliente aggiungendo numero documento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kBloccoDocumentoNumeroDocumento,
                Descrizione = "Richiedi codice sblocco cliente aggiungendo numero documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //gestione extra fido
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kGestioneExtraFido,
                Descrizione = "Quando richiede la password per superamento del fido ne richiede anche l'importo massimo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //richiedi codice sblocco incasso su giorni ritardo pagamento aggiungendo la somma del totale incasso
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kBloccoIncassoDataScadenza,
                Descrizione = "Richiedi codice sblocco incasso su giorni ritardo pagamento aggiungendo la somma del totale incasso",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //blocca il salvataggio se l'acconto e maggiore del totale documento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kBloccoIncassoMagTotDoc,
                Descrizione = "Blocca il salvataggio se l'acconto e maggiore del totale documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //blocco stato cliente valido sia per intestazione che per destinazione.Se non selezionato controlla solo stato destinazione
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kBloccoClienteIntestazioneDestinazione,
                Descrizione = "Blocco stato cliente valido sia per intestazione che per destinazione.Se non selezionato controlla solo stato destinazione",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //controllo esposizione al netto incassi
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kEsposizioneAlNettoDegliIncassi,
                Descrizione = "Controllo esposizione per fido al netto degli incassi",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            //esclusioni gruppi  controllo giacenza
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kEscludiGruppoControlloGiacenza,
                Descrizione = "Gruppi articolo da escludere nel controllo della giacenza separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            //esclusione documenti da controllo giacenza
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kEscludiDocDaContrFidoGiacMarg,
                Descrizione = "Codice documento da escludere nel controllo della giacenza, fido, marginalità e blocco cambio prezzo separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //esclusione documenti blocco cambio prezzo
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kDocumentiBloccoPrezzoSconto,
                Descrizione = "Codici documento che bloccano la modifica del prezzo e dello sconto separati da ; e che comanda su tutte le altre configurazioni",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //esclusione documenti sblocco sconto
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kDocumentiSbloccoSconto,
                Descrizione = "Codici documento che sbloccano la modifica dello sconto separati da ; e che comanda su tutte le altre configurazioni",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //esclusioni gruppi controllo giacenza sede
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kEscludiGruppoControlloGiacenzaSede,
                Descrizione = "Gruppi articolo da escludere nel controllo della giacenza sede separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Free text with no Vincolo: payment codes separated by ; that are left out of the
            // credit limit check. The empty default excludes no payment code, so the check covers
            // all of them.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kEscludiPagamentiControlloFido,
                Descrizione = "Codici pagamento da escludere nel controllo del fido separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Three-level switch for the free goods budget check on the agent or the customer. The
            // default NO turns it off. The amounts it compares are held in the budget entries that
            // follow.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kControlloMonteOmaggio,
                Descrizione = "Contollo Monte Omaggi su agente o su cliente",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Numeric agent budget for free goods, stored as the string "0". Its description says
            // this value is not used when a per-customer budget exists, so the customer's amount
            // takes precedence over it.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kImportoMonteOmaggioAgente,
                Descrizione = "Importo monte omaggi per agente (non viene gestito se esiste quello per cliente)",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // A second agent budget value, described as the one kept for the automatic reset.
            // Together with the date entry and the monthly reset flag below, it makes up the reset
            // set. The default is 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kImportoMonteOmaggioAgenteConfigurazione,
                Descrizione = "Importo monte omaggi per agente salvataggio (viene gestito per reset automatico)",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Per its description, this holds the date of the last automatic reset of the agent
            // budget. It starts empty and fixes no date format. It has no Vincolo, so this
            // definition puts no limit on the text.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kDataResetAutomaticoMonteOmaggioAgente,
                Descrizione = "Data ultimo aggiornamento automatico reset monte omaggio agente (viene gestito per reset automatico)",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that turns on the monthly reset of the agent budget. With the default 0,
            // the stored amount and date above are left alone.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kResetAutomaticoMonteOmaggioAgente,
                Descrizione = "Gestione reset mensile importo monte omaggi per agente",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Payment codes separated by ; that stop a document from being saved unless it is
            // fully collected. The empty default names no payment. The next entry applies the same
            // rule by document code.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kPagamentiBloccoIncassoTotale,
                Descrizione = "Codici pagamento separati da; che bloccano il salvataggio del documento se non si incassa totalmente",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Applies the same full-collection rule as the payment list above, keyed on document
            // codes instead. The empty default lists no document.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kCodiciDocumentoBloccoIncassoTotale,
                Descrizione = "Codici documento separati da; che bloccano il salvataggio del documento se non si incassa totalmente",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag. When set to 1, discounts are left out of the margin calculation that the
            // minimum margin setting earlier in this section relies on. The default 0 keeps them
            // in.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kMarginalitaEscludiSconti,
                Descrizione = "Nel calcolo della marginalità escludi gli sconti",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // Three-level check on the customer's points balance. Per its description, it triggers
            // when the balance is at or below 0 and at least one free line has a list price of 0.
            // The default is NO.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kControlloSaldoPunti,
                Descrizione = "Controlla se il Saldo Punti in anagrafica del cliente è minore = 0 e se esiste almeno una riga di omaggio con prezzo di listino = 0",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // Three-level check for free lines whose price is above 0. It sits next to the points
            // check above, which looks at zero-priced free lines instead. The default NO turns it
            // off.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kControlloOmaggioPrezzoNoZero,
                Descrizione = "Controlla se esiste almeno una riga di omaggio con prezzo > 0",
                Vincolo = "NO|AVVISA|BLOCCA",
                Valore = "NO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag for order-type documents. When a check blocks saving, this allows the order
            // to be saved as not consolidated instead. The default 0 leaves the block in place.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kBloccoOrdineSalvaNonConsolidato,
                Descrizione = "Per i documenti di tipo ordini se bloccati permetti salvataggio come non consolidati",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag. If the logged-in user has no plate set, the user must enter the plate and
            // starting kilometres before issuing a document. The TXT export flag for km and plate
            // in the FTP section carries these values.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kVerificaTargaKMIniziali,
                Descrizione = "Se la targa dell'utente collegato non è valorizzata obbliga l'utente a impostare TARGA e KM Iniziali per emettere un documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Article group codes separated by ;. At least one article from one of these groups
            // must appear in a sales document. The empty default imposes no such rule. This is the
            // last entry with grpControlli.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpControlli,
                CHIAVE = kGruppiArticoliObbligatoriDocVendita,
                Descrizione = "Gruppi articoli separati da; dove almeno un articolo appartenente a uno dei gruppi configurati deve essere presente nel documento di vendita",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            #endregion

            #region FTP

            // First entry of the FTP section: the public host address. The private host below is
            // its counterpart, and each of the two has its own passive-mode flag further down.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kHostNamePubblico,
                Descrizione = "Indirizzo FTP pubblico",
                Valore = "0.0.0.0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Private host address, with the same default as the public one. The WiFi name entry
            // at the end of this section is described as selecting the private connection during
            // the archive check.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kHostNamePrivato,
                Descrizione = "Indirizzo FTP privato",
                Valore = "0.0.0.0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Additional public host, numbered 1 beside the unnumbered pair above. It is empty by
            // default, unlike the first public host.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kHostNamePubblico1,
                Descrizione = "Indirizzo FTP pubblico 1",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Additional private host, empty by default like its public twin above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kHostNamePrivato1,
                Descrizione = "Indirizzo FTP privato 1",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // FTP login user. This section holds a single user and password pair, so the same
            // credentials apply to every host entry above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kUserName,
                Descrizione = "Utente FTP",
                Valore = "user",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // FTP login password, paired with the user entry above. With no Vincolo there is no
            // choice list, and like every Valore here it is kept as a string.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kPassword,
                Descrizione = "Password FTP",
                Valore = "password",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // FTP port, default 21, the standard FTP control port. Every Valore in this catalogue
            // is a string, so numeric settings such as this one have to be parsed by the code that
            // reads them.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kPort,
                Descrizione = "Porta FTP",
                Valore = "21",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Remote folder where documents are placed. Its default is the grpEXPORT group
            // constant used as a value, so renaming that constant also changes this default. Per
            // its description, a space means the FTP user's root folder.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kDirExport,
                Descrizione = "Cartella remota di posizionamento dove depositare i documenti (Spazio per posizionarsi nella radice dell'utente FTP)",
                Valore = grpEXPORT,
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Remote folder that files are taken from. The default is a literal string, unlike the
            // export folder above. Per its description, a space again means the user's root.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kDirImport,
                Descrizione = "Cartella remota di posizionamento dove acquisire i file (Spazio per posizionarsi nella radice dell'utente FTP)",
                Valore = "IMPORT",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 passive-mode flag for the public host, on by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kPassivePubblico,
                Descrizione = "FTP passivo per indirizzo pubblico",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 passive-mode flag for the private host, also on by default. Having two flags
            // lets the public and private connections use different modes.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kPassivePrivato,
                Descrizione = "FTP passivo per indirizzo privato",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag to send a semaphore file alongside the transmission. It is on by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kInviaSemaforo,
                Descrizione = "Invio file semaforo",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that deletes files after transmission. The default 0 keeps them, which is
            // the opposite of the receive-side flag below.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kCancellaFileInvio,
                Descrizione = "Cancella File Dopo Trasmissione",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that deletes files after archives are received. Its default of 1 is the
            // reverse of the send-side flag above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kCancellaFileRicezione,
                Descrizione = "Cancella File Dopo Ricezione Archivi",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag to send a TRASMISSIONEOK.TXT file, on by default. It sits beside the
            // semaphore flag as a second marker file.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETRASMISSIONEOK,
                Descrizione = "Invio file TRASMISSIONEOK.TXT",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that allows only the combined send and receive. The default 0 keeps the
            // separate operations available.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kINVIARICEVI,
                Descrizione = "Abilita solamente l'Invia / Ricevi contestuale",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag for exchanging data with the back office through XML files, default 0. Most
            // entries that follow describe themselves as applying when TXT files are used instead.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILEXML,
                Descrizione = "Interfaccia con gestionale utilizzando file XML",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: when a document uses a new customer, the customer's record goes on the
            // first line. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTCLIENTENUOVO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT e nel documento viene utilizzato un nuovo cliente aggiungi in prima riga l'anagrafica del nuovo cliente.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: write one single file for all documents being sent rather than one per
            // document. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILEUNICODOCUMENTI,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT genera un file unico per i documenti da inviare.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: when due dates are received, keep those generated by documents that have
            // not yet been sent to the back office instead of deleting them. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kSCADENZEDOCUMENTIINVIATI,
                Descrizione = "In ricezione scadenze non cancellare scadenze generate da documenti non inviati al gestionale.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that also sends deleted documents. Per its description, these carry a
            // negative file id. The next entry chooses the character that marks them.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kINVIODOCUMENTIELIMINATI,
                Descrizione = "Invio dei documenti eliminati (id del file negativo).",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Character used to mark file names of deleted documents, default "-". It matters only
            // when the flag above is on. With no Vincolo, any text can be stored.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kINVIODOCUMENTIELIMINATICARATTERE,
                Descrizione = "In invio documenti eliminati identifica il nome del file con il carattere",
                Valore = "-",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append the variants at the end of each row. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTVARIANTI,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiunge in coda alle righe le varianti",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append to the header the type of free goods budget that was reduced.
            // This ties in with the budget entries in the controls section. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTTIPOMONTEOMAGGIO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiunge in coda alla testa il tipo di monte omaggio decurtato",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: write the row discount across three fields instead of one. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTSC3CA,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT genera lo sconto riga su 3 campi",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: write fixed-length fields. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTLUNGFIS,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT genera i campi a lunghezza fissa",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append cheque references to the collection records. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTASS,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiunge in coda agli incassi i riferimenti assegni",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append the payment type references. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTINCASSIRIFPAG,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiunge in coda i riferimenti del tipo pagamento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append the payment receipt number to the collections file. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTACCODAIDRAGGRUPPAMENTOINCASSI,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT accoda al file incassi il numero di ricevuta pagamento.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append the commission amount to the collections file. This Descrizione
            // starts with a space, which is stored as written. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTACCODACOMMISSIONIINCASSI,
                Descrizione = " Se l'interfaccia con gestionale utilizza file TXT accoda al file incassi l'importo della commissione.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: generate the collections file in the form its description calls "with
            // the A". Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTINCA,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT genera file incassi con la A",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append canvas references at the end of rows. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTCANCAS,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiungi in coda alle righe i riferimenti del CANVAS",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append the document total to the header. The next entry swaps this total
            // for one net of free goods. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTQUADRATURA,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiunge in coda alla testa il totale documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: put in the header the document total net of free goods instead of the
            // plain total. Per its description, it replaces the value that the entry above
            // appends. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTQUADRATURANETTO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiunge in coda alla testa totale documento al netto degli omaggi al posto del totale documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that marks the back office as the specific system named in its description,
            // default 0. It is a plain 0|1 value like the TXT options around it.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTAS400,
                Descrizione = "Se l'interfaccia con gestionale è AS400",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: put a * before the description of articles on offer. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTOFFERTA,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT per articoli in offerta aggiungere un * prima della descrizione dell'articolo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: put a $ before the description when the row price differs from the list
            // price. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTLISTINO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT se il prezzo assegnato alla riga del documento è diverso dal prezzo di listino aggiungere un $ prima della descrizione dell'articolo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: put a > before the description of canvas free lines. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTCANVASOMAGGIO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT se la riga è un omaggio CANVAS aggiungere un > prima della descrizione dell'articolo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: put an @ before the description of canvas rows. Each of these four
            // prefix flags uses a different symbol, so the marks stay apart in the file.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTCANVASRIGA,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT se la riga è un CANVAS aggiungere una @ prima della descrizione dell'articolo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: add the latitude and longitude where the document was created, if the
            // device allows location. See also the geolocation provider entry in the general
            // section, which defaults to NESSUNO.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTLOCATION,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiungere coordinate latitidune e longitudine di dove è stato generato il documento se il dispositivo permette la localizzazione.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: add the requested price to each document row. This relates to the
            // requested-price input field in the document section, which is off by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTPREZZORICHIESTO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT aggiungere prezzo richiesto su riga documento.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append the scanned barcode to the lot. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTACCODABARCODELOTTO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT accoda al lotto il barcode letto.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append a 0 or 1 flag telling whether the row was taken from a
            // pre-document. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTACCODAPRELEVADAPREDOCUMENTO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT accoda flag 0 o 1 se la riga è stata prelevata da un predocumento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append starting km, ending km and plate. It pairs with the plate and
            // starting-km check in the controls section. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTACCODAKMINIZIALIFINALITARGA,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT accoda KM Iniziali + KM Finali + Targa.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: append the machine code. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTACCODAMACCHINARIO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT accoda CODICE MACCHINARIO.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: export the document date with a time in hh:mm:ss form. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTDATADOCUMENTOORA,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT esporta data documento con ora (hh:mm:ss).",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // TXT option: export 1 or 0 to show whether the customer was over the credit limit
            // when the document was saved. It relates to the credit checks in the controls
            // section. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFILETXTFUORIFIDO,
                Descrizione = "Se l'interfaccia con gestionale utilizza file TXT esporta 1 o 0 per segnalare se il cliente al momento del salvataggio era fuori fido.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag for warehouse import: when the lot code equals the article code, that lot
            // is marked as not sellable. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kCaricoLottoNonVendibile,
                Descrizione = "In import magazzino se codice lotto uguale a codice articolo segna come lotto non vendibile",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that disables only the file conversion during transmission of documents and
            // collections. It is one of the few entries in this section that defaults to 1.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kDisableSoloConversione,
                Descrizione = "Disabilita solo conversione files durante trasmissione documenti e incassi",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: in document export, handle the delivery type, such as morning or
            // afternoon. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kDocumentoConsegnaPomeridiana,
                Descrizione = "In esportazione documento gestisci tipo consegna (mattina, pomeriggio,...)",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: in document export, delete the pre-documents that have been fulfilled.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kDocumentoEvasoEliminaPredocumento,
                Descrizione = "In esportazione documento elimina i predocumenti evasi",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: before sending, issue a global return document. The warehouse section has
            // related entries for which groups the global return includes and whether it deletes
            // rows. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kTrasmissioneDocumentiGeneraResoGlobale,
                Descrizione = "In esportazione documenti emetti documento di reso globale prima dell'invio",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: during transmission, send all the prints produced in one zip file. Default
            // 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kTrasmissioneStampeResult,
                Descrizione = "In trasmissione invio dati invia tutte le stampe prodotte in un file zip",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: produce the mandatory prints during transmission without asking first.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kTrasmissioneStampeObbligatorieNoDomanda,
                Descrizione = "In trasmissione produzione stampe obbligatorie non fare domanda ma genera sempre",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: when GIACSEDE is received, zero all current head-office stock before
            // importing. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kImportGIACSEDEAzzera,
                Descrizione = "In ricezione GIACSEDE azzera tutte le giacenze sede correnti prima di importare",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: when MAGSEDE is received, zero CaricoBox and ScaricoBox before importing.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kImportMAGSEDEAzzera,
                Descrizione = "In ricezione MAGSEDE azzera CaricoBox e ScaricoBox prima di importare",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that writes the ftp.log file, on by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFTPLOG,
                Descrizione = "Scrive il file di log (ftp.log)",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Transfer method, one of three choices. The default is FTPS, which is FTP over TLS.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kTIPOFTP,
                Descrizione = "Tipo ftp da utilizzare",
                Vincolo = "Nativo|Socket|FTPS",
                Valore = "FTPS",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Timeout as free numeric text, default 20. Per its description, -1 means no timeout
            // is set. No unit is given here.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kFTPTimeout,
                Descrizione = "Timeout FTP. Se -1 non viene impostato timeout.",
                Valore = "20",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Maximum number of FTP reconnections in the same context after a stall or dropped
            // connection, default 10. It is stored as text with no Vincolo.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kNMaxRiconnessioneFTP,
                Descrizione = "Numero massimo di riconnessioni FTP nello stesso contesto per blocco o caduta connessione",
                Valore = "10",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // WiFi network name that selects the private FTP connection during the check for
            // archives to receive. It is empty by default and is the last entry with grpFTP.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFTP,
                CHIAVE = kNomeWIFIControlloArchivi,
                Descrizione = "Nome WiFi per impostare FTP connessione privata in controllo archivi da ricevere per emettere documenti",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            #endregion

            #region LAST ACCESS

            // Start of grpLastAccess. It holds the company used at the last access and starts
            // empty, so it records usage rather than offering a choice.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpLastAccess,
                CHIAVE = kDitta,
                Descrizione = "Ultimo Accesso Ditta",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Holds the user of the last login, empty at first. It pairs with the company entry
            // above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpLastAccess,
                CHIAVE = kLogin,
                Descrizione = "Ultimo Accesso Utente",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            #endregion

            #region RICERCHE

            // Start of grpRicerche. App is ANDROID here rather than ALL. Shows customer info when
            // a row is selected, on by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kToastCliente,
                Descrizione = "Visualizzazione info cliente a selezione riga",
                Vincolo = "0|1",
                Valore = "1",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that shows the advanced search panel, off by default. The entry below
            // controls the panel for setting up the advanced search.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaAvanzataVisibile,
                Descrizione = "Visualizzazione panello ricerca avanzata",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the panel for configuring the advanced search, off by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaAvanzataImpostaVisibile,
                Descrizione = "Visualizzazione panello imposta ricerca avanzata",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // Sort order for article search, one of five choices. The default DEFAULT leaves the
            // order to the search itself.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaTipoOrdinamento,
                Descrizione = "Tipo ordinamento ricerca articoli",
                Vincolo = "DEFAULT|DESCRIZIONE|CODICE|GRUPPO_SOTTOGRUPPO_DESCRIZIONE|GRUPPO_SOTTOGRUPPO_CODICE",
                Valore = "DEFAULT",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: in article search, colour the rows for Frequent and Offer items
            // differently. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaColaraRigheDiverse,
                Descrizione = "In ricerca articoli colora righe diverse per Frequenti e Offerte",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: show the characteristics an article belongs to in article search. On by
            // default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaArticoliVisualizzaCaratteristiche,
                Descrizione = "In ricerca articoli visualizza caratteristiche di appartenenza",
                Vincolo = "0|1",
                Valore = "1",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: for frequent articles, show a tag with the number of weeks since the last
            // purchase. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaFrequentiNumberWeeks,
                Descrizione = "In ricerca articoli se frequente visualizza talloncino con numero di settimane dall'ultimo acquisto",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });
            // Default filter type for the code in advanced search. Vincolo lists four symbol
            // choices and the default is the first one, "$".
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaAvanzataTipoFiltroCodice,
                Descrizione = "In ricerca avanzata tipo filtro di default per codice",
                Vincolo = "$|_$|$_|=",
                Valore = "$",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // Default filter type for the description in advanced search. It has the same four
            // symbols and the same default as the code filter above, so the two can be set apart.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaAvanzataTipoFiltroDescrizione,
                Descrizione = "In ricerca avanzata tipo filtro di default per descrizione",
                Vincolo = "$|_$|$_|=",
                Valore = "$",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: in customer search, filter by address. App is ALL, unlike the Android-only
            // entries above. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiIndirizzo,
                Descrizione = "In ricerca clienti filtro per indirizzo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: in customer search, filter by locality. It is the locality counterpart of
            // the address filter above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiLocalita,
                Descrizione = "In ricerca clienti filtro per località",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: show the address in the customer search results. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiVisualizzaIndirizzo,
                Descrizione = "In ricerca clienti visualizza l'indirizzo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: show the locality in the customer search results. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiVisualizzaLocalita,
                Descrizione = "In ricerca clienti visualizza la località",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: show whether a customer is blocked in customer search. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiVisualizzaBloccato,
                Descrizione = "In ricerca clienti visualizza se il cliente è bloccato",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: show the PREDOCUMENTO status in customer search. The entry below narrows
            // that status to the current date.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiVisualizzaStatoPreDocumento,
                Descrizione = "In ricerca clienti visualizza stato PREDOCUMENTO",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: when the pre-document status is shown from the device, check it against
            // today's date. On by default. It only matters when the status entry above is on.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiVisualizzaStatoPreDocumentoDataOdierna,
                Descrizione = "In visualizzazione stato PREDOCUMENTO da dispositivo controlla per data odierna",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // Minimum number of characters, from 1 to 5, before customer search starts. The
            // default 1 searches from the first character typed.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiNCharStartQuery,
                Descrizione = "In ricerca clienti numero minimo di caratteri per far partire la ricerca",
                Vincolo = "1|2|3|4|5",
                Valore = "1",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });
            // Sort order for customer search, eight choices with DEFAULT as the default. Per its
            // description, it applies only to customers shown as cards.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiTipoOrdinamento,
                Descrizione = "Tipo ordinamento ricerca clienti (solo per clienti con schede)",
                Vincolo = "DEFAULT|CODICE|DESCRIZIONE|ZONA_CODICE|ZONA_DESCRIZIONE|LOCALITA_CODICE|LOCALITA_DESCRIZIONE|SEQUENZA",
                Valore = "DEFAULT",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });
            // What opens when a customer is selected in card view on the small screens listed in
            // its description. There are four choices, and the default MENU_OPZIONI shows the
            // options menu.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaClientiSchedeSmallDisplay,
                Descrizione = "In ricerca clienti (solo per clienti con schede e tablet10 verticale,tablet7 e smartphone) alla selezione del cliente apri",
                Vincolo = "MENU_OPZIONI|SCHEDA_CLIENTE|DOCUMENTO_NUOVO|DOCUMENTO_FAST",
                Valore = "MENU_OPZIONI",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });
            // Minimum number of characters, from 1 to 5, before article search starts. It mirrors
            // the customer setting above and also defaults to 1.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaArticoliNCharStartQuery,
                Descrizione = "In ricerca articoli numero minimo di caratteri per far partire la ricerca",
                Vincolo = "1|2|3|4|5",
                Valore = "1",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: start article search only when Enter is pressed instead of while typing.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaArticoliSubmitStartQuery,
                Descrizione = "In ricerca articoli far partire la ricerca con invio",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: search articles by article code only. Default 0. This is the last entry
            // with grpRicerche.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpRicerche,
                CHIAVE = kRicercaArticoliSoloCodice,
                Descrizione = "In ricerca articoli cercare solo per codice articolo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });


            #endregion

            #region DOCUMENTO

            // Start of grpDocumento. 0|1 flag that lets the article description be edited while a
            // document is being issued. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kPermettiModificaDescrizioneArticolo,
                Descrizione = "Abilita modifica descrizione articolo in fase di emissione di un documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: when a document is split, balance the collection. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kSplitDocumentiQuadraIncasso,
                Descrizione = "In fase di split documento quadra incasso",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that enables re-applying a discount to every row of the document. The list
            // of discounts offered for this is a separate entry further down this section.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kRiapplicaScontoRigheDocumento,
                Descrizione = "Abilita riapplica sconto su tutte le righe del documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the quantity field for unit of measure 3 when rows are entered.
            // The key name ends in 2 while the description says unit 3. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputQuantita2,
                Descrizione = "Visualizzazione campo quantità unità misura 3 in inserimento righe documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the quantity field for unit of measure 4. The key name ends in
            // 3, one below the unit number in its description, matching the pattern of the entry
            // above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputQuantita3,
                Descrizione = "Visualizzazione campo quantità unità misura 4 in inserimento righe documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the price field when rows are entered. On by default, unlike the
            // extra quantity fields above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputPrezzo,
                Descrizione = "Visualizzazione campo prezzo in inserimento righe documento",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the requested-price field, off by default. The TXT export flag
            // for the requested price in the FTP section relates to it.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputPrezzoRichiesto,
                Descrizione = "Visualizzazione campo prezzo richiesto in inserimento righe documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the discount field when rows are entered. On by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputSconto,
                Descrizione = "Visualizzazione campo sconto in inserimento righe documento",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });



            // 0|1 flag that shows the row notes field. On by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputNote,
                Descrizione = "Visualizzazione campo note riga in inserimento righe documento",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the lot field. On by default. The lot checks in the controls
            // section rely on a lot being entered.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputLotto,
                Descrizione = "Visualizzazione campo lotto in inserimento righe documento",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the variant 1 field in sales rows. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputVariante1,
                Descrizione = "Visualizzazione campo variante 1 in inserimento righe documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the variant 2 field in sales rows. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputVariante2,
                Descrizione = "Visualizzazione campo variante 2 in inserimento righe documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that shows the variant 1 field in warehouse document rows. It is separate
            // from the sales flag above so each kind of document can differ.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputMagaVariante1,
                Descrizione = "Visualizzazione campo variante 1 in inserimento righe documento magazzino",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the variant 2 field in warehouse document rows. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInputMagaVariante2,
                Descrizione = "Visualizzazione campo variante 2 in inserimento righe documento magazzino",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that shows the totals panel in the document rows screen. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kTotaliVisibiliRighe,
                Descrizione = "Visualizzazione panello totali in righe documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that shows the totals panel in article selection. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kTotaliVisibiliArticoli,
                Descrizione = "Visualizzazione panello totali in selezione articoli per documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that shows the totals panel in canvas selection. It completes the set of
            // three totals-panel flags.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kTotaliVisibiliCanvas,
                Descrizione = "Visualizzazione panello totali in selezione canvas per documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that assigns the price from the last sale when that price is not 0. Default
            // 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kUltimoPrezzo,
                Descrizione = "Assegna il prezzo dell'ultima vendita se diverso da 0",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: within the same document, give a row the price of the last sale of the
            // same article when its unit price is 0. Default 0. It works inside one document,
            // unlike the flag above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kAssegnaUltimoPrezzoInDocumento,
                Descrizione = "Assegna il prezzo dell'ultima vendita all'interno dello stesso documento a parità di articolo se prezzo unitario = 0",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that always asks for confirmation before a document is saved. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kRichiestaConfermaSalvataggioDocumento,
                Descrizione = "Richiedi sempre conferma salvataggio documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // 0|1 flag that adds discounts from the RIASSEGNASCONTI table when a document is
            // saved. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kChkRiassegnaSconti,
                Descrizione = "Inserisce sconti da tabella RIASSEGNASCONTI al salvataggio documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that asks for confirmation when a document split by assignee is saved. It
            // defaults to 1, unlike the general confirmation flag above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kRichiestaConfermaSalvataggioCessionari,
                Descrizione = "Richiedi sempre conferma salvataggio documento con suddivisione cessionari",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // How customer discounts combine with article discounts: never, before, after, or
            // before or after only on the base list. The default MAI keeps them apart.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kSommaScontiClienteArticoli,
                Descrizione = "Somma sconti cliente a sconti articolo",
                Vincolo = "MAI|PRIMA|DOPO|PRIMA_SOLO_LISTINO_BASE|DOPO_SOLO_LISTINO_BASE",
                Valore = "MAI",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // 0|1 flag that applies the custom price list discount even when that discount is 0 or
            // empty. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kScontoAssegnaScontoListinoZeroOVuoto,
                Descrizione = "Assegna sconto listino personalizzato anche quando lo sconto è a 0 o vuoto",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that assigns the article discount only when there is no custom price list.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kScontoListinoBase,
                Descrizione = "Assegna sconto articolo solo se non c'è il listino personalizzato",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that blocks price changes when articles are entered. Default 0. The
            // document code lists in the controls section can override this per document.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioPrezzo,
                Descrizione = "Blocca cambio prezzo in inserimento articoli",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that blocks discount changes when articles are entered. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioSconto,
                Descrizione = "Blocca cambio sconto in inserimento articoli",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that blocks typing a discount by hand but still allows choosing one from
            // the discount list. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioScontoManuale,
                Descrizione = "Blocca cambio sconto in inserimento articoli ma selezione da lista sconti",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that blocks changes to a discount given as an amount. It relates to the
            // amount discount setting further down this section.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioScontoImporto,
                Descrizione = "Blocca cambio sconto a importo in inserimento articoli",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that blocks typing a price by hand but allows choosing a price from the
            // price lists. It mirrors the manual discount block above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioPrezzoManuale,
                Descrizione = "Blocca cambio prezzo manuale ma abilita selezione prezzo da listini",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that blocks price and discount changes when the price is 0. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioPrezzoScontoPrezzo0,
                Descrizione = "Blocca cambio prezzo e sconto se prezzo = 0",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that blocks price and discount changes when the minimum list price is 0.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioPrezzoScontoListinoMinimo0,
                Descrizione = "Blocca cambio prezzo e sconto se listino minimo = 0",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: after FTP transmission, also send the document to the cloud service named
            // in its description. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kTrasmettiDocumentoAlCloud,
                Descrizione = "Dopo la trasmissione FTP del documento invia il documento al CLOUD ZippyInfinity",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that blocks changing the payment in a document. Default 0. The entry that
            // follows lists the payment codes exempt from the unlock code.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioPagamento,
                Descrizione = "Blocca cambio pagamento in documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //esclusioni per sblocco cambio pagamento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kCodiciPagamentoSbloccoBloccoCambioPagamento,
                Descrizione = "Codici pagamento separati da ; che escludono la richiesta del codice sblocco pagamento qualora abilitato il blocco",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that prevents editing pre-documents managed from the device. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDisabilitaModificaPredocumento,
                Descrizione = "Disabilita modifica predocumento gestiti da dispositivo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that limits a change of document code to the customer's usual documents.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioDocumentoSuDocumentiAbituali,
                Descrizione = "Blocca cambio codice documento ai solo documenti abituali del cliente",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: payment changes are blocked until an unlock code is given. The payment
            // code list above is exempt from that request.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoCambioPagamentoCodiceSblocco,
                Descrizione = "Blocca cambio pagamento in documento con richiesta codice sblocco per abilitare la funzionalità",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that opens the variant grid directly when articles are entered. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kApriGrigliaVarianti,
                Descrizione = "In inserimento articoli apri direttamente griglia varianti",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that does not allow the further sales unit to be split into fractions.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kQtaUlteNonFraz,
                Descrizione = "Non permette di frazionare l'unità di vendita ulteriore",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that proposes the full amount to collect when a document is collected. The
            // statement-of-account section has a matching flag.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kIncassoTotaleIncassareDocumento,
                Descrizione = "In fase di incasso proponi importo totale da incassare su documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Assignee handling mode, either ARTICOLI or CLIENTE, with ARTICOLI as the default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kCessionarioModalitaGestione,
                Descrizione = "Modalità gestione cessionario",
                Vincolo = "ARTICOLI|CLIENTE",
                Valore = "ARTICOLI",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Which quantity is typed in the fast document: the main quantity or the further unit.
            // QUANTITA is the default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDocumentoFastQtaInput,
                Descrizione = "Documento Fast tipo quantità da digitare",
                Vincolo = "QUANTITA|ULTERIORE",
                Valore = "QUANTITA",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Collect payment when the document is saved: never, always, or ask. The default MAI
            // leaves collection to a separate step.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDocumentoIncassoContestuale,
                Descrizione = "Incasso contestuale al salvataggio del documento",
                Vincolo = "MAI|SEMPRE|CHIEDERE",
                Valore = "MAI",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables the price field when a custom price list applies. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDisablePrezzoFromListinoCustom,
                Descrizione = "Disabilita prezzo quando c'è un listino personalizzato",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables the discount field when a custom list applies to the
            // discount. It is the discount twin of the entry above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDisablePrezzoFromListinoCustomSconto,
                Descrizione = "Disabilita sconto quando c'è un listino personalizzato per sconto",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables collection on the document. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDisableIncassoSuDocumento,
                Descrizione = "Disabilita incasso su documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: when an offer exists, apply its price and discount and disable both
            // fields. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kApplicaSempreOfferta,
                Descrizione = "Quando c'è un'offerta applica il prezzo e lo sconto dell'offerta e disabilita prezzo e sconto",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that treats a promotion inside a price list as an offer. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kPromozioniListinoComeOfferte,
                Descrizione = "Quando c'è una promozione in listino indicare come offerta",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: when an offer is applied after a prompt, always disable the price and
            // discount fields. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDisabilitaPrezzoScontoInApplicaOfferta,
                Descrizione = "Quando viene applicata un'offerta (con domanda) disabilita sempre campo prezzo e sconto",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that leaves custom price lists and offers out of the margin calculation. On
            // by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kCalcMarginalitaEsclusoListiniPersOfferte,
                Descrizione = "Calcola marginalità escludendo listini personalizzati e offerte",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that leaves promotions out of the margin calculation, counting both offers
            // and promotions built into price lists. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kCalcMarginalitaEsclusoPromozioni,
                Descrizione = "Calcola marginalità escludendo le promozioni intese come offerte o promozioni generate e incluse in listini",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Article group codes separated by ;. When a generated promotion exists, these groups
            // block the price and offer a choice among the available lists. Empty by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kGruppiBloccaSceltaPrezzoSuPromozioniGenerate,
                Descrizione = "Codici gruppo articoli separati da ; che bloccano il prezzo e abilitano scelta tra listini disponibili quando c'è una promozione generata",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that leaves custom lists and offers out of the minimum list check. On by
            // default, the same as the margin flag above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kCalcListinoMinimoEsclusoListiniPersOfferte,
                Descrizione = "Calcola controllo listino minimo escludendo listini personalizzati e offerte",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that recalculates the row margin on every change during entry. On by
            // default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kCalcMarginalitaRigaEnable,
                Descrizione = "Calcola marginalità riga ad ogni cambiamento di inserimento",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the row margin in full row entry. On by default. The key name
            // contains an accented letter.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDisplayMarginalitàInserimentoRiga,
                Descrizione = "Se impostato a SI visualizza marginalità riga in inserimento riga completo",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the frequent marker in the row header during full row entry.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDisplayFrequenteTestataInserimentoRiga,
                Descrizione = "Visualizza frequente in testata riga in inserimento riga completo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that turns off formatting of quantity, further quantity and price in full
            // row entry. App is ANDROID here.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDisableFormatInputNumber,
                Descrizione = "Disabilita formattazione in inserimento riga completo per i dati numerici (QTA,QTAULTE,PREZZO)",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that also checks REFERENZE against the customer header. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kControllaReferenzeIntestazione,
                Descrizione = "Controlla REFERENZE anche su intestazione cliente",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that enables discounts given as an amount. Default 0. The amount discount
            // block above applies once this is on.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kGestioneScontoImporto,
                Descrizione = "Gestione sconto ad importo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Text added before the print name. Per its description, @T@, @A@, @YY@ and @YYYY@
            // stand for document type, agent code and the two-digit or four-digit year. The empty
            // default adds nothing.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kPrefissoStampa,
                Descrizione = "Prefisso @T@=tipo documento @A@=codice agente @YY@=anno a 2 cifre @YYYY@=anno a 4 cifre",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Text added after the print name, with the same tags as the prefix above. The empty
            // default adds nothing.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kSuffissoStampa,
                Descrizione = "Suffisso @T@=tipo documento @A@=codice agente @YY@=anno a 2 cifre @YYYY@=anno a 4 cifre",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // VAT code for free goods without VAT recharge. It is empty by default and has no
            // Vincolo.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kCodIvaOo,
                Descrizione = "Codice iva per omaggio senza rivalsa iva",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //codici pagamento che provocano l'incasso totale del documento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kPagamentiIncassoAutomatico,
                Descrizione = "Codici pagamento separati da; che incassano totalmente l'importo del documento",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //codici documento che provocano l'incasso totale del documento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDocumentiIncassoAutomatico,
                Descrizione = "Codici documento separati da; che incassano totalmente l'importo del documento",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //codici documento che non devono permettere il cambio in riservato
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDocumentiEscludiRiservati,
                Descrizione = "Codici documento separati da; che escludono la possibilità di selezionare riservati",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //lista sconti riapplica
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kListaScontiRiapplica,
                Descrizione = "Sconti separati da ; per riapplicare lo sconto su tutte le righe del documento",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //password per sbloccare emissione documento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kPasswordEmissioneDocumenti,
                Descrizione = "Password sblocco emissione documenti",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //ordinamento righe documento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kOrdinamentoRigheDocumento,
                Descrizione = "Ordinamento righe documento secondo immissione",
                Vincolo = "ASC|DESC",
                Valore = "ASC",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //blocca emissione documenti con numerazione e invii > 1 settimana
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoEmissioneDocInvioSettimanale,
                Descrizione = "Blocca emissione documenti per presenza documenti non inviati ogni x giorno della settimana. Se 0 non impostato; 1=Lunedì - 2=Martedì...7=Domenica",
                Vincolo = "0|1|2|3|4|5|6|7",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //blocca emissione documenti con numerazione e invii > giorno prec
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoEmissioneDocGGPrec,
                Descrizione = "Blocca emissione documenti se sono presenti documenti del giorno precedente non inviati",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: when the previous-day block is on, transmissions open without asking for
            // the unlock password. It only matters when the previous-day flag set just above is 1.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoEmissioneDocGGPrecNoPasswordPerTrasmissione,
                Descrizione = "Se è stato impostato 'Blocca emissione documenti se sono presenti documenti del giorno precedente non inviati.' in apertura trasmissioni non richiedere la password di sblocco.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //blocca emissione documenti con numerazione e invii > ho archivi da ricevere
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoEmissioneArchiviDaRicevere,
                Descrizione = "Blocca emissione documenti se sono presenti degli archivi da ricevere",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //blocca emissione documenti con anagrafica cliente non valida secondo configurazione
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kBloccoEmissioneClientiConfigurazione,
                Descrizione = "Blocca emissione documento se anagrafica cliente non valida secondo la configurazione esposta in CONF_ANAGRAFE.XML",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //listino da utilizzare per scarico monte omaggio
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kListinoMonteOmaggio,
                Descrizione = "Listino per decurtare il prezzo dal monte omaggi. Se 0 continua a decurtare il prezzo del listino impostato.",
                Vincolo = "0|1|2|3|4|5|6|7|8|9",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //listino base da utilizzare per il controllo listino minimo se il prezzo applicato risultante dalla ricerca nei listini personalizzati e il listino associato al cliente è pari a 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kListinoBasePrezzo0,
                Descrizione = "Listino base da utilizzare se il prezzo applicato risultante dalla ricerca nei listini personalizzati e il listino associato al cliente è pari a 0. Se 0 non tiene in considerazione questa configurazione.",
                Vincolo = "0|1|2|3|4|5|6|7|8",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //riapplica prezzi e sconti da pre documento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kRiapplicaPrezzoPreDocumento,
                Descrizione = "Riapplica prezzi e sconti in fase di immportazione righe da pre documento inserito da sistema.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that re-applies prices and discounts when rows are imported from a
            // pre-document sent by the back office. The entry above covers pre-documents entered
            // by the system, so the two sources are set separately.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kRiapplicaPrezzoPreDocumentoGestionale,
                Descrizione = "Riapplica prezzi e sconti in fase di immportazione righe da pre documento inviato da gestionale.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //recupero numero documento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kRecuperoNumeroDocumento,
                Descrizione = "Permette in fase di eliminazione di ultimo numero documento di recuperare il progressivo.",
                Vincolo = "0|1",
                Valore = "1",//il default deve essere 1
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // 0|1 flag that starts document rows with a quantity of 0. Its key constant begins
            // with an uppercase K, unlike the other keys. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = KInizializzaRigaZero,
                Descrizione = "Inizializza riga documento con quantità a 0.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: when a document is printed, join the description and the row notes.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kSTDocumentoConcatenaDescrizioneNote,
                Descrizione = "In stampa documento concatena descrizione e note riga.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that allows the valuation type to be changed in a sales document. Default
            // 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kModificaTipovalorizzazione,
                Descrizione = "Permetti in emissione documento di vendita di modificare il tipo di valorizzazione.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that allows the customer's VAT exemption code to be changed in a sales
            // document. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kModificaEsenzioneIvaCliente,
                Descrizione = "Permetti in emissione documento di vendita di modificare il codice esenzione iva del cliente.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // When custom price lists are checked for validity: never, against the delivery date,
            // or against today's date. MAI is the default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kVerificaValiditaListiniPersonalizzati,
                Descrizione = "Verifica validità listini personalizzati",
                Vincolo = "MAI|DATA_CONSEGNA|DATA_CORRENTE",
                Valore = "MAI",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that locks the delivery date once the document has rows. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kDisabilitaDataConsegnaConRigheDocumento,
                Descrizione = "Se ci sono delle righe nel documento disabilita modifica data consegna.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: insert fixed expense rows when a document starts and block adding those
            // articles by hand. Per its description, it also skips the stock and lot checks for
            // them.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kRigheSpeseInInizializza,
                Descrizione = "Inserisci righe di spese fisse in fase iniziale di inserimento documento e non permettere l'inserimento di questi articoli manualmente ed esclude controlli di giacenza e lotto.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that asks for confirmation when the sales reason of an article being
            // entered changes. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kConfermaCambioCausaleVendita,
                Descrizione = "In inserimento articolo in documento al cambio causale di vendita richiedi conferma",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: a fully free line does not reduce the free goods budget. This relates to
            // the budget entries in the controls section.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kOmaggioTotaleNoMonteOmaggi,
                Descrizione = "In movimentazione monteomaggi non scaricare il monte omaggi nel caso di omaggio totale",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // Send the document to the head office automatically when it is saved: never, always,
            // or ask. MAI is the default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kInvioAutomaticoDocumentoVersoSede,
                Descrizione = "Al salvataggio del documento invia in automatico verso sede",
                Vincolo = "MAI|SEMPRE|CHIEDERE",
                Valore = "MAI",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Document codes separated by ; that limit the automatic sending above to these codes.
            // Empty by default. This is the last entry with grpDocumento.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpDocumento,
                CHIAVE = kCodiciDocumentoInvioAutomaticoDocumentoVersoSede,
                Descrizione = "Al salvataggio del documento invia in automatico verso sede ma solo i codici di documento configurati separati da ;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            #endregion

            #region GENERALE

            // Start of grpGenerale. 0|1 flag that generates the consolidated document
            // automatically after saving. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kDOCCONSOLIDATO,
                Descrizione = "Genera documento consolidato in automatico dopo salvataggio",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // 0|1 flag that resets the counters automatically on the first day of the year.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kAzzeramentoAutomaticoContatori,
                Descrizione = "Azzeramento automatico contatori primo giorno dell'anno",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that uses bulk insertion into the database when data is imported. Default
            // 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kInsertMassivoImport,
                Descrizione = "Inserimento massivo dei dati nel data base quando si effettua import dei dati",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows only the customers on the visit route. The next entry narrows
            // the list further.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kGestioneGiro,
                Descrizione = "Visualizza solamente i clienti del giro visita",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows only route customers not yet served today. It builds on the
            // route flag above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kGestioneGiroEvaso,
                Descrizione = "Visualizza solamente i clienti del giro visita non evasi nel giorno corrente",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the cart in the article list. It is on by default, which is
            // unusual in this section.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kGestioneCarrello,
                Descrizione = "Visualizza carrello in lista articoli in inserimento e gestione documento",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // How the app update download is announced: a message with a request, or a message
            // only. App is ANDROID here.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kAvvisoDownloadAggiornamentoApp,
                Descrizione = "Tipo avviso download nuovo aggiornamento app",
                Vincolo = "Messaggio + Richiesta|Solo Messaggio",
                Valore = "Messaggio + Richiesta",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // What happens with text prints: always print, always open, send by mail, or ask. The
            // default asks the user each time.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kReportTxtApriStampa,
                Descrizione = "In stampe txt (testo) richiesta stampa file",
                Vincolo = "Stampa sempre|Apri file sempre|Invia Mail|Richiedi se stampare o aprire il file",
                Valore = "Richiedi se stampare o aprire il file",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            //visualizza solo report preferiti
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kStampeVisualizzaReportPreferiti,
                Descrizione = "Nella funzione stampe visualizza solo stampe preferite",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            //visualizza solo report fine giornata selezionati
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kReportFineGiornataVisualizzaSelezionati,
                Descrizione = "Nella funzione configura report fine giornata visualizza solo stampe selezionate",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //espandi lista articoli con varianti
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kEspandiArticoliConVarianti,
                Descrizione = "Nel caricamento della lista articoli espande l'elenco con le varianti",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //visualizza prodotti frequenti intestazione cliente anche per destinazione
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kVisualizzaFrequentiIntestperDestinazione,
                Descrizione = "Visualizza i prodotti frequenti dell'intestazione cliente anche per selezione destinatario",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //impostazione label ricarico margine

            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kEtichettaRicaricoMargine,
                Descrizione = "Etichetta ricarico margine",
                Valore = "Ricarico",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // How markup and margin are calculated: RICARICO, MARGINALITA or FATTORE_K. The label
            // in the entry above only sets the text shown.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kTipoRicaricoMargine,
                Descrizione = "Tipo di calcolo ricarico margine",
                Vincolo = "RICARICO|MARGINALITA|FATTORE_K",
                Valore = "RICARICO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Price list used for the markup and margin calculation. It defaults to Listino9, like
            // the minimum price list in the controls section.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kNumeroListinoRicaricoMargine,
                Descrizione = "Numero listino sul quale effettuare il calcolo ricarico margine",
                Vincolo = "Listino1|Listino2|Listino3|Listino4|Listino5|Listino6|Listino7|Listino8|Listino9",
                Valore = "Listino9",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that shows the agent notes message at login. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kDisplayNoteAgenteMenu,
                Descrizione = "Visualizza messaggio note agente al login",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: when a Bluetooth printer is set up, list all paired devices, not only
            // printers. App is ANDROID here.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kBluetoothAllDevice,
                Descrizione = "In configurazione stampante bluetooth visualizza tutti i device associati e non solo quelli di tipo stampante",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that includes the IMMAGINI folder in the backup. On by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kBackupImmagini,
                Descrizione = "In backup Zippy esegui backup della cartella IMMAGINI",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // What statistics count as the document total: the full total, the taxable amount, or
            // the taxable amount without free goods. The default is IMPONIBILE_DOCUMENTO.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kStatisticheTotaleDocumento,
                Descrizione = "In statistiche riporta il totali dei documenti intesi come",
                Vincolo = "TOTALE_DOCUMENTO|IMPONIBILE_DOCUMENTO|IMPONIBILE_ESCLUDI_OMAGGI",
                Valore = "IMPONIBILE_DOCUMENTO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Which total the visit report uses, with two choices. Its default TOTALE_DOCUMENTO
            // differs from the statistics default above, so the two figures can differ.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kStampaRapportoVisiteTotaleDocumento,
                Descrizione = "In stampa rapporto visite riporta il totali dei documenti intesi come",
                Vincolo = "TOTALE_DOCUMENTO|IMPONIBILE_DOCUMENTO",
                Valore = "TOTALE_DOCUMENTO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that lets the user change the vehicle plate. It relates to the plate and km
            // check in the controls section.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kModificaTargaAutomezzo,
                Descrizione = "Permetti modifica targa automezzo da utente",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //identifica i documenti inviati più vecchi di n mesi da eliminare durante l'accesso al sistema se 0 non vengono eliminati
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kEliminaDocumentiInviatiAutomatico,
                Descrizione = "Elimina definitivamente documenti inviati più vecchi di n mesi durante l'accesso al sistema (se 0 non vengono eliminati)",
                Vincolo = "0|1|2|3|4|5|6|7|8|9|10|11|12",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Location provider: none, network, GPS, or GPS and network. The default NESSUNO turns
            // location off, which leaves the coordinates export option without data.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpGenerale,
                CHIAVE = kProviderGeolocalizzazione,
                Descrizione = "Provider Geolocalizzazione",
                Vincolo = "NESSUNO|NETWORK|GPS|GPS_NETWORK",
                Valore = "NESSUNO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });



            #endregion

            #region CLIENTI

            //creazione nuovo cliente con stato blocco
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kClienteNuovoIntestazioneBloccato,
                Descrizione = "Creazione nuovo cliente INTESTAZIONE con stato bloccato",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: create a new DESTINAZIONE customer as blocked. Default 0, while the header
            // entry just above defaults to 1.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kClienteNuovoDestinazioneBloccato,
                Descrizione = "Creazione nuovo cliente DESTINAZIONE con stato bloccato",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            //verifica se la p.iva di un nuovo cliente è già presente in anagrafica
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kClienteNuovoCheckPartitaIvaExist,
                Descrizione = "Creazione nuovo cliente verifica esistenza partita iva in una anagrafica già esistente",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //creazione nuova trattativa con stato blocco
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kTrattativaNuovoIntestazioneBloccato,
                Descrizione = "Creazione nuova trattativa INTESTAZIONE con stato bloccato",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: create a new DESTINAZIONE negotiation as blocked. It defaults to 1, unlike
            // the matching customer destination entry.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kTrattativaNuovoDestinazioneBloccato,
                Descrizione = "Creazione  nuova trattativa DESTINAZIONE con stato bloccato",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //destinazione 01 obbligatoria alla creazione del nuovo cliente
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kDestinazioneObbligatoriaClienteNuovo,
                Descrizione = "Alla creazione del nuovo cliente richiedi la destinazione 01 obbligatoria",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //creazione nuovo cliente documento abituale
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kClienteNuovoDocumentoAbituale,
                Descrizione = "Creazione nuovo CLIENTE documento abituale",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //creazione nuovo cliente codice pagamento
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kClienteNuovoCodicePagamento,
                Descrizione = "Creazione nuovo CLIENTE codice pagamento",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //creazione nuovo cliente importo fido
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kClienteNuovoImportoFido,
                Descrizione = "Creazione nuovo CLIENTE importo fido",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //filtra lista clienti per codice agente
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpClienti,
                CHIAVE = kFiltroClientiForLogin,
                Descrizione = "Filtra lista clienti per codice agente login",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            #endregion

            #region IMMAGINI
            // Start of grpIMMAGINI. 0|1 flag that shows an article preview image in lists. Default
            // 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpIMMAGINI,
                CHIAVE = kListeImmagini,
                Descrizione = "Visualizza immagine anteprima articolo in liste",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that shows the customer image or logo in search lists with views. Default
            // 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpIMMAGINI,
                CHIAVE = kListeImmaginiClienti,
                Descrizione = "Visualizza immagine/logo cliente in lista ricerca con viste",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that shows canvas preview images in lists. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpIMMAGINI,
                CHIAVE = kListeImmaginiCanvas,
                Descrizione = "Visualizza immagine anteprima canvas in liste",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag that shows article preview images in a canvas order. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpIMMAGINI,
                CHIAVE = kListeImmaginiCanvasArticoli,
                Descrizione = "Visualizza immagine anteprima articoli in ordine canvas",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Base location where images are stored, given as a fixed default value. It has no
            // Vincolo. The download flag below relies on it when an image is missing locally.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpIMMAGINI,
                CHIAVE = kUrlImmaggini,
                Descrizione = "URL dove risiedono le immagini",
                Valore = "http://www.images-host.example/ze-immagini-demo",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // How the article image file name is built: the code alone or the code with one or
            // both variants. Per its description, a missing combined image falls back to the
            // code-only name.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpIMMAGINI,
                CHIAVE = kFormatoImmagineArticolo,
                Descrizione = "Formato immagine articolo (quando non viene trovata l'immagine con la combinazione viene ricercata l'immagine con il codice dell'articolo)",
                Vincolo = "CODICE|CODICE + VARIANTE1|CODICE + VARIANTE2|CODICE + VARIANTE1 + VARIANTE2",
                Valore = "CODICE",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // Image file extension, one of jpg, png, gif or bmp. Default jpg. Together with the
            // naming format above, it gives the file name looked up.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpIMMAGINI,
                CHIAVE = kEstensioneImmagineArticolo,
                Descrizione = "Estensione immagine articolo",
                Vincolo = "jpg|png|gif|bmp",
                Valore = "jpg",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that always downloads an image from the base location when it is not found
            // locally. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpIMMAGINI,
                CHIAVE = kDownloadImageFromUrl,
                Descrizione = "Scarica sempre immagine da url nella lista degli articoli se non viene trovata in locale",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            #endregion

            #region EXPORT
            // Date format for export files, with eighteen choices. The default GG/MM/AA, read by
            // the usual Italian letters for day, month and year, gives day/month/two-digit year
            // with slashes.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpEXPORT,
                CHIAVE = kFormatoDataExport,
                Descrizione = "Formato data nel file export",
                Vincolo = "MM/GG/AAAA|MM-GG-AAAA|MMGGAAAA|GG/MM/AAAA|GG-MM-AAAA|GGMMAAAA|AAAA/MM/GG|AAAA-MM-GG|AAAAMMGG|MM/GG/AA|MM-GG-AA|MMGGAA|GG/MM/AA|GG-MM-AA|GGMMAA|AA/MM/GG|AA-MM-GG|AAMMGG",
                Valore = "GG/MM/AA",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            #endregion

            #region DECIMALS NUMBER

            //numero decimali numeri
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = "NumeroDecimali",
                CHIAVE = "NumeroDecimali",
                Descrizione = "Numero Decimali",
                Vincolo = "0|1|2|3|4|5|6|7|8|9",
                Valore = "2",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // The first entry of this group, just above, uses the literal "NumeroDecimali" for
            // both group and key, while this entry keeps the literal group but uses a constant
            // key. Quantity decimals range from 0 to 9 with a default of 2.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = "NumeroDecimali",
                CHIAVE = kNumeroDecimaliQta,
                Descrizione = "Numero Decimali QTA",
                Vincolo = "0|1|2|3|4|5|6|7|8|9",
                Valore = "2",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Decimals for prices, 0 to 9, default 2. It uses the same literal group string as the
            // rest of this set.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = "NumeroDecimali",
                CHIAVE = kNumeroDecimaliPrezzi,
                Descrizione = "Numero Decimali Prezzi",
                Vincolo = "0|1|2|3|4|5|6|7|8|9",
                Valore = "2",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Decimals for discounts, 0 to 9, default 2. This is the last of the four decimals
            // entries.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = "NumeroDecimali",
                CHIAVE = kNumeroDecimaliSconti,
                Descrizione = "Numero Decimali Sconti",
                Vincolo = "0|1|2|3|4|5|6|7|8|9",
                Valore = "2",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            #endregion

            #region CausaliDocumento
            // Start of grpCausaliDocumento. 0|1 flag that enables the sale reason. It is on by
            // default, like every reason flag in this group.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCausaliDocumento,
                CHIAVE = kCausaleVenditaAbilitata,
                Descrizione = "Causale Vendita Abilitata",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that enables the return reason, on by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCausaliDocumento,
                CHIAVE = kCausaleResoAbilitata,
                Descrizione = "Causale Reso Abilitata",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that enables the replacement reason, on by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCausaliDocumento,
                CHIAVE = kCausaleSostitutoAbilitata,
                Descrizione = "Causale Sostituito Abilitata",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that enables the free goods reason, on by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCausaliDocumento,
                CHIAVE = kCausaleOmaggioMerceAbilitata,
                Descrizione = "Causale Omaggio Merce Abilitata",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that enables the fully free reason, on by default. This is the last entry
            // with grpCausaliDocumento.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCausaliDocumento,
                CHIAVE = kCausaleOmaggioTotaleAbilitata,
                Descrizione = "Causale Omaggio Totale Abilitata",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            #endregion
            #region FUNZIONI_MAIL
            // Start of grpEMAIL. Holds the company e-mail address, empty by default and with no
            // Vincolo.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpEMAIL,
                CHIAVE = kEMailDitta,
                Descrizione = "Indirizzo e-mail ditta",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that sets the mail app named in its description as the default for sending
            // e-mail. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpEMAIL,
                CHIAVE = kSetGmailAppDefault,
                Descrizione = "Imposta GMail come app di default per inviare e-mail",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Subject used when documents are sent by e-mail. Per its description, tags such as
            // @cliente and @numerodocumento stand for document data. The default is plain text
            // with no tags.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpEMAIL,
                CHIAVE = kOggettoMailInvioDocumenti,
                Descrizione = "Oggetto invio e-mail documenti generico (tag formattazione: @cliente = codice e descrizione cliente | @datadocumento = data emissione documento (dd/MM/yyyy) | @dataconsegna = data consegna merce (dd/MM/yyyy) | @codicedocumento = codice documento | @numerodocumento = numero del documento)",
                Valore = "Invio documento",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Body of the e-mail, using the same tags as the subject above. The default is one
            // plain sentence with no tags.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpEMAIL,
                CHIAVE = kCorpoMailInvioDocumenti,
                Descrizione = "Corpo invio e-mail documenti generico (tag formattazione: @cliente = codice e descrizione cliente | @datadocumento = data emissione documento (dd/MM/yyyy) | @dataconsegna = data consegna merce (dd/MM/yyyy) | @codicedocumento = codice documento | @numerodocumento = numero del documento)",
                Valore = "Il documento è in allegato alla e-mail.",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that opens the file before the document is sent by e-mail. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpEMAIL,
                CHIAVE = kEmailDocumentoApriFile,
                Descrizione = "Prima di inviare il documento per e-mail aprire il file",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            #endregion
            #region ESTRATTO CONTO
            // Start of grpESTRATTOCONTO. 0|1 flag that blocks choosing which items to close in the
            // statement of account. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kBloccoSelezionaPartiteEstrattoConto,
                Descrizione = "Blocca la selezione delle partite da chiudere in estratto conto",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that proposes the full amount to collect. It matches the document-level
            // flag in the document section.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kIncassoTotaleIncassare,
                Descrizione = "In fase di incasso proponi importo totale da incassare",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that blocks partial collection. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kBloccoIncassoParziale,
                Descrizione = "Blocca incasso parziale",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that selects the statement of account by destination. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kEstrattoContoDestinazione,
                Descrizione = "Seleziona estratto conto per destinazione",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Days to exclude for collecting items with mandatory references, separated by ;. Per
            // its description, the keywords NORETROATTIVA, SOLOFERIALI and NOFESTIVI or ggmm dates
            // are allowed, so 0101 means the first of January. Empty by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kGiorniValutaEsclusiIncassoRiferimentiObbligatori,
                Descrizione = "Giorni da escludere per incasso titoli con riferimenti obbligatori separati da ;. Utilizzare NORETROATTIVA,SOLOFERIALI,NOFESTIVI, o ggmm da escludere(Es. 0101, 0106, 2506)",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Days of payment delay allowed for cheques, as numeric text. Per its description, 0
            // turns it off. The next entry counts from the current date instead.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kGiorniRitardoPagamenti,
                Descrizione = "Giorni ritardo pagamenti con assegno.Se 0 non è gestito.",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // The same cheque delay, counted from the current date. Per its description, 0 turns
            // it off, so both settings are off by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kGiorniRitardoPagamentiDaDataCorrente,
                Descrizione = "Giorni ritardo pagamenti con assegno a partire dalla data corrente.Se 0 non è gestito.",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Document codes separated by ; that are left out of collection. The empty default
            // excludes none.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kEscludiDocumentidaIncasso,
                Descrizione = "Codici documento da escludere nell'incasso separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Document codes left out of collection only when the document date is in the previous
            // month. This narrows the list above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kEscludiDocumentidaIncassoMesePrecedente,
                Descrizione = "Codici documento da escludere nell'incasso con data documento mese precedente separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that enables the anti-money-laundering block. The maximum cash amount
            // further down applies only when this is on.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kIncassoLeggeAntiriciclaggio,
                Descrizione = "Blocca legge antiriciclaggio",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Sort order of the statement rows, ASC or DESC, with ASC as the default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kTipoOrdinamentoEC,
                Descrizione = "Ordinamento righe estratto conto",
                Vincolo = "ASC|DESC",
                Valore = "ASC",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // 0|1 flag that moves due dates from documents issued on the device to the top of the
            // list. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kScadenzeZippyTop,
                Descrizione = "In estratto conto posiziona in alto alla lista le scadenze generate da documenti emessi con Zippy",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // 0|1 flag that blocks cyclic collection and forces it to start from the oldest due
            // date. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kBloccoIncassoCiclicoPartitaVecchia,
                Descrizione = "Blocca incasso da estratto conto con incasso ciclico e a partire dalla scadenza più vecchia",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // Maximum cash collection as numeric text, default 1000. Per its description, it only
            // counts when the anti-money-laundering flag above is on.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kImportoMassimoIncassoContanti,
                Descrizione = "Importo massimo incassi contanti (solo se abilitato Incasso legge antiriciclaggio)",
                Valore = "1000",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that enables tracking of deposited collections. Per its description,
            // collections must then be marked as deposited or not before the list can be sent.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kGestioneVersamentoIncassi,
                Descrizione = "Gestione versamento incassi. Se selezionata dopo aver incassato si deve gestire l'incasso versato e non per poter inviare al gestionale la lista.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: with deposit tracking on, also export collections that were not deposited,
            // marking those rows with N.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kExportVersamentoIncassiNonIncassati,
                Descrizione = "Se gestione versamento incassi in fase di trasmissione esporta nel file incassi anche quelli non versati marcando la riga con N",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: with deposit tracking on, block a bank-receipt deposit whose reference
            // date is after today. This is the last entry with grpESTRATTOCONTO.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpESTRATTOCONTO,
                CHIAVE = kBloccaVersamentoIncassiRiferimentiData,
                Descrizione = "Se gestione versamento incassi in fase di versamento ricevuta mezzo banca con riferimento data > alla data odierna blocca.",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            #endregion
            #region APP
            // Start of grpAPP, where every entry has App set to ANDROID. Sets how the document
            // margin appears among the totals: as a total, as a percentage, or both. The default
            // is ENTRAMBI.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kTotaliCalcolatriceTipoMargine,
                Descrizione = "In visualizzazione totali documento tipo visualizzazione margine documento",
                Vincolo = "TOTALE|PERCENTUALE|ENTRAMBI",
                Valore = "ENTRAMBI",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // Date filter for document management: the last seven days, the start of the month, or
            // none. The default is ULTIMI_7_GIORNI.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kFiltroGestioneDocumenti,
                Descrizione = "Filtro data in gestione documenti",
                Vincolo = "ULTIMI_7_GIORNI|INIZIO_MESE|NON_SELEZIONATO",
                Valore = "ULTIMI_7_GIORNI",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the keyboard automatically in the document rows screen. Default
            // 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kDisplayKeyboardRigheDocumento,
                Descrizione = "Visualizza tastiera in automatico in Righe Documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that clears the general article search filter after an article is
            // confirmed. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kClearFilterArticoli,
                Descrizione = "Pulisci filtro generico ricerca articoli dopo conferma inserimento prodotto",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // Font style for the customer notes message: DEFAULT or MONOSPACE.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kAlertNoteCliFontStyle,
                Descrizione = "In visualizzazione messaggio note cliente stile font",
                Vincolo = "DEFAULT|MONOSPACE",
                Valore = "DEFAULT",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the search and camera SCAN row in document rows. On by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kDisplayRowRicercaScanDocumentoRighe,
                Descrizione = "In righe documento visualizza riga di ricerca e SCAN con fotocamera device",
                Vincolo = "0|1",
                Valore = "1",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that shows the RESI/OFF button for quick return entry. On by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kDisplayBottoneResoOnOff,
                Descrizione = "In inserimento articoli in documento visualizza il bottone per abilitare l'inserimento dei Resi veloce (bottone RESI/OFF)",
                Vincolo = "0|1",
                Valore = "1",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // Which field gets focus in the full-mode popup: quantity, further quantity, or price.
            // QUANTITA is the default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kDocumentoCompletoPopupArticoloInput,
                Descrizione = "In inserimento documento di vendita con modalità completa nel popup di gestione associa il focus a",
                Vincolo = "QUANTITA|QUANTITA_ULTERIORE|PREZZO",
                Valore = "QUANTITA",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // Screen opened directly when a full document starts, chosen from twelve options. The
            // default NESSUNA opens the document menu.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kDocumentoCompletoApriMascheraDiretta,
                Descrizione = "In emissione documento completo apri direttamente maschera (NESSUNA=Menù documento):",
                Vincolo = "NESSUNA|SCHEDA_CLIENTE|TESTATA_DOCUMENTO|RIGHE_DOCUMENTO|SELEZIONE_ARTICOLI|SELEZIONE_ARTICOLI_DA_FREQUENTI|SELEZIONE_ARTICOLI_DA_OFFERTE|SELEZIONE_ARTICOLI_DA_LISTINI|SELEZIONE_ARTICOLI_DA_REFERENZE|SELEZIONE_ARTICOLI_DA_DISPONIBILI|SELEZIONE_CANVAS|ESTRATTO_CONTO",
                Valore = "NESSUNA",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // Default article list filter in the fast document, chosen from six options. The
            // default TUTTI shows all articles.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kDocumentoFastDefaultFiltro,
                Descrizione = "In documento fast filtro di default per lista articoli",
                Vincolo = "TUTTI|DISPONIBILI|FREQUENTI|OFFERTE|REFERENZE|INDOCUMENTO",
                Valore = "TUTTI",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that turns off the download of centrally managed settings. Default 0. This
            // is the last entry with grpAPP.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpAPP,
                CHIAVE = kDisabilitaRicezioneConfCentralizzate,
                Descrizione = "Disabilita download delle configurazioni centralizzate",
                Vincolo = "0|1",
                Valore = "0",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            #endregion
            #region CANVAS
            // Start of grpCANVAS. 0|1 flag that shows an icon in the article list telling whether
            // an article is in a canvas. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCANVAS,
                CHIAVE = kDisplayIconaArticoliInCanvas,
                Descrizione = "Nella lista degli articoli visualizza icona se articoli in canvas o no",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            // 0|1 flag: in the article list, add up the quantities of articles entered in
            // canvases. The fast document has its own version of this flag below.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCANVAS,
                CHIAVE = kListaArticoliSommaQtaArticoliCanvasOrdinati,
                Descrizione = "Nella lista degli articoli somma quantità degli articoli che sono stati inseriti in canvas",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In documento fast visualizza icona se articoli in Canvas o no
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCANVAS,
                CHIAVE = kDisplayIconaArticoliInCanvasDocumentoEasy,
                Descrizione = "In documento fast visualizza icona se articoli in canvas o no",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In ordine canvas visualizza giacenza articoli
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCANVAS,
                CHIAVE = kCanvasDisplayGiacenzaArticoli,
                Descrizione = "In ordine canvas visualizza giacenza articoli",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In Documento Fast somma quantità degli articoli che sono stati inseriti in Canvas
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCANVAS,
                CHIAVE = kListaArticoliSommaQtaArticoliCanvasOrdinatiDocumentoEasy,
                Descrizione = "In documento fast somma quantità degli articoli che sono stati inseriti in canvas",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In canvas aggiungi sconto testa
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCANVAS,
                CHIAVE = kCanvasScontoTesta,
                Descrizione = "In canvas aggiungi sconto testa ad elementi",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            #endregion
            #region BARCODE
            // Start of grpBARCODE. Price list used for conversion, with a default of Listino4.
            // This differs from the Listino9 default of the other list pickers.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeListinoConversione,
                Descrizione = "Listino Conversione",
                Vincolo = "Listino1|Listino2|Listino3|Listino4|Listino5|Listino6|Listino7|Listino8|Listino9",
                Valore = "Listino4",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Number of quantity decimals when a barcode starts with 1, default 3. The entry for a
            // leading 2 begins on this same source line right after the closing brace and defaults
            // to 2.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeDecimaliFirstChar1,
                Descrizione = "Determina Qta numeri decimali nel caso primo carattere barcode è 1",
                Vincolo = "0|1|2|3|4|5|6|7|8|9",
                Valore = "3",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            }); configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeDecimaliFirstChar2,
                Descrizione = "Determina Qta numeri decimali nel caso primo carattere barcode è 2",
                Vincolo = "0|1|2|3|4|5|6|7|8|9",
                Valore = "2",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            //maschera di interpretazione barcode
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeMask,
                Descrizione = "Maschera di interpretazione barcode o più barcode separati da ;. Il numero di caratteri presenti nel mask impostato in questa configurazione deve essere uguale al numero di caratteri letti nel barcode altrimenti non viene considerata la formattazione. Utilizzare le lettere: A=Codice Articolo - L=Lotto - V=Variante1 - W=Variante2 - Z=Prezzo Interi - z=Prezzo Decimali - Q=Quantità Interi - q=quantità decimali - C=Costo interi - c=Costo decimali - D=Data.Se il primo carattere di un MASK contiene il carattere # si vuole gestire lo scambio del costo con il prezzo di vendita quando lo sconto di testata è negativo e al relativo prezzo di vendita viene sottratto lo sconto sempre di testata. Se si vogliono gestire più mask anche con lunghezza uguale e far scegliere all'operatore il mack con il quale si andranno a leggere i barcode mettere prima di ogni mask tra parentesi [] la descrizione dell'etichetta da visualizzare",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //maschera di interpretazione  visualizzazione dati
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kLetturaEtichetteSpotDatiDsisplay,
                Descrizione = "Maschera di interpretazione visualizzazione dati il lettura etichette spot.Utilizzare le lettere: A=Codice Articolo - B=Descrizione Articolo - L=Lotto - V=Variante1 - W=Variante2 - Z=Prezzo - Q=Quantità - C=Costo - D=Data - N = Prezzo Scontato.Se il primo carattere di un MASK contiene il carattere # si vuole gestire lo scambio del costo con il prezzo di vendita quando lo sconto di testata è negativo e al relativo prezzo di vendita viene sottratto lo sconto sempre di testata.",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // What happens when the same article, lot and both variants are scanned again: add the
            // quantity, start a new row, block, or ask. SOMMA_QTA is the default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeLetturaUguale,
                Descrizione = "In inserimento righe documento con lettura barcode se viene letto lo stesso articolo + lotto + variante1 + variante2",
                Vincolo = "SOMMA_QTA|NUOVA_RIGA_DOCUMENTO|BLOCCA|DOMANDA_SOMMA_QTA",
                Valore = "SOMMA_QTA",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // The same repeat-scan choice for barcodes read through a mask, with an extra GENERICO
            // option that is also the default. Per its name, it defers to the generic setting
            // above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeLetturaUgualeMask,
                Descrizione = "In inserimento righe documento con lettura barcode da mask se viene letto lo stesso articolo + lotto + variante1 + variante2",
                Vincolo = "GENERICO|SOMMA_QTA|NUOVA_RIGA_DOCUMENTO|BLOCCA|DOMANDA_SOMMA_QTA",
                Valore = "GENERICO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Repeat-scan rule for warehouse documents. The default UGUALE_VENDITA reuses the
            // sales setting above, so the two stay in step unless this is changed.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeLetturaUgualeDocumentoMagazzino,
                Descrizione = "In inserimento righe documento di magazzino con lettura barcode se viene letto lo stesso articolo + lotto + variante1 + variante2",
                Vincolo = "UGUALE_VENDITA|SOMMA_QTA|NUOVA_RIGA_DOCUMENTO|BLOCCA|DOMANDA_SOMMA_QTA",
                Valore = "UGUALE_VENDITA",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Repeat-scan rule for masked barcodes in warehouse documents. Its choices combine
            // UGUALE_VENDITA and GENERICO, and the default is UGUALE_VENDITA.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeLetturaUgualeMaskDocumentoMagazzino,
                Descrizione = "In inserimento righe documento di magazzino con lettura barcode da mask se viene letto lo stesso articolo + lotto + variante1 + variante2",
                Vincolo = "UGUALE_VENDITA|GENERICO|SOMMA_QTA|NUOVA_RIGA_DOCUMENTO|BLOCCA|DOMANDA_SOMMA_QTA",
                Valore = "UGUALE_VENDITA",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In inserimento documenti di magazzino con lettura barcode, alla lettura se modifica riga è abilitata apri in automatico finestra per immissione quantità
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeLetturaMagazzinoOpenModificaRiga,
                Descrizione = "In inserimento documenti di magazzino con lettura barcode, alla lettura apri in automatico finestra per immissione quantità",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In inserimento documenti di vendita con lettura barcode, alla lettura se modifica riga è abilitata apri in automatico finestra per immissione quantità
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeLetturaVenditaOpenModificaRiga,
                Descrizione = "In inserimento documenti di vendita con lettura barcode, alla lettura apri in automatico finestra per modifica riga",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In inserimento documenti se la lettura va a buon fine riproduci un suono
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kBarcodeInserisciRigaSuonoOK,
                Descrizione = "In inserimento documenti se la lettura va a buon fine riproduci un suono",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In lettura barcode EAN13 abilita la gestione caratteristica per VENDITA AL PEZZO,VENDITA SFUSO e VENDITA AL KG
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpBARCODE,
                CHIAVE = kAbilitaGestioneBarcodeEAN13Caratteristici,
                Descrizione = "In lettura barcode EAN13 abilita la gestione caratteristica per Vendita al pezzo, Vendita sfuso e Vendita al KG",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            #endregion

            #region STAMPE

            // Start of grpSTAMPE. Print method for text files, chosen from five options, with App
            // set to ANDROID. The default is BLUETOOTH_TXT.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampeMetodo,
                Descrizione = "Metodo di stampa files di testo",
                Vincolo = "BLUETOOTH_TXT|BLUETOOTH_DACOM|PRINT_SHARE|PRINT_HAND|EPSON_IPRINT",
                Valore = "BLUETOOTH_TXT",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // Print method for PDF files, chosen from four options. The default APRI_FILE opens
            // the file.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampeMetodoPDF,
                Descrizione = "Metodo di stampa files pdf",
                Vincolo = "APRI_FILE|PRINT_SHARE|PRINT_HAND|EPSON_IPRINT",
                Valore = "APRI_FILE",
                App = "ANDROID",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that groups canvas articles together when printing. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampeCanvasRaggruppati,
                Descrizione = "In stampa raggruppa articoli in canvas",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that groups articles when printing by code, both variants, price, discount
            // and reason. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampeArticoliRaggruppati,
                Descrizione = "In stampa raggruppa articoli per codice,variante1,variante2,prezzo,sconto,causale",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that orders printed rows by article class. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampeDocumentoOrdinaRighePerClasse,
                Descrizione = "In stampa documento ordina le righe del documento per classe articolo",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: customer notes are printed in the body after the rows, only for flexible
            // forms. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampeNoteClienteInCorpo,
                Descrizione = "In stampa le note cliente da stampare devono essere stampate nel corpo dopo le righe del documento (solo per moduli elastici)",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that prints expense rows at the bottom of the last page. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampaRigheSpesaInFondo,
                Descrizione = "In stampa le righe di spesa devono essere stampate in fondo all'ultima pagina",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that fills in the previous and current balance on printed documents. On by
            // default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampeSaldoPrecedenteAttuale,
                Descrizione = "In stampa documento valorizzazione Saldo Precedente e Saldo Attuale",
                Vincolo = "0|1",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that prints the extra discount on documents. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampeDocumentoScontoExtra,
                Descrizione = "In stampa documento stampa sconto extra",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that fills in the current balance on payment receipts. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kRicevutaPagamentoSaldoAttuale,
                Descrizione = "In stampa ricevuta di pagamento valorizzazione Saldo Attuale",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag: when a row has quantity and price of 0, leave the printed row without
            // values. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampaNonValorizzaRigaQtaPrezzo0,
                Descrizione = "In stampa per qta e prezzo 0 non valorizzare la riga stampata",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that lets a signature capture be cancelled. Per its description, the print
            // or e-mail is then not completed.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kAnnullaAcquisizioneFirmaDigitale,
                Descrizione = "In stampa o invio e-mail dei moduli con acquisizione firma, permetti di annullare senza l'acquisizione della firma (non verrà completato il processo di stampa o invio e-mail)",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Price list used to value the stock report. Its range is 1 to 9 with no 0, unlike
            // other list settings where 0 has a meaning. Default 1.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kGiacenzeValorizzateListino,
                Descrizione = "Listino valorizzazione report giacenze valorizzato",
                Vincolo = "1|2|3|4|5|6|7|8|9",
                Valore = "1",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Article order in the visit report: by code or by description. CODICE_ARTICOLO is the
            // default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kStampaRapportoVisiteOrdinaArticoli,
                Descrizione = "In stampa Rapporto Visite ordina articoli per",
                Vincolo = "CODICE_ARTICOLO|DESCRIZIONE_ARTICOLO",
                Valore = "CODICE_ARTICOLO",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Document codes separated by ; that are left out of the visit report. Empty by
            // default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kEscludiDocDaRapportoVisite,
                Descrizione = "Codici documento da escludere nella stampa Rapporto Visite separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Document codes left out of the collections print. Empty by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kEscludiDocDaIncassi,
                Descrizione = "Codici documento da escludere nella stampa degli incassi separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Document codes left out of the document list print. Empty by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kEscludiDocDaElencoDocumenti,
                Descrizione = "Codici documento da escludere nella stampa dell'elenco documenti separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Document codes to include in the document list print built from configuration. It is
            // the inclusion counterpart of the exclusion list above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kListaDocumentiPerStampaElencoDocumentiDaConfigurazione,
                Descrizione = "Codici documento da considerare nella stampa dell'elenco documenti da configurazione separati da;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Notes added to the document footer when at least one article has StampaNotePiede=1.
            // Empty by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kMagartPiede,
                Descrizione = "Note da aggiungere al piede documento se presente almeno un articolo in cui StampaNotePiede=1",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Document codes separated by ; whose printed rows are grouped by lot. Empty by
            // default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSTAMPE,
                CHIAVE = kListaDocumentiPerStampaRaggruppatiPerLotto,
                Descrizione = "Codici documento separati da ; che in fase di stampa le righe vengono raggruppate per Lotto;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Although it sits in the STAMPE region, this entry belongs to grpSPLITPAYMENT. It
            // holds the wording printed on invoices with split payment and is empty by default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSPLITPAYMENT,
                CHIAVE = kSplitPaymentDicituraStampa,
                Descrizione = "Dicitura da indicare nelle fatture con split payment",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag, also in grpSPLITPAYMENT, that prints the split payment wording at a custom
            // position. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpSPLITPAYMENT,
                CHIAVE = kSplitPaymentDicituraStampaPosizioneCustom,
                Descrizione = "In stampa fatture soggette a split payment posiziona la dicitura in posizione personalizzata",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // Belongs to grpCaricoFiscale even though it is in the STAMPE region. The manual
            // warehouse print always uses the last fiscal load counter without advancing it.
            // Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCaricoFiscale,
                CHIAVE = kXEManualeContatore,
                Descrizione = "In Stampa Magazzino manuale utilizza sempre contatore ultimo documento di carico fiscale senza avanzamento automatico",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag in grpCaricoFiscale that asks for the XE print after the fiscal load print
            // finishes. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpCaricoFiscale,
                CHIAVE = kXERichiestaStampaCF,
                Descrizione = "Richiedi stampa XE al termine stampa CARICO FISCALE",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            #endregion

            #region MAGAZZINO

            // Start of grpMagazzino. Which column an integrative load increases: positive
            // adjustment or load. RETTIFICA_POSITIVA is the default.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpMagazzino,
                CHIAVE = kCaricoIntegrativoPosColonna,
                Descrizione = "In Carico Integrativo in fase di carico aumenta la colonna",
                Vincolo = "RETTIFICA_POSITIVA|CARICO",
                Valore = "RETTIFICA_POSITIVA",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Default article list filter in the warehouse screen, chosen from six options. The
            // default TUTTI shows all articles.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpMagazzino,
                CHIAVE = kMagazzinoDefaultFiltro,
                Descrizione = "In magazzino filtro di default per lista articoli",
                Vincolo = "TUTTI|INGIACENZA|INGIACENZABOX|VENDUTI|RESI|INDOCUMENTO",
                Valore = "TUTTI",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In reso globale includi solo i gruppi magazzino configurati se non è valorizzato includi tutto
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpMagazzino,
                CHIAVE = kGruppiMagazzinoResoGlobale,
                Descrizione = "Codici gruppi magazzino da includere nel reso globale separati da ;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //ordinamento righe documento magazzino
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpMagazzino,
                CHIAVE = kOrdinamentoRigheDocumentoMagazzino,
                Descrizione = "Ordinamento righe documento magazzino secondo immissione",
                Vincolo = "ASC|DESC",
                Valore = "ASC",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //In emissione documento di magazzino vai direttamente su Righe Magazzino
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpMagazzino,
                CHIAVE = kDocumentoMagazzinoRigheDiretto,
                Descrizione = "In emissione documento di magazzino vai direttamente su Righe Magazzino",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            //in Reso Globale al posto che mettere a 0 elimina del tutto il carico di magazzino
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpMagazzino,
                CHIAVE = kResoGlobaleEliminaMagazzino,
                Descrizione = "In emissione documento di Reso Globale elimina tutte le righe di magazzino invece di aggiornarle a 0",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });



            //in Carichi di magazzino gestisce tasto di RESO in RIGHE MAGAZZINO
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpMagazzino,
                CHIAVE = kAbilitaResoMagazzinoCarico,
                Descrizione = "In emissione documenti di carico magazzino abilità possibilità di inserire righe di reso",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            //in Carichi di magazzino gestisce tasto di NOTE in RIGHE MAGAZZINO
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpMagazzino,
                CHIAVE = kDocumentoMagazzinoNote,
                Descrizione = "In emissione documenti di magazzino permetti l'inserimento delle note",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            //password automatiche per soli parametri inseriti (sia come col da indicare che valore)
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpPasswordAutomatiche,
                CHIAVE = kFunzioniAbilitatePasswordAutomatiche,
                Descrizione = "Funzioni abilitate con password automatiche separate da ;",
                Valore = "",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Belongs to grpPasswordAutomatiche. Shift of the credit amount used for automatic
            // passwords when the FID function is enabled. It is numeric text with a default of 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpPasswordAutomatiche,
                CHIAVE = kShiftImportoFido,
                Descrizione = "Shift importo fido per richiesta password automatiche se funzione FID è abilitata",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Shift of the maximum number of open items for automatic passwords when FID is
            // enabled. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpPasswordAutomatiche,
                CHIAVE = kShiftNMaxPartiteAperte,
                Descrizione = "Shift numero massimo partite aperte per richiesta password automatiche se funzione FID è abilitata",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // Shift of the maximum number of unpaid days for automatic passwords when FID is
            // enabled. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpPasswordAutomatiche,
                CHIAVE = kShiftNMaxGiorniPagamento,
                Descrizione = "Shift numero massimo giorni scoperto per richiesta password automatiche se funzione FID è abilitata",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });


            // Start of grpFunzioniDisabilitate, still inside the MAGAZZINO region. 0|1 flag that
            // allows a daily password for the disabled edit and delete document functions. Default
            // 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kPasswordFDModificaEliminaDocumenti,
                Descrizione = "Per le funzioni disabilitate di modifica e elimina documenti permetti richiesta password giornaliera",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables editing counters. Default 0, like every flag in this group.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDModificaContatori,
                Descrizione = "Disabilita modifica contatori",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables permanent deletion of documents. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDEliminaDefinitivaDocumenti,
                Descrizione = "Disabilita elimina definitiva documenti",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables deletion of warehouse documents. The entry below narrows this
            // to documents other than the last one issued.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDEliminaDocumentiMagazzino,
                Descrizione = "Disabilita elimina documenti di magazzino",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables deleting a warehouse document unless it is the last one
            // issued. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDEliminaDocumentiMagazzinoDiversoUltimo,
                Descrizione = "Disabilita elimina documenti di magazzino se diverso da ultimo emesso",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables deletion of sales documents. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDEliminaDocumentiVendita,
                Descrizione = "Disabilita elimina documenti di vendita",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables deleting a sales document unless it is the last one issued.
            // This mirrors the warehouse pair above.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDEliminaDocumentiVenditaDiversoUltimo,
                Descrizione = "Disabilita elimina documenti di vendita se diverso da ultimo emesso",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables editing sales documents. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDModificaDocumentiVendita,
                Descrizione = "Disabilita modifica documenti di vendita",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables consolidating a document. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDConsolidaDocumento,
                Descrizione = "Disabilita consolida documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables deleting a consolidation. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDEliminaConsolidaDocumento,
                Descrizione = "Disabilita elimina consolida documento",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables deleting collections. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDEliminaIncassi,
                Descrizione = "Disabilita elimina incassi",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables re-sending documents. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDRinvioDocumenti,
                Descrizione = "Disabilita rinvio documenti",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables setting refunds at the start of the day. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDInizioGiornataRimborsi,
                Descrizione = "Disabilita impostazione rimborsi inizio giornata",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables resetting the collection counters. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDAzzeraContatoriIncassi,
                Descrizione = "Disabilita azzera contatori incassi",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables restoring the collection counters. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDRipristinoContatoriIncassi,
                Descrizione = "Disabilita ripristino contatori incassi",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables resetting the document counters. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDAzzeraContatoriDocumenti,
                Descrizione = "Disabilita azzera contatori documenti",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables resetting the distinta counters. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDAzzeraContatoriDistinta,
                Descrizione = "Disabilita azzera contatori distinta",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables the standard new customer entry. Default 0.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDNuovoClienteStandard,
                Descrizione = "Disabilita inserimento cliente nuovo standard",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });

            // 0|1 flag that disables the standard new negotiation entry. It is the last entry
            // appended, so its Ordine equals the final Count.
            configurazioni.Add(new STDT_Config
            {
                GRUPPO = grpFunzioniDisabilitate,
                CHIAVE = kFDNuovaTrattativaStandard,
                Descrizione = "Disabilita inserimento trattativa nuova standard",
                Vincolo = "0|1",
                Valore = "0",
                App = "ALL",
                Ordine = configurazioni.Count + 1
            });
            #endregion
            // Returns the entries in the order they were appended, with Ordine running from 1 to
            // Count without gaps. The list itself does not reject two entries with the same GRUPPO
            // and CHIAVE.
            return configurazioni;
        }
    }
}
