/*
 * Holds a flat catalogue of string constants that name settings, with no logic, no shared state
 * and no required call order. The grp fields give group names and the k fields give individual key
 * names, sorted into regions whose titles are close to, but not always the same as, the group
 * values. Every member is a public const string, so its text is fixed at compile time and copied
 * into each place that uses it. Most key values repeat the identifier without its leading k, so a
 * key's text can usually be read from its name, but not in every case.
 */
using System;
namespace MeldaVia
{
	public partial class Configurazioni
	{
		/// <summary>
		/// Because these are const, another assembly that uses one keeps the old text until it is
		/// recompiled. Group values and region titles differ in case: the region is RICERCHE but
		/// grpRicerche is "Ricerche", and the region is EstrattoCONTO but the value is
		/// "EstrattoConto". Copy the exact value, not the region title, whenever group text is
		/// needed.
		/// </summary>
		public const string grpControlli = "Controlli";
		public const string grpLastAccess = "UltimoAccesso";
		public const string grpRicerche = "Ricerche";
		public const string grpDocumento = "Documento";
		/// <summary>
		/// No region carries this group's name. Keys such as kHostNamePubblico, kPort and
		/// kFTPTimeout are declared inside the DOCUMENTO region instead, so locate keys by their
		/// constant rather than by the region they sit in.
		/// </summary>
		public const string grpFTP = "FTP";
		/// <summary>
		/// grpGenerale has no region of the same name in this class.
		/// </summary>
		public const string grpGenerale = "Generale";
		public const string grpEXPORT = "EXPORT";
		/// <summary>
		/// This value is the same string, "NumeroDecimali", as kNumeroDecimali. A pair built from
		/// this group and that key therefore repeats the same text twice, and a search for the
		/// literal "NumeroDecimali" finds both constants.
		/// </summary>
		public const string grpNumeroDecimali = "NumeroDecimali";
		public const string grpCausaliDocumento = "CausaliDocumento";
		public const string grpEMAIL = "EMAIL";
		/// <summary>
		/// No IMMAGINI region exists. Keys that mention images, such as kListeImmagini and
		/// kFormatoImmagineArticolo, are declared in the EXPORT region.
		/// </summary>
		public const string grpIMMAGINI = "IMMAGINI";
		public const string grpESTRATTOCONTO = "EstrattoConto";
		public const string grpAPP = "APP";
		public const string grpCANVAS = "CANVAS";
		public const string grpBARCODE = "BARCODE";
		public const string grpSTAMPE = "STAMPE";
		/// <summary>
		/// The identifier is upper case but the value is mixed case, "SplitPayment". The keys that
		/// start with SplitPayment are declared in the STAMPE region, not under a region of this
		/// name.
		/// </summary>
		public const string grpSPLITPAYMENT = "SplitPayment";
		public const string grpCaricoFiscale = "CaricoFiscale";
		public const string grpMagazzino = "Magazzino";
		public const string grpClienti = "Clienti";
		public const string grpPasswordAutomatiche = "PasswordAutomatiche";
		public const string grpFunzioniDisabilitate = "FunzioniDisabilitate";

		#region controlli
		/// <summary>
		/// The text differs from the identifier: kControlloFido holds "ConfigBloccoFido". A search
		/// for the string "ControlloFido" will not find this key. String and string are the same
		/// type, System.String, and the capitalised form compiles here because of the using System
		/// directive.
		/// </summary>
		public const String kControlloFido = "ConfigBloccoFido";
		public const String kConfigLottoObbligatorio = "ConfigLottoObbligatorio";
		public const String kConfigLottoValido = "ConfigLottoValido";
		public const String kControlloGiacenzaPerLotto = "ControlloGiacenzaPerLotto";

		public const String kConfigListinoMinimo = "ConfigListinoMinimo";
		public const String kConfigListinoMinimoNumero = "ConfigListinoMinimoNumero";
		public const String kConfigPrz0 = "ConfigPrz0";
		/// <summary>
		/// "ConfigBloccoGiacenze" is also the start of the next two values. For example, a prefix
		/// match on it would hit "ConfigBloccoGiacenzeBox" and "ConfigBloccoGiacenzeSede" as well,
		/// so exact comparison is needed to tell the three apart.
		/// </summary>
		public const String kConfigBloccoGiacenze = "ConfigBloccoGiacenze";
		public const String kConfigBloccoGiacenzeBox = "ConfigBloccoGiacenzeBox";
		public const String kConfigBloccoGiacenzeSede = "ConfigBloccoGiacenzeSede";
		public const String kConfigBloccoDataConsegna = "ConfigBloccoDataConsegna";
		public const String kMarginalitaMin = "MarginalitaMin";

		public const String kNoListinoMinimoConListinoPersonalizzato = "NoListinoMinimoConListinoPersonalizzato";
		public const String kBloccaModificaPrezzoMinoreListinoPersonalizzato = "BloccaModificaPrezzoMinoreListinoPersonalizzato";
		public const String kNoMarginalitaListinoMinimo0 = "NoMarginalitaListinoMinimo0";
		public const String kNoMarginalitaControlloImponibile0 = "NoMarginalitaControlloImponibile0";

		public const String kPercentualeSuperamentoListino = "PercentualeSuperamentoListino";

		public const String kImportoMinDoc = "ImportoMinDoc";
		public const String kImportoMaxDoc = "ImportoMaxDoc";
		public const String kCodiciDocumentoImportoMaxDoc = "CodiciDocumentoImportoMaxDoc";
		public const String kImportoMinDocDaIncassare = "ImportoMinDocDaIncassare";

		public const String kRichiestaSbloccoSalvaDocumento = "RichiestaSbloccoSalvaDocumento";
		public const String kBloccoIncassoMagTotDoc = "BloccoIncassoMagTotDoc";
		public const String kBloccoClienteIntestazioneDestinazione = "BloccoClienteIntestazioneDestinazione";
		public const string kEsposizioneAlNettoDegliIncassi = "EsposizioneAlNettoDegliIncassi";

