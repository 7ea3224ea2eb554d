/*
 * Turns an object's public properties into description/value rows by reflection, and copies
 * property values between two objects of the same type. FromStrutturaToList either lists every
 * property as name and value, or, when a structure name is given, shows only the properties
 * enabled for it, formatting numbers and dates into a ten-character column followed by the field's
 * description. Per-property failures are swallowed, so a property that cannot be read or formatted
 * is left out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MeldaVia
{
	public class Func_GenericList<T>
    {
        /// <summary>
        /// Both methods reflect on typeof(T), not the argument's runtime type, so properties added
        /// by a derived class are never seen. boTrovatoVal records whether a blank separator row
        /// already precedes the current run of numeric or date rows.
        /// </summary>
        public List<STDO_Lista4Struttura> FromStrutturaToList(T Struttura, List<STDT_ListeDettaglio> Lista, string NomeStruttura)
        {
            bool boTrovatoVal = false;
            List<STDO_Lista4Struttura> List = new List<STDO_Lista4Struttura>();
            STDT_ListeDettaglio dett;
            foreach (PropertyInfo prop in typeof(T).GetProperties())
            {
                try
                {
                    // With a structure name, a property is shown only if Lista has an enabled
                    // entry whose CodiceCampo equals the property name and whose Struttura
                    // matches. Without one, the else branch lists every property raw.
                    if (NomeStruttura != "")
                    {
                        dett = Lista.Find(x => x.CodiceCampo == prop.Name && x.Abilitato==true && x.Struttura == NomeStruttura);
                        if (dett != null)
                        {
                            // The switch uses the value's runtime type, so a null value throws
                            // here and the empty catch drops the property. Types not named below,
                            // such as Int64 or Boolean, fall to default.
                            switch (prop.GetValue(Struttura, null).GetType().ToString())
                            {
                                case "System.Int16":
                                case "System.Int32":
                                    {
                                        // The first numeric or date row of a run gets one empty
                                        // row before it. Later rows reuse it until a default-case
                                        // row resets the flag.
                                        if (!boTrovatoVal)
                                        {
                                            List.Add(new STDO_Lista4Struttura { Descrizione = "", Valore = "" });
                                            boTrovatoVal = true;
                                        }
                                        // Right-aligned to ten characters, then cut to ten: 42
                                        // becomes eight spaces plus "42". A longer value keeps
                                        // only its first ten characters.
                                        List.Add(new STDO_Lista4Struttura { Descrizione = "", Valore = string.Format("{0:0}", prop.GetValue(Struttura, null)).PadLeft(10, ' ').Substring(0, 10) + "  " + dett.DescrizioneCampo });
                                        break;
                                    }
                                case "System.Decimal":
                                    {
                                        if (!boTrovatoVal)
                                        {
                                            List.Add(new STDO_Lista4Struttura { Descrizione = "", Valore = "" });
                                            boTrovatoVal = true;
                                        }
                                        // Two decimals in the current culture: 3.5 gives "3.50",
                                        // padded to "      3.50".
                                        List.Add(new STDO_Lista4Struttura { Descrizione = "", Valore = string.Format("{0:0.00}", prop.GetValue(Struttura, null)).PadLeft(10, ' ').Substring(0, 10) + "  " + dett.DescrizioneCampo });
                                        break;
                                    }
                                case "System.DateTime":
                                    {
                                        if (!boTrovatoVal)
                                        {
                                            List.Add(new STDO_Lista4Struttura { Descrizione = "", Valore = "" });
                                            boTrovatoVal = true;
                                        }
                                        string NomeAttr = "";
                                        if (prop.GetValue(Struttura, null) != null)
                                        {
                                            // dd/MM/yyyy is exactly ten characters, so the pad and
                                            // cut below leave it unchanged.
                                            NomeAttr = ((DateTime)prop.GetValue(Struttura, null)).ToString("dd/MM/yyyy");
                                        }
                                        List.Add(new STDO_Lista4Struttura { Descrizione = "", Valore = NomeAttr.PadLeft(10, ' ').Substring(0, 10) + "  " + dett.DescrizioneCampo });
                                        break;
                                    }
                                default:
                                    {
                                        // Other values are written as the description immediately
                                        // followed by the text, with no fixed column, and only
                                        // when that text is non-empty.
                                        if (prop.GetValue(Struttura, null).ToString() != "")
                                        {
                                            List.Add(new STDO_Lista4Struttura { Descrizione = "", Valore = dett.DescrizioneCampo + prop.GetValue(Struttura, null).ToString() });
                                            boTrovatoVal = false;//PER PROBLBEMI CON BOR_CONDPAG_ID
                                        }
                                        break;
                                    }
                            }
                        }
                    }
                    else
                    {
                        // Descrizione gets the property name and Valore its ToString. A null value
                        // throws here and that property is skipped.
                        List.Add(new STDO_Lista4Struttura { Descrizione = prop.Name, Valore = prop.GetValue(Struttura, null).ToString() });
                    }
                }
                catch
                {
                }
            }
            return List;
        }

        /// <summary>
        /// Assigns each public property of T separately. Read-only properties or setters that throw
        /// are skipped silently, so the copy may be partial. Reference-type values are assigned as
        /// references, so both objects then share them.
        /// </summary>
        public void CopyStruttura(T StrutturaDa, T StrutturaA)
        {
            foreach (PropertyInfo prop in typeof(T).GetProperties())
            {
                try
                {
                    prop.SetValue(StrutturaA, prop.GetValue(StrutturaDa, null), null);
                }
                catch
                {
                }
            }

        }

    }

    /// <summary>
    /// Plain data holder: a CLASSE string and twelve decimals, laid out as six value/Sconto pairs,
    /// the last three suffixed UP.
    /// </summary>
    public class ReturnScontiScaglione
    {
        public string CLASSE { get; set; }
        public decimal Referenze { get; set; }
        public decimal ScontoReferenze { get; set; }
        public decimal Quantita { get; set; }
        public decimal ScontoQuantita { get; set; }
        public decimal Fatturato { get; set; }
        public decimal ScontoFatturato { get; set; }
        public decimal ReferenzeUP { get; set; }
        public decimal ScontoReferenzeUP { get; set; }
        public decimal QuantitaUP { get; set; }
        public decimal ScontoQuantitaUP { get; set; }
        public decimal FatturatoUP { get; set; }
        public decimal ScontoFatturatoUP { get; set; }
    }
}
