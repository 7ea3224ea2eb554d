using System;
using System.Collections.Generic;

namespace MeldaVia
{
    public class STDT_Utenti_Ruoli
    {
        public string CODICE_RUOLO { get; set; } = "";
        public string Descrizione { get; set; } = "";
    }

    /// <summary>
    /// An app function that a role may have disabled.
    /// </summary>
    public class STDT_Utenti_Funzioni
    {
        public string CODICE_FUNZIONE { get; set; } = "";
        public string Descrizione { get; set; } = "";
    }

    /// <summary>
    /// A function disabled for a role.
    /// </summary>
    public class STDT_Utenti_FunzioniDisabilitate
    {
        public string CODICE_RUOLO { get; set; } = "";
        public string CODICE_FUNZIONE { get; set; } = "";
    }
}