		/// <summary>
		/// "EscludiGruppoControlloGiacenza" is the leading part of
		/// "EscludiGruppoControlloGiacenzaSede" on the next line, so only an exact match keeps the
		/// two keys distinct.
		/// </summary>
		public const string kEscludiGruppoControlloGiacenza = "EscludiGruppoControlloGiacenza";
		public const string kEscludiGruppoControlloGiacenzaSede = "EscludiGruppoControlloGiacenzaSede";
		public const string kEscludiDocDaContrFidoGiacMarg = "EscludiDocDaContrFidoGiacMarg";

		public const String kDocumentiBloccoPrezzoSconto = "DocumentiBloccoPrezzoSconto";
		public const String kDocumentiSbloccoSconto = "DocumentiSbloccoSconto";

		public const String kEscludiPagamentiControlloFido = "EscludiPagamentiControlloFido";

		public const String kControlloMonteOmaggio = "ControlloMonteOmaggio";
		/// <summary>
		/// "ImportoMonteOmaggioAgente" is the leading part of
		/// "ImportoMonteOmaggioAgenteConfigurazione" on the next line.
		/// </summary>
		public const String kImportoMonteOmaggioAgente = "ImportoMonteOmaggioAgente";
		public const String kImportoMonteOmaggioAgenteConfigurazione = "ImportoMonteOmaggioAgenteConfigurazione";

		/// <summary>
		/// The text "ResetAutomaticoMonteOmaggioAgente" of the next key appears inside this value
		/// after "Data". A substring search for the shorter text therefore also matches this key.
		/// </summary>
		public const String kDataResetAutomaticoMonteOmaggioAgente = "DataResetAutomaticoMonteOmaggioAgente";
		public const String kResetAutomaticoMonteOmaggioAgente = "ResetAutomaticoMonteOmaggioAgente";

		public const String kPagamentiBloccoIncassoTotale = "PagamentiBloccoIncassoTotale";
		public const String kCodiciDocumentoBloccoIncassoTotale = "CodiciDocumentoBloccoIncassoTotale";

		public const String kMarginalitaEscludiSconti = "MarginalitaEscludiSconti";

		public const string kBloccoDocumentoNumeroDocumento = "BloccoDocumentoNumeroDocumento";

		public const String kGestioneExtraFido = "GestioneExtraFido";

		public const String kBloccoIncassoDataScadenza = "BloccoIncassoDataScadenza";

		public const String kControlloSaldoPunti = "ControlloSaldoPunti";

		public const String kControlloOmaggioPrezzoNoZero = "ControlloOmaggioPrezzoNoZero";

		public const String kBloccoOrdineSalvaNonConsolidato = "BloccoOrdineSalvaNonConsolidato";

		public const String kVerificaTargaKMIniziali = "VerificaTargaKMIniziali";

		public const String kGruppiArticoliObbligatoriDocVendita = "GruppiArticoliObbligatoriDocVendita";

		#endregion

		#region  UltimoAccesso

		public const String kLogin = "Login";
		public const String kDitta = "Ditta";
		public const String kToastCliente = "ToastCliente";


		#endregion

		#region RICERCHE
		public const String kRicercaAvanzataVisibile = "RicercaAvanzataVisibile";
		public const String kRicercaAvanzataImpostaVisibile = "RicercaAvanzataImpostaVisibile";

		public const String kRicercaTipoOrdinamento = "RicercaTipoOrdinamento";

		/// <summary>
		/// The value repeats the identifier letter for letter, spelling included, so any stored
		/// copy of this key has to use the same letters to match it.
		/// </summary>
		public const String kRicercaColaraRigheDiverse = "RicercaColaraRigheDiverse";
		public const String kRicercaArticoliVisualizzaCaratteristiche = "RicercaArticoliVisualizzaCaratteristiche";

		public const String kRicercaFrequentiNumberWeeks = "RicercaFrequentiNumberWeeks";

		public const String kRicercaAvanzataTipoFiltroCodice = "RicercaAvanzataTipoFiltroCodice";
		public const String kRicercaAvanzataTipoFiltroDescrizione = "RicercaAvanzataTipoFiltroDescrizione";

		public const String kRicercaClientiIndirizzo = "RicercaClientiIndirizzo";
		public const String kRicercaClientiLocalita = "RicercaClientiLocalita";

		public const String kRicercaClientiVisualizzaIndirizzo = "RicercaClientiVisualizzaIndirizzo";
		public const String kRicercaClientiVisualizzaLocalita = "RicercaClientiVisualizzaLocalita";
		public const String kRicercaClientiVisualizzaBloccato = "RicercaClientiVisualizzaBloccato";
		/// <summary>
		/// "RicercaClientiVisualizzaStatoPreDocumento" is the leading part of the DataOdierna key
		/// on the next line.
		/// </summary>
		public const String kRicercaClientiVisualizzaStatoPreDocumento = "RicercaClientiVisualizzaStatoPreDocumento";
		public const String kRicercaClientiVisualizzaStatoPreDocumentoDataOdierna = "RicercaClientiVisualizzaStatoPreDocumentoDataOdierna";

		public const String kRicercaClientiNCharStartQuery = "RicercaClientiNCharStartQuery";
		public const String kRicercaClientiTipoOrdinamento = "RicercaClientiTipoOrdinamento";

		public const String kRicercaClientiSchedeSmallDisplay = "RicercaClientiSchedeSmallDisplay";

		public const String kRicercaArticoliNCharStartQuery = "RicercaArticoliNCharStartQuery";
		public const String kRicercaArticoliSubmitStartQuery = "RicercaArticoliSubmitStartQuery";
		public const String kRicercaArticoliSoloCodice = "RicercaArticoliSoloCodice";
		public const String kPermettiModificaDescrizioneArticolo = "PermettiModificaDescrizioneArticolo";

		#endregion

		#region DOCUMENTO

