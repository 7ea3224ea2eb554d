/*
 * sqlite-net link row that pairs a CodiceCaratteristica with a CodiceArticolo; the surrogate ID is
 * the primary key, and a two-column unique index stops the same pair from being stored twice.
 */
using SQLite;

namespace PELLEDEX.Models
{
    public class CARATTERISTICHE_ARTICOLI
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        [Indexed(Name = "IX_PK_CARATTERISTICHE_ARTICOLI", Order = 1, Unique = true)]
        [MaxLength(20), NotNull]
        public string CodiceCaratteristica { get; set; }

        [Indexed(Name = "IX_PK_CARATTERISTICHE_ARTICOLI", Order = 2, Unique = true)]
        [MaxLength(50), NotNull]
        public string CodiceArticolo { get; set; }
    }
}
