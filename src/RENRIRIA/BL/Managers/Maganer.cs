/*
 * Holds one static, settable database handle shared across the process.
 */
using System;
using PELLEDEX;


namespace RENRIRIA.BL.Managers
{
    class Maganer
    {
        /// <summary>
        /// Null until assigned; all instances share this one value.
        /// </summary>
        public static ZEDatabase DB { get; set; }
        public Maganer() { }
    }
}