		/// <summary>
		/// The DOCUMENTO region runs far past document-entry keys. It also holds the host, port,
		/// user and file-format keys, and other keys, up to
		/// kVisualizzaFrequentiIntestperDestinazione.
		/// </summary>
		public const String kSplitDocumentiQuadraIncasso = "SplitDocumentiQuadraIncasso";
		public const String kRiapplicaScontoRigheDocumento = "RiapplicaScontoRigheDocumento";
		public const String kInputQuantita2 = "InputQuantita2";
		public const String kInputQuantita3 = "InputQuantita3";
		public const String kInputPrezzo = "InputPrezzo";
		public const String kInputPrezzoRichiesto = "InputPrezzoRichiesto";
		public const String kInputSconto = "InputSconto";
		/// <summary>
		/// The text differs from the identifier: kInputNote holds "InputNoteRiga", with an extra
		/// "Riga". Code that builds the key text from the constant name would produce a different
		/// string.
		/// </summary>
		public const String kInputNote = "InputNoteRiga";
		public const String kInputLotto = "InputLotto" ;
		public const String kInputVariante1 = "InputVariante1";
		public const String kInputVariante2 = "InputVariante2";
		/// <summary>
		/// This is one of three keys sharing the prefix "TotaliVisibili". The other two, for
		/// Articoli and Canvas, follow a few lines below after the magazine-variant input keys.
		/// </summary>
		public const String kTotaliVisibiliRighe = "TotaliVisibiliRighe";

		public const String kInputMagaVariante1 = "InputMagaVariante1";
		public const String kInputMagaVariante2 = "InputMagaVariante2";
		public const String kTotaliVisibiliArticoli = "TotaliVisibiliArticoli";
		public const String kTotaliVisibiliCanvas = "TotaliVisibiliCanvas";

		/// <summary>
		/// "BloccoCambioPrezzo" begins three other values: "BloccoCambioPrezzoManuale",
		/// "BloccoCambioPrezzoScontoPrezzo0" and "BloccoCambioPrezzoScontoListinoMinimo0". Only
		/// exact comparison separates them.
		/// </summary>
		public const String kBloccoCambioPrezzo = "BloccoCambioPrezzo";
		/// <summary>
		/// "BloccoCambioSconto" likewise begins "BloccoCambioScontoManuale" and
		/// "BloccoCambioScontoImporto".
		/// </summary>
		public const String kBloccoCambioSconto = "BloccoCambioSconto";
		public const String kBloccoCambioScontoManuale = "BloccoCambioScontoManuale";
		public const String kBloccoCambioPrezzoManuale = "BloccoCambioPrezzoManuale";

		public const String kBloccoCambioPrezzoScontoPrezzo0 = "BloccoCambioPrezzoScontoPrezzo0";
		public const String kBloccoCambioScontoImporto = "BloccoCambioScontoImporto";
		public const String kBloccoCambioPrezzoScontoListinoMinimo0 = "BloccoCambioPrezzoScontoListinoMinimo0";

		/// <summary>
		/// "BloccoCambioPagamento" begins "BloccoCambioPagamentoCodiceSblocco" on the next line.
		/// </summary>
		public const String kBloccoCambioPagamento = "BloccoCambioPagamento";
		public const String kBloccoCambioPagamentoCodiceSblocco = "BloccoCambioPagamentoCodiceSblocco";
		public const String kCodiciPagamentoSbloccoBloccoCambioPagamento = "CodiciPagamentoSbloccoBloccoCambioPagamento";

		public const String kDisabilitaModificaPredocumento = "DisabilitaModificaPredocumento";
		public const String kBloccoCambioDocumentoSuDocumentiAbituali = "BloccoCambioDocumentoSuDocumentiAbituali";


		public const String kApriGrigliaVarianti = "ApriGrigliaVarianti";
		public const String kQtaUlteNonFraz = "QtaUlteNonFraz";
		public const String kRichiestaConfermaSalvataggioDocumento = "RichiestaConfermaSalvataggioDocumento";
		public const String kChkRiassegnaSconti = "ChkRiassegnaSconti";

		/// <summary>
		/// "UltimoPrezzo" appears inside "AssegnaUltimoPrezzoInDocumento" on the next line, so a
		/// substring search for it returns both keys.
		/// </summary>
		public const String kUltimoPrezzo = "UltimoPrezzo";
		public const String kAssegnaUltimoPrezzoInDocumento = "AssegnaUltimoPrezzoInDocumento";

		public const String kRichiestaConfermaSalvataggioCessionari = "RichiestaConfermaSalvataggioCessionari";

		public const string kCessionarioModalitaGestione = "CessionarioModalitaGestione";
		public const string kSommaScontiClienteArticoli = "SommaScontiClienteArticoli";

		public const string kScontoAssegnaScontoListinoZeroOVuoto = "ScontoAssegnaScontoListinoZeroOVuoto";

		public const string kScontoListinoBase = "ScontoListinoBase";


		/// <summary>
		/// "IncassoTotaleIncassare", the value of kIncassoTotaleIncassare in the EstrattoCONTO
		/// region, is the leading part of this value. The two related keys therefore live in
		/// different regions.
		/// </summary>
		public const string kIncassoTotaleIncassareDocumento = "IncassoTotaleIncassareDocumento";
		public const string kDocumentoFastQtaInput = "DocumentoFastQtaInput";

		public const string kDocumentoIncassoContestuale = "DocumentoIncassoContestuale";

		/// <summary>
		/// "DisablePrezzoFromListinoCustom" is the leading part of the Sconto variant on the next
		/// line.
		/// </summary>
		public const String kDisablePrezzoFromListinoCustom = "DisablePrezzoFromListinoCustom";
		public const String kDisablePrezzoFromListinoCustomSconto = "DisablePrezzoFromListinoCustomSconto";
		public const String kApplicaSempreOfferta = "ApplicaSempreOfferta";
		public const String kPromozioniListinoComeOfferte = "PromozioniListinoComeOfferte";
		public const String kDisabilitaPrezzoScontoInApplicaOfferta = "DisabilitaPrezzoScontoInApplicaOfferta";
		public const String kDisableIncassoSuDocumento = "DisableIncassoSuDocumento";

