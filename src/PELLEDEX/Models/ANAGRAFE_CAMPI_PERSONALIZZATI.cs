/*
 * Stores extra named fields per record in a sqlite-net table with an auto-incremented ID and a
 * unique index over CODICE_CLIENTE, CODICE and DESCRIZIONE.
 */
using SQLite;

namespace PELLEDEX.Models
{
    public class ANAGRAFE_CAMPI_PERSONALIZZATI
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Uniqueness covers the whole triple, so only an insert that repeats all three values
        /// fails.
        /// </summary>
        [Indexed(Name = "IX_PK_ANAGRAFE_CAMPI_PERSONALIZZATI", Order = 1, Unique = true), NotNull, MaxLength(8)]
        public string CODICE_CLIENTE { get; set; }

        [Indexed(Name = "IX_PK_ANAGRAFE_CAMPI_PERSONALIZZATI", Order = 2, Unique = true), NotNull, MaxLength(50)]
        public string CODICE { get; set; }

        [Indexed(Name = "IX_PK_ANAGRAFE_CAMPI_PERSONALIZZATI", Order = 3, Unique = true), NotNull, MaxLength(255)]
        public string DESCRIZIONE { get; set; }
    }
}
