/*
 * Writes semicolon-separated text export files: one for the collection records returned by
 * IncassiManager, and one for a single document read from an XML file. Every line is built field
 * by field through three private formatters. These return values unchanged unless fixed-length
 * mode is on; in that mode they pad and cut each value to a width taken from
 * CampiExportLunghezzaFissa. Boolean flags add optional columns or switch to AS400-style number
 * and alignment rules, so the column layout of a file depends on the flags passed for that call.
 * Both public methods return the path written, and report failures as a new Exception.
 */
using System;
using PELLEDEX.Models;
using System.Collections.Generic;
using RENRIRIA.BL.Managers;

namespace MeldaVia
{
    /// <summary>
    /// Stateless helper class: all members are static and share no fields, so calls can be made in
    /// any order.
    /// </summary>
    public class Func_XML_TO_TXT
    {
        #region Pubblici

        /// <summary>
        /// Builds the file name as PathTXT + "I" + the counter left-padded with zeros to five
        /// digits, so 42 gives "I00042.txt". Larger counters are not cut, so 123456 gives
        /// "I123456.txt". It returns "" and creates no file when no records remain after filtering.
        /// </summary>
        public static string CreaFileIncassiTXT(string PathTXT, string FormatoData, bool boRiferimentiAssegni, bool boRiferimentiPagamento, bool boExpLungFis, bool boAS400, bool boRicevutaPagamento, bool boCommissioni, int ContatoreIncassi, bool GestioneVersamenti, bool ExportIncassiNonVersati)
        {
            string FileName = "";
            try
            {
                // Turns an Italian-style date pattern into a .NET one. For example, "GG/MM/AAAA"
                // is lowercased to "gg/mm/aaaa", then becomes "gg/MM/aaaa", then "dd/MM/aaaa",
                // then "dd/MM/yyyy". Lowercasing first is what lets the "mm" replacement give
                // month rather than minute.
                string Formato = FormatoData.ToLower().Replace("mm", "MM").Replace("g", "d").Replace("a", "y");
                IncassiManager IM = new IncassiManager();
                List<INCASSI> Incassi = IM.GetIncassi(false);

                // Records marked "N" are dropped only when payment-deposit handling is on and the
                // caller did not ask to include them. In every other case all records are
                // exported.
                if (GestioneVersamenti && ExportIncassiNonVersati == false)
                    Incassi = Incassi.FindAll(delegate(INCASSI exi) { return exi.Versamento != "N"; });

                if (Incassi.Count > 0)
                {
                    FileName = PathTXT + "I";
                    string ContatoreSTR = ContatoreIncassi.ToString();
                    ContatoreSTR = ContatoreSTR.PadLeft(5, '0');
                    FileName += ContatoreSTR + ".txt";


                    // Any earlier file with the same counter is deleted first, because AppendText
                    // would otherwise add lines after its old content.
                    if (System.IO.File.Exists(FileName))
                    { System.IO.File.Delete(FileName); }
                    System.IO.StreamWriter SW;
                    SW = System.IO.File.AppendText(FileName);

                    foreach (INCASSI Icorrente in Incassi)
                    {
                        string Campi = "";
                        // In fixed-length mode the ID is parsed as a decimal and written with four
                        // decimals, right-aligned. Otherwise it is written as plain ToString text.
                        Campi += FormattaCampo4Decimal(Icorrente.ID.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseInteger, 4) + ";";
                        Campi += FormattaCampoRight(Icorrente.DataDocumento.ToString(Formato), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseData) + ";";
                        Campi += FormattaCampo(Icorrente.NumeroDocumento, boExpLungFis, CampiExportLunghezzaFissa.NcharIncassoNumeroDocumento) + ";";
                        Campi += FormattaCampoRight(Icorrente.DataIncasso.ToString(Formato), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseData) + ";";
                        Campi += FormattaCampo(Icorrente.CodiceCliente.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharIncassoCodiceCliente) + ";";
                        Campi += FormattaCampo4Decimal(Icorrente.ImportoIncasso.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat, 4) + ";";
                        // The AS400 switch only changes alignment. FormattaCampoRight pads on the
                        // right, so text is left-aligned; FormattaCampo pads on the left, so text
                        // is right-aligned.
                        Campi += (boAS400? FormattaCampoRight(Icorrente.CodiceDocumento, boExpLungFis, CampiExportLunghezzaFissa.NcharIncassoCodiceDocumento): FormattaCampo(Icorrente.CodiceDocumento, boExpLungFis, CampiExportLunghezzaFissa.NcharIncassoCodiceDocumento)) + ";";
                        // Newlines are turned into spaces so that one record never spans more than
                        // one line of the file.
                        Campi += FormattaCampo(Icorrente.Descrizione.Replace("\n", " "), boExpLungFis, CampiExportLunghezzaFissa.NcharIncassoDescrizione) + ";";

                        // The payment-reference block wins over the cheque block: when both flags
                        // are set, only this one is written. Both blocks add five columns, but the
                        // second column differs: payment type here, cheque flag there.
                        if (boRiferimentiPagamento == true)
                        {
                            Campi += FormattaCampo4Decimal(Icorrente.ProgressivoIncasso.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat, 4) + ";";
                            Campi += FormattaCampoRight(Icorrente.TipoPagamento, boExpLungFis, CampiExportLunghezzaFissa.NcharIncassoTipoPagamento) + ";";
                            Campi += FormattaCampoRight(Icorrente.NumeroAssegno.Replace("\n", " "), boExpLungFis, CampiExportLunghezzaFissa.NcharIncassoNumeroAssegno) + ";";
                            Campi += FormattaCampo4Decimal(Icorrente.ImportoAssegno.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat, 4) + ";";
                            // A value date still equal to DateTime.MinValue counts as unset, and
                            // the collection date is used in its place. This date always uses the
                            // fixed "dd/MM/yy" pattern, not the caller's format.
                            Campi += FormattaCampoRight((Icorrente.DataValutaAssegno != DateTime.MinValue ? Icorrente.DataValutaAssegno.ToString("dd/MM/yy") : Icorrente.DataIncasso.ToString("dd/MM/yy") ), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseData) + ";";
                        }
                        else if (boRiferimentiAssegni == true)
                        {
                            Campi += FormattaCampo4Decimal(Icorrente.ProgressivoIncasso.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat, 4) + ";";
                            Campi += FormattaCampo(Icorrente.Assegno.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseSmallint) + ";";
                            Campi += FormattaCampoRight(Icorrente.NumeroAssegno.Replace("\n", " "), boExpLungFis, CampiExportLunghezzaFissa.NcharIncassoNumeroAssegno) + ";";
                            Campi += FormattaCampo4Decimal(Icorrente.ImportoAssegno.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat, 4) + ";";
                            // Here the value date is chosen by the cheque flag rather than by a
                            // MinValue check: only Assegno == 1 uses DataValutaAssegno.
                            Campi += FormattaCampoRight((Icorrente.Assegno == 1 ? Icorrente.DataValutaAssegno.ToString("dd/MM/yy") : Icorrente.DataIncasso.ToString("dd/MM/yy") ), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseData) + ";";
                        }

                        if (boRicevutaPagamento == true)
                        {
                            Campi += FormattaCampo(Icorrente.RaggruppamentoIDIncasso.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharIncassoNumeroDocumento) + ";";
                        }
                        if (boCommissioni == true)
                        {
                            Campi += FormattaCampo4Decimal(Icorrente.ImportoCommissione.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat, 4) + ";";
                        }
                        // This adds the deposit marker as a one-character column. In fixed-length
                        // mode a longer value keeps only its first character.
                        if (GestioneVersamenti == true)
                            Campi += FormattaCampo(Icorrente.Versamento.ToString(), boExpLungFis, 1) + ";";

                        // The field before the line break keeps its trailing semicolon, so every
                        // record in this file ends with ";\r\n".
                        Campi += "\r\n";
                        SW.Write(Campi);
                    }
                    SW.Close();
                }
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }

            return FileName;
        }

