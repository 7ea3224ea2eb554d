using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaVia
{
    /// <summary>
    /// Getters of the settings that getConfigSystem declares. Each one follows the pattern of the
    /// others: the first entry with the group and key gives the value; a missing entry is added
    /// with its default from getConfigSystem and the list is saved when a file name is given.
    /// </summary>
    public partial class Configurazioni
    {
        static Dictionary<string, STDT_Config> _ConfigSistema;

        /// <summary>
        /// The getConfigSystem entry of a key (the first, when two groups share it), built once:
        /// the getters run on every screen and list row.
        /// </summary>
        static STDT_Config ConfigSistema(string Chiave)
        {
            if (_ConfigSistema == null)
                _ConfigSistema = getConfigSystem().GroupBy(fa => fa.CHIAVE).ToDictionary(g => g.Key, g => g.First());
            return _ConfigSistema[Chiave];
        }

        /// <summary>
        /// Value of the entry with key Chiave, in the group getConfigSystem gives it.
        /// </summary>
        static string ValoreConfig(ref List<STDT_Config> List_Config, string FileXmlConfig, string Chiave)
        {
            STDT_Config sistema = ConfigSistema(Chiave);
            int indice = List_Config.FindIndex(fa => fa.GRUPPO == sistema.GRUPPO && fa.CHIAVE == Chiave);
            if (indice == -1)
            {
                List_Config.Add(new STDT_Config { GRUPPO = sistema.GRUPPO, CHIAVE = sistema.CHIAVE, Descrizione = sistema.Descrizione, Vincolo = sistema.Vincolo, Valore = sistema.Valore, App = sistema.App, Ordine = sistema.Ordine });
                if (FileXmlConfig != null && FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                return sistema.Valore ?? "";
            }
            return (List_Config[indice].Valore ?? "").Trim();
        }

        /// <summary>
        /// Items of a value separated by ';', as the other list settings; blank gives no items.
        /// </summary>
        static List<string> ListaConfig(string valore)
        {
            List<string> res = new List<string>();
            if (valore.Trim().Length > 0)
                res = valore.Split(new[] { ';' }, StringSplitOptions.None).ToList();
            return res;
        }

        /// <summary>
        /// The enum member named by the value ("CODICE + VARIANTE1" names CODICE_VARIANTE1), or else
        /// the member at the value's position in the entry's Vincolo.
        /// </summary>
        static T EnumConfig<T>(string valore, string Chiave) where T : struct
        {
            T res;
            if (Enum.TryParse<T>(valore.Replace(" + ", "_").Replace(" ", "_"), true, out res) && Enum.IsDefined(typeof(T), res))
                return res;
            string vincolo = ConfigSistema(Chiave).Vincolo ?? "";
            int posizione = vincolo.Split('|').ToList().IndexOf(valore);
            return (T)Enum.ToObject(typeof(T), posizione < 0 ? 0 : posizione);
        }

        public enum ConfigMonteOmaggio
        {
            OFF = 0,
            ON
        }

        /// <summary>
        /// ON when the free-goods allowance check (ControlloMonteOmaggio) is active, i.e. not NO;
        /// without the entry, Default ("ON" or "OFF") decides.
        /// </summary>
        public static ConfigMonteOmaggio getConfigMonteOmaggio(ref List<STDT_Config> List_Config, string Default)
        {
            int indice = List_Config.FindIndex(fa => fa.GRUPPO == grpControlli && fa.CHIAVE == kControlloMonteOmaggio);
            string valore = indice == -1 ? Default : List_Config[indice].Valore;
            if (valore == "ON" || valore == "AVVISA" || valore == "BLOCCA")
                return ConfigMonteOmaggio.ON;
            return ConfigMonteOmaggio.OFF;
        }

        public static string getAvvisoDownloadAggiornamentoApp(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kAvvisoDownloadAggiornamentoApp);
        }

        public static bool getAzzeramentoAutomaticoContatori(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kAzzeramentoAutomaticoContatori);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getBloccoClienteIntestazioneDestinazione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kBloccoClienteIntestazioneDestinazione);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getBloccoDocumentoNumeroDocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kBloccoDocumentoNumeroDocumento);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getBloccoEmissioneDocGGPrec(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kBloccoEmissioneDocGGPrec);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getBloccoEmissioneDocGGPrec(ref List<STDT_Config> List_Config)
        {
            return getBloccoEmissioneDocGGPrec(ref List_Config, "");
        }

        public static int getBloccoEmissioneDocInvioSettimanale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kBloccoEmissioneDocInvioSettimanale);
            return Convert.ToInt32(valore);
        }

        public static int getBloccoEmissioneDocInvioSettimanale(ref List<STDT_Config> List_Config)
        {
            return getBloccoEmissioneDocInvioSettimanale(ref List_Config, "");
        }

        public static bool getBloccoIncassoMagTotDoc(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kBloccoIncassoMagTotDoc);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getBloccoOrdineSalvaNonConsolidato(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kBloccoOrdineSalvaNonConsolidato);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getBluetoothAllDevice(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kBluetoothAllDevice);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getCalcListinoMinimoEsclusoListiniPersOfferte(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kCalcListinoMinimoEsclusoListiniPersOfferte);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getCalcMarginalitaEsclusoPromozioni(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kCalcMarginalitaEsclusoPromozioni);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getCaricoLottoNonVendibile(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kCaricoLottoNonVendibile);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getCaricoLottoNonVendibile(ref List<STDT_Config> List_Config)
        {
            return getCaricoLottoNonVendibile(ref List_Config, "");
        }

        public static CessionarioModalita getCessionarioModalitaGestione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kCessionarioModalitaGestione);
            return EnumConfig<CessionarioModalita>(valore, kCessionarioModalitaGestione);
        }

        public static bool getClienteNuovoCheckPartitaIvaExist(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kClienteNuovoCheckPartitaIvaExist);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static string getClienteNuovoCodicePagamento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kClienteNuovoCodicePagamento);
        }

        public static bool getClienteNuovoDestinazioneBloccato(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kClienteNuovoDestinazioneBloccato);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static string getClienteNuovoDocumentoAbituale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kClienteNuovoDocumentoAbituale);
        }

        public static decimal getClienteNuovoImportoFido(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kClienteNuovoImportoFido);
            return Func_Generiche.ConvertiADecimal(valore);
        }

        public static bool getClienteNuovoIntestazioneBloccato(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kClienteNuovoIntestazioneBloccato);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static List<string> getCodiciDocumentoBloccoIncassoTotale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kCodiciDocumentoBloccoIncassoTotale);
            return ListaConfig(valore);
        }

        public static List<string> getCodiciDocumentoInvioAutomaticoDocumentoVersoSede(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kCodiciDocumentoInvioAutomaticoDocumentoVersoSede);
            return ListaConfig(valore);
        }

        public static List<string> getCodiciPagamentoSbloccoBloccoCambioPagamento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kCodiciPagamentoSbloccoBloccoCambioPagamento);
            return ListaConfig(valore);
        }

        public static string getCodIvaOo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kCodIvaOo);
        }

        public static bool getControllaReferenzeIntestazione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kControllaReferenzeIntestazione);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getControllaReferenzeIntestazione(ref List<STDT_Config> List_Config)
        {
            return getControllaReferenzeIntestazione(ref List_Config, "");
        }

        public static ControlliEnum getControlloOmaggioPrezzoNoZero(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kControlloOmaggioPrezzoNoZero);
            return EnumConfig<ControlliEnum>(valore, kControlloOmaggioPrezzoNoZero);
        }

        public static ControlliEnum getControlloSaldoPunti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kControlloSaldoPunti);
            return EnumConfig<ControlliEnum>(valore, kControlloSaldoPunti);
        }

        public static bool getDestinazioneObbligatoriaClienteNuovo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDestinazioneObbligatoriaClienteNuovo);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDisableSoloConversione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDisableSoloConversione);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDisplayNoteAgenteMenu(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDisplayNoteAgenteMenu);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDOCCONSOLIDATO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDOCCONSOLIDATO);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static List<string> getDocumentiEscludiRiservati(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDocumentiEscludiRiservati);
            return ListaConfig(valore);
        }

        public static List<string> getDocumentiIncassoAutomatico(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDocumentiIncassoAutomatico);
            return ListaConfig(valore);
        }

        public static bool getDocumentoConsegnaPomeridiana(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDocumentoConsegnaPomeridiana);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDocumentoEvasoEliminaPredocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDocumentoEvasoEliminaPredocumento);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static TipoQuantita getDocumentoFastQtaInput(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDocumentoFastQtaInput);
            return EnumConfig<TipoQuantita>(valore, kDocumentoFastQtaInput);
        }

        public static TipoIncassoContestuale getDocumentoIncassoContestuale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDocumentoIncassoContestuale);
            return EnumConfig<TipoIncassoContestuale>(valore, kDocumentoIncassoContestuale);
        }

        public static bool getDocumentoInputArticoloLotto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInputLotto);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDocumentoInputArticoloNote(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInputNote);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDocumentoInputArticoloPrezzo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInputPrezzo);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDocumentoInputArticoloPrezzoRichiesto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInputPrezzoRichiesto);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDocumentoInputArticoloSconto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInputSconto);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDocumentoInputArticoloVariante1(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInputVariante1);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDocumentoInputQuantita2(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInputQuantita2);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDocumentoInputQuantita3(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInputQuantita3);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getDownloadImageFromUrl(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kDownloadImageFromUrl);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static int getEliminaDocumentiInviatiAutomatico(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kEliminaDocumentiInviatiAutomatico);
            return Convert.ToInt32(valore);
        }

        public static List<string> getEscludiDocDaContrFidoGiacMarg(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kEscludiDocDaContrFidoGiacMarg);
            return ListaConfig(valore);
        }

        public static List<string> getEscludiPagamentiControlloFido(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kEscludiPagamentiControlloFido);
            return ListaConfig(valore);
        }

        public static bool getEspandiArticoliConVarianti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kEspandiArticoliConVarianti);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getEsposizioneAlNettoDegliIncassi(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kEsposizioneAlNettoDegliIncassi);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static EstensioniImmagini getEstensioneImmagineArticolo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kEstensioneImmagineArticolo);
            return EnumConfig<EstensioniImmagini>(valore, kEstensioneImmagineArticolo);
        }

        public static string getEtichettaRicaricoMargine(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kEtichettaRicaricoMargine);
        }

        public static string getExportFormatoData(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kFormatoDataExport);
        }

        public static bool getFILETXTACCODABARCODELOTTO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTACCODABARCODELOTTO);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTACCODACOMMISSIONIINCASSI(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTACCODACOMMISSIONIINCASSI);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTACCODAIDRAGGRUPPAMENTOINCASSI(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTACCODAIDRAGGRUPPAMENTOINCASSI);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTACCODAKMINIZIALIFINALITARGA(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTACCODAKMINIZIALIFINALITARGA);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTACCODAMACCHINARIO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTACCODAMACCHINARIO);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTACCODAPRELEVADAPREDOCUMENTO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTACCODAPRELEVADAPREDOCUMENTO);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTAS400(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTAS400);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTCANVAS(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTCANCAS);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTCANVASOMAGGIO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTCANVASOMAGGIO);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTCANVASRIGA(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTCANVASRIGA);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTDATADOCUMENTOORA(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTDATADOCUMENTOORA);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTFUORIFIDO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTFUORIFIDO);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTINCASSIRIFPAG(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTINCASSIRIFPAG);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTLISTINO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTLISTINO);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTLOCATION(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTLOCATION);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTOFFERTA(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTOFFERTA);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTPREZZORICHIESTO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTPREZZORICHIESTO);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFILETXTQUADRATURANETTO(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTQUADRATURANETTO);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static FormatoImmagineArticolo getFormatoImmagineArticolo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFormatoImmagineArticolo);
            return EnumConfig<FormatoImmagineArticolo>(valore, kFormatoImmagineArticolo);
        }

        public static bool getFTPFILETXTASS(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTASS);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFTPFILETXTINCA(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTINCA);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFTPFILETXTLUNGFIS(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTLUNGFIS);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getFTPFILETXTSC3CA(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kFILETXTSC3CA);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getGestioneCarrello(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kGestioneCarrello);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getGestioneExtraFido(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kGestioneExtraFido);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getGestioneScontoImporto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kGestioneScontoImporto);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static List<STDT_GRUPPI_OBBLIGATORI> getGruppiArticoliObbligatoriDocVendita(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kGruppiArticoliObbligatoriDocVendita);
            return ListaConfig(valore).Select(s => new STDT_GRUPPI_OBBLIGATORI { GRUPPO = s.Split(':')[0].Trim(), CODICE_DOCUMENTO = s.Contains(':') ? s.Substring(s.IndexOf(':') + 1).Trim() : "" }).ToList();
        }

        public static bool getImportGIACSEDEAzzera(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kImportGIACSEDEAzzera);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getImportGIACSEDEAzzera(ref List<STDT_Config> List_Config)
        {
            return getImportGIACSEDEAzzera(ref List_Config, "");
        }

        public static bool getImportMAGSEDEAzzera(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kImportMAGSEDEAzzera);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getImportMAGSEDEAzzera(ref List<STDT_Config> List_Config)
        {
            return getImportMAGSEDEAzzera(ref List_Config, "");
        }

        public static decimal getImportoMinDocDaIncassare(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kImportoMinDocDaIncassare);
            return Func_Generiche.ConvertiADecimal(valore);
        }

        public static bool getInizializzaRigaZero(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, KInizializzaRigaZero);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getInsertMassivoImport(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInsertMassivoImport);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getInsertMassivoImport(ref List<STDT_Config> List_Config)
        {
            return getInsertMassivoImport(ref List_Config, "");
        }

        public static TipoInvioAutomaticoDocumento getInvioAutomaticoDocumentoVersoSede(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kInvioAutomaticoDocumentoVersoSede);
            return EnumConfig<TipoInvioAutomaticoDocumento>(valore, kInvioAutomaticoDocumentoVersoSede);
        }

        public static List<string> getListaScontiRiapplica(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kListaScontiRiapplica);
            return ListaConfig(valore);
        }

        public static bool getListeImmagini(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kListeImmagini);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getListeImmaginiCanvas(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kListeImmaginiCanvas);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getListeImmaginiClienti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kListeImmaginiClienti);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static int getListinoBasePrezzo0(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kListinoBasePrezzo0);
            return Convert.ToInt32(valore);
        }

        public static int getListinoMonteOmaggio(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kListinoMonteOmaggio);
            return Convert.ToInt32(valore);
        }

        public static bool getMarginalitaEscludiSconti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kMarginalitaEscludiSconti);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getModificaTargaAutomezzo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kModificaTargaAutomezzo);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static int getNumeroDecimali(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kNumeroDecimali);
            return Convert.ToInt32(valore);
        }

        public static int getNumeroDecimaliPrezzi(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kNumeroDecimaliPrezzi);
            return Convert.ToInt32(valore);
        }

        public static int getNumeroDecimaliQta(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kNumeroDecimaliQta);
            return Convert.ToInt32(valore);
        }

        public static int getNumeroDecimaliSconti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kNumeroDecimaliSconti);
            return Convert.ToInt32(valore);
        }

        public static TipoOrdinamentoRigheDocumento getOrdinamentoRigheDocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kOrdinamentoRigheDocumento);
            return EnumConfig<TipoOrdinamentoRigheDocumento>(valore, kOrdinamentoRigheDocumento);
        }

        public static List<string> getPagamentiBloccoIncassoTotale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kPagamentiBloccoIncassoTotale);
            return ListaConfig(valore);
        }

        public static List<string> getPagamentiIncassoAutomatico(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kPagamentiIncassoAutomatico);
            return ListaConfig(valore);
        }

        public static bool getPermettiModificaDescrizioneArticolo(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kPermettiModificaDescrizioneArticolo);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static string getPrefissoStampa(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kPrefissoStampa);
        }

        public static string getProviderGeolocalizzazione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kProviderGeolocalizzazione);
        }

        public static bool getRecuperoNumeroDocumentoDocana(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kRecuperoNumeroDocumento);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getReportFineGiornataVisualizzaSelezionati(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kReportFineGiornataVisualizzaSelezionati);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static ReportTxtApriStampa getReportTxtApriStampa(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kReportTxtApriStampa);
            return EnumConfig<ReportTxtApriStampa>(valore, kReportTxtApriStampa);
        }

        public static bool getRiapplicaPrezzoPreDocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kRiapplicaPrezzoPreDocumento);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getRiapplicaPrezzoPreDocumentoGestionale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kRiapplicaPrezzoPreDocumentoGestionale);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getRiapplicaScontoRigheDocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kRiapplicaScontoRigheDocumento);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getSplitDocumentiQuadraIncasso(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kSplitDocumentiQuadraIncasso);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getSplitDocumentiQuadraIncasso(ref List<STDT_Config> List_Config)
        {
            return getSplitDocumentiQuadraIncasso(ref List_Config, "");
        }

        public static TipoTotaliDocumento getStampaRapportoVisiteTotaleDocumento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kStampaRapportoVisiteTotaleDocumento);
            return EnumConfig<TipoTotaliDocumento>(valore, kStampaRapportoVisiteTotaleDocumento);
        }

        public static string getSuffissoStampa(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kSuffissoStampa);
        }

        public static TIPO_RICARICO_MARGINE getTipoRicaricoMargine(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kTipoRicaricoMargine);
            return EnumConfig<TIPO_RICARICO_MARGINE>(valore, kTipoRicaricoMargine);
        }

        public static bool getTrasmissioneDocumentiGeneraResoGlobale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kTrasmissioneDocumentiGeneraResoGlobale);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getTrasmissioneStampeObbligatorieNoDomanda(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kTrasmissioneStampeObbligatorieNoDomanda);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getTrattativaNuovoDestinazioneBloccato(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kTrattativaNuovoDestinazioneBloccato);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static bool getTrattativaNuovoIntestazioneBloccato(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kTrattativaNuovoIntestazioneBloccato);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }

        public static string getUrlImmaggini(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            return ValoreConfig(ref List_Config, FileXmlConfig, kUrlImmaggini);
        }

        public static bool getVisualizzaFrequentiIntestperDestinazione(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string valore = ValoreConfig(ref List_Config, FileXmlConfig, kVisualizzaFrequentiIntestperDestinazione);
            return Convert.ToBoolean(Convert.ToInt32(valore));
        }
    }
}