		public const string kCalcMarginalitaEsclusoListiniPersOfferte = "CalcMarginalitaEsclusoListiniPersOfferte";
		public const string kCalcMarginalitaEsclusoPromozioni = "CalcMarginalitaEsclusoPromozioni";
		public const string kGruppiBloccaSceltaPrezzoSuPromozioniGenerate = "GruppiBloccaSceltaPrezzoSuPromozioniGenerate";
		public const string kCalcListinoMinimoEsclusoListiniPersOfferte = "CalcListinoMinimoEsclusoListiniPersOfferte";

		public const String kCalcMarginalitaRigaEnable = "CalcMarginalitaRigaEnable";
		/// <summary>
		/// Both identifier and value contain the accented letter à. Any stored or transmitted copy
		/// must keep exactly the same character, because a composed à and an a followed by a
		/// combining accent are different strings under ordinal comparison.
		/// </summary>
		public const String kDisplayMarginalitàInserimentoRiga = "DisplayMarginalitàInserimentoRiga";
		public const String kDisplayFrequenteTestataInserimentoRiga = "DisplayFrequenteTestataInserimentoRiga";

		public const string kPrefissoStampa = "PrefissoStampa";
		public const string kSuffissoStampa = "SuffissoStampa";
		public const string kCodIvaOo = "CodIvaOo";

		public const string kPagamentiIncassoAutomatico = "PagamentiIncassoAutomatico";
		public const string kDocumentiIncassoAutomatico = "DocumentiIncassoAutomatico";

		public const string kDocumentiEscludiRiservati = "DocumentiEscludiRiservati";

		public const string kListaScontiRiapplica = "ListaScontiRiapplica";

		public const string kPasswordEmissioneDocumenti = "PasswordEmissioneDocumenti";

		public const string kOrdinamentoRigheDocumento = "OrdinamentoRigheDocumento";

		public const string kBloccoEmissioneClientiConfigurazione = "BloccoEmissioneClientiConfigurazione";

		public const string kDisableFormatInputNumber = "DisableFormatInputNumber";

		public const string kControllaReferenzeIntestazione = "ControllaReferenzeIntestazione";

		public const string kGestioneScontoImporto = "GestioneScontoImporto";

		/// <summary>
		/// "BloccoEmissioneDocGGPrec" is the leading part of
		/// "BloccoEmissioneDocGGPrecNoPasswordPerTrasmissione" on the next line.
		/// </summary>
		public const string kBloccoEmissioneDocGGPrec = "BloccoEmissioneDocGGPrec";
		public const string kBloccoEmissioneDocGGPrecNoPasswordPerTrasmissione = "BloccoEmissioneDocGGPrecNoPasswordPerTrasmissione";
		public const string kBloccoEmissioneDocInvioSettimanale = "BloccoEmissioneDocInvioSettimanale";
		public const string kBloccoEmissioneArchiviDaRicevere = "BloccoEmissioneArchiviDaRicevere";

		public const string kTrasmettiDocumentoAlCloud = "TrasmettiDocumentoAlCloud";

		public const string kListinoMonteOmaggio = "ListinoMonteOmaggio";

		public const string kListinoBasePrezzo0 = "ListinoBasePrezzo0";

		/// <summary>
		/// "RiapplicaPrezzoPreDocumento" is the leading part of
		/// "RiapplicaPrezzoPreDocumentoGestionale" on the next line.
		/// </summary>
		public const string kRiapplicaPrezzoPreDocumento = "RiapplicaPrezzoPreDocumento";
		public const string kRiapplicaPrezzoPreDocumentoGestionale = "RiapplicaPrezzoPreDocumentoGestionale";
		public const string kRecuperoNumeroDocumento = "RecuperoNumeroDocumento";
		/// <summary>
		/// This identifier starts with a capital K, unlike its neighbours, and its value has no K
		/// at all. Identifiers are case-sensitive in C#, so a reference written as
		/// kInizializzaRigaZero does not compile.
		/// </summary>
		public const string KInizializzaRigaZero = "InizializzaRigaZero";
		public const string kSTDocumentoConcatenaDescrizioneNote = "STDocumentoConcatenaDescrizioneNote";

		public const string kModificaTipovalorizzazione = "ModificaTipovalorizzazione";
		public const string kModificaEsenzioneIvaCliente = "ModificaEsenzioneIvaCliente";
		public const string kVerificaValiditaListiniPersonalizzati = "VerificaValiditaListiniPersonalizzati";

		public const string kDisabilitaDataConsegnaConRigheDocumento = "DisabilitaDataConsegnaConRigheDocumento";

		public const string kRigheSpeseInInizializza = "RigheSpeseInInizializza";

		public const string kConfermaCambioCausaleVendita = "ConfermaCambioCausaleVendita";

		public const string kOmaggioTotaleNoMonteOmaggi = "OmaggioTotaleNoMonteOmaggi";

		public const string kInvioAutomaticoDocumentoVersoSede = "InvioAutomaticoDocumentoVersoSede";
		public const string kCodiciDocumentoInvioAutomaticoDocumentoVersoSede = "CodiciDocumentoInvioAutomaticoDocumentoVersoSede";
		/// <summary>
		/// Host name keys come in pairs: "HostNamePubblico" is the leading part of
		/// "HostNamePubblico1", and "HostNamePrivato" is the leading part of "HostNamePrivato1". A
		/// prefix match on the unnumbered name therefore also hits the numbered one.
		/// </summary>
		public const string kHostNamePubblico = "HostNamePubblico";
		public const string kHostNamePrivato = "HostNamePrivato";
		public const string kHostNamePubblico1 = "HostNamePubblico1";
		public const string kHostNamePrivato1 = "HostNamePrivato1";
		public const string kINVIARICEVI= "INVIARICEVI";
		public const string kPassivePubblico = "PassivePubblico";
		public const string kPassivePrivato = "PassivePrivato";
		public const string kDirExport = "DirExport";
		public const string kDirImport = "DirImport";
		public const string kUserName = "UserName";
		/// <summary>
		/// This is the bare key text "Password", not a password value. It is also the leading part
		/// of "PasswordEmissioneDocumenti" and "PasswordFDModificaEliminaDocumenti".
		/// </summary>
		public const string kPassword = "Password";
		public const string kPort = "Port";

