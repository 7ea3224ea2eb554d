/*
 * Builds default tables for print functions, document modules, user roles, detail-list fields and
 * cash-deposit denominations, and keeps stored copies of the first two in step with those
 * defaults. Each Inizializza method builds a fresh default list, hands it with a file path to
 * Func_Serializer.ListToXML and returns it. The two Update methods take a list the caller already
 * holds and run a private Verifica step on it. That step adds default entries the list lacks and
 * drops entries whose key is not among the defaults; the list is written to the file only when the
 * step reports a change. Default lists are rebuilt on every call, so the class keeps no state and
 * callers never share entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaVia
{
    /// <summary>
    /// Static helpers only; every method returns new lists or works on the list passed in.
    /// </summary>
    public class UtentiFunzioniModuli
    {
        /// <summary>
        /// These strings are the FUNZIONE keys of the print-function table. They appear once each
        /// in getFunzioniModuliStampeStd and are the codes callers pass to getFunzioneModuloStampa.
        /// Renaming one changes the key: on the next UpdateFunzioniModuliStampe, a stored entry
        /// under the old name is dropped and a new default entry under the new name is added. Any
        /// settings kept on the old entry are lost.
        /// </summary>
        public const string ESTRATTO_CONTO = "EstrattoConto";
        public const string CARICO_FISCALE = "CaricoFiscale";
        public const string RICEVUTA_PAGAMENTO = "RicevutaPagamento";
        public const string RICEVUTA_PAGAMENTO_COMMISSIONI = "RicevutaPagamentoCommissioni";
           //2019-02-25 Implementazione Incassi
        public const string INCASSI = "Incassi";
        /// <summary>
        /// The value differs from the constant name, so lookups must use the constant, not a string
        /// built from its name.
        /// </summary>
        public const string CLIENTE_NUOVO = "InserimentoCliente";
        public const string CLIENTE_VARIATO = "VariazioneCliente";
        public const string CLIENTE_SEGNALAZIONE = "SegnalazioneCliente";
        public const string CLIENTE_CARTA_INTESTATA = "ClienteCartaIntestata";
        public const string DISTINTA_VERSAMENTO_TAGLI = "DistintaVersamentoTagli";
        public const string RAPPORTO_VISITE = "RapportoVisite";
        public const string INCASSI_VERSATI = "IncassiVersati";
        public const string INCASSI_NON_VERSATI = "IncassiNonVersati";

        /// <summary>
        /// Returns one entry per constant above, 13 in all, in declaration order. Every entry has
        /// the same settings: empty module and mail fields, TXT output, one copy and mail off. The
        /// list is the reference for VerificaUpdateFunzioniModuliStampe, so adding an entry here
        /// makes the next update append it to stored lists, and removing one makes the update
        /// delete it from them.
        /// </summary>
        public static List<STDT_FunzioniModuliStampe> getFunzioniModuliStampeStd()
        {
            return new List<STDT_FunzioniModuliStampe>{ new STDT_FunzioniModuliStampe {FUNZIONE=ESTRATTO_CONTO,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=CARICO_FISCALE,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=RICEVUTA_PAGAMENTO,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=RICEVUTA_PAGAMENTO_COMMISSIONI,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=INCASSI,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=CLIENTE_NUOVO,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=CLIENTE_VARIATO,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=CLIENTE_SEGNALAZIONE,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=CLIENTE_CARTA_INTESTATA,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=DISTINTA_VERSAMENTO_TAGLI,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=RAPPORTO_VISITE,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=INCASSI_VERSATI,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""},
                                 new STDT_FunzioniModuliStampe {FUNZIONE=INCASSI_NON_VERSATI,Modulo="",TipoModulo=TipoGenerazioneStampa.TXT,NumeroCopie=1,FlagMail=false,oggetto_mail="",corpo_mail="",destinatari="",NameFileStampa=""}
                                     };
        }

        /// <summary>
        /// Overwrites the file at FileConfig with the default print-function table and returns that
        /// same list. Nothing already in the file is merged or kept; use UpdateFunzioniModuliStampe
        /// to keep stored settings.
        /// </summary>
        public static List<STDT_FunzioniModuliStampe> InizializzaFunzioniModuliStampe(string FileConfig)
        {
            List<STDT_FunzioniModuliStampe> listaFunzioniModuliStampe = new List<STDT_FunzioniModuliStampe>();

            try
            {
                // A new list is built on each call, so the returned entries are not shared with
                // any other caller.
                listaFunzioniModuliStampe = getFunzioniModuliStampeStd();
                Func_Serializer.ListToXML(ref listaFunzioniModuliStampe, FileConfig);
            }
            catch (Exception ex)
            {
                // A serialization failure surfaces with a message like "Funzione:
                // InizializzaFunzioniModuliStampe", a newline, "Messaggio:", a newline, then the
                // original message. The new exception does not carry the original as its inner
                // exception.
                throw new Exception("Funzione: InizializzaFunzioniModuliStampe" + Environment.NewLine + "Messaggio:" + Environment.NewLine + ex.Message);
            }

            return listaFunzioniModuliStampe;
        }

        /// <summary>
        /// Brings a loaded print-function list in line with the defaults. The list is changed in
        /// place through the ref parameter, and it is saved to FileFunzioniModuliStampe only when
        /// the check reports a change. When nothing differs, the file is not touched.
        /// </summary>
        public static void UpdateFunzioniModuliStampe(string FileFunzioniModuliStampe, ref List<STDT_FunzioniModuliStampe> List_FunzioniModuliStampe)
        {
            try
            {

                // The default list is rebuilt for the comparison, so default entries appended to
                // the caller's list are fresh objects owned by that list from then on.
                if (VerificaUpdateFunzioniModuliStampe(getFunzioniModuliStampeStd(), ref List_FunzioniModuliStampe))
                {
                    Func_Serializer.ListToXML(ref List_FunzioniModuliStampe, FileFunzioniModuliStampe);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Funzione: UpdateFunzioniModuliStampe" + Environment.NewLine + "Messaggio:" + Environment.NewLine + ex.Message);
            }

        }

        /// <summary>
        /// Returns true when entries were added or removed. First pass: every default key missing
        /// from the stored list is appended with its default settings. Second pass: every stored
        /// entry whose key is not a default key is marked by setting FUNZIONE to null, and the
        /// marked entries are removed at the end. Marking and removing in one step afterwards keeps
        /// the index z valid while the loop runs.
        /// </summary>
        private static bool VerificaUpdateFunzioniModuliStampe(List<STDT_FunzioniModuliStampe> listFunzioniModuliStampeSystem, ref List<STDT_FunzioniModuliStampe> List_FunzioniModuliStampe)
        {
            bool aggiornato = false;

            try
            {
                for (int i = 0; i < listFunzioniModuliStampeSystem.Count; i++)
                {
                    STDT_FunzioniModuliStampe configSys = listFunzioniModuliStampeSystem[i];
                    // The match trims both sides and is case-sensitive: a stored " RapportoVisite
                    // " matches RAPPORTO_VISITE. An entry whose FUNZIONE is null makes Trim throw,
                    // and that ends up in the catch below.
                    if (List_FunzioniModuliStampe.FindIndex(delegate(STDT_FunzioniModuliStampe fi) { return fi.FUNZIONE.Trim() == configSys.FUNZIONE.Trim(); }) < 0)
                    {
                        // The appended default entry keeps the default order of discovery, so new
                        // keys land at the end of the stored list.
                        List_FunzioniModuliStampe.Add(configSys);
                        aggiornato = true;
                    }
                }

                for (int z = 0; z < List_FunzioniModuliStampe.Count; z++)
                {
                    STDT_FunzioniModuliStampe config = List_FunzioniModuliStampe[z];
                    // This pass compares trimmed and upper-cased values, so here "rapportovisite"
                    // counts as a known key and is kept.
                    if (listFunzioniModuliStampeSystem.FindIndex(delegate(STDT_FunzioniModuliStampe fi) { return fi.FUNZIONE.Trim().ToUpper() == config.FUNZIONE.Trim().ToUpper(); }) < 0)
                    {
                        // Null serves as a removal mark that the RemoveAll below looks for.
                        config.FUNZIONE = null;
                        aggiornato = true;
                    }
                }

                // Removal runs only when something changed. A null FUNZIONE can only come from
                // this method's own marking, because a stored null would already have thrown in
                // the first pass.
                if (aggiornato)
                {
                    List_FunzioniModuliStampe.RemoveAll(x => x.FUNZIONE == null);
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; the caller's wrapper then adds the public method name
                // in front of it.
                throw new Exception(ex.Message);
            }
            return aggiornato;
        }

        /// <summary>
        /// Exact, case-sensitive match on FUNZIONE with no trimming; the first match wins if a key
        /// repeats. When no entry matches, the result is the element type's default value, so
        /// callers must check for it before use.
        /// </summary>
        public static STDT_FunzioniModuliStampe getFunzioneModuloStampa(List<STDT_FunzioniModuliStampe> List_FunzioniModuliStampe, string Codice)
        {
            return List_FunzioniModuliStampe.FirstOrDefault(x => x.FUNZIONE == Codice);
        }


        /// <summary>
        /// Default module settings per document type, one entry per single-letter TIPODOCUMENTO, 13
        /// in all. W and Z print one copy; all others print two. NumeroCopieContoCessione is a
        /// string holding the same count as the integer NumeroCopie. Every entry starts with mail
        /// and print off, PDF for mail and TXT for print, no confirmation and GeneraScadenze 0. The
        /// print module is M51x60Documento for F, O, G and P, M51x60DDTNoValori for B, and
        /// M51x60Magazzino for the rest.
        /// </summary>
        public static List<STDT_ModuliConfig> getConfigModuliStd()
        {
            return new List<STDT_ModuliConfig>{ new STDT_ModuliConfig {TIPODOCUMENTO="F",Descrizione="Fattura",ModuloMail="MA4Documento",ModuloStampa="M51x60Documento",
                                                                                  NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                                  TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                                 new STDT_ModuliConfig {TIPODOCUMENTO="O",Descrizione="Ordine",ModuloMail="MA4Documento",ModuloStampa="M51x60Documento",
                                                                  NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                  TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                                 new STDT_ModuliConfig {TIPODOCUMENTO="B",Descrizione="Bolla",ModuloMail="MA4Documento",ModuloStampa="M51x60DDTNoValori",
                                                                  NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                  TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                                 new STDT_ModuliConfig {TIPODOCUMENTO="C",Descrizione="Carico Fiscale",ModuloMail="MA4Documento",ModuloStampa="M51x60Magazzino",
                                                                  NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                  TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
//Modificato 26/07/2021
                                new STDT_ModuliConfig {TIPODOCUMENTO="W",Descrizione="Carico Fiscale solo stampa",ModuloMail="MA4Documento",ModuloStampa="M51x60Magazzino",
                                                                 NumeroCopie=1,NumeroCopieContoCessione="1",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                 TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                           //Modificato 29/01/2016 invenduto solo stampa
                                new STDT_ModuliConfig {TIPODOCUMENTO="Z",Descrizione="Invenduto solo stampa",ModuloMail="MA4Documento",ModuloStampa="M51x60Magazzino",
                                                                 NumeroCopie=1,NumeroCopieContoCessione="1",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                 TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                                 new STDT_ModuliConfig {TIPODOCUMENTO="I",Descrizione="Carico Integrativo",ModuloMail="MA4Documento",ModuloStampa="M51x60Magazzino",
                                                                 NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                 TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                                 new STDT_ModuliConfig {TIPODOCUMENTO="X",Descrizione="Ricarico Parziale",ModuloMail="MA4Documento",ModuloStampa="M51x60Magazzino",
                                                                 NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                 TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                                 new STDT_ModuliConfig {TIPODOCUMENTO="Y",Descrizione="Scarico Parziale",ModuloMail="MA4Documento",ModuloStampa="M51x60Magazzino",
                                                                 NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                 TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                                 new STDT_ModuliConfig {TIPODOCUMENTO="S",Descrizione="Scarico Parziale (No Box)",ModuloMail="MA4Documento",ModuloStampa="M51x60Magazzino",
                                                                 NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                 TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                                 new STDT_ModuliConfig {TIPODOCUMENTO="R",Descrizione="Reso Globale",ModuloMail="MA4Documento",ModuloStampa="M51x60Magazzino",
                                                                 NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                 TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                                 new STDT_ModuliConfig {TIPODOCUMENTO="G",Descrizione="Generico",ModuloMail="MA4Documento",ModuloStampa="M51x60Documento",
                                                                 NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                 TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0},
                //04/11/2019 si richiede che tutti abbiano 2 copie 
                                 new STDT_ModuliConfig {TIPODOCUMENTO="P",Descrizione="Preventivo",ModuloMail="MA4Documento",ModuloStampa="M51x60Documento",
                                                                 NumeroCopie=2,NumeroCopieContoCessione="2",FlagMail=false,MandaMailAzienda=false,MandaMailAnagrafica=false,
                                                                 TipoMail=TipoGenerazioneStampa.PDF,FlagStampa=false,TipoStampa=TipoGenerazioneStampa.TXT,RichiestaConfermaMail=false,RichiestaConfermaStampa=false,GeneraScadenze=0}
                                     };
        }


        /// <summary>
        /// Same pattern as InizializzaFunzioniModuliStampe: writes the default module table over
        /// FileConfig and returns it, discarding whatever the file held.
        /// </summary>
        public static List<STDT_ModuliConfig> InizializzaModuliConfig(string FileConfig)
        {
            List<STDT_ModuliConfig> listaModuliConfig = new List<STDT_ModuliConfig>();

            try
            {
                listaModuliConfig = getConfigModuliStd();
                Func_Serializer.ListToXML(ref listaModuliConfig, FileConfig);
            }
            catch (Exception ex)
            {
                // The message has the form "Funzione: InizializzaModuliConfig" followed by
                // "Messaggio:" and the original text, on separate lines.
                throw new Exception("Funzione: InizializzaModuliConfig" + Environment.NewLine + "Messaggio:" + Environment.NewLine + ex.Message);
            }

            return listaModuliConfig;
        }

        /// <summary>
        /// Merges a loaded module list with the defaults in place and saves it to FileModuliConfig
        /// only when the merge changed something.
        /// </summary>
        public static void UpdateModuliConfig(string FileModuliConfig, ref List<STDT_ModuliConfig> List_ModuliConfig)
        {
            try
            {
                if (VerificaUpdateModuliConfig(getConfigModuliStd(), ref List_ModuliConfig))
                {
                    Func_Serializer.ListToXML(ref List_ModuliConfig, FileModuliConfig);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Funzione: UpdateModuliConfig" + Environment.NewLine + "Messaggio:" + Environment.NewLine + ex.Message);
            }

        }


        /// <summary>
        /// Returns true if any entry was added, corrected or removed. Unlike the print-function
        /// check, existing entries are also updated here: a description that differs from the
        /// default is replaced. A missing NumeroCopieContoCessione is filled from NumeroCopie.
        /// Every other stored setting, such as copies, modules and flags, is left as the user saved
        /// it.
        /// </summary>
        private static bool VerificaUpdateModuliConfig(List<STDT_ModuliConfig> listModuliConfigSystem, ref List<STDT_ModuliConfig> List_ModuliConfig)
        {
            bool aggiornato = false;

            try
            {

                for (int i = 0; i < listModuliConfigSystem.Count; i++)
                {
                    STDT_ModuliConfig configSys = listModuliConfigSystem[i];
                    // Match on trimmed, case-sensitive TIPODOCUMENTO; a null code in the stored
                    // list throws here.
                    int index = List_ModuliConfig.FindIndex(delegate(STDT_ModuliConfig fi) { return fi.TIPODOCUMENTO.Trim() == configSys.TIPODOCUMENTO.Trim(); });
                    if (index < 0)
                    {
                        // Missing types are appended with all default settings.
                        List_ModuliConfig.Add(configSys);
                        aggiornato = true;
                    }
                    else
                    {
                        STDT_ModuliConfig configLoc = List_ModuliConfig[index];
                        // Trimmed comparison: a stored "Fattura " is left alone, while a stored
                        // "Invoice" becomes "Fattura". A null stored Descrizione throws here.
                        if (configLoc.Descrizione.Trim() != configSys.Descrizione.Trim())
                        {
                            configLoc.Descrizione = configSys.Descrizione;
                            // Writing configLoc back at the same index makes the change land in
                            // the list whether the element type is a class or a struct.
                            List_ModuliConfig[index] = configLoc;
                            aggiornato = true;
                        }

                        // Fills the field for entries saved without it. For example, NumeroCopie 2
                        // becomes the string "2", so the two copy counts start out equal.
                        if (configLoc.NumeroCopieContoCessione == null)
                        {
                            configLoc.NumeroCopieContoCessione = configLoc.NumeroCopie.ToString();
                            List_ModuliConfig[index] = configLoc;
                            aggiornato = true;
                        }
                    }
                }

                for (int z = 0; z < List_ModuliConfig.Count; z++)
                {
                    STDT_ModuliConfig config = List_ModuliConfig[z];
                    // This pass compares trimmed and upper-cased codes, so a stored "f" counts as
                    // a known type and is kept.
                    if (listModuliConfigSystem.FindIndex(delegate(STDT_ModuliConfig fi) { return fi.TIPODOCUMENTO.Trim().ToUpper() == config.TIPODOCUMENTO.Trim().ToUpper(); }) < 0)
                    {
                        // Null marks the entry for the RemoveAll below; removing inside the loop
                        // would shift the entries after z.
                        config.TIPODOCUMENTO = null;
                        aggiornato = true;
                    }
                }

                // Runs on every call. Since a null code would have thrown in the first pass, only
                // entries marked in the loop above are removed.
                List_ModuliConfig.RemoveAll(x => x.TIPODOCUMENTO == null);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return aggiornato;
        }

        /// <summary>
        /// Writes the four fixed roles AMM, AGE, CAP and SUP to FileConfig, replacing the file
        /// contents, and returns them. There is no matching update method, so roles added to a file
        /// by hand are overwritten on the next call.
        /// </summary>
        public static List<STDT_Utenti_Ruoli> InizializzaUtentiRuoli(string FileConfig)
        {
            List<STDT_Utenti_Ruoli> listaUtentiRuoli = new List<STDT_Utenti_Ruoli>();

            try
            {
                listaUtentiRuoli.Add(new STDT_Utenti_Ruoli { CODICE_RUOLO = "AMM", Descrizione = "Amministratore" });
                listaUtentiRuoli.Add(new STDT_Utenti_Ruoli { CODICE_RUOLO = "AGE", Descrizione = "Agente" });
                listaUtentiRuoli.Add(new STDT_Utenti_Ruoli { CODICE_RUOLO = "CAP", Descrizione = "CapoArea" });
                listaUtentiRuoli.Add(new STDT_Utenti_Ruoli { CODICE_RUOLO = "SUP", Descrizione = "Superutente" });


                // The list is serialized in the order the roles were added.
                Func_Serializer.ListToXML(ref listaUtentiRuoli, FileConfig);
            }
            catch (Exception ex)
            {
                throw new Exception("Funzione: InizializzaUtentiRuoli" + Environment.NewLine + "Messaggio:" + Environment.NewLine + ex.Message);
            }

            return listaUtentiRuoli;


        }

        /// <summary>
        /// Nested in the class, so code outside refers to it as
        /// UtentiFunzioniModuli.FunzioniDisabilitate. It has 15 members with implicit values
        /// starting at 0. Inserting a member shifts the numbers of all members after it, which
        /// matters wherever those numbers are stored.
        /// </summary>
        public enum FunzioniDisabilitate
        {
            MODIFICA_CONTATORI,
            ELIMINA_DOCUMENTI_MAGAZZINO,
            ELIMINA_DOCUMENTI_VENDITA,
            MODIFICA_DOCUMENTI_VENDITA,
            ELIMINA_INCASSI,
            RINVIO_DOCUMENTI,
            INIZIO_GIORNATA_RIMBORSI,
            AZZERA_CONTATORI_INCASSI,
            AZZERA_CONTATORI_DISTINTA,
            RIPRISTINO_CONTATORI_INCASSI,
            AZZERA_CONTATORI_DOCUMENTI,
            CLIENTE_NUOVO_STD_NUOVO,
            CLIENTE_NUOVO_STD_TRATTATIVA,
            CONSOLIDA_DOCUMENTO,
            ELIMINA_CONSOLIDA_DOCUMENTO
        }


        /// <summary>
        /// Writes the default field layout for two structures to FileConfig and returns it: 11
        /// fields for STDT_Doctes and 20 for STDT_Docrig. All fields start enabled. Posizione
        /// restarts at 1 for each structure, so ordering is only meaningful together with
        /// Struttura.
        /// </summary>
        public static List<STDT_ListeDettaglio> InizializzaListeDettaglio(string FileConfig)
        {
            List<STDT_ListeDettaglio> listaListeDettaglio = new List<STDT_ListeDettaglio>();

            try
            {

                // An empty DescrizioneCampo means no caption is given for that field; the first
                // three header fields carry none.
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "Descrizione", DescrizioneCampo = "", Abilitato = true, Posizione = 1 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "Localita", DescrizioneCampo = "", Abilitato = true, Posizione = 2 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "Indirizzo", DescrizioneCampo = "", Abilitato = true, Posizione = 3 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "NoteCliente", DescrizioneCampo = "NOTE:", Abilitato = true, Posizione = 4 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "Esposizione", DescrizioneCampo = "ESPOSIZIONE", Abilitato = true, Posizione = 5 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "Disponibile", DescrizioneCampo = "DISPONIBILE", Abilitato = true, Posizione = 6 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "ImportoFidoMassimo", DescrizioneCampo = "FIDO CONCESSO", Abilitato = true, Posizione = 7 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "N_ScadenzeAperte", DescrizioneCampo = "SCADENZE APERTE", Abilitato = true, Posizione = 8 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "NumeroMassimoPartiteAperte", DescrizioneCampo = "SCADENZE APERTE CONCESSE", Abilitato = true, Posizione = 9 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "N_GiorniRitardo", DescrizioneCampo = "GIORNI RITARDO", Abilitato = true, Posizione = 10 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Doctes", CodiceCampo = "NumeroMassimoGiorniScoperto", DescrizioneCampo = "GIORNI RITARDO CONCESSI", Abilitato = true, Posizione = 11 });

                // The row structure's numbering starts again at 1; Posizione runs 1 to 20 in the
                // order of these lines.
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Descrizione", DescrizioneCampo = "", Abilitato = true, Posizione = 1 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Fattore_1", DescrizioneCampo = "QUANTITA CONFEZIONE", Abilitato = true, Posizione = 2 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Listino1", DescrizioneCampo = "PREZZO LISTINO 1", Abilitato = true, Posizione = 3 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Listino2", DescrizioneCampo = "PREZZO LISTINO 2", Abilitato = true, Posizione = 4 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Listino3", DescrizioneCampo = "PREZZO LISTINO 3", Abilitato = true, Posizione = 5 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Listino4", DescrizioneCampo = "PREZZO LISTINO 4", Abilitato = true, Posizione = 6 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Listino5", DescrizioneCampo = "PREZZO LISTINO 5", Abilitato = true, Posizione = 7 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Listino6", DescrizioneCampo = "PREZZO LISTINO 6", Abilitato = true, Posizione = 8 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Listino7", DescrizioneCampo = "PREZZO LISTINO 7", Abilitato = true, Posizione = 9 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Listino8", DescrizioneCampo = "PREZZO LISTINO 8", Abilitato = true, Posizione = 10 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Listino9", DescrizioneCampo = "PREZZO LISTINO 9", Abilitato = true, Posizione = 11 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "PrezzoUltimo", DescrizioneCampo = "ULTIMO PREZZO APPLICATO", Abilitato = true, Posizione = 12 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "Giacenza", DescrizioneCampo = "QUANTITA IN GIACENZA", Abilitato = true, Posizione = 13 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "GiacenzaSede", DescrizioneCampo = "QUANTITA IN GIACENZA IN SEDE", Abilitato = true, Posizione = 14 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "PrezzoListino", DescrizioneCampo = "PREZZO LISTINO", Abilitato = true, Posizione = 15 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "ListinoMinimo", DescrizioneCampo = "PREZZO MINIMO DI VENDITA", Abilitato = true, Posizione = 16 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "PrezzoOfferta", DescrizioneCampo = "PREZZO OFFERTA", Abilitato = true, Posizione = 17 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "QuantitaInArrivo", DescrizioneCampo = "QUANTITA IN ARRIVO DA FORNITORE", Abilitato = true, Posizione = 18 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "DataArrivo", DescrizioneCampo = "DATA PREVISTA DI ARRIVO", Abilitato = true, Posizione = 19 });
                listaListeDettaglio.Add(new STDT_ListeDettaglio { Struttura = "STDT_Docrig", CodiceCampo = "DataUltima", DescrizioneCampo = "DATA ULTIMA VENDITA", Abilitato = true, Posizione = 20 });





                // The file gets both structures in one list, header fields first.
                Func_Serializer.ListToXML(ref listaListeDettaglio, FileConfig);
            }
            catch (Exception ex)
            {
                // The message names "InizializzaConfig" as the failing function, so searching logs
                // for that text leads here.
                throw new Exception("Funzione: InizializzaConfig" + Environment.NewLine + "Messaggio:" + Environment.NewLine + ex.Message);
            }

            return listaListeDettaglio;


        }



        //02/12/2019 aggiunta sezione distinta di versamento
        public static List<STDT_CONFIG_DISTINTA_VERSAMENTO> InizializzaConfigurazioneDistintaVersamento(string FileConfigurazioneDistintaVersamento)
        {
            // Writes the default denominations from getConfigurazioniDistintaVersamento to the
            // given file, replacing its contents, and returns them.
            List<STDT_CONFIG_DISTINTA_VERSAMENTO> configurazioneDistintaVersamento = new List<STDT_CONFIG_DISTINTA_VERSAMENTO>();

            try
            {
                configurazioneDistintaVersamento = getConfigurazioniDistintaVersamento();
                Func_Serializer.ListToXML(ref configurazioneDistintaVersamento, FileConfigurazioneDistintaVersamento);
            }
            catch (Exception ex)
            {
                // The message has the form "Funzione:
                // InizializzaConfigurazioneDistintaVersamento", "Messaggio:" and the original
                // text, on separate lines.
                throw new Exception("Funzione: InizializzaConfigurazioneDistintaVersamento" + Environment.NewLine + "Messaggio:" + Environment.NewLine + ex.Message);
            }

            return configurazioneDistintaVersamento;
        }

        /// <summary>
        /// Returns nine denominations in descending order: seven of type banconota from 500 to 5,
        /// then two of type moneta, 1 and 0.5. A new list is built on each call.
        /// </summary>
        public static List<STDT_CONFIG_DISTINTA_VERSAMENTO> getConfigurazioniDistintaVersamento()
        {
            return new List<STDT_CONFIG_DISTINTA_VERSAMENTO>{
                                    new STDT_CONFIG_DISTINTA_VERSAMENTO {TAGLIO=500,TIPO=TIPO_TAGLIO.banconota},
                                    new STDT_CONFIG_DISTINTA_VERSAMENTO {TAGLIO=200,TIPO=TIPO_TAGLIO.banconota},
                                    new STDT_CONFIG_DISTINTA_VERSAMENTO {TAGLIO=100,TIPO=TIPO_TAGLIO.banconota},
                                    new STDT_CONFIG_DISTINTA_VERSAMENTO {TAGLIO=50,TIPO=TIPO_TAGLIO.banconota},
                                    new STDT_CONFIG_DISTINTA_VERSAMENTO {TAGLIO=20,TIPO=TIPO_TAGLIO.banconota},
                                    new STDT_CONFIG_DISTINTA_VERSAMENTO {TAGLIO=10,TIPO=TIPO_TAGLIO.banconota},
                                    new STDT_CONFIG_DISTINTA_VERSAMENTO {TAGLIO=5,TIPO=TIPO_TAGLIO.banconota},
                                    new STDT_CONFIG_DISTINTA_VERSAMENTO {TAGLIO=1,TIPO=TIPO_TAGLIO.moneta},
                                    new STDT_CONFIG_DISTINTA_VERSAMENTO {TAGLIO=Convert.ToDecimal(0.5),TIPO=TIPO_TAGLIO.moneta}                              
                                  };


        }






    }
}
