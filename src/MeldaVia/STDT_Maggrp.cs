/*
 * Plain holder pairing a CODICE with its Descrizione, with no logic.
 */
namespace MeldaVia
{
    public class STDT_Maggrp
    {
        public string CODICE { get; set; }
        public string Descrizione { get; set; }
    }
}
