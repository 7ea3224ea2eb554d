/*
 * Builds a one-row report for printing a customer as the addressee of a letter: Popola loads the
 * record by trimmed code, and the nested ANAGRAFE class formats the addressee lines from it.
 */
using System;
using System.Collections.Generic;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;

namespace MeldaVia
{
    public class STDR_CartaIntestata
    {
        public STDR_Report Report { get; set; }
        public int Righe { get { return Dettaglio.Count; } }

        //Righe singole del Report
        public List<ANAGRAFE> Dettaglio { get; set; }

        public void Popola(string Titolo, string CodiceCliente, STDT_Utenti Utente)
        {
            AnagrafeManager AM = new AnagrafeManager();
            PELLEDEX.Models.ANAGRAFE Anagrafica = AM.GetAnagrafica(CodiceCliente.Trim());

            this.Report = new STDR_Report();
            this.Report.CodiceAgente = Utente.LOGIN;
            this.Report.Titolo = Titolo;

            this.Dettaglio = new List<ANAGRAFE>();
            ANAGRAFE Testata = new ANAGRAFE();
            Testata.Anagrafica = Anagrafica;
            Dettaglio.Add(Testata);
        }


        /// <summary>
        /// Shares its name with the model class, so inside STDR_CartaIntestata the bare name
        /// ANAGRAFE means this type, which is why the model is written out as
        /// PELLEDEX.Models.ANAGRAFE.
        /// </summary>
        public class ANAGRAFE
        {
            public PELLEDEX.Models.ANAGRAFE Anagrafica { get; set; }

            public string DatiSpettabile1 { get { return "Spett. le  " + this.Anagrafica.Descrizione; } }
            public string DatiSpettabile2 { get { return "             " + this.Anagrafica.Indirizzo; } }
            /// <summary>
            /// Joins postcode, place and province after the indent; for example, 12345, Town and AB
            /// give "12345 - Town (AB)".
            /// </summary>
            public string DatiSpettabile3 { get { return "             " + this.Anagrafica.Cap + " - " + this.Anagrafica.Localita + " (" + this.Anagrafica.Provincia + ")"; } }
            public string contenuto_txt { get; set; }

        }
    }
}
