/*
 * Reads objects from XML files and writes them back with XmlSerializer. Most methods report
 * failure through the returned string, which is empty on success and otherwise holds the exception
 * message plus the file name. Documents take an extra path: the read runs a post-load hook on the
 * result, and the write adds expense rows and footer notes and runs a pre-save hook before
 * serializing. DoctesToXMLSplit can write one document as several files, one per assignee code or
 * per payment code. Each file gets the next ULTIMOID in its name and the next document number.
 */
using MeldaVia;
using static PELLEDEX.ModelsXml.ANAGRAFE_TO_XML;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System;
using System.Linq;

namespace MeldaVia
{
    public class Func_Serializer
    {

        #region CONF_ANAGRAFE
        /// <summary>
        /// CONF_ANAGRAFE is replaced with a new empty instance before reading, so after a failure
        /// the caller gets a default object rather than its previous one. The root element is
        /// expected to be ANAGRAFE_CUSTOM instead of the class name.
        /// </summary>
        public static string GetConfAnagrafeXML(ref STDT_CONFIG_ANAGRAFE CONF_ANAGRAFE, string FilePath)
        {
            string A = "";
            try
            {
                CONF_ANAGRAFE = new STDT_CONFIG_ANAGRAFE();

                XmlRootAttribute xRootAttr = new XmlRootAttribute();
                xRootAttr.ElementName = "ANAGRAFE_CUSTOM";
                XmlSerializer reader = new XmlSerializer(typeof(STDT_CONFIG_ANAGRAFE), xRootAttr);
                // Text is decoded as ISO-8859-1 by this reader. The reader's decoding, not the XML
                // declaration, decides how characters are read.
                System.IO.StreamReader file = new System.IO.StreamReader(FilePath, System.Text.Encoding.GetEncoding("ISO-8859-1"));

                CONF_ANAGRAFE = (STDT_CONFIG_ANAGRAFE)reader.Deserialize(file);
                file.Close();
            }
            catch (Exception ex)
            {
                // Only the part after the last backslash is kept: "C:\dati\conf.xml" yields
                // "conf.xml". With no backslash, LastIndexOf gives -1, so the whole path is kept.
                A += ex.Message + "\n\r" + FilePath.Substring(FilePath.LastIndexOf("\\") + 1) + "\n\r";
            }
            return A;
        }
        #endregion


        #region DOCTES
        /// <summary>
        /// The file's bytes are deserialized as they are, so the encoding its XML declaration names
        /// (the writers below use Encoding.Default, UTF-8) is the one that decodes it.
        /// </summary>
        public static string DoctesFromXML(ref STDT_Doctes L, string FilePath, string FilePathMod, bool boModifica, ref List<STDT_Config> List_Config, ref List<STDT_Canvas> List_Canvas, string FileConfigXML, string FileCanvasXML,
            ref List<STDT_Scadenze> List_Scadenze4Modifica, string FileScadenzeXML = "")
        {
            string A = "";
            try
            {
                XmlSerializer reader = new XmlSerializer(typeof(STDT_Doctes));
                // The whole file is loaded into memory and handed to the serializer as bytes.
                var stream = new MemoryStream(File.ReadAllBytes(FilePath));

                L = (STDT_Doctes)reader.Deserialize(stream);
                if (boModifica)
                {
                    // The name of the modified file is stored on the document before the post-load
                    // hook runs.
                    L.NomeFileModificato = FilePathMod;
                }

                L.PostDoctesFromXML(FilePath, FilePathMod, boModifica, ref List_Canvas, ref List_Config, FileConfigXML, FileCanvasXML, ref List_Scadenze4Modifica, FileScadenzeXML);
            }
            catch (Exception ex)
            {
                A += ex.Message + "\n\r" + FilePath.Substring(FilePath.LastIndexOf("\\") + 1) + "\n\r";
            }
            return A;
        }

