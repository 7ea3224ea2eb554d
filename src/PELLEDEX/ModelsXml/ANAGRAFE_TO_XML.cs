/*
 * XmlSerializer shapes nested inside an empty outer class: a wrapper for a list of ANAGRAFE
 * records, a custom-field list, and a configuration tree. In that tree, STDT_CONFIG_ANAGRAFE holds
 * counts and ANAG entries, each ANAG has a DEFINIZIONE of CAMPO fields, and each CAMPO may carry
 * VINCOLI with VINCOLO value/description pairs. Yes/no flags are read from the XML as text and
 * exposed through derived bool properties.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELLEDEX.ModelsXml
{
    public class ANAGRAFE_TO_XML
    {
        public ANAGRAFE_TO_XML()
        {
        }
        /// <summary>
        /// XmlElement on the list writes each record as a repeated STDT_Anagrafe element directly
        /// under the wrapper, with no enclosing list element; the initializer gives an empty list
        /// rather than null.
        /// </summary>
        public class LIST_Anagrafe
        {
            [XmlElement("STDT_Anagrafe")]
            public System.Collections.Generic.List<PELLEDEX.Models.ANAGRAFE> Lista = new System.Collections.Generic.List<PELLEDEX.Models.ANAGRAFE>();
        }
        public class STDT_ANAGRAFE_CAMPI_PERSONALIZZATI
        {
            /// <summary>
            /// Repeated CAMPO elements, each a CODICE/DESCRIZIONE pair, load straight into this
            /// list with no wrapper element.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("CAMPO")]
            public System.Collections.Generic.List<STDT_ANAGRAFE_CAMPI_PERSONALIZZATI_CAMPO> CAMPO { get; set; }
        }

        public class STDT_ANAGRAFE_CAMPI_PERSONALIZZATI_CAMPO
        {
            public string CODICE { get; set; }
            public string DESCRIZIONE { get; set; }
        }

        //CLASSI PER DEFINIRE LA CONFIGURAZIONE DEL FILE XML ANAGRAFE
        public class STDT_CONFIG_ANAGRAFE
        {

            /// <summary>
            /// These are non-nullable ints, so an element missing from the XML leaves the value at
            /// 0.
            /// </summary>
            public int NUMERO_DESTINAZIONI { get; set; }

            public int ABILITA_CONTATORE_NEW { get; set; }

            public int DISABILITA_MODIFICA { get; set; }

            /// <summary>
            /// Each ANAG child element becomes one entry, in document order.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ANAG")]
            public System.Collections.Generic.List<STD_CONFIG_ANAGRAFE_ANAG> ANAG { get; set; }
        }

        public class STD_CONFIG_ANAGRAFE_ANAG
        {

            public string INTESTAZIONE { get; set; }

            /// <summary>
            /// Because it is get-only, XmlSerializer does not write it. It is true only when the
            /// text, once trimmed and upper-cased, equals SI: " si " gives true, while null, empty
            /// or "NO" give false. OBBLIGATORIA_BOOL, OBBLIGATORIO_BOOL, NASCOSTO_BOOL and
            /// UNIVOCO_BOOL use the same rule.
            /// </summary>
            public bool INTESTAZIONE_BOOL
            {
                get
                {
                    bool ret = false;
                    if (INTESTAZIONE != null && INTESTAZIONE.Trim().Length > 0 && INTESTAZIONE.Trim().ToUpper() == "SI")
                    {
                        ret = true;
                    }
                    return ret;
                }
            }

            public string OBBLIGATORIA { get; set; }

            public bool OBBLIGATORIA_BOOL
            {
                get
                {
                    bool ret = false;
                    if (OBBLIGATORIA != null && OBBLIGATORIA.Trim().Length > 0 && OBBLIGATORIA.Trim().ToUpper() == "SI")
                    {
                        ret = true;
                    }
                    return ret;
                }
            }

            /// <summary>
            /// A single DEFINIZIONE element holds the CAMPO field definitions for this ANAG entry.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("DEFINIZIONE")]
            public STD_CONFIG_ANAGRAFE_DEFINIZIONE DEFINIZIONE { get; set; }
        }

        /// <summary>
        /// XmlSerializer matches TIPO text against these member names exactly, so a value such as
        /// "testo" or an unknown name makes deserialization fail.
        /// </summary>
        public enum STD_CONFIG_ANAGRAFE_CAMPO_TIPO
        {
            NUMERICO,
            DECIMALE,
            TESTO,
            CHECK,
            DATA,
            PARTITAIVA,
            CODICEFISCALE
        }

        public class STD_CONFIG_ANAGRAFE_DEFINIZIONE
        {
            [System.Xml.Serialization.XmlElementAttribute("CAMPO")]
            public System.Collections.Generic.List<STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO> CAMPO { get; set; }
        }

        public class STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO
        {

            public string OBBLIGATORIO { get; set; }

            public bool OBBLIGATORIO_BOOL
            {
                get
                {
                    bool ret = false;
                    if (OBBLIGATORIO != null && OBBLIGATORIO.Trim().Length > 0 && OBBLIGATORIO.Trim().ToUpper() == "SI")
                    {
                        ret = true;
                    }
                    return ret;
                }
            }

            /// <summary>
            /// This stays as raw text with no bool view, unlike the flags next to it.
            /// </summary>
            public string OBBLIGATORIOSEVUOTO { get; set; }

            public string CODICE { get; set; }

            public string DESCRIZIONE { get; set; }

            public STD_CONFIG_ANAGRAFE_CAMPO_TIPO TIPO { get; set; }

            /// <summary>
            /// A single VINCOLI element whose VINCOLO children form the list of VALORE/DESCRIZIONE
            /// pairs.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("VINCOLI")]
            public STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO_VINCOLI VINCOLI { get; set; }

            public string DEFAULT { get; set; }

            public string NASCOSTO { get; set; }

            public bool NASCOSTO_BOOL
            {
                get
                {
                    bool ret = false;
                    if (NASCOSTO != null && NASCOSTO.Trim().Length > 0 && NASCOSTO.Trim().ToUpper() == "SI")
                    {
                        ret = true;
                    }
                    return ret;
                }
            }

            public string UNIVOCO { get; set; }

            public bool UNIVOCO_BOOL
            {
                get
                {
                    bool ret = false;
                    if (UNIVOCO != null && UNIVOCO.Trim().Length > 0 && UNIVOCO.Trim().ToUpper() == "SI")
                    {
                        ret = true;
                    }
                    return ret;
                }
            }
        }

        public class STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO_VINCOLI
        {
            /// <summary>
            /// Repeated VINCOLO elements fill this list directly, each carrying a VALORE and its
            /// DESCRIZIONE.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("VINCOLO")]
            public System.Collections.Generic.List<STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO_VINCOLI_VINCOLO> VINCOLO { get; set; }
        }

        public class STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO_VINCOLI_VINCOLO
        {
            public string VALORE { get; set; }

            public string DESCRIZIONE { get; set; }
        }
    }
}