		public const string kFTPLOG = "FTPLOG";

		public const string kInviaSemaforo = "InviaSemaforo";
		public const string kFILETRASMISSIONEOK = "FILETRASMISSIONEOK";
		public const string kCancellaFileInvio = "CancellaFileInvio";
		public const string kCancellaFileRicezione = "CancellaFileRicezione";

		public const string kFILEXML = "FILEXML";
		public const string kTIPOFTP = "TIPOFTP";

		public const String kFTPTimeout = "FTPTimeout";
		public const String kNMaxRiconnessioneFTP ="NMaxRiconnessioneFTP";

		public const String kFILEUNICODOCUMENTI = "FILEUNICODOCUMENTI";
		public const String kSCADENZEDOCUMENTIINVIATI = "SCADENZEDOCUMENTIINVIATI";
		/// <summary>
		/// "INVIODOCUMENTIELIMINATI" is the leading part of "INVIODOCUMENTIELIMINATICARATTERE" on
		/// the next line.
		/// </summary>
		public const String kINVIODOCUMENTIELIMINATI = "INVIODOCUMENTIELIMINATI";
		public const String kINVIODOCUMENTIELIMINATICARATTERE = "INVIODOCUMENTIELIMINATICARATTERE";

		/// <summary>
		/// Every value in this block is upper case and starts with "FILETXT". For example,
		/// "FILETXTQUADRATURA" is also the leading part of "FILETXTQUADRATURANETTO" two lines
		/// below, so exact matching is needed here too.
		/// </summary>
		public const string kFILETXTCLIENTENUOVO = "FILETXTCLIENTENUOVO";
		public const string kFILETXTVARIANTI = "FILETXTVARIANTI";
		public const string kFILETXTTIPOMONTEOMAGGIO = "FILETXTTIPOMONTEOMAGGIO";
		public const string kFILETXTQUADRATURA = "FILETXTQUADRATURA";
		public const string kFILETXTQUADRATURANETTO = "FILETXTQUADRATURANETTO";
		public const string kFILETXTSC3CA = "FILETXTSC3CA";
		public const string kFILETXTLUNGFIS = "FILETXTLUNGFIS";
		public const string kFILETXTASS = "FILETXTASS";
		public const string kFILETXTINCASSIRIFPAG = "FILETXTINCASSIRIFPAG";
		public const string kFILETXTINCA = "FILETXTINCA";
		public const string kFILETXTACCODAIDRAGGRUPPAMENTOINCASSI = "FILETXTACCODAIDRAGGRUPPAMENTOINCASSI";
		public const string kFILETXTACCODACOMMISSIONIINCASSI = "FILETXTACCODACOMMISSIONIINCASSI";
		public const string kFILETXTCANCAS = "FILETXTCANCAS";
		public const string kFILETXTAS400 = "FILETXTAS400";
		public const string kFILETXTOFFERTA = "FILETXTOFFERTA";
		public const string kFILETXTLISTINO = "FILETXTLISTINO";
		public const string kFILETXTCANVASOMAGGIO = "FILETXTCANVASOMAGGIO";
		public const string kFILETXTCANVASRIGA = "FILETXTCANVASRIGA";
		public const string kFILETXTLOCATION = "FILETXTLOCATION";
		public const string kFILETXTPREZZORICHIESTO = "FILETXTPREZZORICHIESTO";
		public const string kFILETXTACCODABARCODELOTTO = "FILETXTACCODABARCODELOTTO";
		public const string kFILETXTACCODAPRELEVADAPREDOCUMENTO = "FILETXTACCODAPRELEVADAPREDOCUMENTO";
		public const string kFILETXTACCODAKMINIZIALIFINALITARGA = "FILETXTACCODAKMINIZIALIFINALITARGA";
		public const string kFILETXTACCODAMACCHINARIO = "FILETXTACCODAMACCHINARIO";
		public const string kFILETXTDATADOCUMENTOORA = "FILETXTDATADOCUMENTOORA";
		public const string kFILETXTFUORIFIDO = "FILETXTFUORIFIDO";


		public const string kCaricoLottoNonVendibile = "CaricoLottoNonVendibile";

		public const string kDisableSoloConversione = "DisableSoloConversione";

		public const string kDocumentoConsegnaPomeridiana = "DocumentoConsegnaPomeridiana";

		public const string kDocumentoEvasoEliminaPredocumento = "DocumentoEvasoEliminaPredocumento";

		public const string kTrasmissioneDocumentiGeneraResoGlobale = "TrasmissioneDocumentiGeneraResoGlobale";

		public const string kTrasmissioneStampeResult = "TrasmissioneStampeResult";
		public const string kTrasmissioneStampeObbligatorieNoDomanda = "TrasmissioneStampeObbligatorieNoDomanda";

		public const string kImportGIACSEDEAzzera = "ImportGIACSEDEAzzera";
		public const string kImportMAGSEDEAzzera = "ImportMAGSEDEAzzera";

		public const string kNomeWIFIControlloArchivi = "NomeWIFIControlloArchivi";

		public const string kAzzeramentoAutomaticoContatori= "AzzeramentoAutomaticoContatori";

		public const string kInsertMassivoImport = "InsertMassivoImport";

		/// <summary>
		/// "GestioneGiro" is the leading part of "GestioneGiroEvaso" two lines below.
		/// </summary>
		public const string kGestioneGiro = "GestioneGiro";

		public const string kGestioneGiroEvaso = "GestioneGiroEvaso";

		public const string kGestioneCarrello = "GestioneCarrello";

		public const string kAvvisoDownloadAggiornamentoApp = "AvvisoDownloadAggiornamentoApp";

		public const string kReportTxtApriStampa = "ReportTxtApriStampa";