        public static string DoctesToXMLSplit(ref STDT_Doctes L, string FilePath, ref int ULTIMOID, ref List<STDT_Config> List_Config, ref List<STDT_Canvas> List_Canvas, string FileConfigXML, string FileCanvasXML
            , ref List<STDT_Scadenze> List_Scadenze, string FileScadenzeXML, ref List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, string FileDocanaXML
            , List<STDT_Pagament> List_Pagament, List<STDT_PagUltimaFat> List_PagUltimaFat, List<STDT_PagSpese> List_PagSpese, List<STDT_TipiPagamento> List_TipiPagamento, bool Split4Cessionario, bool SaveFileTemp,
            int raggruppamentoIDIncasso, ref bool GeneraIdRaggruppamentoIncasso, bool EstrattoContoPerDestinazione, bool RigheSpeseInInizializza, bool SplitDocumentiQuadraIncasso
            )
        {
            string A = "";

            // Each distinct CodiceCessionario among the rows becomes its own document, holding a
            // copy of the header and only that code's rows.
            if (Split4Cessionario)
            {
                bool boPrimaVolta = true;
                foreach (string Cessionario in L.STDT_Docrig.Select(p => p.CodiceCessionario).Distinct())
                {
                    STDT_Doctes DocToSave = new STDT_Doctes(L);
                    DocToSave.STDT_Docrig.RemoveAll(s => s.CodiceCessionario != Cessionario);
                    DocToSave.CodiceCessionario = Cessionario;
                    // "IDDOCUMENTO" in the path becomes ULTIMOID with the "########" format, so 57
                    // gives "57". DoctesToXML advances ULTIMOID by reference, so each loop pass
                    // gets a new name.
                    A += DoctesToXML(ref DocToSave, FilePath.Replace("IDDOCUMENTO", ULTIMOID.ToString("########")), ref ULTIMOID, ref List_Config, ref List_Scadenze, FileScadenzeXML, FileConfigXML, ref List_Canvas, FileCanvasXML, List_Docana, List_ModuliConfig, FileDocanaXML
                        , List_Pagament, List_PagUltimaFat, List_PagSpese, boPrimaVolta, SaveFileTemp, raggruppamentoIDIncasso, ref GeneraIdRaggruppamentoIncasso, EstrattoContoPerDestinazione, RigheSpeseInInizializza, List_TipiPagamento);
                    boPrimaVolta = false;
                    // The copy was taken before this increment, so the documents get consecutive
                    // numbers. From "10" with three codes they are 10, 11 and 12. Convert.ToInt32
                    // is outside any try, so a non-numeric number throws out of this method.
                    L.NumeroDocumento = (Convert.ToInt32(L.NumeroDocumento) + 1).ToString();
                }
                // Undoes the last increment so L ends with the number of the last document
                // written, 12 in the example above.
                L.NumeroDocumento = (Convert.ToInt32(L.NumeroDocumento) - 1).ToString();
            }
            else if (L.STDT_Docrig.Select(p => p.CodicePagamento).Distinct().Count() <= 1)
                A += DoctesToXML(ref L, FilePath.Replace("IDDOCUMENTO", ULTIMOID.ToString("########")), ref ULTIMOID, ref List_Config, ref List_Scadenze, FileScadenzeXML, FileConfigXML, ref List_Canvas, FileCanvasXML, List_Docana, List_ModuliConfig, FileDocanaXML
                   , List_Pagament, List_PagUltimaFat, List_PagSpese, true, SaveFileTemp, raggruppamentoIDIncasso, ref GeneraIdRaggruppamentoIncasso, EstrattoContoPerDestinazione, RigheSpeseInInizializza, List_TipiPagamento);
            else//split per pagamenti documento
            {
                bool boPrimaVolta = true;
                // The down payment is spread over the split documents in the order of the distinct
                // payment codes. TotAcconto holds what is still to be assigned.
                decimal TotAcconto = L.Acconto;
                List<string> CodicPag = L.STDT_Docrig.Select(p => p.CodicePagamento).Distinct().ToList();
                bool SplitQuadraIncasso = SplitDocumentiQuadraIncasso;
                // Balancing is used only when the document's total equals its down payment
                // exactly.
                if (L.TotaleDocumentoSplitPaymentNettoOmaggi != TotAcconto) SplitQuadraIncasso = false;

                for (int ic = 0; ic < CodicPag.Count(); ic++)
                {
                    string CodPag = CodicPag[ic];
                    STDT_Doctes DocToSave = new STDT_Doctes(L);
                    DocToSave.STDT_Docrig.RemoveAll(s => s.CodicePagamento != CodPag);
                    DocToSave.CodicePagamento = CodPag;
                    //acconto
                    if (TotAcconto > 0)
                    {
                        // The copy's total is read after its rows were filtered. Example with
                        // Acconto 100 and copies totalling 60 and 70: the first gets 60 because
                        // 100 > 60. That leaves 40, which the second gets as it is. With
                        // balancing, a copy whose total differs from the remainder is given its
                        // own total.
                        if (TotAcconto > DocToSave.TotaleDocumentoSplitPaymentNettoOmaggi)
                            DocToSave.Acconto = DocToSave.TotaleDocumentoSplitPaymentNettoOmaggi;
                        else if (SplitQuadraIncasso && TotAcconto != DocToSave.TotaleDocumentoSplitPaymentNettoOmaggi)
                            DocToSave.Acconto = DocToSave.TotaleDocumentoSplitPaymentNettoOmaggi;
                        else DocToSave.Acconto = TotAcconto;
                    }
                    else DocToSave.Acconto = 0;
                    TotAcconto -= DocToSave.Acconto;

                    A += DoctesToXML(ref DocToSave, FilePath.Replace("IDDOCUMENTO", ULTIMOID.ToString("########")), ref ULTIMOID, ref List_Config, ref List_Scadenze, FileScadenzeXML, FileConfigXML, ref List_Canvas, FileCanvasXML, List_Docana, List_ModuliConfig, FileDocanaXML
                        , List_Pagament, List_PagUltimaFat, List_PagSpese, boPrimaVolta, SaveFileTemp, raggruppamentoIDIncasso, ref GeneraIdRaggruppamentoIncasso, EstrattoContoPerDestinazione, RigheSpeseInInizializza, List_TipiPagamento);
                    boPrimaVolta = false;
                    // Runs on the original L after each copy has been written and before the next
                    // copy is taken, so anything it changes on L carries into the later documents.
                    L.ImpostaEsposizioneDodumento(List_Scadenze, List_Config, L.CodiceCliente, EstrattoContoPerDestinazione);
                    L.NumeroDocumento = (Convert.ToInt32(L.NumeroDocumento) + 1).ToString();
                }
                L.NumeroDocumento = (Convert.ToInt32(L.NumeroDocumento) - 1).ToString();
            }
            return A;
        }

