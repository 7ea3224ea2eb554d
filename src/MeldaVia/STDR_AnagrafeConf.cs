/*
 * Builds report data in which each row pairs a customer record with up to twenty custom field
 * descriptions. Popola puts the record for the given code first, then each record returned by
 * GetAnagrafeAllDestinazioni for the same code, in the order returned. For every record it fetches
 * the custom fields and sorts them by CODICE. SetCampiPersonalizzati then spreads their
 * descriptions over campo1 to campo20 by position. Report carries the user's login and the title
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;

namespace MeldaVia
{
    public class STDR_AnagrafeConf
    {
        public STDR_Report Report { get; set; }
        /// <summary>
        /// Counts Dettaglio, which exists only after Popola has run.
        /// </summary>
        public int Righe { get { return Dettaglio.Count; } }

        //Righe singole del Report
        public List<ANAGRAFE_CONF> Dettaglio { get; set; }

        /// <summary>
        /// CodiceClienteIntestazione is trimmed for both the header lookup and the
        /// delivery point lookup.
        /// </summary>
        public void Popola(string Titolo, string CodiceClienteIntestazione, STDT_Utenti Utente)
        {
            // The header record is fetched first, and its own CODICE, not the trimmed argument, is
            // used to load its custom fields.
            AnagrafeManager AM = new AnagrafeManager();
            ANAGRAFE Anagrafica = AM.GetAnagrafica(CodiceClienteIntestazione.Trim());

            this.Report = new STDR_Report();
            this.Report.CodiceAgente = Utente.LOGIN;
            this.Report.Titolo = Titolo;

            this.Dettaglio = new List<ANAGRAFE_CONF>();

            ANAGRAFE_CONF TestataANAGRAFE_CAMPI_PERSONALIZZATI = new ANAGRAFE_CONF();
            TestataANAGRAFE_CAMPI_PERSONALIZZATI.Anagrafica = Anagrafica;
            // Sorting by CODICE fixes which custom field lands in which campo slot; without it the
            // slots would follow the order returned by the manager.
            var lstANAGRAFE_CAMPI_PERSONALIZZATI = AM.GetAnagraficaCampiPersonalizzati(Anagrafica.CODICE).OrderBy(ob => ob.CODICE).ToList();
            this.SetCampiPersonalizzati(ref TestataANAGRAFE_CAMPI_PERSONALIZZATI, lstANAGRAFE_CAMPI_PERSONALIZZATI);
            // The header row is always Dettaglio[0], ahead of any destination rows.
            this.Dettaglio.Add(TestataANAGRAFE_CAMPI_PERSONALIZZATI);

            // Each record returned here becomes one further row; an empty list leaves only the
            // header row.
            List<ANAGRAFE> LstDestinazioni = AM.GetAnagrafeAllDestinazioni(CodiceClienteIntestazione.Trim());
            foreach (var item in LstDestinazioni)
            {
                ANAGRAFE_CONF DestinazioneANAGRAFE_CAMPI_PERSONALIZZATI = new ANAGRAFE_CONF();
                DestinazioneANAGRAFE_CAMPI_PERSONALIZZATI.Anagrafica = item;
                var lstECT = AM.GetAnagraficaCampiPersonalizzati(item.CODICE).OrderBy(ob => ob.CODICE).ToList();
                this.SetCampiPersonalizzati(ref DestinazioneANAGRAFE_CAMPI_PERSONALIZZATI, lstECT);
                this.Dettaglio.Add(DestinazioneANAGRAFE_CAMPI_PERSONALIZZATI);
            }
        }
        /// <summary>
        /// Resets all twenty slots to empty strings, then writes the DESCRIZIONE of the item at
        /// index i into campo i + 1. With three sorted fields, campo1 to campo3 get their
        /// descriptions and campo4 to campo20 stay empty. From the twenty-first field on, items
        /// reach the default branch and are not shown.
        /// </summary>
        private void SetCampiPersonalizzati(ref ANAGRAFE_CONF anagrafica_conf, List<ANAGRAFE_CAMPI_PERSONALIZZATI> campi_personalizzati)
        {
            // Clearing first makes slots with no matching field print as empty rather than null,
            // and a reused object keeps no stale values.
            anagrafica_conf.campo1 = "";
            anagrafica_conf.campo2 = "";
            anagrafica_conf.campo3 = "";
            anagrafica_conf.campo4 = "";
            anagrafica_conf.campo5 = "";
            anagrafica_conf.campo6 = "";
            anagrafica_conf.campo7 = "";
            anagrafica_conf.campo8 = "";
            anagrafica_conf.campo9 = "";
            anagrafica_conf.campo10 = "";
            anagrafica_conf.campo11 = "";
            anagrafica_conf.campo12 = "";
            anagrafica_conf.campo13 = "";
            anagrafica_conf.campo14 = "";
            anagrafica_conf.campo15 = "";
            anagrafica_conf.campo16 = "";
            anagrafica_conf.campo17 = "";
            anagrafica_conf.campo18 = "";
            anagrafica_conf.campo19 = "";
            anagrafica_conf.campo20 = "";

            for (int i = 0; i < campi_personalizzati.Count; i++)
            {
                var campoPersonalizzato = campi_personalizzati[i];
                // Index i maps to campo(i + 1): case 0 fills campo1 and case 19 fills campo20.
                switch (i)
                {
                    case 0:
                        anagrafica_conf.campo1 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 1:
                        anagrafica_conf.campo2 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 2:
                        anagrafica_conf.campo3 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 3:
                        anagrafica_conf.campo4 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 4:
                        anagrafica_conf.campo5 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 5:
                        anagrafica_conf.campo6 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 6:
                        anagrafica_conf.campo7 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 7:
                        anagrafica_conf.campo8 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 8:
                        anagrafica_conf.campo9 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 9:
                        anagrafica_conf.campo10 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 10:
                        anagrafica_conf.campo11 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 11:
                        anagrafica_conf.campo12 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 12:
                        anagrafica_conf.campo13 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 13:
                        anagrafica_conf.campo14 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 14:
                        anagrafica_conf.campo15 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 15:
                        anagrafica_conf.campo16 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 16:
                        anagrafica_conf.campo17 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 17:
                        anagrafica_conf.campo18 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 18:
                        anagrafica_conf.campo19 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    case 19:
                        anagrafica_conf.campo20 = campoPersonalizzato.DESCRIZIONE;
                        break;
                    // Indexes of 20 or more are ignored.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// One row: the record itself plus twenty string slots filled by position from its sorted
        /// custom fields.
        /// </summary>
        public class ANAGRAFE_CONF
        {

            public ANAGRAFE Anagrafica { get; set; }

            public string campo1 { get; set; }
            public string campo2 { get; set; }
            public string campo3 { get; set; }
            public string campo4 { get; set; }
            public string campo5 { get; set; }
            public string campo6 { get; set; }
            public string campo7 { get; set; }
            public string campo8 { get; set; }
            public string campo9 { get; set; }
            public string campo10 { get; set; }
            public string campo11 { get; set; }
            public string campo12 { get; set; }
            public string campo13 { get; set; }
            public string campo14 { get; set; }
            public string campo15 { get; set; }
            public string campo16 { get; set; }
            public string campo17 { get; set; }
            public string campo18 { get; set; }
            public string campo19 { get; set; }
            public string campo20 { get; set; }
        }
    }
}
