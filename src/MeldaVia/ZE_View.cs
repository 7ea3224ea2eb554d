/*
 * Drives configurable detail views: an XML file lists groups, and each group names a query base, a
 * column spec, and optional filters and sort order. A query base is a public get_ method on the
 * view class chosen by TipoView. getStructView reads every group into editable structures, and
 * SaveStructView renumbers them and writes them back to the same file. getDatiView runs each
 * visible group's query base by reflection for one record code and turns the result into
 * label/value pairs, table rows or a map entry. getViewGruppiDati then flattens those groups into
 * one list of rows, while the QueryBaseAttribute on each query method says whether its result is a
 * single object, a list or custom registry fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using PELLEDEX.Models;
using MeldaVia;
using System.Text.RegularExpressions;
using System.Reflection;

namespace MeldaVia
{
    /// <summary>
    /// All methods are static; the only shared state is the static configuration held in the nested
    /// Archivi class.
    /// </summary>
    public class ZE_View
    {
        /// <summary>
        /// Returns the column names a query base can show, for use as the choices offered by the
        /// structure editor in getStructView.
        /// </summary>
        private static List<string> getColumnQueryBase(string querybase, object aClass)
        {
            List<string> colonne = new List<string>();

            // Query bases are looked up by prefixing get_ to the stored name, the same convention
            // getAttributeQueryBase and getDatiQueryBase use.
            string namemethod = "get_" + querybase;
            System.Reflection.MethodInfo methodInfo = aClass.GetType().GetMethod(namemethod);

            var att = getAttributeQueryBase(querybase, aClass);

            Type tipoTornaMetodo = methodInfo.ReturnType;

            System.Reflection.PropertyInfo[] columns = null;

            // Ordinary query bases expose the properties of their result type; custom-field query
            // bases take their columns from the registry configuration instead.
            if (!att.AnagrafePersonalizzati)
            {
                if (att.Tabellare)
                {
                    // For a list result the element type is read from the Item indexer property of
                    // the return type, so a List<T> return yields the properties of T rather than
                    // those of the list.
                    columns = tipoTornaMetodo.GetProperty("Item").PropertyType.GetProperties();
                }
                else
                {
                    columns = tipoTornaMetodo.GetProperties();
                }
                foreach (var column in columns)
                {
                    colonne.Add(column.Name);
                }
            }
            else
            {
                //ANAG 
                List<string> colonneanagconfig = new List<string>();

                // When the registry configuration is loaded in Archivi, the column codes come from
                // it; otherwise they come from AnagrafeManager.
                if (Archivi.CONFIG_ANAGRAFE.ANAG != null)
                {

                    // Only the first entry with INTESTAZIONE_BOOL true and the first with it false
                    // contribute codes; later entries of either kind are ignored.
                    var intestazione = Archivi.CONFIG_ANAGRAFE.ANAG.Where(fi => fi.INTESTAZIONE_BOOL == true).FirstOrDefault();

                    if (intestazione != null)
                    {
                        colonneanagconfig.AddRange(intestazione.DEFINIZIONE.CAMPO.Select(se => se.CODICE).ToList());
                    }

                    var rubrica = Archivi.CONFIG_ANAGRAFE.ANAG.Where(fi => fi.INTESTAZIONE_BOOL == false).FirstOrDefault();

                    if (rubrica != null)
                    {
                        colonneanagconfig.AddRange(rubrica.DEFINIZIONE.CAMPO.Select(se => se.CODICE).ToList());
                    }
                    // Duplicates are removed before filtering, e.g. heading codes [A,B] and other
                    // codes [B,C] give [A,B,C]; if B is a property of ANAGRAFE the result is
                    // [A,C].
                    colonneanagconfig = colonneanagconfig.Distinct().ToList();

                    Type tipoanag = typeof(ANAGRAFE);

                    foreach (var cc in colonneanagconfig)
                    {
                        // Codes that already exist as ANAGRAFE properties are dropped, so only the
                        // extra custom codes are offered here.
                        if (tipoanag.GetProperty(cc) == null)
                        {
                            colonne.Add(cc);
                        }
                    }
                }
                else
                {
                    RENRIRIA.BL.Managers.AnagrafeManager anagrafemanager = new RENRIRIA.BL.Managers.AnagrafeManager();
                    // Without loaded configuration, every column name returned by the manager is
                    // offered with no filtering against ANAGRAFE.
                    colonneanagconfig = anagrafemanager.GetAnagraficaCampiPersonalizzatiAllColumn();

                    foreach (var cc in colonneanagconfig)
                    {
                        colonne.Add(cc);
                    }
                }
            }

            return colonne;
        }

        /// <summary>
        /// reperisce configurazione setting query
        /// </summary>
        private static QueryBaseAttribute getAttributeQueryBase(string querybase, object aClass)
        {
            // GetMethod returns null for an unknown name, and reading ReturnType or custom
            // attributes from it then fails with a NullReferenceException.
            string namemethod = "get_" + querybase;
            System.Reflection.MethodInfo methodInfo = aClass.GetType().GetMethod(namemethod);
            Type tipoTornaMetodo = methodInfo.ReturnType;

            // Only attributes declared directly on the method are considered and the first is
            // used; a method without a QueryBaseAttribute makes the [0] index throw
            // ArgumentOutOfRangeException.
            return methodInfo.GetCustomAttributes(typeof(QueryBaseAttribute), false).ToList()[0] as QueryBaseAttribute;
        }

        /// <summary>
        /// Restituisce informazioni 
        /// </summary>
        public static void getDatiQueryBase(ref object result, string query_base, string codice, object aClass, List<STDT_VIEWGRUPPO_FILTRO> filtri, List<STDT_VIEWGRUPPO_ORDINAMENTO> ordinamenti, bool EstrattoContoPerDestinazione, bool ScadenzeZippyTop, out bool lista, out bool AnagrafePersonalizzata)
        {
            // The result is written through the ref parameter, and the two out flags report how
            // the caller must read it.
            string namemethod = "get_" + query_base;
            System.Reflection.MethodInfo methodInfo = aClass.GetType().GetMethod(namemethod);

            var att = getAttributeQueryBase(query_base, aClass);

            // lista mirrors Tabellare and AnagrafePersonalizzata mirrors AnagrafePersonalizzati,
            // so the caller picks getDatiGruppo or getDatiGruppoRows without reading the attribute
            // again.
            lista = att.Tabellare;
            AnagrafePersonalizzata = att.AnagrafePersonalizzati;

            methodInfo.GetParameters();
            object[] parameters = null;

            // Single-object query bases take three arguments (code and the two flags), while list
            // query bases take six; the array must match the target signature or Invoke throws
            // TargetParameterCountException.
            if (!lista)
            {
                parameters = new object[] { codice, EstrattoContoPerDestinazione, ScadenzeZippyTop };
            }
            else
            {
                List<object> l_filtri = new List<object>();
                string str_filtri = "";
                string str_ordinamento = "";

                // The counter numbers the Dynamic LINQ placeholders so each filter value is bound
                // by position rather than pasted into the expression text.
                int i = -1;

                foreach (STDT_VIEWGRUPPO_FILTRO f in filtri)
                {
                    if (str_filtri.Trim().Length > 0)
                    {
                        str_filtri += " and ";
                    }

                    i++;

                    // Filters Citta=Roma and Cap=00100 give the expression "Citta== @0 and Cap==
                    // @1" with l_filtri holding ["Roma","00100"] in the same order.
                    str_filtri += f.colonna + "== @" + i;

                    l_filtri.Add(f.valore);
                }

                foreach (STDT_VIEWGRUPPO_ORDINAMENTO o in ordinamenti)
                {
                    if (str_ordinamento.Length > 0)
                    {
                        str_ordinamento += ",";
                    }

                    // Directions are lower-cased and joined with commas, e.g. Nome ASC and Importo
                    // DESC give "Nome asc,Importo desc", the form OrderBy in
                    // getListaFiltrataOrdinata accepts.
                    str_ordinamento += o.colonna + " " + o.tipo.ToLower();
                }

                parameters = new object[] { codice, str_filtri, l_filtri, str_ordinamento, EstrattoContoPerDestinazione, ScadenzeZippyTop };

            }

            // The filter and order strings are only passed along here; applying them is up to the
            // invoked query method, for example via getListaFiltrataOrdinata.
            result = methodInfo.Invoke(aClass, parameters);

        }

        /// <summary>
        /// Creates a fresh instance of the view class whose get_ methods serve as query bases; only
        /// ANAGRAFE has one, and any other value returns null.
        /// </summary>
        private static object getTypeClasse(TipoView tipoView)
        {
            dynamic result = null;
            
            switch (tipoView)
            {
                case TipoView.ANAGRAFE:
                    result = new ViewAnagrafe.STQV_Anagrafica();
                    break;
                case TipoView.ARTICOLI:
                    break;
                default:
                    break;
            }

            return result;

        }

        /// <summary>
        /// Selects which view class supplies query bases in getTypeClasse and getListQueryBase.
        /// </summary>
        public enum TipoView
        {
            ANAGRAFE,
            ARTICOLI,
        }

        /// <summary>
        /// Lists the query base names offered for a view type by reflecting over the public methods
        /// of its view class.
        /// </summary>
        public static List<string> getListQueryBase(TipoView tipoView)
        {
            List<string> querybase = new List<string>();

            MethodInfo[] methods = null;

            switch (tipoView)
            {
                case TipoView.ANAGRAFE:
                    methods = typeof(ViewAnagrafe.STQV_Anagrafica).GetMethods();
                    break;
                case TipoView.ARTICOLI:

                    break;
                default:
                    break;
            }

            // The get_ prefix is stripped so the names match what getColumnQueryBase and
            // getDatiQueryBase expect, e.g. get_Dati becomes Dati; Replace removes every
            // occurrence of get_, not only the prefix.
            return methods.ToList().Where(item => item.Name.StartsWith("get_")).Select(item => item.Name.Replace("get_", "")).ToList<string>();
        }

        /// <summary>
        /// Parses a stored column spec such as "RagSoc as Ragione sociale,Tel AS Telefono#tel" into
        /// column, label and link type, the inverse of the text SaveStructView writes.
        /// </summary>
        private static List<COLUMNS_AS> getColumnsGruppo(string colonne)
        {
            List<COLUMNS_AS> listcolumns = new List<COLUMNS_AS>();

            try
            {

                // Entries are split on commas, so a label can never contain a comma.
                foreach (var column in colonne.Split(','))
                {
                    // The " as " separator is matched case-insensitively; an entry that does not
                    // split into exactly two parts is skipped silently.
                    string[] colont_as = Regex.Split(column, " as ", RegexOptions.IgnoreCase);

                    if (colont_as.Length == 2)
                    {
                        string c = colont_as[1].Trim();

                        COLUMN_LINK_TYPE link = COLUMN_LINK_TYPE.none;

                        // A #name suffix on the label selects the link type: "Telefono#tel" gives
                        // label Telefono with link tel, and without a suffix the link stays none.
                        if (colont_as[1].Trim().Contains("#"))
                        {
                            c = colont_as[1].Trim().Substring(0, colont_as[1].Trim().IndexOf("#"));
                            string tipolink = colont_as[1].Trim().Substring(colont_as[1].Trim().IndexOf("#") + 1);

                            // Enum.Parse is case-sensitive here; an unknown name throws, the catch
                            // below swallows it, and only the columns parsed before that entry are
                            // returned.
                            link = (COLUMN_LINK_TYPE)Enum.Parse(typeof(COLUMN_LINK_TYPE), tipolink);

                        }

                        // The column part is trimmed so " Tel " matches the property name Tel when
                        // values are read later.
                        listcolumns.Add(new COLUMNS_AS() { column = colont_as[0].Trim(), description = c, link_type = link });
                    }
                }

            }
            catch (Exception ex)
            {
            }

            return listcolumns;
        }

        /// <summary>
        /// One configured column: the source property or custom code, the label shown, and how a
        /// non-empty value should be linked.
        /// </summary>
        public class COLUMNS_AS
        {
            public string column { get; set; }
            public string description { get; set; }
            public COLUMN_LINK_TYPE link_type { get; set; }
        }

        /// <summary>
        /// Stored in the XML column spec by name after #, so renaming a member breaks parsing of
        /// existing files.
        /// </summary>
        public enum COLUMN_LINK_TYPE
        {
            none = 0,
            tel = 1,
            mailto = 2,
            link = 3,
        }

        public class COLUMN_LINK_TYPE_DESCIPTION
        {
            public COLUMN_LINK_TYPE link_type { get; set; }
            public string description { get; set; }
        }

        /// <summary>
        /// Pairs each of the four link types with a fixed description for selection lists.
        /// </summary>
        public static List<COLUMN_LINK_TYPE_DESCIPTION> getColumnLinkTypeDesciption()
        {
            return new List<COLUMN_LINK_TYPE_DESCIPTION>() { new COLUMN_LINK_TYPE_DESCIPTION() { link_type = COLUMN_LINK_TYPE.none, description = "nessuna" } , new COLUMN_LINK_TYPE_DESCIPTION () { link_type = COLUMN_LINK_TYPE.tel, description = "telefono" },
                 new COLUMN_LINK_TYPE_DESCIPTION () { link_type = COLUMN_LINK_TYPE.mailto, description = "e-mail" } , new COLUMN_LINK_TYPE_DESCIPTION () { link_type = COLUMN_LINK_TYPE.link, description = "link" }};

        }

        /// <summary>
        /// The two sort directions accepted in order settings; getDatiQueryBase lower-cases them
        /// before use.
        /// </summary>
        public static List<string> getOrdinamentoType()
        {
            return new List<string>() { "ASC", "DESC" };

        }

        public class STDT_VIEWGRUPPI
        {
            public List<STDT_VIEWGRUPPO> view_gruppo { get; set; }
        }

        /// <summary>
        /// One group as stored in the XML file; ordine drives display order, and visualizzato false
        /// excludes the group from getDatiView but keeps it in getStructView.
        /// </summary>
        public class STDT_VIEWGRUPPO
        {
            public string descrizione { get; set; }
            public int ordine { get; set; }
            public bool visualizzato { get; set; }
            /// <summary>
            /// When true, getDatiView drops the group if every value is blank or the list has no
            /// rows.
            /// </summary>
            public bool nascondi_se_vuoto { get; set; }
            public string colonne { get; set; }
            /// <summary>
            /// Name of the get_ method, without its prefix, that supplies this group's data.
            /// </summary>
            public string querybase { get; set; }
            public STDT_VIEWGRUPPO_FILTRI filtri { get; set; }
            public STDT_VIEWGRUPPO_ORDINAMENTI ordinamenti { get; set; }
        }

        public class STDT_VIEWGRUPPO_FILTRI
        {
            /// <summary>
            /// Initialised to an empty list so code that reads a new wrapper can enumerate it
            /// without a null check.
            /// </summary>
            public List<STDT_VIEWGRUPPO_FILTRO> filtro = new List<STDT_VIEWGRUPPO_FILTRO>();
        }

        public class STDT_VIEWGRUPPO_FILTRO
        {
            public string colonna { get; set; }
            public string valore { get; set; }
        }

        public class STDT_VIEWGRUPPO_ORDINAMENTI
        {
            public List<STDT_VIEWGRUPPO_ORDINAMENTO> ordinamento = new List<STDT_VIEWGRUPPO_ORDINAMENTO>();
        }

        public class STDT_VIEWGRUPPO_ORDINAMENTO
        {
            public string colonna { get; set; }
            public string tipo { get; set; }
        }

        /// <summary>
        /// Editor model for one group, pairing the stored group with the columns already configured
        /// and the columns still free for columns, filters and ordering.
        /// </summary>
        public class STDT_VIEWGRUPPO_STRUCT
        {
            public STDT_VIEWGRUPPO view_gruppo { get; set; }

            public List<COLUMNS_AS> colonne_configurate { get; set; }

            public bool isMappa { get; set; }

            /// <summary>
            /// Query base columns not yet present among the configured columns.
            /// </summary>
            public List<string> colonne_query_base { get; set; }

            public bool MappaEnabledStruct { get; set; }

            public bool Tabellare { get; set; }

            public STDT_VIEWGRUPPO_FILTRI filtri { get; set; }

            /// <summary>
            /// Query base columns not yet used by a filter; filled only for list query bases.
            /// </summary>
            public List<string> colonne_query_base_filtri { get; set; }
            
            public STDT_VIEWGRUPPO_ORDINAMENTI ordinamenti { get; set; }

            /// <summary>
            /// Query base columns not yet used by an ordering; filled only for list query bases.
            /// </summary>
            public List<string> colonne_query_base_ordinamento { get; set; }
        }

        /// <summary>
        /// Data for one group: getDatiView fills List_DatiGruppo for single objects,
        /// List_DatiGruppoTabellari for lists, or the map fields when mappa is true.
        /// </summary>
        public class STDV_DATIGRUPPI
        {
            public string descrizione { get; set; }

            public List<STDV_DATIGRUPPO> List_DatiGruppo { get; set; }

            /// <summary>
            /// A non-null value here is what getViewGruppiDati uses to choose the table layout over
            /// label/value rows.
            /// </summary>
            public List<DynamicClass> List_DatiGruppoTabellari { get; set; }

            public bool mappa { get; set; }

            public string latitudine { get; set; }

            public string longitudine { get; set; }

            public string label { get; set; }
        }

        public class STDV_DATIGRUPPO
        {
            public string etichetta { get; set; }
            public string valore { get; set; }
            public COLUMN_LINK_TYPE type_link { get; set; }
        }

        public class STDV_DATIGRUPPOROWS
        {
            public List<STDV_DATIGRUPPO> List_DatiGruppo { get; set; }
        }

        /// <summary>
        /// Formats a non-null value as display text; passing null would fail on GetType, so callers
        /// substitute "" beforehand.
        /// </summary>
        private static string getValoreFormat(object obj)
        {
            string str = "";
            switch (Type.GetTypeCode(obj.GetType()))
            {
                case TypeCode.Decimal:
                case TypeCode.Double:
                    // Decimal and double values always use two decimals through the shared
                    // thousands-separator format; float and integer types fall to plain ToString.
                    str = string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), obj);
                    break;
                case TypeCode.DateTime:
                    // Dates are shown as day/month/year with the time dropped.
                    str = ((DateTime)obj).ToString("dd/MM/yyyy");
                    break;
                default:
                    str = obj.ToString();
                    break;
            }

            return str;
        }

        public enum PropertyItemAlign
        {
            LEFT,
            RIGHT
        }

        /// <summary>
        /// Numbers and dates align right and everything else aligns left; a string always yields
        /// LEFT, which is why callers pass the raw value rather than its formatted text.
        /// </summary>
        private static PropertyItemAlign getAlignFormat(object obj)
        {
            PropertyItemAlign str = PropertyItemAlign.LEFT;

            switch (Type.GetTypeCode(obj.GetType()))
            {
                case TypeCode.Double:
                case TypeCode.Int16:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Int32:
                case TypeCode.DateTime:
                    str = PropertyItemAlign.RIGHT;
                    break;
                default:
                    str = PropertyItemAlign.LEFT;
                    break;
            }

            return str;
        }

        /// <summary>
        /// Builds label/value pairs for a single-object result, one per configured column in the
        /// configured order.
        /// </summary>
        private static List<STDV_DATIGRUPPO> getDatiGruppo(object result_query_base, List<COLUMNS_AS> List_ColumnsAs, bool anagrafe_personalizzata)
        {
            List<STDV_DATIGRUPPO> listgruppo = new List<STDV_DATIGRUPPO>();
            var properties = result_query_base.GetType().GetProperties();

            foreach (var colonna in List_ColumnsAs)
            {
                STDV_DATIGRUPPO datigruppo = new STDV_DATIGRUPPO();
                datigruppo.etichetta = colonna.description;

                if (!anagrafe_personalizzata)
                {
                    // Columns are matched to properties by exact, case-sensitive name; a
                    // configured column with no such property makes First throw
                    // InvalidOperationException.
                    var fieldName = properties.First(fi => fi.Name == colonna.column).Name;
                    var fieldValue = properties.First(fi => fi.Name == colonna.column).GetValue(result_query_base, null);

                    if (fieldValue != null)
                    {
                        datigruppo.valore = getValoreFormat(fieldValue);
                    }
                    else
                    {
                        datigruppo.valore = "";
                    }
                }
                else
                {
                    // For custom fields the result must be a List<ANAGRAFE_CAMPI_PERSONALIZZATI>;
                    // the value is the DESCRIZIONE of the first item whose CODICE equals the
                    // column, or "" if none matches.
                    var fieldValue = (result_query_base as List<ANAGRAFE_CAMPI_PERSONALIZZATI>).Where(fi => fi.CODICE == colonna.column).FirstOrDefault();
                    if (fieldValue != null)
                    {
                        datigruppo.valore = fieldValue.DESCRIZIONE;
                    }
                    else
                    {
                        datigruppo.valore = "";
                    }
                }

                // A link type is kept only for non-blank values, so an empty phone or mail field
                // is never rendered as a link.
                if (datigruppo.valore.Trim().Length > 0)
                {
                    datigruppo.type_link = colonna.link_type;
                }
                else
                {
                    datigruppo.type_link = COLUMN_LINK_TYPE.none;
                }
                      
                listgruppo.Add(datigruppo);
            }

            return listgruppo;
        }

        /// <summary>
        /// Row wrapper whose indexer-backed property lets table rows be read by column label.
        /// </summary>
        public class DynamicClass
        {
            private DynamicProperty _property = new DynamicProperty();

            public DynamicProperty property
            {
                get
                {
                    return _property;
                }
                set
                {
                    _property = value;
                }
            }
        }

        public class DynamicProperty
        {
            public object this[string name]
            {
                get
                {
                    // A missing key returns the empty string rather than null, so callers reading
                    // absent columns get "" instead of a PropertyItem.
                    if (properties.ContainsKey(name))
                    {
                        return properties[name];
                    }
                    else
                    {
                        return "";
                    }
                }
                set
                {
                    // Values that are not PropertyItem are stored as null by the as cast; an
                    // existing key is overwritten.
                    properties[name] = value as PropertyItem;
                }
            }

            /// <summary>
            /// Keyed by column label, so two columns sharing a label collapse into one entry and
            /// the last assigned wins.
            /// </summary>
            public Dictionary<string, PropertyItem> properties = new Dictionary<string, PropertyItem>();
        }

        public class PropertyItem
        {
            public string name { get; set; }
            public string description { get; set; }
            public COLUMN_LINK_TYPE type_link { get; set; }
            public object valore { get; set; }
            public PropertyItemAlign align { get; set; }
        }

        /// <summary>
        /// Builds one DynamicClass per row of a list result, with a PropertyItem for each
        /// configured column.
        /// </summary>
        private static List<DynamicClass> getDatiGruppoRows(object result_query_base, List<COLUMNS_AS> List_ColumnsAs)
        {
            List<DynamicClass> ret = new List<DynamicClass>();

            List<string> headercolumn = new List<string>();

            foreach (var colonna in List_ColumnsAs)
            {
                headercolumn.Add(colonna.description);
            }

            // The result must be enumerable; rows are copied into a list first so each one is read
            // once.
            IEnumerable enumerable = result_query_base as IEnumerable;
            List<object> list = enumerable.Cast<object>().ToList();

            foreach (var row in list)
            {
                DynamicClass dinamic = new DynamicClass();
                var fieldsAll = row.GetType().GetProperties();
                foreach (var colonna in List_ColumnsAs)
                {
                    PropertyItem pr = new PropertyItem();

                    pr.name = colonna.column;
                    pr.description = colonna.description;

                    // Properties are fetched per row from that row's own type and matched by exact
                    // name; a missing configured column throws InvalidOperationException.
                    var fieldName = fieldsAll.First(fi => fi.Name == colonna.column).Name;
                    var fieldValue = fieldsAll.First(fi => fi.Name == colonna.column).GetValue(row, null);

                    if (fieldValue != null)
                    {
                        pr.valore = getValoreFormat(fieldValue);
                    }
                    else
                    {
                        pr.valore = "";
                        // Null is replaced by "" before alignment is computed, so getAlignFormat
                        // never sees null and null values align left.
                        fieldValue = "";
                    }

                    // Alignment uses the raw value, e.g. a decimal 1234.5 aligns RIGHT even though
                    // valore now holds its formatted text.
                    pr.align = getAlignFormat(fieldValue);

                    if (pr.valore.ToString().Trim().Length > 0)
                    {
                        pr.type_link = colonna.link_type;
                    }
                    else
                    {
                        pr.type_link = COLUMN_LINK_TYPE.none;
                        // Blank values get no link and left alignment, whatever the source type.
                        pr.align = PropertyItemAlign.LEFT;
                    }

                    // Stored under the label, which becomes the column header that
                    // getViewGruppiDati reads from the first row.
                    dinamic.property[colonna.description] = pr;

                }

                ret.Add(dinamic);

            }

            return ret;
        }

        /// <summary>
        /// One flattened display row: a group header, a label/value pair, a map entry or a table
        /// holder, told apart by gruppo, mappa and DatiTabellari.
        /// </summary>
        public class VIEW_DATIGRUPPO
        {
            public string etichetta { get; set; }
            public string valore { get; set; }
            public COLUMN_LINK_TYPE type_link { get; set; }
            public bool gruppo { get; set; }
            public bool mappa { get; set; }
            public string latitudine { get; set; }
            public string longitudine { get; set; }
            public string label { get; set; }
            public VIEW_DATIGRUPPO_ROW DatiTabellari { get; set; }

        }

        public class VIEW_DATIGRUPPO_ROW
        {
            public List<string> List_Column { get; set; }
            public List<DynamicClass> List_Row { get; set; }


        }

        /// <summary>
        /// Applies a Dynamic LINQ filter and ordering in memory and replaces the caller's list with
        /// the result.
        /// </summary>
        public static void getListaFiltrataOrdinata<T>(ref List<T> lista, string str_filtri, List<object> lparam_filtri, string str_ordinamento)
        {
            var queryable = lista.AsQueryable();

            // The filter runs only when there are parameter values, so an expression with no bound
            // values is never evaluated.
            if (lparam_filtri.Count > 0)
            {
                queryable = queryable.Where(str_filtri, lparam_filtri.ToArray());
            }

            if (str_ordinamento.Trim().Length > 0)
            {
                // A blank order string leaves the filtered order unchanged.
                queryable = queryable.OrderBy(str_ordinamento);
            }

            lista = queryable.ToList();
        }

        /// <summary>
        /// Flattens groups into display rows: each group adds a header row followed by its map row,
        /// one table row, or one row per label/value pair.
        /// </summary>
        public static List<VIEW_DATIGRUPPO> getViewGruppiDati(List<STDV_DATIGRUPPI> List_datiGruppi)
        {
            List<VIEW_DATIGRUPPO> return_view = new List<VIEW_DATIGRUPPO>();
            foreach (var gruppi in List_datiGruppi)
            {
                return_view.Add(new VIEW_DATIGRUPPO { etichetta = gruppi.descrizione, valore = "", gruppo = true, type_link = COLUMN_LINK_TYPE.none });

                if (!gruppi.mappa)
                {
                    if (gruppi.List_DatiGruppoTabellari != null)
                    {
                        VIEW_DATIGRUPPO tabellari = new VIEW_DATIGRUPPO();
                        tabellari.gruppo = false;
                        tabellari.latitudine = "";
                        tabellari.longitudine = "";

                        tabellari.DatiTabellari = new VIEW_DATIGRUPPO_ROW();
                        tabellari.DatiTabellari.List_Column = new List<string>();


                        // Column headers come from the first row's keys, which are the configured
                        // labels; with no rows the table has headers missing and an empty row
                        // list.
                        if (gruppi.List_DatiGruppoTabellari.Count > 0)
                        {
                            foreach (var c in gruppi.List_DatiGruppoTabellari.First().property.properties)
                            {
                                tabellari.DatiTabellari.List_Column.Add(c.Key);
                            }
                        }

                        tabellari.DatiTabellari.List_Row = gruppi.List_DatiGruppoTabellari;

                        return_view.Add(tabellari);
                    }
                    else
                    {
                        // Non-table groups contribute one row per entry of List_DatiGruppo, with
                        // map fields reset to empty values.
                        foreach (var d in gruppi.List_DatiGruppo)
                        {
                            return_view.Add(new VIEW_DATIGRUPPO { etichetta = d.etichetta, valore = d.valore, gruppo = false, type_link = d.type_link, mappa = false, latitudine = "", longitudine = "", label = "" });
                        }
                    }
                }
                else
                {
                    // A map group contributes one row carrying coordinates and label, with no
                    // label/value data.
                    return_view.Add(new VIEW_DATIGRUPPO { etichetta = "", valore = "", gruppo = false, type_link = COLUMN_LINK_TYPE.none, mappa = true, latitudine = gruppi.latitudine, longitudine = gruppi.longitudine, label = gruppi.label });
                }
            }

            return return_view;
        }

        /// <summary>
        /// Loads groups sorted by ordine; when visualizzato is false only the groups marked visible
        /// are kept, and when true all groups are returned.
        /// </summary>
        private static List<STDT_VIEWGRUPPO> getVIEWGruppi(string FilePath, TipoView tipoView, bool visualizzato)
        {
            List<STDT_VIEWGRUPPO> grupporesult = deserializeViewGruppi(FilePath);

            grupporesult = grupporesult.OrderBy(item => item.ordine).ToList<STDT_VIEWGRUPPO>();

            if (!visualizzato)
            {
                grupporesult = grupporesult.Where(item => item.visualizzato == true).ToList<STDT_VIEWGRUPPO>();
            }
            return grupporesult;
        }

        public static List<STDT_VIEWGRUPPO> deserializeViewGruppi(string FilePath)
        {
            List<STDT_VIEWGRUPPO> grupporesult = new List<STDT_VIEWGRUPPO>();
            
            
            // The list is filled through the ref parameter by the serializer from the XML at
            // FilePath.
            Func_Serializer.ListFromXML<STDT_VIEWGRUPPO>(ref grupporesult, FilePath);
            return grupporesult;
        }

        /// <summary>
        /// Builds the editor model for every group in the file, including hidden ones, with
        /// available columns, filters and orderings.
        /// </summary>
        public static List<STDT_VIEWGRUPPO_STRUCT> getStructView(string FilePath, TipoView tipoView)
        {
            List<STDT_VIEWGRUPPO_STRUCT> return_struct_view = new List<STDT_VIEWGRUPPO_STRUCT>();
            var gruppiview = getVIEWGruppi(FilePath, tipoView, true);

            foreach (var gruppo in gruppiview)
            {
                STDT_VIEWGRUPPO_STRUCT struct_gruppo = new STDT_VIEWGRUPPO_STRUCT();

                struct_gruppo.view_gruppo = gruppo;
                dynamic classInstance = null;

                // A fresh view class instance per group supplies the get_ methods inspected below.
                classInstance = getTypeClasse(tipoView);

                // The marker must match exactly after trimming; map groups get an empty configured
                // column list, so every query base column counts as available.
                if (gruppo.colonne.Trim() == "@MAPPA")
                {
                    struct_gruppo.isMappa = true;
                    struct_gruppo.colonne_configurate = new List<COLUMNS_AS>();
                }
                else
                {
                    struct_gruppo.colonne_configurate = getColumnsGruppo(gruppo.colonne);
                }

                List<string> colonnequery = getColumnQueryBase(gruppo.querybase, classInstance);

                var att = getAttributeQueryBase(gruppo.querybase, classInstance);

                struct_gruppo.MappaEnabledStruct = att.MappaEnabled;

                struct_gruppo.Tabellare = att.Tabellare;

                // Available columns are the query base columns minus those already configured,
                // compared by column name.
                struct_gruppo.colonne_query_base = colonnequery.Where
                    (c =>
                        !struct_gruppo.colonne_configurate.Select(o => o.column).ToList().Contains(c)
                    ).ToList();

                struct_gruppo.filtri = new STDT_VIEWGRUPPO_FILTRI();

                struct_gruppo.ordinamenti = new STDT_VIEWGRUPPO_ORDINAMENTI();

                struct_gruppo.colonne_query_base_filtri = new List<string>();

                struct_gruppo.colonne_query_base_ordinamento = new List<string>();

                // Only list query bases carry filters and orderings; other groups keep the empty
                // wrappers set above.
                if (struct_gruppo.Tabellare)
                {
                    // inizializza con query base selezionata
                    struct_gruppo.filtri = gruppo.filtri;
                    // A group without stored filters gets an empty wrapper so the editor always
                    // has a list to work with.
                    if (struct_gruppo.filtri == null)
                    {
                        struct_gruppo.filtri = new STDT_VIEWGRUPPO_FILTRI();
                    }

                    // Filter choices exclude columns that already have a filter, so each column is
                    // filtered at most once through the editor.
                    struct_gruppo.colonne_query_base_filtri = colonnequery.Where
                    (c =>
                        !struct_gruppo.filtri.filtro.Select(se => se.colonna).Select(o => o).ToList().Contains(c)
                    ).ToList();

                    
                    struct_gruppo.ordinamenti = gruppo.ordinamenti;
                    if (struct_gruppo.ordinamenti == null)
                    {
                        struct_gruppo.ordinamenti = new STDT_VIEWGRUPPO_ORDINAMENTI();
                    }

                    // Ordering choices likewise exclude columns already used in the sort order.
                    struct_gruppo.colonne_query_base_ordinamento = colonnequery.Where
                    (c =>
                        !struct_gruppo.ordinamenti.ordinamento.Select(se => se.colonna).Select(o => o).ToList().Contains(c)
                    ).ToList();
                }

                return_struct_view.Add(struct_gruppo);

            }

            return return_struct_view;
        }

        /// <summary>
        /// Static configuration shared by all callers; CONFIG_ANAGRAFE, when set, decides which
        /// custom columns getColumnQueryBase offers.
        /// </summary>
        public class Archivi
        {
            public static List<STDT_Config> List_Config { get; set; }

            public static List<STDT_Pagament> List_Pagament { get; set; }

            public static List<STDT_Scadenze> List_Scadenze { get; set; }

            public static PELLEDEX.ModelsXml.ANAGRAFE_TO_XML.STDT_CONFIG_ANAGRAFE CONFIG_ANAGRAFE { get; set; }
        }

        /// <summary>
        /// Produces display data for one record code: runs each visible group's query base and
        /// converts its result according to the group's kind.
        /// </summary>
        public static List<STDV_DATIGRUPPI> getDatiView(string FilePath, TipoView tipoView, string codice, bool isConnect, bool EstrattoContoPerDestinazione, bool ScadenzeZippyTop)
        {
            List<STDV_DATIGRUPPI> returnListDatiGruppi = new List<STDV_DATIGRUPPI>();

            // Only groups marked visible are loaded, sorted by ordine, so the output keeps the
            // configured order.
            var gruppiview = getVIEWGruppi(FilePath, tipoView, false);

            dynamic classInstance = null;

            foreach (var gruppo in gruppiview)
            {
                STDV_DATIGRUPPI datigruppi = new STDV_DATIGRUPPI();

                datigruppi.descrizione = gruppo.descrizione;
                datigruppi.List_DatiGruppo = new List<STDV_DATIGRUPPO>();

                classInstance = getTypeClasse(tipoView);

                dynamic AnagrafeLetta = null;

                bool lista = false;
                bool AnagrafePersonalizzata = false;
                
                // Missing filters or orderings are replaced with empty wrappers so
                // getDatiQueryBase always gets lists to iterate.
                if (gruppo.filtri == null)
                {
                    gruppo.filtri = new STDT_VIEWGRUPPO_FILTRI();
                }

                if (gruppo.ordinamenti == null)
                {
                    gruppo.ordinamenti = new STDT_VIEWGRUPPO_ORDINAMENTI();
                }

                // The query runs for every group, including map groups, whose address is read from
                // this same result below.
                getDatiQueryBase(ref AnagrafeLetta, gruppo.querybase, codice, classInstance, gruppo.filtri.filtro, gruppo.ordinamenti.ordinamento, EstrattoContoPerDestinazione, ScadenzeZippyTop, out lista, out AnagrafePersonalizzata);

                List<COLUMNS_AS> columnConfigured = new List<COLUMNS_AS>();

                if (gruppo.colonne.Trim() != "@MAPPA")
                {
                    datigruppi.mappa = false;
                    columnConfigured = getColumnsGruppo(gruppo.colonne);

                    // A non-map group whose query returns null is left out entirely, even when
                    // nascondi_se_vuoto is false.
                    if (AnagrafeLetta != null)
                    {
                        if (!lista)
                        {
                            datigruppi.List_DatiGruppo = getDatiGruppo(AnagrafeLetta, columnConfigured, AnagrafePersonalizzata);
                            if (gruppo.nascondi_se_vuoto)
                            {
                                // With nascondi_se_vuoto, a single-object group is dropped when
                                // every value is blank after trimming.
                                if (datigruppi.List_DatiGruppo.FindAll(fa => fa.valore.Trim().Length > 0).Count == 0)
                                {
                                    continue;
                                }
                            }
                            returnListDatiGruppi.Add(datigruppi);
                        }
                        else
                        {
                            datigruppi.List_DatiGruppoTabellari = getDatiGruppoRows(AnagrafeLetta, columnConfigured);

                            // A list group is dropped for nascondi_se_vuoto only when it has no
                            // rows, even if those rows hold only blank values.
                            if (gruppo.nascondi_se_vuoto && datigruppi.List_DatiGruppoTabellari.Count == 0)
                            {
                                continue;
                            }
                            else
                            {
                                returnListDatiGruppi.Add(datigruppi);
                            }

                        }
                    }

                }
                else
                {
                    datigruppi.mappa = true;
                    datigruppi.latitudine = "";
                    datigruppi.longitudine = "";

                    try
                    {
                        // The map label is built from the result read as STDV_Anagrafe; a result
                        // of another type or a null value throws, the catch swallows it and label
                        // stays null.
                        ViewAnagrafe.STDV_Anagrafe lettura = AnagrafeLetta as ViewAnagrafe.STDV_Anagrafe;
                        // The label reads like "Indirizzo,Cap Localita Provincia"; coordinates
                        // stay empty strings.
                        string indirizzo = lettura.Indirizzo + "," + lettura.Cap + " " + lettura.Localita + " " + lettura.Provincia;
                        datigruppi.label = indirizzo;
                    }
                    catch (Exception ex)
                    {
                    }

                    // Map groups are always added, regardless of nascondi_se_vuoto.
                    returnListDatiGruppi.Add(datigruppi);

                }
            }
            return returnListDatiGruppi;
        }

        /// <summary>
        /// Writes the editor models back to FilePath, renumbering ordine from 1 and rebuilding each
        /// group's column spec text.
        /// </summary>
        public static void SaveStructView(string FilePath, ref List<STDT_VIEWGRUPPO_STRUCT> List_structGruppi)
        {
            List <STDT_VIEWGRUPPO> VIEWGRUPPOResult = new List<STDT_VIEWGRUPPO>();

            // The caller's list is replaced by the sorted one, and the renumbering below also
            // changes the caller's group objects.
            List_structGruppi = List_structGruppi.OrderBy(ob => ob.view_gruppo.ordine).ToList<STDT_VIEWGRUPPO_STRUCT>();

            for (int i = 0; i < List_structGruppi.Count; i++)
            {
                // Gaps and duplicates are closed: orders 2, 5, 5 become 1, 2, 3, with equal orders
                // keeping their list order because OrderBy is stable.
                List_structGruppi[i].view_gruppo.ordine = i + 1;
            }

            foreach (var VIEWGRUPPO in List_structGruppi)
            {
                STDT_VIEWGRUPPO viewg = new STDT_VIEWGRUPPO();
                viewg.descrizione = VIEWGRUPPO.view_gruppo.descrizione;
                viewg.ordine = VIEWGRUPPO.view_gruppo.ordine;
                viewg.visualizzato = VIEWGRUPPO.view_gruppo.visualizzato;
                viewg.nascondi_se_vuoto = VIEWGRUPPO.view_gruppo.nascondi_se_vuoto;
                viewg.querybase = VIEWGRUPPO.view_gruppo.querybase;

                string colonnesalva = "";

                if (VIEWGRUPPO.isMappa)
                {
                    // Map groups store only the marker, so any configured columns are not saved.
                    colonnesalva = "@MAPPA";
                }
                else
                {
                    foreach (var colonna in VIEWGRUPPO.colonne_configurate)
                    {
                        if (colonnesalva.Trim().Length > 0)
                        {
                            colonnesalva += ",";
                        }
                        // Each column is written as "column AS label" plus #tel, #mailto or #link
                        // when linked, the form getColumnsGruppo parses back; none adds no suffix.
                        colonnesalva += colonna.column + " AS " + colonna.description;
                        switch (colonna.link_type)
                        {
                            case COLUMN_LINK_TYPE.tel:
                                colonnesalva += "#tel";
                                break;
                            case COLUMN_LINK_TYPE.mailto:
                                colonnesalva += "#mailto";
                                break;
                            case COLUMN_LINK_TYPE.link:
                                colonnesalva += "#link";
                                break;
                            default:
                                break;
                        }
                        
                    }
                };

                viewg.colonne = colonnesalva;
                // Filters and orderings are saved as held by the model, so editor changes to them
                // persist.
                viewg.filtri = VIEWGRUPPO.filtri;
                viewg.ordinamenti = VIEWGRUPPO.ordinamenti;

                VIEWGRUPPOResult.Add(viewg);
            }

            VIEWGRUPPOResult = VIEWGRUPPOResult.OrderBy(ob => ob.ordine).ToList<STDT_VIEWGRUPPO>();

            Func_Serializer.ListToXML<STDT_VIEWGRUPPO>(ref VIEWGRUPPOResult, FilePath);
        }

        public static void SaveStructView(string FilePath, ref List<STDT_VIEWGRUPPO_STRUCT> List_structGruppi, string query_base_gruppo_nuovo)
        {
            // The new group gets the first list element's ordine minus one, or 0 for an empty
            // list, so it sorts ahead of that element before renumbering.
            SaveStructView(FilePath, ref List_structGruppi, query_base_gruppo_nuovo, List_structGruppi.Count > 0 ? List_structGruppi.First().view_gruppo.ordine - 1 : 0);
        }

        /// <summary>
        /// Appends a new group for the given query base at the given position and saves the whole
        /// list.
        /// </summary>
        public static void SaveStructView(string FilePath, ref List<STDT_VIEWGRUPPO_STRUCT> List_structGruppi, string query_base_gruppo_nuovo, int posizione)
        {
            STDT_VIEWGRUPPO_STRUCT viewgruppostructorig = new STDT_VIEWGRUPPO_STRUCT();

            viewgruppostructorig.isMappa = false;
            viewgruppostructorig.colonne_configurate = new List<COLUMNS_AS>();
            viewgruppostructorig.view_gruppo = new STDT_VIEWGRUPPO();
            viewgruppostructorig.view_gruppo.querybase = query_base_gruppo_nuovo;
            // The query base name doubles as the initial label.
            viewgruppostructorig.view_gruppo.descrizione = query_base_gruppo_nuovo;
            // New groups start visible, hidden when empty and without columns, so they show
            // nothing until columns are configured.
            viewgruppostructorig.view_gruppo.nascondi_se_vuoto = true;
            viewgruppostructorig.view_gruppo.visualizzato = true;
            viewgruppostructorig.view_gruppo.ordine = posizione;

            // The group is appended last; it ties with an existing group of the same ordine and
            // then stays after it, because the sort in the save is stable.
            List_structGruppi.Add(viewgruppostructorig);

            SaveStructView(FilePath, ref List_structGruppi);
        }


    }
}