        public static string DoctesToXML(ref STDT_Doctes L, string FilePath, ref int ULTIMOID, ref List<STDT_Config> List_Config, ref List<STDT_Scadenze> List_Scadenze, string FileScadenzeXML
            , string FileConfigXML, ref List<STDT_Canvas> List_Canvas, string FileCanvasXML, List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, string FileDocanaXML
            , List<STDT_Pagament> List_Pagament, List<STDT_PagUltimaFat> List_PagUltimaFat, List<STDT_PagSpese> List_PagSpese, bool boPrimaVolta, bool SaveFileTemp,
            int raggruppamentoIDIncasso, ref bool GeneraIdRaggruppamentoIncasso, bool EstrattoContoPerDestinazione, bool RigheSpeseInInizializza, List<STDT_TipiPagamento> List_TipiPagamento
            )
        {
            string A = "";
            try
            {
                // When expense rows are not created at initialization, InserisciSpese adds them
                // now. Otherwise the existing expense rows are moved to the end.
                if (!RigheSpeseInInizializza)
                    Func_Generiche.InserisciSpese(L, List_PagUltimaFat, List_PagSpese, List_Scadenze, List_Config, List_Docana, List_ModuliConfig, false);
                else
                {
                    int riga_spesa = L.STDT_Docrig.Count + 1;
                    bool InserisciRigaSpesa = false;
                    //inserisce riga spesa a fine.
                    for (int i = 0; i < L.STDT_Docrig.Count; i++)
                        if (L.STDT_Docrig[i].RigaSpesa)
                        {
                            // Every expense row gets Count + 1, larger than any index-based
                            // number. Example: rows 1 (expense), 2, 3 become 4, 2, 3.
                            L.STDT_Docrig[i].NumeroRiga = riga_spesa;
                            InserisciRigaSpesa = true;
                        }
                    if (InserisciRigaSpesa)
                    {
                        // OrderBy is stable, so several expense rows keep their relative order.
                        // Renumbering then gives 1..n: in the example, 2, 3, 4 become 1, 2, 3 with
                        // the expense row last.
                        L.STDT_Docrig = L.STDT_Docrig.OrderBy(ob => ob.NumeroRiga).ToList();
                        for (int i = 0; i < L.STDT_Docrig.Count; i++)
                            L.STDT_Docrig[i].NumeroRiga = i + 1;
                    }
                }
                string Nota_Piede_Magart = Configurazioni.getMagartPiede(ref List_Config, "");
                // The footer note is cleared first and set only when a non-blank configured note
                // exists and at least one row has StampaNotePiede equal to 1.
                L.NotePiede = "";
                if (Nota_Piede_Magart.Trim() != "")
                    if (L.STDT_Docrig.Exists(ob => ob.StampaNotePiede == 1))
                        L.NotePiede = Nota_Piede_Magart;
                try
                {
                    L.PreDoctesToXML(ref List_Config, FileConfigXML, ref List_Scadenze, FileScadenzeXML, ref List_Canvas, FileCanvasXML, ref List_Docana, List_ModuliConfig, List_Pagament, List_TipiPagamento, FileDocanaXML, ULTIMOID, boPrimaVolta, SaveFileTemp,
                        raggruppamentoIDIncasso, ref GeneraIdRaggruppamentoIncasso, EstrattoContoPerDestinazione
                        );
                }
                catch (Exception ei)
                {
                    // Rethrown with a message saying the file was not saved but some operations
                    // may already have run. The outer catch turns it into the returned text.
                    throw new Exception("[DoctesToXML]Errore durante le operazioni di generazione del documento:\r\n" + ei.Message + "\r\nATTENZIONE!!!Il file del documento non è stato salvato ma alcune operazioni potrebbero risultare eseguite!\r\nContattare il produttore!");
                }
                try
                {
                    // ULTIMOID is advanced before writing, so the id is used up even if the save
                    // below fails.
                    ULTIMOID += 1;
                    XmlSerializer xsSubmit = new XmlSerializer(L.GetType());
                    // FileMode.Create overwrites an existing file at the path. The serializer uses
                    // L's runtime type.
                    System.IO.StreamWriter SW_2 = new System.IO.StreamWriter(new FileStream(FilePath, FileMode.Create), Encoding.Default);//iso-8859-1 non accetta i caratteri cirillici
                    xsSubmit.Serialize(SW_2, L);
                    SW_2.Close();
                }
                catch (Exception ei)
                {
                    // At this point the pre-save hook has already completed, so the message states
                    // that stock, due-date and payment operations were carried out although no
                    // file was written.
                    throw new Exception("[DoctesToXML]Errore durante il salvataggio del file del documento:\r\n" + ei.Message + "\r\nATTENZIONE!!!Il file del documento non è stato salvato ma le operazioni di eventuali movimentazione giacenze,scadenze e incassi sono state eseguite!\r\nContattare il produttore!");
                }
            }
            catch (Exception ex)
            {
                A += ex.Message + "\n\r" + FilePath.Substring(FilePath.LastIndexOf("\\") + 1) + "\n\r";
            }
            return A;
        }


