/*
 * Plain holder pairing a client code with a dataultima DateTime.
 */
using System;

namespace MeldaVia
{
    public class STDT_PagUltimaFat
    {
        public string CodiceCliente { get; set; }
        public DateTime dataultima { get; set; }
    }
}
