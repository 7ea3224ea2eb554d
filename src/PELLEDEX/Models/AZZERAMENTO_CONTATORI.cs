/*
 * sqlite-net table row with one required text column of at most 10 characters, keyed by an
 * auto-incremented ID.
 */
using SQLite;

namespace PELLEDEX.Models
{
    public class AZZERAMENTO_CONTATORI
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Both accessors pass this value through DataConversion.ToDefaultValue with "" as the
        /// default.
        /// </summary>
        string _data_azzeramento_next;
        [MaxLength(10), NotNull]
        public string data_azzeramento_next
        {
            get { return DataConversion.ToDefaultValue(_data_azzeramento_next, ""); }
            set { _data_azzeramento_next = DataConversion.ToDefaultValue(value,""); }
        }

    }
}