        #endregion

        #region List
        public static string ListFromXML<T>(ref List<T> L, string FilePath)
        {
            string A = "";
            try
            {
                XmlSerializer reader = new XmlSerializer(typeof(List<T>));
                System.IO.StreamReader file = new System.IO.StreamReader(FilePath);

                // L is assigned only after a successful read, so on failure it keeps its previous
                // value, unlike GetConfAnagrafeXML. Without an encoding, the StreamReader defaults
                // to UTF-8.
                L = (List<T>)reader.Deserialize(file);
                file.Close();
            }
            catch (Exception ex)
            {
                A += ex.Message + "\n\r" + FilePath.Substring(FilePath.LastIndexOf("\\") + 1) + "\n\r";
            }
            return A;
        }

        public static string ListFromXML<T>(ref List<T> L, string FilePath, string root_file)
        {
            string A = "";
            try
            {
                XmlRootAttribute xRootAttr = new XmlRootAttribute();
                // Lets the list be read from a file whose root element name differs from the one
                // XmlSerializer uses for List<T> by default.
                xRootAttr.ElementName = root_file;

                XmlSerializer reader = new XmlSerializer(typeof(List<T>), xRootAttr);
                System.IO.StreamReader file = new System.IO.StreamReader(FilePath);

                L = (List<T>)reader.Deserialize(file);
                file.Close();
            }
            catch (Exception ex)
            {
                A += ex.Message + "\n\r" + FilePath.Substring(FilePath.LastIndexOf("\\") + 1) + "\n\r";
            }
            return A;
        }

