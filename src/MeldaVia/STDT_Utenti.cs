using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A user of the app: login and password, the role that sets the functions allowed, the
    /// company shown first, and the details printed on reports.
    /// </summary>
    public class STDT_Utenti
    {
        public string LOGIN { get; set; } = "";
        public string Password { get; set; }
        public string Nome { get; set; } = "";
        public string Cognome { get; set; } = "";
        public string Email { get; set; } = "";
        public string Telefono { get; set; } = "";
        public string Targa { get; set; } = "";
        public string CodiceRuolo { get; set; } = "";
        public string DittaDefault { get; set; } = "";
    }
}
