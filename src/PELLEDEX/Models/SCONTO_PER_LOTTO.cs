/*
 * sqlite-net row that maps a CODICE of up to 50 characters, used as the primary key, to a discount
 * text; the Sconto accessors default through DataConversion.ToDefaultValue.
 */
using SQLite;
namespace PELLEDEX.Models
{
    public class SCONTO_PER_LOTTO
    {

        [PrimaryKey]
        [MaxLength(50)]
        public string CODICE { get; set; }

        string _Sconto;
        [MaxLength(50)]
        public string Sconto
        {
            get { return DataConversion.ToDefaultValue(_Sconto, ""); }
            set { _Sconto = DataConversion.ToDefaultValue(value, ""); }
        }
    }
}
