/*
 * Decides whether a document's function codes can be handled through automatic passwords, and
 * requests such a password from a remote web service. The document check first requires every code
 * in Documento.GetCodiciFunzioniSblocco to be in the enabled list read from the configuration.
 * When an FID code is present, it then compares the document's overruns on available credit, open
 * items and days of delay against configured shifts. RichiestaPasswordAutomatica resolves the
 * logged-on company's code from PublicData and sends it with the function and agent to the remote
 * GetPwdSblocco call.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using MeldaVia;
using belvobex.Core;
using SOLLETIX;

namespace RENRIRIA.BL.Managers
{
    internal class RichiestaPasswordAutomatiche
    {
        #region Metodi

        /// <summary>
        /// Any code that is not enabled, or any exceeded limit beyond its shift, returns false at
        /// once. With an FID code, true needs at least one limit exceeded and each exceeded one
        /// within its shift; if none is exceeded, ritorno stays false.
        /// </summary>
        public bool FunzioneInPasswordAutomatiche(STDT_Doctes Documento, List<STDT_Config> List_Config)
        {
            bool ritorno = false;

            List<string> List_Funzioni = Configurazioni.getFunzioniAbilitatePasswordAutomatiche(ref List_Config, "");

            Decimal ShiftFido = Configurazioni.getShiftImportoFido(ref List_Config, "");
            int ShiftMaxPart = Configurazioni.getShiftNMaxPartiteAperte(ref List_Config, "");
            int ShiftMaxGg = Configurazioni.getShiftNMaxGiorniPagamento(ref List_Config, "");

            // Codes are joined with '+', e.g. "FID[x]+ABC" gives "FID[x]" and "ABC". An empty
            // string still yields one empty code, which must then be in the enabled list.
            List<string> List_FunzioniDocumento = Documento.GetCodiciFunzioniSblocco.Split('+').ToList();
            foreach (string Funzione in List_FunzioniDocumento)
            {
                string F = Funzione;
                if (F.Contains('['))
                {
                    // Anything from the first '[' on is dropped, so "FID[x]" is compared as "FID".
                    F = F.Substring(0, F.IndexOf("["));
                }
                // Exact, case-sensitive match, and a single code missing from the list makes the
                // whole document ineligible.
                if (!List_Funzioni.Exists(exi => exi == F))
                {
                    return false;//quindi ci sono funzioni da sbloccare  che non sono nemmeno abilitate in password automatiche, quindi esci
                }
            }
            // Checked on the unstripped codes with Contains, so any code containing FID, bracketed
            // or not, triggers the limit checks.
            if (List_FunzioniDocumento.Exists(exi => exi.Contains("FID")))
            {
                if (Documento.Disponibile < 0)
                {
                    // Disponibile is negative here, so negating it gives the overrun: with
                    // ShiftFido 500, Disponibile -300 passes and -600 fails.
                    if ((ShiftFido) >= (Documento.Disponibile * -1))
                    {
                        ritorno = true;
                    }
                    else
                    {
                        return false;//ha sforato la differenza di fido
                    }
                }
                // A limit of zero or less means no limit and the check is skipped. Example: limit
                // 5, shift 2, 7 open items pass and 8 fail.
                if (Documento.N_ScadenzeAperte > Documento.STDT_Intestazione.NumeroMassimoPartiteAperte && Documento.STDT_Intestazione.NumeroMassimoPartiteAperte > 0)
                {
                    if (Documento.STDT_Intestazione.NumeroMassimoPartiteAperte + ShiftMaxPart >= Documento.N_ScadenzeAperte)
                    {
                        ritorno = true;
                    }
                    else
                    {
                        return false;//ha sforato la differenza di partite aperte
                    }
                }
                // Same pattern for days of delay: limit 30 with shift 10 accepts up to 40 days.
                if (Documento.N_GiorniRitardo > Documento.STDT_Intestazione.NumeroMassimoGiorniScoperto && Documento.STDT_Intestazione.NumeroMassimoGiorniScoperto > 0)
                {
                    if (Documento.STDT_Intestazione.NumeroMassimoGiorniScoperto + ShiftMaxGg >= Documento.N_GiorniRitardo)
                    {
                        ritorno = true;
                    }
                    else
                    {
                        return false;//ha sforato la differenza di giorni massimi
                    }
                }


            }
            else
            {
                // Without an FID code, passing the enabled-list check is enough.
                ritorno = true;
            }
            return ritorno;
        }
        /// <summary>
        /// Single-code overload that is true only on an exact match in the enabled list, and unlike
        /// the document overload it strips no bracket suffix.
        /// </summary>
        public bool FunzioneInPasswordAutomatiche(string Funzione, List<STDT_Config> List_Config)
        {
            if (Configurazioni.getFunzioniAbilitatePasswordAutomatiche(ref List_Config, "").Exists(exi => exi == Funzione))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Throws when the logged-on company has no code or when the remote call fails, and
        /// otherwise returns the string the service sends back.
        /// </summary>
        public string RichiestaPasswordAutomatica(string Funzione, string Agente)
        {
            string CodiceDitta = "";
            // Matches ApplicationStatic.NomeDittaLogon against the cached company list, and
            // CodiceDitta stays empty if nothing matches.
            STDT_CodiciDitte Cod = PublicData.List_CodiciDitte.FirstOrDefault(fi => fi.DITTA == ApplicationStatic.NomeDittaLogon);
            if (Cod != null)
            {
                if (Cod.DITTA != null)
                {
                    CodiceDitta = Cod.CODICE_DITTA;
                }
            }

            // Also rejects a code made only of spaces, before any network call is made.
            if (CodiceDitta.Trim().Length == 0)
            {
                throw new Exception("Errore durante la richiesta della password: Non hai un codice ditta valido assegnato");
            }

            string stringaPassword = "";
            belvobex.ServizioZIWeb.ZI_Cross Remote = new belvobex.ServizioZIWeb.ZI_Cross();
            Remote.Url = "https://services.example/zi/Servizi/ZI_Cross.asmx";
            // Timeout is in milliseconds, so the call gives up after 15 seconds.
            Remote.Timeout = 15000;

            try
            {
                // Sends the current local time along with the company code, agent and function.
                stringaPassword = Remote.GetPwdSblocco(CodiceDitta, "FromZippyEvolution", DateTime.Now, Agente, Funzione,true);
            }

            catch (Exception Eccezione)
            {
                // The new message prefixes the service's error text, so callers get a single
                // exception type with a uniform message.
                throw new Exception("Errore durante la richiesta della password: " + Eccezione.Message);
            }

            return stringaPassword;
        }



        #endregion

    }
}
