/*
 * SQLite-net row mapping for the INCASSI table, with a surrogate autoincrement key, a separate
 * unique two-column index, and a Versamento value that goes through the same conversion on both
 * read and write.
 */
using System;
using SQLite;

namespace PELLEDEX.Models
{
    public class INCASSI
    {
        #region "Declarations"

        //--- PRIVATE
        string _Versamento;

        #endregion

        #region "Properties"

        /// <summary>
        /// Integer autoincrement primary key; _30_AlterDataBaseAll looks for this column by name to
        /// tell whether INCASSI was already rebuilt.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int IDCount { get; set; } //PK 

        /// <summary>
        /// ID and RaggruppamentoIDIncasso share the unique index IX_PK_INCASSI: one ID may appear
        /// with several groupings, but inserting the same pair twice fails.
        /// </summary>
        [Indexed(Name = "IX_PK_INCASSI", Order = 1, Unique = true), NotNull]
        public decimal ID { get; set; } //PK

        [Indexed(Name = "IX_PK_INCASSI", Order = 2, Unique = true), NotNull]
        public int RaggruppamentoIDIncasso { get; set; } //PK
        public DateTime DataDocumento { get; set; }

        [MaxLength(50)]
        public string NumeroDocumento { get; set; }
        public DateTime DataIncasso { get; set; }

        [MaxLength(8)]
        public string CodiceCliente { get; set; }
        public decimal ImportoIncasso { get; set; }

        [MaxLength(10)]
        public string CodiceDocumento { get; set; }

        [MaxLength(255)]
        public string Descrizione { get; set; }
        public decimal ProgressivoIncasso { get; set; }
        public int Assegno { get; set; }

        [MaxLength(20)]
        public string NumeroAssegno { get; set; }
        public decimal ImportoAssegno { get; set; }
        public DateTime DataValutaAssegno { get; set; }

        [MaxLength(5)]
        public string TipoPagamento { get; set; }
        public decimal ImportoCommissione { get; set; }

        [MaxLength(2)]
        public string Versamento
        {
            get { return DataConversion.ToDefaultValue(this._Versamento, "N"); }
            set { this._Versamento = DataConversion.ToDefaultValue(value, "N"); }
        }

        #endregion

    }
}
