/*
 * sqlite-net row that gives a unit of measure and a decimal Fattore for each document code and
 * article, keyed by an auto-incremented ID.
 */
using SQLite;

namespace PELLEDEX.Models
{
    public class UMULTEXDO
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// CodiceDocumento and CodiceArticolo, in that order, form a unique index, so a document
        /// code has at most one row per article.
        /// </summary>
        [Indexed(Name = "IX_PK_UMULTEXDO", Order = 1, Unique = true)]
        [MaxLength(3), NotNull]
        public string  CodiceDocumento { get; set; }

        [Indexed(Name = "IX_PK_UMULTEXDO", Order = 2, Unique = true)]
        [MaxLength(25), NotNull]
        public string CodiceArticolo { get; set; }

        string _UnitaMisura;
        [MaxLength(3)]
        public string UnitaMisura
        {
            get { return DataConversion.ToDefaultValue(_UnitaMisura, ""); }
            set { _UnitaMisura = DataConversion.ToDefaultValue(value,""); }
        }

        public decimal Fattore { get; set; }
    }
}
