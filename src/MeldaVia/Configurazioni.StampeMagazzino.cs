using System;
using System.Collections.Generic;
using System.Linq;


namespace MeldaVia
{
    public partial class Configurazioni
    {
        /// <summary>
        /// Returns the configured flag, or false when the row is missing. A missing row is first
        /// appended with default "0" and the whole list is written to FileXmlConfig, so the first
        /// call on a fresh configuration always writes to the file.
        /// </summary>
        public static bool getAnnullaAcquisizioneFirmaDigitale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool res = false;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSTAMPE && fa.CHIAVE == Configurazioni.kAnnullaAcquisizioneFirmaDigitale);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSTAMPE;
                oConfigRow.CHIAVE = Configurazioni.kAnnullaAcquisizioneFirmaDigitale;
                oConfigRow.Vincolo = "0|1";
                oConfigRow.Descrizione = "In stampa o invio e-mail dei moduli con acquisizione firma, permetti di annullare senza l'acquisizione della firma (non verrà completato il processo di stampa o invio e-mail)";
                oConfigRow.Valore = "0";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                // Unlike the list getters below, this save is not guarded by an empty-path check,
                // so the path must be usable whenever the row is missing.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                // Valore must be an integer string. "0" gives false and any other integer gives
                // true, so "2" also gives true. A non-numeric value throws, and nothing here
                // catches it.
                res = Convert.ToBoolean(Convert.ToInt32(List_Config[iIndex].Valore));
            }

            return res;
        }
        /// <summary>
        /// Returns the document codes listed in Valore, split on ';'. When the row is missing or
        /// Valore is blank, the result is an empty list, never null.
        /// </summary>
        public static List<string> getEscludiDocDaRapportoVisite(ref List<STDT_Config> List_Config, string FileXmlConfig = "")
        {
            List<string> res = new List<string>();
            string value = "";

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSTAMPE && fa.CHIAVE == Configurazioni.kEscludiDocDaRapportoVisite);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSTAMPE;
                oConfigRow.CHIAVE = Configurazioni.kEscludiDocDaRapportoVisite;
                oConfigRow.Descrizione = "Codici documento da escludere nella stampa Rapporto Visite separati da;";
                oConfigRow.Valore = "";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                // An empty or whitespace path keeps the new default row in memory only. A null
                // path would throw on Trim.
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                value = List_Config[iIndex].Valore.Trim();
            }

            // Whitespace around the value has already been trimmed, so only a value with real
            // content is split.
            if (value.Trim().Length > 0)
            {
                // StringSplitOptions.None keeps empty entries and does not trim the items. For
                // example, "A; B;" gives "A", " B" and "". Callers comparing codes must allow for
                // this.
                res = value.Split(new[] { ';' }, StringSplitOptions.None).ToList();
            }

            return res;
        }
        /// <summary>
        /// Same rules as getEscludiDocDaRapportoVisite: an empty list when the row is missing or
        /// blank, and the items are neither trimmed nor filtered.
        /// </summary>
        public static List<string> getEscludiDocDaIncassi(ref List<STDT_Config> List_Config, string FileXmlConfig = "")
        {
            List<string> res = new List<string>();
            string value = "";

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSTAMPE && fa.CHIAVE == Configurazioni.kEscludiDocDaIncassi);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSTAMPE;
                oConfigRow.CHIAVE = Configurazioni.kEscludiDocDaIncassi;
                oConfigRow.Descrizione = "Codici documento da escludere nella stampa degli incassi separati da;";
                oConfigRow.Valore = "";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                value = List_Config[iIndex].Valore.Trim();
            }

            if (value.Trim().Length > 0)
            {
                // The items are not trimmed, so "A; B" gives " B" with a leading space.
                res = value.Split(new[] { ';' }, StringSplitOptions.None).ToList();
            }

            return res;
        }
        /// <summary>
        /// Same rules as getEscludiDocDaRapportoVisite, for the document-list print.
        /// </summary>
        public static List<string> getEscludiDocDaElencoDocumenti(ref List<STDT_Config> List_Config, string FileXmlConfig = "")
        {
            List<string> res = new List<string>();
            string value = "";

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSTAMPE && fa.CHIAVE == Configurazioni.kEscludiDocDaElencoDocumenti);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSTAMPE;
                oConfigRow.CHIAVE = Configurazioni.kEscludiDocDaElencoDocumenti;
                oConfigRow.Descrizione = "Codici documento da escludere nella stampa dell'elenco documenti separati da;";
                oConfigRow.Valore = "";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                value = List_Config[iIndex].Valore.Trim();
            }

            if (value.Trim().Length > 0)
            {
                res = value.Split(new[] { ';' }, StringSplitOptions.None).ToList();
            }

            return res;
        }
        /// <summary>
        /// Returns the raw Valore, without trimming. When the row is missing, a row with an empty
        /// value is added and "" is returned.
        /// </summary>
        public static string getMagartPiede(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string res = "";

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSTAMPE && fa.CHIAVE == Configurazioni.kMagartPiede);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();
                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSTAMPE;
                oConfigRow.CHIAVE = Configurazioni.kMagartPiede;
                oConfigRow.Descrizione = "Note da aggiungere al piede documento se presente almeno un articolo in cui StampaNotePiede=1";
                oConfigRow.Valore = "";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                // This is the default just assigned, so a missing row always yields "".
                res = oConfigRow.Valore;
            }
            else
            {
                res = List_Config[iIndex].Valore;
            }

            return res;
        }
        /// <summary>
        /// Same rules as the other ';' lists, except that each item is trimmed. Empty entries are
        /// still kept, so "A; ;B" gives "A", "" and "B".
        /// </summary>
        public static List<string> getListaTipiDocPerStampaElencoDocumentiDaConfigurazione(ref List<STDT_Config> List_Config, string FileXmlConfig = "")
        {
            List<string> res = new List<string>();
            string value = "";

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSTAMPE && fa.CHIAVE == Configurazioni.kListaDocumentiPerStampaElencoDocumentiDaConfigurazione);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSTAMPE;
                oConfigRow.CHIAVE = Configurazioni.kListaDocumentiPerStampaElencoDocumentiDaConfigurazione;
                oConfigRow.Descrizione = "Codici documento da considerare nella stampa dell'elenco documenti da configurazione separati da;";
                oConfigRow.Valore = "";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                value = List_Config[iIndex].Valore.Trim();
            }

            if (value.Trim().Length > 0)
            {
                res = value.Split(new[] { ';' }, StringSplitOptions.None).ToList();
                // Trimming lets "A; B" match the code "B". The other exclusion lists do not trim
                // their items.
                res = res.Select(se => se.Trim()).ToList();
            }

            return res;
        }


        /// <summary>
        /// Document codes whose printed rows are grouped by lot. Each item is trimmed, and empty
        /// entries are kept.
        /// </summary>
        public static List<string> getListaDocumentiPerStampaRaggruppatiPerLotto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            List<string> res = new List<string>();
            string value = "";

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSTAMPE && fa.CHIAVE == Configurazioni.kListaDocumentiPerStampaRaggruppatiPerLotto);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSTAMPE;
                oConfigRow.CHIAVE = Configurazioni.kListaDocumentiPerStampaRaggruppatiPerLotto;
                oConfigRow.Descrizione = "Codici documento separati da ; che in fase di stampa le righe vengono raggruppate per Lotto";
                oConfigRow.Valore = "";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                value = List_Config[iIndex].Valore.Trim();
            }

            if (value.Trim().Length > 0)
            {
                res = value.Split(new[] { ';' }, StringSplitOptions.None).ToList();
                res = res.Select(se => se.Trim()).ToList();
            }

            return res;
        }

        /// <summary>
        /// Writes value into the same group and key that getMagartPiede reads. The list is always
        /// saved afterwards, whether the row was added or updated.
        /// </summary>
        public static void setMagartPiede(ref List<STDT_Config> List_Config, string FileXmlConfig, string value)
        {
            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSTAMPE && fa.CHIAVE == Configurazioni.kMagartPiede);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();
                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSTAMPE;
                oConfigRow.CHIAVE = Configurazioni.kMagartPiede;
                oConfigRow.Descrizione = "Note da aggiungere al piede documento se presente almeno un articolo in cui StampaNotePiede=1";
                oConfigRow.Valore = value;
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
            }
            else
            {
                // STDT_Config is read back and assigned again after the change. This keeps the
                // update correct even if the type is a struct, where changing a copy would be
                // lost.
                STDT_Config oConfigRow = List_Config[iIndex];
                oConfigRow.Valore = value;
                List_Config[iIndex] = oConfigRow;
            }
            // This save runs on every call and has no empty-path guard, unlike the getters.
            Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
        }
        /// <summary>
        /// Returns the raw split-payment wording, or "" after adding the default row when the key
        /// is missing. The value is not trimmed.
        /// </summary>
        public static string getSplitPaymentDicituraStampa(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            string res = "";
            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSPLITPAYMENT && fa.CHIAVE == Configurazioni.kSplitPaymentDicituraStampa);
            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();
                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSPLITPAYMENT;
                oConfigRow.CHIAVE = Configurazioni.kSplitPaymentDicituraStampa;
                oConfigRow.Descrizione = "Dicitura da indicare nelle fatture con split payment";
                oConfigRow.Valore = "";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
                res = oConfigRow.Valore;
            }
            else
            {
                res = List_Config[iIndex].Valore;
            }
            return res;
        }
        /// <summary>
        /// A 0/1 flag with default false. Parsing follows getAnnullaAcquisizioneFirmaDigitale: any
        /// non-zero integer is true, and non-numeric text throws.
        /// </summary>
        public static bool getSplitPaymentDicituraStampaPosizioneCustom(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool res = false;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpSPLITPAYMENT && fa.CHIAVE == Configurazioni.kSplitPaymentDicituraStampaPosizioneCustom);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpSPLITPAYMENT;
                oConfigRow.CHIAVE = Configurazioni.kSplitPaymentDicituraStampaPosizioneCustom;
                oConfigRow.Vincolo = "0|1";
                oConfigRow.Descrizione = "In stampa fatture soggette a split payment posiziona la dicitura in posizione personalizzata";
                oConfigRow.Valore = "0";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                // The save is not guarded by a path check.
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                res = Convert.ToBoolean(Convert.ToInt32(List_Config[iIndex].Valore));
            }

            return res;
        }
        /// <summary>
        /// A 0/1 flag in the fiscal-load group, default false. A missing row is added and saved
        /// unconditionally.
        /// </summary>
        public static bool getXEManualeContatore(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool res = false;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpCaricoFiscale && fa.CHIAVE == Configurazioni.kXEManualeContatore);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpCaricoFiscale;
                oConfigRow.CHIAVE = Configurazioni.kXEManualeContatore;
                oConfigRow.Vincolo = "0|1";
                oConfigRow.Descrizione = "In Stampa Magazzino manuale utilizza sempre contatore ultimo documento di carico fiscale senza avanzamento automatico";
                oConfigRow.Valore = "0";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                res = Convert.ToBoolean(Convert.ToInt32(List_Config[iIndex].Valore));
            }

            return res;
        }
        /// <summary>
        /// A 0/1 flag in the fiscal-load group, default false. The same parsing rules apply.
        /// </summary>
        public static bool getXERichiestaStampaCF(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool res = false;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpCaricoFiscale && fa.CHIAVE == Configurazioni.kXERichiestaStampaCF);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpCaricoFiscale;
                oConfigRow.CHIAVE = Configurazioni.kXERichiestaStampaCF;
                oConfigRow.Vincolo = "0|1";
                oConfigRow.Descrizione = "Richiedi stampa XE al termine stampa CARICO FISCALE";
                oConfigRow.Valore = "0";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                res = Convert.ToBoolean(Convert.ToInt32(List_Config[iIndex].Valore));
            }

            return res;
        }
        /// <summary>
        /// Returns RETTIFICA_POSITIVA when the row is missing. Otherwise the trimmed Valore must
        /// match an enum member name exactly, with case preserved. Any other text, including an
        /// empty value, makes Enum.Parse throw.
        /// </summary>
        public static Configurazioni.CaricoIntegrativoColonna getCaricoIntegrativoPosColonna(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Configurazioni.CaricoIntegrativoColonna res = Configurazioni.CaricoIntegrativoColonna.RETTIFICA_POSITIVA;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpMagazzino && fa.CHIAVE == Configurazioni.kCaricoIntegrativoPosColonna);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpMagazzino;
                oConfigRow.CHIAVE = Configurazioni.kCaricoIntegrativoPosColonna;
                // Vincolo lists the accepted names separated by '|'. They must stay in step with
                // the CaricoIntegrativoColonna member names or parsing will fail.
                oConfigRow.Vincolo = "RETTIFICA_POSITIVA|CARICO";
                oConfigRow.Descrizione = "In Carico Integrativo in fase di carico aumenta la colonna";
                oConfigRow.Valore = "RETTIFICA_POSITIVA";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[iIndex];
                // Enum.Parse also accepts numeric strings, so "1" maps to whichever member has
                // that value, even if it is not listed in Vincolo.
                res = (Configurazioni.CaricoIntegrativoColonna)(Enum.Parse(typeof(Configurazioni.CaricoIntegrativoColonna), fa.Valore.Trim()));
            }

            return res;
        }
        /// <summary>
        /// Defaults to TUTTI. The parsing rules are the same as getCaricoIntegrativoPosColonna:
        /// case-sensitive, and throws on unknown or empty text.
        /// </summary>
        public static Configurazioni.MagazzinoFiltroDefaultTipi getMagazzinoDefaultFiltro(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Configurazioni.MagazzinoFiltroDefaultTipi res = Configurazioni.MagazzinoFiltroDefaultTipi.TUTTI;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpMagazzino && fa.CHIAVE == Configurazioni.kMagazzinoDefaultFiltro);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpMagazzino;
                oConfigRow.CHIAVE = Configurazioni.kMagazzinoDefaultFiltro;
                // These names must match the MagazzinoFiltroDefaultTipi members for the stored
                // value to parse.
                oConfigRow.Vincolo = "TUTTI|INGIACENZA|INGIACENZABOX|VENDUTI|RESI|INDOCUMENTO";
                oConfigRow.Descrizione = "In magazzino filtro di default per lista articoli";
                oConfigRow.Valore = "TUTTI";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[iIndex];
                res = (Configurazioni.MagazzinoFiltroDefaultTipi)(Enum.Parse(typeof(Configurazioni.MagazzinoFiltroDefaultTipi), fa.Valore.Trim()));
            }

            return res;
        }
        /// <summary>
        /// Warehouse group codes for the global return, split on ';'. The items are untrimmed and
        /// empty entries are kept. The result is an empty list when the row is missing or blank.
        /// </summary>
        public static List<string> getGruppiMagazzinoResoGlobale(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            List<string> res = new List<string>();
            string value = "";

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpMagazzino && fa.CHIAVE == Configurazioni.kGruppiMagazzinoResoGlobale);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpMagazzino;
                oConfigRow.CHIAVE = Configurazioni.kGruppiMagazzinoResoGlobale;
                // The description ends with a space; only the value is trimmed when read.
                oConfigRow.Descrizione = "Codici gruppi magazzino da includere nel reso globale separati da ; ";
                oConfigRow.Valore = "";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                value = List_Config[iIndex].Valore.Trim();
            }

            if (value.Trim().Length > 0)
            {
                res = value.Split(new[] { ';' }, StringSplitOptions.None).ToList();
            }

            return res;
        }
        /// <summary>
        /// Defaults to ASC. The value is upper-cased before parsing, so "desc" is accepted. This is
        /// the only enum getter here that ignores case.
        /// </summary>
        public static Configurazioni.TipoOrdinamentoRigheDocumento getOrdinamentoRigheDocumentoMagazzino(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            Configurazioni.TipoOrdinamentoRigheDocumento res = Configurazioni.TipoOrdinamentoRigheDocumento.ASC;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpMagazzino && fa.CHIAVE == Configurazioni.kOrdinamentoRigheDocumentoMagazzino);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpMagazzino;
                oConfigRow.CHIAVE = Configurazioni.kOrdinamentoRigheDocumentoMagazzino;
                oConfigRow.Vincolo = "ASC|DESC";
                oConfigRow.Descrizione = "Ordinamento righe documento magazzino secondo immissione";
                oConfigRow.Valore = "ASC";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                if (FileXmlConfig.Trim().Length > 0)
                {
                    Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
                }
            }
            else
            {
                STDT_Config fa = List_Config[iIndex];
                res = (Configurazioni.TipoOrdinamentoRigheDocumento)(Enum.Parse(typeof(Configurazioni.TipoOrdinamentoRigheDocumento), fa.Valore.Trim().ToUpper()));
            }

            return res;
        }
        /// <summary>
        /// A 0/1 warehouse flag, default false. Non-numeric text throws.
        /// </summary>
        public static bool getDocumentoMagazzinoRigheDiretto(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool res = false;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpMagazzino && fa.CHIAVE == Configurazioni.kDocumentoMagazzinoRigheDiretto);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpMagazzino;
                oConfigRow.CHIAVE = Configurazioni.kDocumentoMagazzinoRigheDiretto;
                oConfigRow.Vincolo = "0|1";
                oConfigRow.Descrizione = "In emissione documento di magazzino vai direttamente su Righe Magazzino";
                oConfigRow.Valore = "0";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                res = Convert.ToBoolean(Convert.ToInt32(List_Config[iIndex].Valore));
            }

            return res;
        }
        /// <summary>
        /// A 0/1 warehouse flag, default false. The same parsing and unconditional save apply.
        /// </summary>
        public static bool getResoGlobaleEliminaMagazzino(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool res = false;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpMagazzino && fa.CHIAVE == Configurazioni.kResoGlobaleEliminaMagazzino);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpMagazzino;
                oConfigRow.CHIAVE = Configurazioni.kResoGlobaleEliminaMagazzino;
                oConfigRow.Vincolo = "0|1";
                oConfigRow.Descrizione = "In emissione documento di Reso Globale elimina tutte le righe di magazzino invece di aggiornarle a 0";
                oConfigRow.Valore = "0";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                res = Convert.ToBoolean(Convert.ToInt32(List_Config[iIndex].Valore));
            }

            return res;
        }
        /// <summary>
        /// A 0/1 warehouse flag, default false. The same parsing and unconditional save apply.
        /// </summary>
        public static bool getAbilitaResoMagazzinoCarico(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool res = false;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpMagazzino && fa.CHIAVE == Configurazioni.kAbilitaResoMagazzinoCarico);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpMagazzino;
                oConfigRow.CHIAVE = Configurazioni.kAbilitaResoMagazzinoCarico;
                oConfigRow.Vincolo = "0|1";
                oConfigRow.Descrizione = "In emissione documenti di carico magazzino abilità possibilità di inserire righe di reso";
                oConfigRow.Valore = "0";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                res = Convert.ToBoolean(Convert.ToInt32(List_Config[iIndex].Valore));
            }

            return res;
        }
        /// <summary>
        /// A 0/1 warehouse flag, default false. The same parsing and unconditional save apply.
        /// </summary>
        public static bool getDocumentoMagazzinoNote(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool res = false;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpMagazzino && fa.CHIAVE == Configurazioni.kDocumentoMagazzinoNote);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpMagazzino;
                oConfigRow.CHIAVE = Configurazioni.kDocumentoMagazzinoNote;
                oConfigRow.Vincolo = "0|1";
                oConfigRow.Descrizione = "In emissione documenti di magazzino permetti l'inserimento delle note";
                oConfigRow.Valore = "0";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                res = Convert.ToBoolean(Convert.ToInt32(List_Config[iIndex].Valore));
            }

            return res;
        }
        /// <summary>
        /// Read-only. Unlike the getters above, a missing row is not created and nothing is saved,
        /// so FileXmlConfig is unused here. The result is an empty list when the row is missing or
        /// blank.
        /// </summary>
        public static List<string> getFunzioniAbilitatePasswordAutomatiche(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            List<string> res = new List<string>();
            string value = "";

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpPasswordAutomatiche && fa.CHIAVE == Configurazioni.kFunzioniAbilitatePasswordAutomatiche);

            if (iIndex >= 0)
            {
                value = List_Config[iIndex].Valore.Trim();
                if (value.Trim().Length > 0)
                {
                    // The items are not trimmed, and empty entries are kept.
                    res = value.Split(new[] { ';' }, StringSplitOptions.None).ToList();
                }
            }

            return res;
        }
        /// <summary>
        /// Read-only, and never adds a row. It returns 0 when the row is missing, blank or
        /// unparsable, so 0 cannot be told apart from an explicitly configured zero.
        /// </summary>
        public static decimal getShiftImportoFido(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            decimal res = 0;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpPasswordAutomatiche && fa.CHIAVE == Configurazioni.kShiftImportoFido);

            if (iIndex >= 0)
            {
                STDT_Config oConfigRow = List_Config[iIndex];
                if (oConfigRow.Valore.Trim().Trim().Length > 0)
                {
                    try
                    {
                        // Convert.ToDecimal uses the current culture, so a decimal separator that
                        // does not match the device locale is read differently or fails. On
                        // failure the value falls back to 0. For example, "1.5" under an Italian
                        // locale reads as 15.
                        res = Convert.ToDecimal(oConfigRow.Valore);
                    }
                    catch (Exception)
                    {
                        res = 0;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Read-only. It returns 0 for a missing, blank or non-integer value, including decimals
        /// such as "2.5", and for values outside the Int32 range.
        /// </summary>
        public static int getShiftNMaxPartiteAperte(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            int res = 0;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpPasswordAutomatiche && fa.CHIAVE == Configurazioni.kShiftNMaxPartiteAperte);

            if (iIndex >= 0)
            {
                STDT_Config oConfigRow = List_Config[iIndex];
                if (oConfigRow.Valore.Trim().Trim().Length > 0)
                {
                    try
                    {
                        res = Convert.ToInt32(oConfigRow.Valore);
                    }
                    catch (Exception)
                    {
                        res = 0;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Read-only, with the same fallback rules as getShiftNMaxPartiteAperte. A missing, blank
        /// or invalid value gives 0.
        /// </summary>
        public static int getShiftNMaxGiorniPagamento(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            int res = 0;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpPasswordAutomatiche && fa.CHIAVE == Configurazioni.kShiftNMaxGiorniPagamento);

            if (iIndex >= 0)
            {
                STDT_Config oConfigRow = List_Config[iIndex];
                if (oConfigRow.Valore.Trim().Trim().Length > 0)
                {
                    try
                    {
                        res = Convert.ToInt32(oConfigRow.Valore);
                    }
                    catch (Exception)
                    {
                        res = 0;
                    }
                }
            }

            return res;
        }


        /// <summary>
        /// A 0/1 flag in the disabled-functions group, default false. Parsing follows the other
        /// boolean getters: any non-zero integer is true, and non-numeric text throws.
        /// </summary>
        public static bool getPasswordFDModificaEliminaDocumenti(ref List<STDT_Config> List_Config, string FileXmlConfig)
        {
            bool res = false;

            int iIndex = List_Config.FindIndex(fa => fa.GRUPPO == Configurazioni.grpFunzioniDisabilitate && fa.CHIAVE == Configurazioni.kPasswordFDModificaEliminaDocumenti);

            if (iIndex == -1)
            {
                STDT_Config oConfigRow = new STDT_Config();

                oConfigRow = new STDT_Config();
                oConfigRow.GRUPPO = Configurazioni.grpFunzioniDisabilitate;
                oConfigRow.CHIAVE = Configurazioni.kPasswordFDModificaEliminaDocumenti;
                oConfigRow.Vincolo = "0|1";
                oConfigRow.Descrizione = "Per le funzioni disabilitate di modifica e elimina documenti permetti richiesta password giornaliera";
                oConfigRow.Valore = "0";
                oConfigRow.App = "ALL";
                List_Config.Add(oConfigRow);
                Func_Serializer.ListToXML<STDT_Config>(ref List_Config, FileXmlConfig);
            }
            else
            {
                res = Convert.ToBoolean(Convert.ToInt32(List_Config[iIndex].Valore));
            }

            return res;
        }
    }
}
