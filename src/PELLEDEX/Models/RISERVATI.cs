/*
 * sqlite-net row holding a reserved quantity for one article, lot, customer and agent, with a
 * price, a discount text and a second reserved/consumed pair. Unmapped in-memory consumption
 * fields are subtracted to give the two available amounts.
 */
using SQLite;
namespace PELLEDEX.Models
{
    public class RISERVATI
    {

        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Together with LOTTO, CodiceCliente and CodiceAgente, in that order, this forms one
        /// unique index, so each combination appears only once, while ID stays the primary key.
        /// </summary>
        [Indexed(Name = "IX_PK_RISERVATI", Order = 1, Unique = true)]
        [MaxLength(25), NotNull]
        public string CodiceArticolo { get; set; }

        [Indexed(Name = "IX_PK_RISERVATI", Order = 2, Unique = true)]
        [MaxLength(255), NotNull]
        public string LOTTO { get; set; }

        string _CodiceCliente;
        [Indexed(Name = "IX_PK_RISERVATI", Order = 3, Unique = true)]
        [MaxLength(8), NotNull]
        public string CodiceCliente
        {
            get { return DataConversion.ToDefaultValue(_CodiceCliente, ""); }
            set { _CodiceCliente = DataConversion.ToDefaultValue(value, ""); }
        }

        string _CodiceAgente;
        [Indexed(Name = "IX_PK_RISERVATI", Order = 4, Unique = true)]
        [MaxLength(10), NotNull]
        public string CodiceAgente
        {
            get { return DataConversion.ToDefaultValue(_CodiceAgente, ""); }
            set { _CodiceAgente = DataConversion.ToDefaultValue(value, ""); }
        }

        public decimal QtaRiservata { get; set; }
        public decimal QtaConsumata { get; set; }
        public decimal Prezzo { get; set; }

        string _Sconto;
        [MaxLength(20)]
        public string Sconto
        {
            get { return DataConversion.ToDefaultValue(_Sconto, ""); }
            set { _Sconto = DataConversion.ToDefaultValue(value, ""); }
        }

        public decimal QtaUlteRiservata { get; set; }
        public decimal QtaUlteConsumata { get; set; }
        
        /// <summary>
        /// Ignore keeps these two fields out of the table, so a loaded row has them at 0 until code
        /// sets them in memory.
        /// </summary>
        [Ignore]
        public decimal QtaConsumataSuDocumento { get; set; }

        [Ignore]
        public decimal QtaUlteConsumataSuDocumento { get; set; }

        /// <summary>
        /// Quantità residua
        /// </summary>
        [Ignore]
        public decimal QtaDisponibile { get { return QtaRiservata - QtaConsumata - QtaConsumataSuDocumento; } }

        /// <summary>
        /// This is a plain difference with no floor, the same as QtaDisponibile: 10 reserved, 3
        /// consumed and 2 on the document leave 5, and consumption above 10 makes it negative.
        /// </summary>
        [Ignore]
        public decimal QtaUlteDisponibile { get { return QtaUlteRiservata - QtaUlteConsumata - QtaUlteConsumataSuDocumento; } }
    }
}