		public const string kStampeVisualizzaReportPreferiti = "StampeVisualizzaReportPreferiti";

		public const string kReportFineGiornataVisualizzaSelezionati = "ReportFineGiornataVisualizzaSelezionati";

		public const string kEspandiArticoliConVarianti = "EspandiArticoliConVarianti";
		public const string kDOCCONSOLIDATO = "DOCCONSOLIDATO";
		public const string kVisualizzaFrequentiIntestperDestinazione = "VisualizzaFrequentiIntestperDestinazione";


		#endregion

		#region EXPORT
		/// <summary>
		/// The EXPORT region mixes keys on margin labels, Bluetooth, images, statistics and
		/// geolocation with the single date-format key at its end.
		/// </summary>
		public const string kEtichettaRicaricoMargine = "EtichettaRicaricoMargine";
		public const string kTipoRicaricoMargine = "TipoRicaricoMargine";
		public const string kNumeroListinoRicaricoMargine = "NumeroListinoRicaricoMargine";

		public const String kDisplayNoteAgenteMenu = "DisplayNoteAgenteMenu";
		public const String kBluetoothAllDevice = "BluetoothAllDevice";
		public const String kBackupImmagini = "BackupImmagini";

		public const String kStatisticheTotaleDocumento = "StatisticheTotaleDocumento";

		public const String kStampaRapportoVisiteTotaleDocumento = "StampaRapportoVisiteTotaleDocumento";

		public const String kModificaTargaAutomezzo = "ModificaTargaAutomezzo";
		public const String kEliminaDocumentiInviatiAutomatico = "EliminaDocumentiInviatiAutomatico";
		public const string kProviderGeolocalizzazione = "ProviderGeolocalizzazione";

		public const String kFormatoImmagineArticolo= "FormatoImmagineArticolo";
		public const String kListeImmagini = "ListeImmagini";
		public const String kListeImmaginiClienti = "ListeImmaginiClienti";
		public const String kListeImmaginiCanvas = "ListeImmaginiCanvas";
		public const String kListeImmaginiCanvasArticoli = "ListeImmaginiCanvasArticoli";
		public const String kUrlImmaggini = "UrlImmaggini";
		public const String kEstensioneImmagineArticolo = "EstensioneImmagineArticolo";
		public const String kDownloadImageFromUrl = "DownloadImageFromUrl";

		public const string kFormatoDataExport = "FormatoDataExport";
		#endregion

		#region NumeroDecimali
		/// <summary>
		/// "NumeroDecimali" is both this key and grpNumeroDecimali, and it is the leading part of
		/// the three keys below it, so a prefix match on it returns all four keys.
		/// </summary>
		public const string kNumeroDecimali = "NumeroDecimali";
		public const string kNumeroDecimaliQta = "NumeroDecimaliQta";
		public const string kNumeroDecimaliPrezzi = "NumeroDecimaliPrezzi";
		public const string kNumeroDecimaliSconti = "NumeroDecimaliSconti";

		#endregion

		#region CausaliDocumento
		public const string kCausaleVenditaAbilitata = "CausaleVenditaAbilitata";
		public const string kCausaleResoAbilitata = "CausaleResoAbilitata";
		public const string kCausaleSostitutoAbilitata = "CausaleSostitutoAbilitata";
		public const string kCausaleOmaggioMerceAbilitata = "CausaleOmaggioMerceAbilitata";
		public const string kCausaleOmaggioTotaleAbilitata = "CausaleOmaggioTotaleAbilitata";
		#endregion

		#region EMAIL
		public const string kEMailDitta = "EMailDitta";
		public const string kSetGmailAppDefault = "SetGmailAppDefault";
		public const string kOggettoMailInvioDocumenti = "OggettoMailInvioDocumenti";
		public const string kCorpoMailInvioDocumenti = "CorpoMailInvioDocumenti";
		public const string kEmailDocumentoApriFile = "EmailDocumentoApriFile";
		#endregion

		#region EstrattoCONTO
		public const String kBloccoSelezionaPartiteEstrattoConto = "BloccoSelezionaPartiteEstrattoConto";
		/// <summary>
		/// This value is the leading part of kIncassoTotaleIncassareDocumento's
		/// "IncassoTotaleIncassareDocumento" in the DOCUMENTO region.
		/// </summary>
		public const string kIncassoTotaleIncassare = "IncassoTotaleIncassare";
		public const string kBloccoIncassoParziale = "BloccoIncassoParziale";
		public const String kEstrattoContoDestinazione = "EstrattoContoDestinazione";

		/// <summary>
		/// "GiorniRitardoPagamenti" is the leading part of "GiorniRitardoPagamentiDaDataCorrente"
		/// on the next line.
		/// </summary>
		public const string kGiorniRitardoPagamenti = "GiorniRitardoPagamenti";
		public const string kGiorniRitardoPagamentiDaDataCorrente = "GiorniRitardoPagamentiDaDataCorrente";
		public const string kGiorniValutaEsclusiIncassoRiferimentiObbligatori = "GiorniValutaEsclusiIncassoRiferimentiObbligatori";

		/// <summary>
		/// The value keeps the lower-case "da" of the identifier. It is also the leading part of
		/// the MesePrecedente key on the next line.
		/// </summary>
		public const string kEscludiDocumentidaIncasso = "EscludiDocumentidaIncasso";
		public const string kEscludiDocumentidaIncassoMesePrecedente = "EscludiDocumentidaIncassoMesePrecedente";

		public const string kIncassoLeggeAntiriciclaggio = "IncassoLeggeAntiriciclaggio";
		public const string kImportoMassimoIncassoContanti = "ImportoMassimoIncassoContanti";

		public const string kTipoOrdinamentoEC = "TipoOrdinamentoEC";

		public const string kScadenzeZippyTop = "ScadenzeZippyTop";

		public const string kBloccoIncassoCiclicoPartitaVecchia = "BloccoIncassoCiclicoPartitaVecchia";

		public const string kGestioneVersamentoIncassi = "GestioneVersamentoIncassi";

