/*
 * Groups one main ANAGRAFE record with three destination ANAGRAFE records in a single object.
 */
using SQLite;
using PELLEDEX.Models;

namespace MeldaVia
{
    public class STDO_ANAGRAFE_NEW
    {
        public ANAGRAFE anagrafe_principale { get; set; }
        public ANAGRAFE destinazione_1 { get; set; }
        public ANAGRAFE destinazione_2 { get; set; }
        public ANAGRAFE destinazione_3 { get; set; }

    }
}
