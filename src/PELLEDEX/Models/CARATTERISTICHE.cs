/*
 * sqlite-net table row that maps a CODICE of up to 20 characters, used as the primary key, to a
 * description whose accessors default through DataConversion.ToDefaultValue.
 */
using SQLite; 
namespace PELLEDEX.Models
{
    public class CARATTERISTICHE
    {
           
        [PrimaryKey]
        [MaxLength(20)]
        public string CODICE { get; set; }

        string _Descrizione;
        [MaxLength(150)]
        public string Descrizione
        {
            get { return DataConversion.ToDefaultValue(_Descrizione, ""); }
            set { _Descrizione = DataConversion.ToDefaultValue(value, ""); }
        }
    }
}