		public const string kExportVersamentoIncassiNonIncassati = "ExportVersamentoIncassiNonIncassati";

		public const string kBloccaVersamentoIncassiRiferimentiData = "BloccaVersamentoIncassiRiferimentiData";
		#endregion

		#region CANVAS
		public const string kTotaliCalcolatriceTipoMargine = "TotaliCalcolatriceTipoMargine";

		public const string kFiltroGestioneDocumenti = "FiltroGestioneDocumenti";

		public const string kDisplayKeyboardRigheDocumento = "DisplayKeyboardRigheDocumento";

		public const string kClearFilterArticoli = "ClearFilterArticoli";

		public const string kAlertNoteCliFontStyle = "AlertNoteCliFontStyle";

		public const string kDisplayRowRicercaScanDocumentoRighe = "DisplayRowRicercaScanDocumentoRighe";

		public const string kDisplayBottoneResoOnOff = "DisplayBottoneResoOnOff";

		public const string kDocumentoCompletoPopupArticoloInput = "DocumentoCompletoPopupArticoloInput";

		public const string kDocumentoCompletoApriMascheraDiretta = "DocumentoCompletoApriMascheraDiretta";

		public const string kDocumentoFastDefaultFiltro = "DocumentoFastDefaultFiltro";

		public const string kDisabilitaRicezioneConfCentralizzate = "DisabilitaRicezioneConfCentralizzate";

		/// <summary>
		/// "DisplayIconaArticoliInCanvas" is the leading part of the DocumentoEasy key declared two
		/// constants below.
		/// </summary>
		public const string kDisplayIconaArticoliInCanvas = "DisplayIconaArticoliInCanvas";

		/// <summary>
		/// "ListaArticoliSommaQtaArticoliCanvasOrdinati" is the leading part of the DocumentoEasy
		/// variant further down the region.
		/// </summary>
		public const string kListaArticoliSommaQtaArticoliCanvasOrdinati = "ListaArticoliSommaQtaArticoliCanvasOrdinati";

		public const string kDisplayIconaArticoliInCanvasDocumentoEasy = "DisplayIconaArticoliInCanvasDocumentoEasy";

		public const string kCanvasDisplayGiacenzaArticoli = "CanvasDisplayGiacenzaArticoli";

		public const string kListaArticoliSommaQtaArticoliCanvasOrdinatiDocumentoEasy = "ListaArticoliSommaQtaArticoliCanvasOrdinatiDocumentoEasy";

		public const string kCanvasScontoTesta = "CanvasScontoTesta";

		#endregion

		#region BARCODE
		public const String kBarcodeListinoConversione = "BarcodeListinoConversione";
		public const String kBarcodeDecimaliFirstChar1 = "BarcodeDecimaliFirstChar1";
		public const String kBarcodeDecimaliFirstChar2 = "BarcodeDecimaliFirstChar2";
		public const String kBarcodeMask = "BarcodeMask";

		public const string kLetturaEtichetteSpotDatiDsisplay = "LetturaEtichetteSpotDatiDsisplay";

		/// <summary>
		/// "BarcodeLetturaUguale" begins three other values: "BarcodeLetturaUgualeMask",
		/// "BarcodeLetturaUgualeDocumentoMagazzino" and
		/// "BarcodeLetturaUgualeMaskDocumentoMagazzino".
		/// </summary>
		public const String kBarcodeLetturaUguale = "BarcodeLetturaUguale";
		public const String kBarcodeLetturaUgualeMask = "BarcodeLetturaUgualeMask";

		public const String kBarcodeLetturaUgualeDocumentoMagazzino = "BarcodeLetturaUgualeDocumentoMagazzino";
		public const String kBarcodeLetturaUgualeMaskDocumentoMagazzino = "BarcodeLetturaUgualeMaskDocumentoMagazzino";
		public const String kBarcodeLetturaMagazzinoOpenModificaRiga = "BarcodeLetturaMagazzinoOpenModificaRiga";
		public const String kBarcodeLetturaVenditaOpenModificaRiga = "BarcodeLetturaVenditaOpenModificaRiga";
		public const String kBarcodeInserisciRigaSuonoOK = "BarcodeInserisciRigaSuonoOK";
		public const String kAbilitaGestioneBarcodeEAN13Caratteristici = "AbilitaGestioneBarcodeEAN13Caratteristici";
		#endregion

		#region STAMPE
		/// <summary>
		/// "StampeMetodo" is the leading part of "StampeMetodoPDF" on the next line.
		/// </summary>
		public const string kStampeMetodo = "StampeMetodo";
		public const string kStampeMetodoPDF = "StampeMetodoPDF";
		public const string kStampeCanvasRaggruppati = "StampeCanvasRaggruppati";
		public const string kStampeArticoliRaggruppati = "StampeArticoliRaggruppati";
		public const string kStampeDocumentoOrdinaRighePerClasse = "StampeDocumentoOrdinaRighePerClasse";
		public const string kStampeNoteClienteInCorpo = "StampeNoteClienteInCorpo";
		public const string kStampaRigheSpesaInFondo = "StampaRigheSpesaInFondo";
		public const string kStampeSaldoPrecedenteAttuale = "StampeSaldoPrecedenteAttuale";
		public const string kStampeDocumentoScontoExtra = "StampeDocumentoScontoExtra";
		public const string kRicevutaPagamentoSaldoAttuale = "RicevutaPagamentoSaldoAttuale";
		public const string kStampaNonValorizzaRigaQtaPrezzo0 = "StampaNonValorizzaRigaQtaPrezzo0";
		public const string kAnnullaAcquisizioneFirmaDigitale = "AnnullaAcquisizioneFirmaDigitale";
		public const string kGiacenzeValorizzateListino = "GiacenzeValorizzateListino";

		public const string kStampaRapportoVisiteOrdinaArticoli = "StampaRapportoVisiteOrdinaArticoli";

		public const string kEscludiDocDaRapportoVisite = "EscludiDocDaRapportoVisite";
		public const string kEscludiDocDaIncassi = "EscludiDocDaIncassi";