        public static byte[] StringToByteArrayUtf8(string value)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            // Each character becomes one to four UTF-8 bytes: "è" gives two. No byte-order mark is
            // added.
            return encoding.GetBytes(value);
        }

        public static string ListToXML<T>(ref List<T> L, string FilePath)
        {
            string A = "";
            try
            {
                // The serializer is built from the list's runtime type. A null list throws here,
                // and the catch reports it as text.
                XmlSerializer xsSubmit = new XmlSerializer(L.GetType());
                System.IO.StreamWriter SW_2 = new System.IO.StreamWriter(new FileStream(FilePath, FileMode.Create), Encoding.Default);
                xsSubmit.Serialize(SW_2, L);
                SW_2.Close();
            }
            catch (Exception ex)
            {
                A += ex.Message + "\n\r" + FilePath.Substring(FilePath.LastIndexOf("\\") + 1) + "\n\r";
            }
            return A;
        }

        #endregion


        #region Class
        public static string StructFromXML<T>(ref T L, string FilePath)
        {
            string A = "";
            try
            {
                XmlSerializer reader = new XmlSerializer(typeof(T));
                System.IO.StreamReader file = new System.IO.StreamReader(FilePath);

                // As with the list readers, L changes only when deserialization succeeds.
                L = (T)reader.Deserialize(file);
                file.Close();
            }
            catch (Exception ex)
            {
                A += ex.Message + "\n\r" + FilePath.Substring(FilePath.LastIndexOf("\\") + 1) + "\n\r";
            }
            return A;
        }

        public static string StructToXML<T>(ref T L, string FilePath)
        {
            string A = "";
            try
            {
                // L.GetType() serializes the runtime type, so a derived object is written with its
                // own members and root name.
                XmlSerializer xsSubmit = new XmlSerializer(L.GetType());
                System.IO.StreamWriter SW_2 = new System.IO.StreamWriter(new FileStream(FilePath, FileMode.Create), Encoding.Default);
                xsSubmit.Serialize(SW_2, L);
                SW_2.Close();
            }
            catch (Exception ex)
            {
                A += ex.Message + "\n\r" + FilePath.Substring(FilePath.LastIndexOf("\\") + 1) + "\n\r";
            }
            return A;
        }
        #endregion

        #region other
        public static string GetStringFromFile(string filePath)
        {
            // There is no try here, so a missing or unreadable file throws to the caller instead
            // of returning a message. ISO-8859-1 maps each byte to one character.
            StreamReader sr = new StreamReader(filePath, Encoding.GetEncoding("iso-8859-1"));
            string sFile = sr.ReadToEnd();
            sr.Close();
            return sFile;
        }
        #endregion
    }
}
