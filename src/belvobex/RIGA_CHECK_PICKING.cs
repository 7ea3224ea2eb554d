using System;
using System.Collections.Generic;
using System.Linq;

using MeldaVia;

namespace belvobex
{
    /// <summary>
    /// Riga picking
    /// </summary>
    public class RIGA_CHECK_PICKING
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public RIGA_CHECK_PICKING()
        {
            RIGA_PREDOCUMENTO = null;
            RIGHE_DOCUMENTO = new List<STDT_Docrig>();
            RIGA_DOCUMENTO_NON_PREDOCUMENTO = null;
        }

        /// <summary>
        /// Riga del predocumento modalità numerico
        /// </summary>
        public STDT_Predocumento RIGA_PREDOCUMENTO { get; set; }

        /// <summary>
        /// Lista delle righe del documento assegnate
        /// </summary>
        public List<STDT_Docrig> RIGHE_DOCUMENTO { get; set; }

        /// <summary>
        /// Riga del documento non previsto dalla modalità numerica
        /// </summary>
        public STDT_Docrig RIGA_DOCUMENTO_NON_PREDOCUMENTO { get; set; }

        /// <summary>
        /// Qtà prevista dalla modalità numerico
        /// </summary>
        public decimal QtaRichiesta
        {
            get
            {
                // Extra rows have no expected line, so they request zero.
                if (RIGA_PREDOCUMENTO == null)
                {
                    return decimal.Zero;
                }

                return RIGA_PREDOCUMENTO.Quantita;

            }
        }

        /// <summary>
        /// Qta evasa delle righe del documento assegnate
        /// </summary>
        public decimal QtaEvasa
        {
            get
            {
                // An extra row holds a single document line and never any matched lines.
                if (RigaNonPredocumento)
                {
                    return RIGA_DOCUMENTO_NON_PREDOCUMENTO.Quantita;
                }

                // Adds up all matched lines. For example, picks of 4 and 3 give 7.
                return RIGHE_DOCUMENTO.Sum(s => s.Quantita);
            }
        }

        /// <summary>
        /// Qta rimanente
        /// </summary>
        public decimal QTARimanente
        {
            get
            {
                // A positive value is still to pick and a negative one is over-picked. For example
                // 10 requested and 7 picked leaves 3. An extra row with 2 picked gives -2.
                return QtaRichiesta - QtaEvasa;
            }
        }

        /// <summary>
        /// Riga del documento non prevista dalla modalità numerico
        /// </summary>
        public Boolean RigaNonPredocumento
        {
            get
            {
                return RIGA_DOCUMENTO_NON_PREDOCUMENTO != null;
            }
        }

        /// <summary>
        /// Check delle righe
        /// </summary>
        public Boolean CheckOK
        {
            get
            {
                // Needs an expected line, at least one matching pick and an exact zero remainder.
                // Extra rows are therefore never OK.
                return (RIGA_PREDOCUMENTO != null && RIGHE_DOCUMENTO.Count > 0 && QTARimanente == decimal.Zero);
            }
        }

    }
}