		public const string kEscludiDocDaElencoDocumenti = "EscludiDocDaElencoDocumenti";
		public const string kListaDocumentiPerStampaElencoDocumentiDaConfigurazione = "ListaDocumentiPerStampaElencoDocumentiDaConfigurazione";

		public const string kMagartPiede = "MagartPiede";

		public const string kListaDocumentiPerStampaRaggruppatiPerLotto = "ListaDocumentiPerStampaRaggruppatiPerLotto";

		/// <summary>
		/// "SplitPaymentDicituraStampa" is the leading part of
		/// "SplitPaymentDicituraStampaPosizioneCustom" on the next line.
		/// </summary>
		public const string kSplitPaymentDicituraStampa = "SplitPaymentDicituraStampa";
		public const string kSplitPaymentDicituraStampaPosizioneCustom = "SplitPaymentDicituraStampaPosizioneCustom";

		public const string kXEManualeContatore = "XEManualeContatore";
		public const string kXERichiestaStampaCF = "XERichiestaStampaCF";

		public const string kCaricoIntegrativoPosColonna = "CaricoIntegrativoPosColonna";
		#endregion

		#region Magazzino
		public const string kMagazzinoDefaultFiltro = "MagazzinoDefaultFiltro";

		public const string kGruppiMagazzinoResoGlobale = "GruppiMagazzinoResoGlobale";

		public const string kOrdinamentoRigheDocumentoMagazzino = "OrdinamentoRigheDocumentoMagazzino";

		public const string kDocumentoMagazzinoRigheDiretto = "DocumentoMagazzinoRigheDiretto";

		public const string kResoGlobaleEliminaMagazzino = "ResoGlobaleEliminaMagazzino";

		public const string kAbilitaResoMagazzinoCarico = "AbilitaResoMagazzinoCarico";

		public const string kDocumentoMagazzinoNote = "DocumentoMagazzinoNote";

		#endregion

		#region Clienti
		/// <summary>
		/// The keys from here to kDestinazioneObbligatoriaClienteNuovo, except for
		/// kDestinazioneObbligatoriaClienteNuovo itself and the two Trattativa keys, share the
		/// prefix "ClienteNuovo".
		/// </summary>
		public const string kClienteNuovoIntestazioneBloccato = "ClienteNuovoIntestazioneBloccato";
		public const string kClienteNuovoDestinazioneBloccato = "ClienteNuovoDestinazioneBloccato";
		public const string kClienteNuovoCheckPartitaIvaExist = "ClienteNuovoCheckPartitaIvaExist";

		public const string kTrattativaNuovoIntestazioneBloccato = "TrattativaNuovoIntestazioneBloccato";
		public const string kTrattativaNuovoDestinazioneBloccato = "TrattativaNuovoDestinazioneBloccato";

		public const string kClienteNuovoDocumentoAbituale = "ClienteNuovoDocumentoAbituale";
		public const string kClienteNuovoCodicePagamento = "ClienteNuovoCodicePagamento";
		public const string kClienteNuovoImportoFido = "ClienteNuovoImportoFido";
		public const string kDestinazioneObbligatoriaClienteNuovo = "DestinazioneObbligatoriaClienteNuovo";
		public const string kFiltroClientiForLogin = "FiltroClientiForLogin";
		#endregion

		#region PasswordAutomatiche
		public const string kFunzioniAbilitatePasswordAutomatiche = "FunzioniAbilitatePasswordAutomatiche";
		public const string kShiftImportoFido = "ShiftImportoFido";
		public const string kShiftNMaxPartiteAperte = "ShiftNMaxPartiteAperte";
		public const string kShiftNMaxGiorniPagamento = "ShiftNMaxGiorniPagamento";
		#endregion

		#region FunzioniDisabilitate
		/// <summary>
		/// This value starts with "Password", not "FD", so a prefix search for "FD" over the keys
		/// of this region finds the eighteen kFD values but misses this one.
		/// </summary>
		public const string kPasswordFDModificaEliminaDocumenti = "PasswordFDModificaEliminaDocumenti";

		/// <summary>
		/// Each value from here to the end keeps the "FD" prefix of its identifier. The two keys
		/// after the blank line follow the same pattern.
		/// </summary>
		public const string kFDModificaContatori = "FDModificaContatori";
		public const string kFDEliminaDocumentiMagazzino = "FDEliminaDocumentiMagazzino";
		public const string kFDEliminaDefinitivaDocumenti = "FDEliminaDefinitivaDocumenti";
		public const string kFDEliminaDocumentiMagazzinoDiversoUltimo = "FDEliminaDocumentiMagazzinoDiversoUltimo";
		public const string kFDEliminaDocumentiVendita = "FDEliminaDocumentiVendita";
		public const string kFDEliminaDocumentiVenditaDiversoUltimo = "FDEliminaDocumentiVenditaDiversoUltimo";
		public const string kFDModificaDocumentiVendita = "FDModificaDocumentiVendita";
		public const string kFDConsolidaDocumento = "FDConsolidaDocumento";
		public const string kFDEliminaConsolidaDocumento = "FDEliminaConsolidaDocumento";
		public const string kFDEliminaIncassi = "FDEliminaIncassi";
		public const string kFDRinvioDocumenti = "FDRinvioDocumenti";
		public const string kFDInizioGiornataRimborsi = "FDInizioGiornataRimborsi";
		public const string kFDAzzeraContatoriIncassi = "FDAzzeraContatoriIncassi";
		public const string kFDRipristinoContatoriIncassi = "FDRipristinoContatoriIncassi";
		public const string kFDAzzeraContatoriDocumenti = "FDAzzeraContatoriDocumenti";
		public const string kFDAzzeraContatoriDistinta = "FDAzzeraContatoriDistinta";

		public const string kFDNuovoClienteStandard = "FDNuovoClienteStandard";
		public const string kFDNuovaTrattativaStandard = "FDNuovaTrattativaStandard";

		#endregion
	}
}