        /// <summary>
        /// Exports one document from FileXML. The line order is: an optional new-customer line, one
        /// header line, then one line per document row. With a blank FileNameUnicoTxt it writes to
        /// its own "D" file; otherwise it appends to the shared file given. After writing, it may
        /// remove entries from List_Predocumento, which the caller sees because the same list
        /// object is changed.
        /// </summary>
        public static string CreaFileDocumentoTXT(string FileXML, string PathTXT, string FormatoData, int NumeroDecimaliQta, bool AccodaVarianti, bool AccodaQuadratura, bool AccodaTipoMonteOmnaggi, bool AccodaQuadraturaNettoOmaggi, bool boScontiSu3Campi, bool boExpLungFis, bool boRiferimentiCanvas, bool boAS400, bool boOFFERTA, bool boLISTINO, bool boCANVASOMAGGIO, bool boCANVASRIGA, bool boAccodaScontoImporto, bool boDocumentoConsegnaPomeridiana, bool boDocumentoOraDocumento, bool boAccodaLocalizzazione, bool boAccodaPrezzoRichiesto, bool boExportClienteNuovoInTestataDocumento, bool boAccodaBarcodeLotto, bool boAccodaPrelevaRigaDaPredocumento, bool boAccodaKMTarga, string KMIniziali, string KMFinali, bool boAccodaMacchinario, bool boAccodaFuoriFido, bool DocumentoEvasoEliminaPredocumento, List<STDT_Predocumento> List_Predocumento, string FileNameUnicoTxt, bool boDocumentoEliminato, string CarattereFileDocumentoEliminato)
        {
            string FileName = "";
            try
            {
                // This is the same pattern conversion as in CreaFileIncassiTXT, so "GG/MM/AAAA"
                // becomes "dd/MM/yyyy".
                string Formato = FormatoData.ToLower().Replace("mm", "MM").Replace("g", "d").Replace("a", "y");
                //-----------------------------------
                //LEGGO E CREO IL FORMATO XML DEL FILE
                //-----------------------------------
                STDT_Doctes Documento = new STDT_Doctes();
                List<STDT_Config> Confi = new List<STDT_Config>();
                List<STDT_Canvas> Canvas = new List<STDT_Canvas>();
                List<STDT_Scadenze> Scade = new List<STDT_Scadenze>();

                // Only Documento is read later in this method. The config, canvas and deadline
                // lists are passed in only because the deserializer takes them by reference.
                Func_Serializer.DoctesFromXML(ref Documento, FileXML, "", false, ref Confi, ref Canvas, "", "", ref Scade, "");
                //-----------------------------------
                //FINE XML
                //-----------------------------------
                if (FileNameUnicoTxt.Trim().Length == 0)
                {
                    // With ID 37, a deleted document and marker "-", the name is "D-0037.txt". An
                    // existing file with that name is replaced. IDs of five or more digits are not
                    // cut.
                    FileName = PathTXT + "D" + (boDocumentoEliminato ? CarattereFileDocumentoEliminato : "") + Documento.ID.ToString().PadLeft(4, '0') + ".txt";
                    if (System.IO.File.Exists(FileName))
                    { System.IO.File.Delete(FileName); }
                }
                else
                {
                    // A shared file is never deleted here, so each call adds its lines after those
                    // of earlier documents.
                    FileName = FileNameUnicoTxt;
                }


                System.IO.StreamWriter SW;
                SW = System.IO.File.AppendText(FileName);

                // When the afternoon-delivery flag is set, the suffix is added after padding. In
                // fixed-length mode this makes the delivery field longer than its width: " P", "
                // M", or a space plus TipoConsegna.
                string DataConsegna = FormattaCampoRight(Documento.DataConsegna.ToString(Formato), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseData);
                if (boDocumentoConsegnaPomeridiana == true)
                {
                    if (Documento.TipoConsegna != null && Documento.TipoConsegna.Trim().Length > 0)
                        DataConsegna += " " + Documento.TipoConsegna;
                    else
                        DataConsegna += (Documento.ConsegnaPomeridiana ? " P" : " M");
                }

                // Only customers whose code starts with "NEW" get a full customer line. It is
                // written before the document header and uses literal widths, not
                // CampiExportLunghezzaFissa.
                if (boExportClienteNuovoInTestataDocumento == true && Documento.CodiceCliente.StartsWith("NEW"))
                {
                    var CampiNuovoCliente = "";
                    CampiNuovoCliente += FormattaCampo(Documento.STDT_Intestazione.CODICE, boExpLungFis, 8) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Descrizione, boExpLungFis, 80) + ";";
                    // This column is written as an empty value, padded to 40 blanks in
                    // fixed-length mode.
                    CampiNuovoCliente += FormattaCampoRight("", boExpLungFis, 40) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.PartitaIVA, boExpLungFis, 17) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.CodiceFiscale, boExpLungFis, 30) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Indirizzo, boExpLungFis, 80) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Cap, boExpLungFis, 10) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Localita, boExpLungFis, 50) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Provincia, boExpLungFis, 3) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Zona, boExpLungFis, 4) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Pagamento, boExpLungFis, 6) + ";";
                    CampiNuovoCliente += FormattaCampo(Documento.STDT_Intestazione.Sconto1, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampo(Documento.STDT_Intestazione.Sconto2, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampo(Documento.STDT_Intestazione.Sconto3, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.CodiceEsenzione, boExpLungFis, 4) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.CodiceListino, boExpLungFis, 1) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Valuta, boExpLungFis, 4) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.GruppoListino, boExpLungFis, 3) + ";";
                    CampiNuovoCliente += FormattaCampo(Documento.STDT_Intestazione.StatoCF, boExpLungFis, 1) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.CodiceAgente, boExpLungFis, 3) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Telefono, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Email, boExpLungFis, 50) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Giro, boExpLungFis, 7) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Sequenza.ToString(), boExpLungFis, 5) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.DocumentoAbituale, boExpLungFis, 3) + ";";
                    CampiNuovoCliente += FormattaCampo(Documento.STDT_Intestazione.GestioneCessionario, boExpLungFis, 1) + ";";
                    CampiNuovoCliente += FormattaCampo(Documento.STDT_Intestazione.ModificaPrezziAbilitata, boExpLungFis, 1) + ";";
                    CampiNuovoCliente += FormattaCampo(Documento.STDT_Intestazione.ModificaScontiAbilitata, boExpLungFis, 1) + ";";
                    CampiNuovoCliente += FormattaCampo(Documento.STDT_Intestazione.StampaPezzi, boExpLungFis, 1) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.PtReferenze, boExpLungFis, 10) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Pt1CL_LIST, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Pt2CL_LIST, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Pt3CL_LIST, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Pt4CL_LIST, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Pt5CL_LIST, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Pt6CL_LIST, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.Pt7CL_LIST, boExpLungFis, 20) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.TipoOmaggio.ToString(), boExpLungFis, 5) + ";";
                    CampiNuovoCliente += FormattaCampoRight(Documento.STDT_Intestazione.CodiceAlias, boExpLungFis, 8) + ";";
                    CampiNuovoCliente += "\r\n";
                    SW.Write(CampiNuovoCliente);
                }

                string Campi = "";
                // The header key is ID × 1000, which is the key a row numbered 0 would have; for
                // ID 37 it is 37000. The leading "-" for deleted documents sits outside the padded
                // field, so it makes the column one character wider.
                Campi += (boDocumentoEliminato == true && CarattereFileDocumentoEliminato == "-" ? "-" : "") + FormattaCampo((Documento.ID * 1000).ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseInteger) + ";";
                Campi += FormattaCampoRight(Documento.CodiceDocumento, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoCodiceDocumento) + ";";
                Campi += FormattaCampo(Documento.NumeroDocumento, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoNumeroDocumento) + ";";
                Campi += FormattaCampoRight(Documento.DataDocumento.ToString(Formato), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseData);
                // With the time option, " HH:mm:ss" follows the padded date in the same column, so
                // for example "05/03/2024 14:07:09" is one field.
                if (boDocumentoOraDocumento == false)
                    Campi += ";";
                else
                    Campi += " " + Documento.DataDocumento.ToString("HH:mm:ss") + ";";
                Campi += FormattaCampo(Documento.CodiceCliente, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoCodiceCliente) + ";";
                Campi += FormattaCampo(Documento.CodiceAgente, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoCodiceAgente) + ";";
                // As for the collection file, AS400 mode left-aligns the currency code and other
                // modes right-align it.
                Campi += (boAS400 ? FormattaCampoRight(Documento.Valuta, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoValuta) : FormattaCampo(Documento.Valuta, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoValuta)) + ";";
                Campi += FormattaCampoRight(Documento.CodicePagamento, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoCodicePagamento) + ";";
                // OutputSconti can return one field or, in three-field mode, three fields
                // separated by ";". The header therefore gains two columns when boScontiSu3Campi
                // is set.
                Campi += OutputSconti(Documento.ScontoTestata, boScontiSu3Campi, boExpLungFis, boAS400) + ";";
                Campi += DataConsegna + ";";
                Campi += FormattaCampoRight(Documento.NoteTesta.Replace("\n", " "), boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoNoteTesta) + ";";
                // In AS400 mode the amount goes through the shared four-decimal format string.
                // Otherwise it uses the default ToString of the value, which follows the current
                // culture.
                Campi += (boAS400 ? FormattaCampo(string.Format( Func_Generiche.GetFormatoDecimali(4),Documento.Incasso), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) :    FormattaCampo(Documento.Incasso.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat)) + ";";
                // This field has no trailing semicolon. Every optional column below starts with
                // its own ";", so the header line never ends with a separator.
                Campi += FormattaCampo(Documento.CodiceCessionario, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoCodiceCessionario);
                // At most one total is added. The net-of-gifts total takes over whenever its flag
                // is set, even when AccodaQuadratura is false.
                if (AccodaQuadratura && AccodaQuadraturaNettoOmaggi == false) Campi += ";" + (boAS400 ? FormattaCampo(string.Format(Func_Generiche.GetFormatoDecimali(4), Documento.TotaleDocumento), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) :  FormattaCampo(Documento.TotaleDocumento.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat));
                if (AccodaQuadraturaNettoOmaggi) Campi += ";" + (boAS400 ? FormattaCampo(string.Format(Func_Generiche.GetFormatoDecimali(4), Documento.TotaleDocumentoNettoOmaggi), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) :  FormattaCampo(Documento.TotaleDocumentoNettoOmaggi.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat));
                if (boAccodaLocalizzazione)
                {
                    // Both coordinates are written only when the document has a latitude. When the
                    // latitude is null, both columns are empty strings.
                    Campi += ";" + FormattaCampo((Documento.Latitudine != null ? Documento.Latitudine : ""), boExpLungFis, CampiExportLunghezzaFissa.NcharRiga50);
                    Campi += ";" + FormattaCampo((Documento.Latitudine != null ? Documento.Longitudine : ""), boExpLungFis, CampiExportLunghezzaFissa.NcharRiga50);
                }
                if (boAccodaKMTarga)
                {
                    // The kilometre readings come from the caller's parameters, not from the
                    // document, so they are written the same way for any document exported in that
                    // call.
                    Campi += ";" + FormattaCampo(KMIniziali, boExpLungFis, 20);
                    Campi += ";" + FormattaCampo(KMFinali, boExpLungFis, 20);
                    Campi += ";" + FormattaCampo((Documento.TargaAutomezzo != null ? Documento.TargaAutomezzo : ""), boExpLungFis, 10);
                }
                if (boAccodaMacchinario)
                {
                    Campi += ";" + FormattaCampo((Documento.CodiceMacchinario != null ? Documento.CodiceMacchinario : ""), boExpLungFis, CampiExportLunghezzaFissa.NcharRiga50);
                }
                if (boAccodaFuoriFido)
                {
                    // Any positive credit block becomes "1", and zero or negative becomes "0".
                    // This digit is never padded, even in fixed-length mode.
                    int FlagFuoriFido = (Documento.BloccoFido > 0 ? 1 : 0);
                    Campi += ";" + FlagFuoriFido.ToString();
                }
                Campi += "\r\n";
                SW.Write(Campi);
                ///////////////////GESTIONE RIGHE////////////////////////////
                int progressivoriga = 0;
                // Rows are written in list order. Each row line repeats the document code, number
                // and date, so a row can be matched to its header without the key.
                foreach (STDT_Docrig RigaCorrente in Documento.STDT_Docrig)
                {
                    progressivoriga += 1;
                    string Righe = "";

                    // The row key adds NumeroRiga to the header key, so document 37, row 5 gives
                    // 37005. Row numbers of 1000 or more would reach the next document's key
                    // range.
                    Righe += FormattaCampo((Documento.ID * 1000 + RigaCorrente.NumeroRiga).ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoRiga) + ";";
                    Righe += FormattaCampoRight(Documento.CodiceDocumento, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoCodiceDocumento) + ";";
                    Righe += FormattaCampo(Documento.NumeroDocumento, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoNumeroDocumento) + ";";
                    Righe += FormattaCampoRight(Documento.DataDocumento.ToString(Formato), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseData);
                    if (boDocumentoOraDocumento == false)
                        Righe += ";";
                    else
                        Righe += " " + Documento.DataDocumento.ToString("HH:mm:ss") + ";";
                    // This progressive number counts 1, 2, 3… in list order. It is separate from
                    // NumeroRiga, which is used in the key and in the variants block.
                    Righe += FormattaCampo(progressivoriga.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseSmallint) + ";";
                    Righe += FormattaCampoRight(RigaCorrente.CodiceArticolo, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoCodiceArticolo) + ";";
                    Righe += FormattaCampoRight(RigaCorrente.UnitaMisura, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoUnitaMisura) + ";";
                    // AS400 mode always uses four decimals. Other modes use the caller's
                    // NumeroDecimaliQta through the Zero variant of the format helper.
                    if (boAS400)
                        Righe += FormattaCampo(string.Format(Func_Generiche.GetFormatoDecimali(4), RigaCorrente.Quantita), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) + ";";
                    else
                        Righe += FormattaCampo(string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), RigaCorrente.Quantita), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) + ";";

                    // Row discounts and assigned discounts are merged into one "+" chain. For
                    // example, "10+5" and "3" give "10+5+3". When one of them is empty, the other
                    // is used alone.
                    var ScontiUnificati = RigaCorrente.ScontiAssegnati == "" ? RigaCorrente.Sconti : (RigaCorrente.Sconti == "" ? RigaCorrente.ScontiAssegnati : RigaCorrente.Sconti + "+" + RigaCorrente.ScontiAssegnati);
                    // In fixed-length mode, a run of blanks is added after the discount field or
                    // fields before the separator, which widens that part of the row.
                    Righe += OutputSconti(ScontiUnificati, boScontiSu3Campi, boExpLungFis, boAS400) + (boExpLungFis ? "                    ;" : ";");
                    if (boAS400)
                        Righe += FormattaCampo(string.Format(Func_Generiche.GetFormatoDecimali(4), RigaCorrente.PrezzoUnitario), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) + ";";
                    else
                        Righe += FormattaCampo(RigaCorrente.PrezzoUnitario.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) + ";";
                    Righe += FormattaCampoRight(RigaCorrente.CodiceIVA, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoCodiceIVA) + ";";
                    // The gift flags are written as the words "True" or "False", cut to
                    // NcharBaseBit characters in fixed-length mode.
                    Righe += FormattaCampo((RigaCorrente.OmaggioIva == 1 ? "True" : "False"), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseBit) + ";";
                    Righe += FormattaCampo((RigaCorrente.OmaggioMerce == 1 ? "True" : "False"), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseBit) + ";";

                    // Each marker below is built from the original description, not from the
                    // result of the previous test. Only one prefix is ever applied, and a later
                    // matching test replaces an earlier one.
                    string RigaDescrizione = RigaCorrente.Descrizione;
                    // "$" marks a non-canvas row whose price differs from both the list price and
                    // the offer price.
                    if (boLISTINO == true && RigaCorrente.PrezzoListino != RigaCorrente.PrezzoUnitario && RigaCorrente.PrezzoOfferta != RigaCorrente.PrezzoUnitario)
                        if (RigaCorrente.RigaCanvas == null || RigaCorrente.RigaCanvas == "")
                            RigaDescrizione = "$" + RigaCorrente.Descrizione;
                    // "*" marks an offer product sold exactly at its offer price.
                    if (boOFFERTA == true && RigaCorrente.ProdottoInOfferta == 1 && RigaCorrente.PrezzoOfferta == RigaCorrente.PrezzoUnitario)
                        RigaDescrizione = "*" + RigaCorrente.Descrizione;
                    // With both canvas flags set, any canvas row gets "@", because the "@" test
                    // comes later and covers every case that ">" covers.
                    if (boCANVASOMAGGIO == true && RigaCorrente.RigaCanvas != null && RigaCorrente.RigaCanvas != "" && RigaCorrente.OmaggioMerce == 1)
                        RigaDescrizione = ">" + RigaCorrente.Descrizione;
                    if (boCANVASRIGA == true && RigaCorrente.RigaCanvas != null && RigaCorrente.RigaCanvas != "")
                        RigaDescrizione = "@" + RigaCorrente.Descrizione;

                    Righe += FormattaCampoRight(RigaDescrizione, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoDescrizione) + ";";
                    // Newlines in the lot are removed, not replaced by a space. A barcode, when
                    // present and wanted, is added in parentheses, for example "L123
                    // (8001234567890)". The result is then padded or cut to the lot width.
                    string RigaLotto = RigaCorrente.Lotto.Replace("\n", "");
                    if (boAccodaBarcodeLotto == true && RigaCorrente.Barcode != null && RigaCorrente.Barcode.Trim().Length > 0)
                        RigaLotto += " (" + RigaCorrente.Barcode + ")";
                    Righe += FormattaCampoRight(RigaLotto, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoLotto) + ";";
                    Righe += FormattaCampo(RigaCorrente.SegnoRiga.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseSmallint) + ";";
                    Righe += FormattaCampoRight(RigaCorrente.NoteRiga.Replace("\n", " "), boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoNoteRiga) + ";";
                    // The variants block repeats NumeroRiga and the quantity. This quantity always
                    // uses NumeroDecimaliQta, even in AS400 mode.
                    if (AccodaVarianti == true)
                    {
                        Righe += FormattaCampo(RigaCorrente.NumeroRiga.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseInteger) + ";";
                        Righe += FormattaCampoRight(RigaCorrente.Variante1, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoVariante1) + ";";
                        Righe += FormattaCampoRight(RigaCorrente.Variante2, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoVariante2) + ";";
                        Righe += FormattaCampo(string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), RigaCorrente.Quantita), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) + ";";
                    }

                    // Null canvas references are written as empty fields, so this block always
                    // adds exactly four columns.
                    if (boRiferimentiCanvas == true)
                    {
                        string RigaCodiceCanvas = "";
                        string RigaGruppoCanvas = "";
                        string RigaRigaCanvas = "";

                        if (RigaCorrente.CodiceCanvas != null)
                            RigaCodiceCanvas = RigaCorrente.CodiceCanvas;
                        Righe += FormattaCampo(RigaCodiceCanvas, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoCodiceCanvas) + ";";

                        if (RigaCorrente.GruppoCanvas != null)
                            RigaGruppoCanvas = RigaCorrente.GruppoCanvas;
                        Righe += FormattaCampo(RigaGruppoCanvas, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoGruppoCanvas) + ";";

                        if (RigaCorrente.RigaCanvas != null) RigaRigaCanvas = RigaCorrente.RigaCanvas;
                        Righe += FormattaCampo(RigaRigaCanvas, boExpLungFis, CampiExportLunghezzaFissa.NcharRigaDocumentoRigaCanvas) + ";";
                        Righe += FormattaCampo(RigaCorrente.LegameCanvas.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseInteger) + ";";
                    }

                    if (boAccodaScontoImporto == true)
                    {
                        Righe += FormattaCampo(RigaCorrente.ScontoImporto.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) + ";";
                        Righe += FormattaCampo((RigaCorrente.ScontoImportoModalita == true ? "1" : "0"), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseBit) + ";";
                    }

                    if (boAccodaPrezzoRichiesto == true)
                        Righe += FormattaCampo(RigaCorrente.PrezzoRichiesto.ToString(), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseFloat) + ";";
                    if (boAccodaPrelevaRigaDaPredocumento == true)
                        Righe += FormattaCampo((RigaCorrente.predocumento_evasione_riga == true ? "1" : "0"), boExpLungFis, CampiExportLunghezzaFissa.NcharBaseBit) + ";";
                    // The gift type is written only for goods-gift rows not flagged for the canvas
                    // gift pool. Other rows get an empty one-character column.
                    if (AccodaTipoMonteOmnaggi == true)
                    {
                        string RigaTipomonte = "";
                        if (RigaCorrente.OmaggioMerce == 1 && (RigaCorrente.FlagMonteOmaggiCanvas == false))
                            RigaTipomonte = (Documento.TipoMonteOmaggio != null ? Documento.TipoMonteOmaggio : "");
                        Righe += FormattaCampo(RigaTipomonte, boExpLungFis, 1) + ";";
                    }

                    
                    //Levo i punti e virgola da ultimo
                    if (boAS400 == false)
                        if (Righe.EndsWith(";")) Righe = Righe.Substring(0, (Righe.Length - 1));


                    // Only one trailing ";" is removed, and only outside AS400 mode. AS400 rows
                    // keep the final separator that every appended field adds.
                    Righe += "\r\n";
                    SW.Write(Righe);
                }
                // The same writer is used for the customer, header and row lines, so closing it
                // here flushes the whole document.
                SW.Close();

                // This runs only after the file is written and closed, so a failure while writing
                // leaves the pending list untouched. When DocumentoEvasoEliminaPredocumento is set
                // and any row came from a pre-order, every device pre-order for the same customer
                // is dropped, not only the rows that were exported.
                if (DocumentoEvasoEliminaPredocumento && Documento.STDT_Docrig.Exists(delegate(STDT_Docrig exi) { return exi.PREDOCUMENTO; }))
                {
                    // The list belongs to the caller and is changed in place. Entries not flagged
                    // as dispositivo, or with another customer code, stay in the list.
                    List_Predocumento.RemoveAll(delegate(STDT_Predocumento re) { return re.CodiceCliente == Documento.CodiceCliente && re.dispositivo == true; });
                }

            }
            catch (Exception ex)
            {
                // The Italian prefix is added to the original message, and the result is raised as
                // a plain Exception.
                throw new Exception("Errore durante la generazione del file txt del documento:" + ex.Message);
            }
            return FileName;
        }

        #endregion        

        #region Privati

        /// <summary>
        /// Formats a "+"-separated discount chain in one of three layouts: three fields joined by
        /// ";", a single field holding the chain as given, or, for AS400, three fixed two-decimal
        /// values joined by "+" in one field. The three-field layout takes priority over AS400.
        /// </summary>
        static string OutputSconti(string strSconti, bool boScontiSu3Campi, bool boExpLungFis, bool boAS400)
        {
            // An empty chain becomes "0+0+0". Func_Generiche.SplitSconti then fills the three
            // discount values, and each one is formatted to its own width.
            if (boScontiSu3Campi)
            {
                string sconto1 = "";
                string sconto2 = "";
                string sconto3 = "";


                string tipo1 = "";
                string tipo2 = "";
                if (Func_Generiche.DeNullStr(strSconti, "") == "")
                    strSconti = "0+0+0";
                if (Func_Generiche.DeNullStr(strSconti, "") != "")
                {
                    Func_Generiche.SplitSconti(strSconti, ref sconto1, ref sconto2, ref sconto3, ref tipo1, ref tipo2);
                    strSconti = FormattaCampo(sconto1, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoScontiTestata) + ";" + FormattaCampo(sconto2, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoScontiTestata) + ";" + FormattaCampo(sconto3, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoScontiTestata);
                }
            }
            else if (boAS400 == false)
            {
                // Outside AS400 and three-field modes, the chain is kept as one field, so "10+5"
                // stays "10+5". An empty chain becomes "0+0+0".
                if (Func_Generiche.DeNullStr(strSconti, "") == "")
                    strSconti = FormattaCampo("0+0+0", boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoScontoTestata);
                else
                    strSconti = FormattaCampo(strSconti, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoScontoTestata);
            }
            else
            {
                string sconto1 = "";
                string sconto2 = "";
                string sconto3 = "";


                string tipo1 = "";
                string tipo2 = "";
                // The AS400 default uses a comma decimal form, and each split part is then parsed
                // by Convert.ToDecimal with the current culture. If a part cannot be parsed, the
                // whole export fails.
                if (Func_Generiche.DeNullStr(strSconti, "") == "")
                    strSconti = "  0,00+  0,00+  0,00";
                if (Func_Generiche.DeNullStr(strSconti, "") != "")
                {
                    Func_Generiche.SplitSconti(strSconti, ref sconto1, ref sconto2, ref sconto3, ref tipo1, ref tipo2);
                    sconto1 = string.Format(Func_Generiche.GetFormatoDecimali(2), Convert.ToDecimal(sconto1));
                    sconto2 = string.Format(Func_Generiche.GetFormatoDecimali(2), Convert.ToDecimal(sconto2));
                    sconto3 = string.Format(Func_Generiche.GetFormatoDecimali(2), Convert.ToDecimal(sconto3));
                    // The parts are joined with "+" rather than ";", so AS400 output stays a
                    // single column, like the non-AS400 single-field layout.
                    strSconti = FormattaCampo(sconto1, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoScontiTestata) + "+" + FormattaCampo(sconto2, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoScontiTestata) + "+" + FormattaCampo(sconto3, boExpLungFis, CampiExportLunghezzaFissa.NcharTestaDocumentoScontiTestata);
                }
            }
            return strSconti;
        }

        /// <summary>
        /// Right-aligns text in fixed-length mode. For example, "7" at width 4 becomes "   7". Text
        /// that is too long keeps its first characters, so "ABCDEF" becomes "ABCD". In other modes
        /// the value is returned untouched, null included.
        /// </summary>
        private static string FormattaCampo(string strCampo, bool boExpLungFis, int NumeroCaratteri)
        {
            if (boExpLungFis == true)
            {
                // PadLeft followed by Substring(0, n) always yields exactly n characters. A null
                // value throws here, but only in fixed-length mode.
                strCampo = strCampo.PadLeft(NumeroCaratteri, ' ').Substring(0, NumeroCaratteri);
            }
            return strCampo;
        }

        /// <summary>
        /// In fixed-length mode, the text is parsed as a decimal, formatted with NumeroDecimali
        /// places, then padded on the left to the width. In other modes the text is returned as
        /// received, with no parsing.
        /// </summary>
        private static string FormattaCampo4Decimal(string strCampo, bool boExpLungFis, int NumeroCaratteri, int NumeroDecimali)
        {
            if (boExpLungFis == true)
            {
                decimal decCampo = Convert.ToDecimal(strCampo);
                strCampo = string.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimali), decCampo);
                // Cutting keeps the leftmost characters. A value wider than the width therefore
                // loses its last digits, not its sign or leading digits.
                strCampo = strCampo.PadLeft(NumeroCaratteri, ' ').Substring(0, NumeroCaratteri);
            }
            return strCampo;
        }
        /// <summary>
        /// Left-aligns text in fixed-length mode. For example, "AB" at width 4 becomes "AB  ", and
        /// "ABCDEF" becomes "ABCD". In other modes the value is returned unchanged.
        /// </summary>
        private static string FormattaCampoRight(string strCampo, bool boExpLungFis, int NumeroCaratteri)
        {
            if (boExpLungFis == true)
            {
                strCampo = strCampo.PadRight(NumeroCaratteri, ' ').Substring(0, NumeroCaratteri);
            }
            return strCampo;
        }


        #endregion
    }
}
