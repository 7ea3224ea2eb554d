using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// A menu entry (CODICE) shown to a role.
    /// </summary>
    public class STDT_CONF_MENU
    {
        public string RUOLO { get; set; } = "";
        public string CODICE { get; set; } = "";
    }
}
