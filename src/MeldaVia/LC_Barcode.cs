/*
 * Encodes human-readable digits or text as character strings for EAN-8, EAN-13 and Code 128 (sets
 * A, B and C, with FNC1 after the start), and parses GS1 application identifier values back out of
 * a scanned GS1-128 string. GenBarcode is the entry point for encoding. It checks lengths,
 * verifies or appends the modulo-10 check digit through CheckSumModulo10, then passes the digits
 * to HumanToFont8, HumanToFont13 or HumanToFont128, which map each digit or character to an output
 * character using the static tables. HumanToFont128 first turns bracketed identifiers into FNC1
 * markers with InsertFNC1, looks up each symbol value with FindCode128AB or FindCode128C, and adds
 * a weighted modulo-103 check character. GetEAN128Val works the other way: it resolves each
 * identifier with FindAI against tabelle_AI and slices out its fixed- or variable-length value.
 * All shared state lives in static tables that no method writes to, so nothing is kept between
 * calls.
 */
using System;
using System.Linq;
using System.Text;

namespace MeldaVia
{
    /// <summary>
    /// The public entry points are GenBarcode for encoding and GetEAN128Val for parsing; both are
    /// static and share only the tables below.
    /// </summary>
    public class LC_Barcode
    {

        /// <summary>
        /// One Code 128 symbol, whose position in tabelle_128 is the symbol value used in the
        /// modulo-103 check. a and b are the characters it stands for in set A and set B, and c is
        /// the digit pair it stands for in set C.
        /// </summary>
        class TCode128
        {
            public char a;
            public char b;
            public string c;
            /// <summary>
            /// Code of the character written for this symbol in the output; for rows 1 to 94 it
            /// equals the code of the set B character b.
            /// </summary>
            public int ascii;
            /// <summary>
            /// Added to ascii only when the check character is written in human-readable mode, so
            /// row 1 gives the byte 33 + 97 = 130; rows 100 to 102 add 0.
            /// </summary>
            public int hradd;
           public TCode128(char a, char b, string c, int ascii, int hradd)
            {
                this.a = a;
                this.b = b;
                this.c = c;
                this.ascii = ascii;
                this.hradd = hradd;
            }
        }

        /// <summary>
        /// One GS1 application identifier: the identifier digits, a label, and the minimum and
        /// maximum value length. GetEAN128Val treats l_min &lt; l_max as a variable-length value,
        /// ended by a GS character or the end of the string, and equal values as fixed length.
        /// </summary>
        class TAi128
        {
            public string  ai;
            public string desc;
            public int l_min;
            public int l_max;
            public TAi128(String ai, String desc, int l_min, int l_max)
            {
                this.ai = ai;
                this.desc = desc;
                this.l_min = l_min;
                this.l_max = l_max;
            }
        }

        /// <summary>
        /// The constructor is empty; every member of the class is static, so an instance carries no
        /// state.
        /// </summary>
        public LC_Barcode()
        {
        }

        /// <summary>
        /// Character codes written as the first output character by HumanToFont128 for sets A, B
        /// and C; the matching start values 103, 104 and 105 seed the check sum there.
        /// </summary>
        const int StartA = 169;
        const int StartB = 170;
        const int StartC = 171;
        const int Stop = 174;

        /// <summary>
        /// The row is the first EAN-13 digit and the column is the position among digits 2 to 7;
        /// the entry is added to that digit's character code. With first digit 1, row
        /// {0,0,49,0,49,49} leaves '2', '3' and '5' as they are and turns '4', '6' and '7' into
        /// 'e', 'g' and 'h' (52 + 49 = 101). Row 0 is all zeros, so a leading 0 leaves the left
        /// half unchanged.
        /// </summary>
        private static int[,] tabelle_13 = new int[10, 6] { { 0, 0, 0, 0, 0, 0 },
                                                            { 0, 0, 49, 0, 49, 49 },
                                                            { 0, 0, 49, 49, 0, 49 }, 
                                                            { 0, 0, 49, 49, 49, 0 }, 
                                                            { 0, 49, 0, 0, 49, 49 },
                                                            { 0, 49, 49, 0, 0, 49 }, 
                                                            { 0, 49, 49, 49, 0, 0 }, 
                                                            { 0, 49, 0, 49, 0, 49 }, 
                                                            { 0, 49, 0, 49, 49, 0 }, 
                                                            { 0, 49, 49, 0, 49, 0 } 
                                                        }; 

        /// <summary>
        /// Indexed by Code 128 symbol value 0 to 102. Index 102 is the FNC1 row, matched by '¦' in
        /// sets A and B and by "¦¦" in set C. Lookups return the first matching row, so for a space
        /// the many rows whose a or b is a space never win over row 0.
        /// </summary>
        private static TCode128[] tabelle_128 = new TCode128[] { new TCode128(' ',' ',"00",173,81),
                                                                 new TCode128('!','!',"01", 33,97),
                                                                 new TCode128('"','"',"02", 34,97),
                                                                 new TCode128('#','#',"03", 35,97),
                                                                 new TCode128('$','$',"04", 36,97),
                                                                 new TCode128('%','%',"05", 37,97),
                                                                 new TCode128('&','&',"06", 38,97),
                                                                 new TCode128('\'','\'',"07", 39,97),
                                                                 new TCode128('(','(',"08", 40,97),
                                                                 new TCode128('}',')',"09", 41,97),
                                                                 new TCode128('*','*',"10", 42,97),
                                                                 new TCode128('+','+',"11", 43,97),
                                                                 new TCode128(',',',',"12", 44,101),
                                                                 new TCode128('-','-',"13", 45,101),
                                                                 new TCode128('.','.',"14", 46,101),
                                                                 new TCode128('/','/',"15", 47,101),
                                                                 new TCode128('0','0',"16", 48,101),
                                                                 new TCode128('1','1',"17", 49,101),
                                                                 new TCode128('2','2',"18", 50,101),
                                                                 new TCode128('3','3',"19", 51,101),
                                                                 new TCode128('4','4',"20", 52,101),
                                                                 new TCode128('5','5',"21", 53,122),
                                                                 new TCode128('6','6',"22", 54,122),
                                                                 new TCode128('7','7',"23", 55,122),
                                                                 new TCode128('8','8',"24", 56,122),
                                                                 new TCode128('9','9',"25", 57,122),
                                                                 new TCode128(':',':',"26", 58,122),
                                                                 new TCode128(';',';',"27", 59,122),
                                                                 new TCode128('<','<',"28", 60,122),
                                                                 new TCode128('=','=',"29", 61,122),
                                                                 new TCode128('>','>',"30", 62,122),
                                                                 new TCode128('?','?',"31", 63,122),
                                                                 new TCode128('@','@',"32", 64,122),
                                                                 new TCode128('A','A',"33", 65,122),
                                                                 new TCode128('B','B',"34", 66,122),
                                                                 new TCode128('C','C',"35", 67,122),
                                                                 new TCode128('D','D',"36", 68,122),
                                                                 new TCode128('E','E',"37", 69,122),
                                                                 new TCode128('F','F',"38", 70,122),
                                                                 new TCode128('G','G',"39", 71,122),
                                                                 new TCode128('H','H',"40", 72,122),
                                                                 new TCode128('I','I',"41", 73,122),
                                                                 new TCode128('J','J',"42", 74,122),
                                                                 new TCode128('K','K',"43", 75,122),
                                                                 new TCode128('L','L',"44", 76,122),
                                                                 new TCode128('M','M',"45", 77,122),
                                                                 new TCode128('N','N',"46", 78,122),
                                                                 new TCode128('O','O',"47", 79,122),
                                                                 new TCode128('P','P',"48", 80,122),
                                                                 new TCode128('Q','Q',"49", 81,122),
                                                                 new TCode128('R','R',"50", 82,122),
                                                                 new TCode128('S','S',"51", 83,122),
                                                                 new TCode128('T','T',"52", 84,122),
                                                                 new TCode128('U','U',"53", 85,122),
                                                                 new TCode128('V','V',"54", 86,122),
                                                                 new TCode128('W','W',"55", 87,122),
                                                                 new TCode128('X','X',"56", 88,122),
                                                                 new TCode128('Y','Y',"57", 89,122),
                                                                 new TCode128('Z','Z',"58", 90,122),
                                                                 new TCode128('[','[',"59", 91,122),
                                                                 new TCode128('\\','\\',"60", 92,122),
                                                                 new TCode128(']',']',"61", 93,122),
                                                                 new TCode128('^','^',"62", 94,122),
                                                                 new TCode128('_','_',"63", 95,122),
                                                                 new TCode128(' ','`',"64", 96,122),
                                                                 new TCode128(' ','a',"65", 97,122),
                                                                 new TCode128(' ','b',"66", 98,122),
                                                                 new TCode128(' ','c',"67", 99,122),
                                                                 new TCode128(' ','d',"68",100,122),
                                                                 new TCode128(' ','e',"69",101,122),
                                                                 new TCode128(' ','f',"70",102,122),
                                                                 new TCode128(' ','g',"71",103,122),
                                                                 new TCode128(' ','h',"72",104,122),
                                                                 new TCode128(' ','i',"73",105,122),
                                                                 new TCode128(' ','j',"74",106,122),
                                                                 new TCode128(' ','k',"75",107,122),
                                                                 new TCode128(' ','l',"76",108,122),
                                                                 new TCode128(' ','m',"77",109,122),
                                                                 new TCode128(' ','n',"78",110,122),
                                                                 new TCode128(' ','o',"79",111,122),
                                                                 new TCode128(' ','p',"80",112,122),
                                                                 new TCode128(' ','q',"81",113,122),
                                                                 new TCode128(' ','r',"82",114,122),
                                                                 new TCode128(' ','s',"83",115,122),
                                                                 new TCode128(' ','t',"84",116,122),
                                                                 new TCode128(' ','u',"85",117,122),
                                                                 new TCode128(' ','v',"86",118,122),
                                                                 new TCode128(' ','w',"87",119,122),
                                                                 new TCode128(' ','x',"88",120,122),
                                                                 new TCode128(' ','y',"89",121,122),
                                                                 new TCode128(' ','z',"90",122,122),
                                                                 new TCode128(' ','{',"91",123,122),
                                                                 new TCode128(' ','|',"92",124,122),
                                                                 new TCode128(' ','}',"93",125,122),
                                                                 new TCode128(' ','~',"94",126,122),
                                                                 new TCode128(' ',' ',"95",161,88),
                                                                 new TCode128(' ',' ',"96",162,88),
                                                                 new TCode128(' ',' ',"97",163,88),
                                                                 new TCode128(' ',' ',"98",164,88),
                                                                 new TCode128(' ',' ',"99",165,88),
                                                                 new TCode128(' ',' ',"  ",166, 0),
                                                                 new TCode128(' ',' ',"  ",167, 0),
                                                                 new TCode128('¦','¦',"¦¦",168,0) };





        /// <summary>
        /// Holds 119 rows, indices 0 to 118, which is the bound written into FindAI. Order matters
        /// because FindAI returns the first row whose identifier starts with the searched text:
        /// "31" resolves to "310" and "24" to "240" before GetEAN128Val reads the remaining
        /// identifier digits.
        /// </summary>
        private static TAi128[] tabelle_AI = new TAi128[] {new TAi128("00", "SSCC"             , 18 , 18),
                                                          new TAi128("01", "GTIN"             , 14 , 14),
                                                          new TAi128("02", "CONTENT"          , 14 , 14),
                                                          new TAi128("10", "BATCH/LOT"        , 1  , 20),
                                                          new TAi128("11", "PROD DATE"        , 6  , 6),
                                                          new TAi128("12", "DUE DATE"         , 6  , 6),
                                                          new TAi128("13", "PACK DATE"        , 6  , 6),
                                                          new TAi128("15", "BEST BEFORE/SELL BY"      , 6  , 6),
                                                          new TAi128("17", "USE BY/EXPIRY"       , 6  , 6),
                                                          new TAi128("20", "VARIANT"          , 2  , 2),
                                                          new TAi128("21", "SERIAL"           , 1  , 20),
                                                          new TAi128("22", "QTY/DATE/BATCH"   , 1  , 29),
                                                          new TAi128("240", "ADDITIONAL ID"   , 1  , 30),
                                                          new TAi128("241", "CUST. PART No."  , 1  , 30),
                                                          new TAi128("250", "SECONDARY SERIAL"  , 1  , 30),
                                                          new TAi128("251", "REF TO SOURCE"   , 1  , 30),
                                                          new TAi128("253", "DOC. ID."         , 14 , 30),
                                                          new TAi128("30", "VAR. COUNT"       , 1  , 8),
                                                          new TAi128("310", "NET WEIGHT (Kg.)", 7  , 7),
                                                          new TAi128("311", "LENGHT (m)"      , 7  , 7),
                                                          new TAi128("312", "WIDTH (m)"       , 7  , 7),
                                                          new TAi128("313", "HEIGHT (m)"      , 7  , 7),
                                                          new TAi128("314", "AREA (m2)"       , 7  , 7),
                                                          new TAi128("315", "NET VOLUME (l)"  , 7  , 7),
                                                          new TAi128("316", "NET VOLUME (m3)" , 7  , 7),
                                                          new TAi128("320", "NET WEIGHT (lb)", 7  , 7),
                                                          new TAi128("321", "LENGHT (i)"      , 7  , 7),
                                                          new TAi128("322", "LENGHT (f)"      , 7  , 7),
                                                          new TAi128("323", "LENGHT (y)"      , 7  , 7),
                                                          new TAi128("324", "WIDTH (i)"       , 7  , 7),
                                                          new TAi128("325", "WIDTH (f)"       , 7  , 7),
                                                          new TAi128("326", "WIDTH (y)"       , 7  , 7),
                                                          new TAi128("327", "HEIGHT (i)"      , 7  , 7),
                                                          new TAi128("328", "HEIGHT (f)"      , 7  , 7),
                                                          new TAi128("329", "HEIGHT (y)"      , 7  , 7),
                                                          new TAi128("330", "GROSS WEIGHT (Kg)"        , 7  , 7),
                                                          new TAi128("331", "LENGTH (m), log" , 7  , 7),
                                                          new TAi128("332", "WIDTH (m), log"  , 7  , 7),
                                                          new TAi128("333", "HEIGHT (m), log" , 7  , 7),
                                                          new TAi128("334", "AREA (m2), log"  , 7  , 7),
                                                          new TAi128("335", "VOLUME (l), log" , 7  , 7),
                                                          new TAi128("336", "VOLUME (m3), log", 7  , 7),
                                                          new TAi128("337", "KG PER m2"       , 7  , 7),
                                                          new TAi128("340", "GROSS WEIGHT (lb)"      , 7  , 7),
                                                          new TAi128("341", "LENGHT (i), log" , 7  , 7),
                                                          new TAi128("342", "LENGHT (f), log" , 7  , 7),
                                                          new TAi128("343", "LENGHT (y), log" , 7  , 7),
                                                          new TAi128("344", "WIDTH (i), log"  , 7  , 7),
                                                          new TAi128("345", "WIDTH (f), log"  , 7  , 7),
                                                          new TAi128("346", "WIDTH (y), log"  , 7  , 7),
                                                          new TAi128("347", "HEIGHT (i), log" , 7  , 7),
                                                          new TAi128("348", "HEIGHT (f), log" , 7  , 7),
                                                          new TAi128("349", "HEIGHT (y), log" , 7  , 7),
                                                          new TAi128("350", "AREA (i2)"       , 7  , 7),
                                                          new TAi128("351", "AREA (f2)"       , 7  , 7),
                                                          new TAi128("352", "AREA (y2)"       , 7  , 7),
                                                          new TAi128("353", "AREA (i2), log"  , 7  , 7),
                                                          new TAi128("354", "AREA (f2), log"  , 7  , 7),
                                                          new TAi128("355", "AREA (y2), log"  , 7  , 7),
                                                          new TAi128("356", "NET WEIGTH (t)"         , 7  , 7),
                                                          new TAi128("357", "NET VOLUME (oz)" , 7  , 7),
                                                          new TAi128("360", "NET VOLUME (lb)" , 7  , 7),
                                                          new TAi128("361", "NET VOLUME (g)"  , 7  , 7),
                                                          new TAi128("362", "VOLUME (q), log" , 7  , 7),
                                                          new TAi128("363", "VOLUME (g), log" , 7  , 7),
                                                          new TAi128("364", "NET VOLUME (i3)" , 7  , 7),
                                                          new TAi128("365", "NET VOLUME (f3)" , 7  , 7),
                                                          new TAi128("366", "NET VOLUME (y3)" , 7  , 7),
                                                          new TAi128("367", "VOLUME (i3), log", 7  , 7),
                                                          new TAi128("368", "VOLUME (f3), log", 7  , 7),
                                                          new TAi128("369", "VOLUME (y3), log", 7  , 7),
                                                          new TAi128("37", "COUNT"            , 1  , 8),
                                                          new TAi128("390", "AMOUNT"          , 1  , 15),
                                                          new TAi128("391", "AMOUNT"          , 4  , 18),
                                                          new TAi128("392", "PRICE"           , 1  , 15),
                                                          new TAi128("393", "PRICE"           , 4  , 18),
                                                          new TAi128("400", "ORDER NUMBER"    , 1  , 30),
                                                          new TAi128("401", "CONSIGNMENT"    	, 1  , 30),
                                                          new TAi128("402", "SHIPMENT NO."    	, 17 , 17),
                                                          new TAi128("403", "ROUTE"    		 	, 1  , 30),
                                                          new TAi128("410", "SHIP TO LOC"     , 13 , 13),
                                                          new TAi128("411", "BILL TO LOC"     , 13 , 13),
                                                          new TAi128("412", "PURCHASE FROM LOC"   , 13 , 13),
                                                          new TAi128("413", "SHIP FOR LOC"   , 13 , 13),
                                                          new TAi128("414", "LOC NO"   		 , 13 , 13),
                                                          new TAi128("415", "PAY TO LOC"      , 13 , 13),
                                                          new TAi128("420", "SHIP TO POST"    , 1  , 20),
                                                          new TAi128("421", "SHIP TO POST"    , 4  , 12),
                                                          new TAi128("422", "ORIGIN"    	   	, 3  , 3),
                                                          new TAi128("423", "COUNTRY INITIAL PROCESS" , 4 , 15),
                                                          new TAi128("424", "COUNTRY - PROCESS"       , 3 , 3),
                                                          new TAi128("425", "COUNTRY - DISASSEMBLY"   , 3  , 3),
                                                          new TAi128("426", "COUNTRY - FULL PROCESS"   , 3  , 3),
                                                          new TAi128("7001", "NSN"    	   	 , 13 , 13),
                                                          new TAi128("7002", "MEAT CUT"    	 , 1  , 30),
                                                          new TAi128("703", "PROCESSOR #s"    , 5  , 31),
                                                          new TAi128("8001", "DIMENSIONS"    	  , 14 , 14),
                                                          new TAi128("8002", "CMT No"    		  , 1  , 20),
                                                          new TAi128("8003", "GRAI"    		  , 15 , 30),
                                                          new TAi128("8004", "GIAI"    	   	  , 1  , 30),
                                                          new TAi128("8005", "PRICE PER UNIT"     , 6  , 6),
                                                          new TAi128("8006", "GCTIN"    		  , 18 , 18),
                                                          new TAi128("8007", "IBAN"    	   	  , 1  , 30),
                                                          new TAi128("8008", "PROD TIME"    	  , 9  , 12),
                                                          new TAi128("8018", "GSRN"    		  , 18 , 18),
                                                          new TAi128("8020", "REF No"    		  , 1  , 25),
                                                          new TAi128("8100", "-"    	   		  , 6  , 6),
                                                          new TAi128("8101", "-"    			  , 10 , 10),
                                                          new TAi128("8102", "-"    		   	  , 2  , 2),
                                                          new TAi128("90", "INTERNAL"    	      , 1  , 30),
                                                          new TAi128("91", "INTERNAL"    		  , 1  , 30),
                                                          new TAi128("92", "INTERNAL"    		  , 1  , 30),
                                                          new TAi128("93", "INTERNAL"    		  , 1  , 30),
                                                          new TAi128("94", "INTERNAL"    		  , 1  , 30),
                                                          new TAi128("95", "INTERNAL"    		  , 1  , 30),
                                                          new TAi128("96", "INTERNAL"    		  , 1  , 30),
                                                          new TAi128("97", "INTERNAL"    		  , 1  , 30),
                                                          new TAi128("98", "INTERNAL"    		  , 1  , 30),
                                                          new TAi128("99", "INTERNAL"    		  , 1  , 30)};




        /// <summary>
        /// Returns the index of the first row in tabelle_AI whose identifier begins with c, or -1.
        /// Rows whose identifier is shorter than c are skipped, so "3102" finds nothing, while an
        /// empty c matches row 0. GetEAN128Val calls it first with two characters to learn the
        /// identifier length, then again with the full identifier.
        /// </summary>
        private static int FindAI(string c)
        {
            bool boFound;
            int j;
            boFound = false;

            j = 0;
            // 118 is the last index of tabelle_AI. The loop ends on a match, with j left at that
            // row, or once j reaches 119.
            while (j <= 118 & !boFound)
            {
            if (tabelle_AI[j].ai.Length >= c.Length)
                {
                if (tabelle_AI[j].ai.Substring(0,c.Length) == c)
                    {
                    boFound = true;
                    }
                else
                    {
                    j++;
                    }
                }
            else
                {
                j++;
                }
            }

            if (boFound)
                {
                    return j;    
                }
                else
                {
                    return -1;
                }
        }



        /// <summary>
        /// Parses a GS1-128 element string without brackets, where GS (character 29) ends a
        /// variable-length value. With an empty ai it returns every recognised identifier and value
        /// as "ai=value;" pairs; for example "10ABC" + GS + "21X" gives "10=ABC;21=X;". With a
        /// non-empty ai it returns the value of the first identifier equal to it, or "" when there
        /// is none. Any exception during parsing makes it return "".
        /// </summary>
        public static String GetEAN128Val(String barcode, String ai)
        {
            String stBarcode;
            String ai_cont;
            String stAI_Dato;
            String stAi;
            int idx;
            int adv;
            int p;
            int y;
            int d;
            Boolean Exit_for;
            String stAI_dati;
            String pattern;

            pattern = ai;
            stBarcode = barcode;
            try
            {
                Exit_for = false;
                ai_cont = "";
                stAI_dati = "";
                stAi = "";
                idx = 0;
                // p stays -1 until an identifier is looked up, and it is tested after every pass,
                // including passes that only skip a GS.
                p = -1;
                while ((idx < stBarcode.Length) & (!Exit_for))
                {
                    // A GS at the cursor, such as one after a fixed-length value, is skipped and
                    // clears the pending value, so the checks below add nothing for this pass. If
                    // the string starts with GS and ai is empty, stAi is still "" and equals the
                    // pattern, which ends the loop with an empty result.
                    if (stBarcode[idx] == 29)
                    {
                        idx++;
                        ai_cont = "";
                    }
                    else
                    {
                        // Reads the first two identifier digits (fewer at the end of the string)
                        // and moves past them before the table tells how many more digits belong
                        // to the identifier.
                        stAi = stBarcode.Substring(idx, System.Math.Min(2, stBarcode.Length-idx));
                        idx += 2;
                        p = FindAI(stAi);
                        if (p >= 0)
                        {
                            // y is the number of digits the table row has beyond the two read: 1
                            // for "31" matching "310", 2 for "80" matching "8001". Those digits
                            // are appended and the full identifier is looked up again, which can
                            // land on another row, as "24" plus "1" gives "241".
                            y = tabelle_AI[p].ai.Length - stAi.Length;
                            if (y > 0)
                            {
                                stAi += stBarcode.Substring(idx, System.Math.Min(y, stBarcode.Length - idx));
                                idx += y;
                                p = FindAI(stAi);
                            }
                            // When y is 0 the first lookup already matched. When y is greater, the
                            // value is read only if the longer identifier is also in the table;
                            // otherwise the cursor stays just after the identifier, and the next
                            // pass reads the value characters as a new identifier.
                            if ((y == 0 | p >= 0))
                            {
                                // Takes up to l_max characters from the cursor, fewer near the end
                                // of the string; the branches below move the cursor, this line
                                // does not.
                                ai_cont = stBarcode.Substring(idx, System.Math.Min(tabelle_AI[p].l_max, stBarcode.Length - idx));
                                // A variable-length value ends at the first GS within l_max
                                // characters, at l_max characters, or at the end of the string.
                                if (tabelle_AI[p].l_min < tabelle_AI[p].l_max)
                                {
                                    d = ai_cont.IndexOf('\u001D');
                                    if (d >= 0)
                                    {
                                        // Keeps only the characters before the GS and moves the
                                        // cursor past the separator, so the next pass starts on
                                        // the following identifier; in the "10ABC" example "ABC"
                                        // is kept and the cursor goes from 2 to 6.
                                        ai_cont = stBarcode.Substring(idx, d);
                                        idx = idx + d + 1;
                                    }
                                    else if (ai_cont.Length == tabelle_AI[p].l_max | (idx + 1 + ai_cont.Length) > stBarcode.Length)
                                    {
                                        // No GS was found, so the value ran to l_max or to the end
                                        // of the string. Adding l_max can push the cursor past the
                                        // end, which ends the loop.
                                        idx += tabelle_AI[p].l_max;
                                    }
                                    else
                                    {
                                        ai_cont = "";
                                    }
                                }
                                else
                                {
                                    // For a fixed-length value the cursor moves l_max characters,
                                    // and a value cut short by the end of the string is dropped.
                                    idx += tabelle_AI[p].l_max;
                                    if (ai_cont.Length == tabelle_AI[p].l_max)
                                    {
                                        // For identifiers 310 to 368 the code treats the first of
                                        // the seven value characters as the number of decimal
                                        // places and rewrites the remaining six with a comma.
                                        if (System.Convert.ToInt16(tabelle_AI[p].ai) >= 310 & System.Convert.ToInt16(tabelle_AI[p].ai) < 369)
                                        {
                                            try
                                            {
                                                adv = System.Convert.ToInt16(ai_cont.Substring(0, 1));
                                                if (adv > 0)
                                                {
                                                    // adv digits go after the comma. For "3102001250"
                                                    // the identifier is "310" and the value "2001250",
                                                    // so adv = 2 and the result is "0012" + "," + "50".
                                                    ai_cont = ai_cont.Substring(1, 6 - adv) + "," + ai_cont.Substring(7 - adv, adv);
                                                }
                                                else
                                                {
                                                    // With no decimal places the six digits are returned
                                                    // without the leading 0.
                                                    ai_cont = ai_cont.Substring(1, 6);
                                                }
                                            }
                                            catch
                                            {
                                                // A first character that is not a digit, or an adv
                                                // above 6 (which makes Substring throw), leaves the
                                                // value empty.
                                                ai_cont = "";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ai_cont = "";
                                    }
                                }


                            }
                        }
                    }
                    // In list mode each recognised identifier with a non-empty value is appended
                    // as "ai=value;"; values emptied above are dropped without notice.
                    if ((pattern == "" & p >= 0 & ai_cont != ""))
                    {
                        stAI_dati = stAI_dati + stAi + "=" + ai_cont + ";";
                    }
                    else if (pattern == stAi)
                    {
                        // In single mode the loop stops at the first identifier equal to ai, and
                        // ai_cont, possibly empty, becomes the result.
                        Exit_for = true;
                    }
                    else
                    {
                        // Any other identifier clears ai_cont, so when ai never occurs the method
                        // returns "" rather than the last value read.
                        ai_cont = "";
                    }

                } 
            }
            catch
            {
                // Reached when a Substring runs past the end of the string or the barcode is null.
                // A lone "3" lands here because its extra identifier digit lies beyond the string.
                // Both results are cleared, so the caller gets "".
                stAI_dati = "";
                ai_cont = "";
            }

            // The list is returned when ai is empty, otherwise the single value.
            if (pattern == "")
            {
                stAI_Dato = stAI_dati;
            }
            else
            {
                stAI_Dato = ai_cont;
            }

            return stAI_Dato;


        }


        /// <summary>
        /// Builds the EAN-8 output from eight digits: a '(', the first four digits unchanged, a
        /// '-', the last four digits each raised by 17, and a closing '('. In human-readable mode
        /// the result is wrapped in '&lt;' and '&gt;'. The caller must pass at least eight
        /// characters.
        /// </summary>
        private static String HumanToFont8(String stBarcode, Boolean boHR)
        {
            String stFont;

            // For "12345670" this gives "(1234-FGHA(", since '5' (53) + 17 is 'F' (70) and '0'
            // becomes 'A'.
            stFont = "(" + stBarcode.Substring(0, 4) + "-" + ((char)(stBarcode[4] + 17)).ToString() + ((char)(stBarcode[5] + 17)).ToString() + ((char)(stBarcode[6] + 17)).ToString() + ((char)(stBarcode[7] + 17)).ToString() + "(";
            if(boHR)
            {
                return "<" + stFont + ">";
            }
            else
            {
                return stFont;
            }

        }

        /// <summary>
        /// Builds the EAN-13 output. The first digit is not written in the plain result; it selects
        /// the tabelle_13 row that shifts digits 2 to 7. Digits 8 to 13 are raised by 17 as in
        /// HumanToFont8. For "1234567890128" the plain result is "(23e5gh-IJABCI(".
        /// </summary>
        private static String HumanToFont13(String stBarcode, Boolean boHR)
        {
            String stFont;
            char t;


            // Every position reads the row given by stBarcode[0]; a first character that is not a
            // digit makes Convert.ToInt16 throw.
            stFont = "(" + ((char)(stBarcode[1] + tabelle_13[Convert.ToInt16(stBarcode[0].ToString()), 0])).ToString();
            stFont = stFont + ((char)(stBarcode[2] + tabelle_13[Convert.ToInt16(stBarcode[0].ToString()), 1])).ToString();
            stFont = stFont + ((char)(stBarcode[3] + tabelle_13[Convert.ToInt16(stBarcode[0].ToString()), 2])).ToString();
            stFont = stFont + ((char)(stBarcode[4] + tabelle_13[Convert.ToInt16(stBarcode[0].ToString()), 3])).ToString();
            stFont = stFont + ((char)(stBarcode[5] + tabelle_13[Convert.ToInt16(stBarcode[0].ToString()), 4])).ToString();
            stFont = stFont + ((char)(stBarcode[6] + tabelle_13[Convert.ToInt16(stBarcode[0].ToString()), 5])).ToString();
            stFont = stFont + "-";
            // For the right-half digits, '8' (56) + 17 gives 'I' (73), so digit d becomes letter d
            // + 1 of A to J.
            stFont = stFont + ((char)(stBarcode[7]  + 17)).ToString();
            stFont = stFont + ((char)(stBarcode[8]  + 17)).ToString();
            stFont = stFont + ((char)(stBarcode[9]  + 17)).ToString();
            stFont = stFont + ((char)(stBarcode[10] + 17)).ToString();
            stFont = stFont + ((char)(stBarcode[11] + 17)).ToString();
            stFont = stFont + ((char)(stBarcode[12] + 17)).ToString();
            stFont = stFont + "(";            
            if(boHR)
            {
                // In human-readable mode the first digit is put in front, raised by 33 ('1'
                // becomes 'R'), and '>' follows the closing '('. The example then gives
                // "R(23e5gh-IJABCI(>".
                t = (char)(stBarcode[0] + 33);
                return t.ToString() + stFont + ">";
            }
            else
            {
                return stFont;
            }
        }

        /// <summary>
        /// Appends the modulo-10 check digit to a string of digits, with weights running from the
        /// right: the last digit counts 3, the one before it 1, and so on. For "1234567" the sum is
        /// 3+2+9+4+15+6+21 = 60, so "0" is appended; for "123456789012" the sum is 92, so "8" is
        /// appended. Any non-digit character makes Convert.ToInt16 throw, and an empty string
        /// returns "0".
        /// </summary>
        private static String CheckSumModulo10(String data)
        {
            int I;
            int mode;
            int summe;

            mode = data.Length;
            summe = 0;
            for (I = 0; I < data.Length; I++)
            {
                // mode counts down from the length, so its parity gives the distance from the
                // right end whether the length is odd or even.
                if (mode % 2 == 0)
                {
                    summe += System.Convert.ToInt16(data[I].ToString());
                }
                else
                {
                    summe += System.Convert.ToInt16(data[I].ToString()) * 3;
                }
                mode--;
            }

            // A sum that is already a multiple of 10 gets 0 rather than 10, which keeps the check
            // a single digit.
            if (summe % 10 == 0)
            {
                return data + "0";
            }
            else
            {
                return data + (10 - (summe % 10)).ToString();
            }
        }

        /// <summary>
        /// Returns the index (the symbol value) of the first tabelle_128 row whose set A character
        /// (FTyp 5) or set B character (any other FTyp) equals c, or -1.
        /// </summary>
        private static int FindCode128AB(char c, int FTyp)
        {
            int j;
            char d;

            j = 0;
            while (j <= tabelle_128.GetUpperBound(0))
            {
                if (FTyp == 5)
                {
                    d = tabelle_128[j].a;
                }
                else
                {
                    d = tabelle_128[j].b;
                }
                if (c == d)
                {
                    return j;
                }
            j++;
            }
            return -1;
        }

        /// <summary>
        /// Returns the index of the first tabelle_128 row whose set C pair equals c, or -1; "07"
        /// gives 7 and "¦¦" gives 102.
        /// </summary>
        private static int FindCode128C(String c)
        {
            int j;

            j = 0;
            while (j <= tabelle_128.GetUpperBound(0))
            {
                if (tabelle_128[j].c == c)
                {
                    return j;
                }
                j++;
            }
            return -1;
        }

        /// <summary>
        /// Replaces each bracketed identifier marker with FNC1. The '(' becomes "¦" in sets A and
        /// B, or "¦¦" in set C, where one symbol covers two characters, and the ')' is dropped. So
        /// "(10)ABC" becomes "¦10ABC" or "¦¦10ABC". The loop stops once there is no ')' after the
        /// first '('.
        /// </summary>
        private static String InsertFNC1(String stText, int FTyp)
        {
            int a;
            int e;
            String b;
            b = stText;
            Boolean again = true;

            while (again)
            {
                a = b.IndexOf('(');            // check open Bracket ¦ -> FNC1
                e = b.IndexOf(')');            // check close Bracket
                if (e > a & a > -1)             // if there is both 
                {
                    if (FTyp < 7)
                    {
                        // Each pass rebuilds the string from the part before '(', the marker, the
                        // identifier between the brackets and the rest after ')'. Every pass
                        // removes one bracket pair, so the loop ends.
                        b = b.Substring(0,a) + "¦" + b.Substring(a+1,e-a-1) + b.Substring(e+1);
                    }
                    else
                    {
                        b = b.Substring(0,a) + "¦¦" + b.Substring(a+1,e-a-1) + b.Substring(e+1);
                    }
                }
                else
                {
                    again = false;
                }
            }
            return b;
        }

        /// <summary>
        /// Encodes text as Code 128 in set A (FTyp 5), B (6) or C (7). The output is the start
        /// character, an FNC1 unless the text already opens with one, one output character per
        /// symbol, the check character and a final '®'. The check sum starts at the start value and
        /// adds each symbol value times its position, with weight 1 for the first symbol after the
        /// start. Characters or pairs missing from the table are sent as symbol 0.
        /// </summary>
        private static String HumanToFont128(String stText, int FTyp, Boolean boHR)
        {
            int gewicht;
            int wert;
            int pos;
            int l;
            String s;
            int prfz;
            String font;
            String stBarcode;

            //FTyp = 5 = CODE128A
            //FTyp = 6 = CODE128B
            //FTyp = 7 = CODE128C

            font = "";
            prfz = 0;
            // In set C each bracket pair becomes "¦¦", so the data after the last ')' keeps its
            // position.
            int inizioDati = stText.LastIndexOf(')') + 1;
            stText = InsertFNC1(stText, FTyp);
            // Only FTyp 5 to 7 set a start, and GenBarcode passes no other values.
            switch (FTyp)
            {
                case 5:
                    prfz = 103;
                    font = ((char)StartA).ToString();
                    break;
                case 6:
                    prfz = 104;
                    font = ((char)StartB).ToString();
                    break;
                case 7:
                    prfz = 105;
                    font = ((char)StartC).ToString();
                    break;
            }

            stBarcode = font;
            // gewicht is the position weight of the next symbol; it rises by one after every
            // symbol, FNC1 included.
            gewicht = 1;
            // Reads stText[0], so empty text throws. Unless the text already
            // starts with FNC1, a FNC1 symbol with value 102 is placed after start and
            // weighted 1.
            if (FTyp >= 5 & FTyp <= 7 & stText[0] != '¦')   // ¦¦=FNC1
                {
                // FNC1 is taken from row 102 and counted at weight 1, so every data symbol after
                // it moves one weight up.
                stBarcode = stBarcode + ((char)tabelle_128[102].ascii).ToString();
                prfz = prfz + 102 * gewicht;
                gewicht++;
                }


            if (FTyp == 7)
            {
                if (stText.Length % 2 != 0)
                {
                    // Set C encodes digit pairs; an odd length gets a zero before the data of
                    // the last bracketed identifier, or a leading zero, so "123" is sent as
                    // "0123" and "(10)123" as "(10)0123".
                    stText = stText.Insert(inizioDati, "0");
                }
                // Set C takes two characters per symbol. For "(10)12" the text is "¦¦1012": start
                // 105 plus symbols 102, 10 and 12 at weights 1, 2 and 3 gives 105 + 102 + 20 + 36
                // = 263, and 263 mod 103 = 57.
                for (l = 0; l < (stText.Length / 2); l++)
                {
                    pos = l * 2;
                    wert = FindCode128C(stText.Substring(pos, 2));
                    // A pair not in the table, such as one mixing '¦' with a digit, is sent as
                    // "00", symbol 0.
                    if (wert < 0)
                    {
                        wert = FindCode128C("00");
                    }
                    stBarcode = stBarcode + ((char)tabelle_128[wert].ascii).ToString();
                    prfz = prfz + wert * gewicht;
                    gewicht += 1;
                }
            }
            else
            {
                for (l = 0; l < stText.Length; l++)
                {
                    // Sets A and B take one character per symbol. For "AB" in set B: start 104,
                    // FNC1 102 at weight 1, 'A' 33 at weight 2 and 'B' 34 at weight 3 give 104 +
                    // 102 + 66 + 102 = 374, and 374 mod 103 = 65.
                    wert = FindCode128AB(stText[l], FTyp);
                    if (wert < 0)
                    {
                        // Unknown characters fall back to the space row, index 0; in set A this
                        // includes lowercase letters, since no row has them in its a field.
                        wert = FindCode128AB(' ', FTyp);
                    }
                    stBarcode = stBarcode + ((char)tabelle_128[wert].ascii).ToString();
                    prfz = prfz + wert * gewicht;
                    gewicht++;
                }
            }

            // The remainder, 0 to 102, is used directly as the tabelle_128 index of the check
            // character.
            prfz = (prfz % 103);

            if (boHR)
            {
                // Human-readable mode writes the check character as the single byte ascii + hradd,
                // decoded with the platform's default encoding, so the character produced depends
                // on that encoding. Otherwise the plain ascii code is used, as for the data
                // symbols.
                System.Text.Encoding Codierung = System.Text.Encoding.Default;
                byte b = (byte)(tabelle_128[prfz].ascii + tabelle_128[prfz].hradd);
                byte[] bytes = new byte[] { b};               
                
                s = Codierung.GetString(bytes, 0, 1);                
                stBarcode = stBarcode + s;
            }
            else
            {
                stBarcode = stBarcode + ((char)tabelle_128[prfz].ascii).ToString();
            }
            // '®' is character 174, the value of the Stop constant, and ends every Code 128
            // result.
            return stBarcode + "®";
        }

        /// <summary>
        /// Checks and encodes barcode_hr according to barcode_type. Types 1 and 3 expect a full
        /// EAN-8 or EAN-13 and reject a wrong check digit. Types 2 and 4 take seven or twelve
        /// digits and append the check digit. Types 5 to 7 select Code 128 set A, B or C. hr_font 1
        /// selects the human-readable variants. A length or check failure returns "&lt;ERROR&gt;",
        /// an unknown type returns the input unchanged, and non-digit EAN input throws from
        /// CheckSumModulo10.
        /// </summary>
        public static String GenBarcode(int barcode_type, String barcode_hr, int hr_font)
        {            
            String barcode = barcode_hr;
            Boolean boHumanReadable = (hr_font == 1);

            switch (barcode_type)
            {
                case 1: //GTIN (EAN8)
                    if (barcode.Length == 8)
                    {
                        // The check digit is recomputed from the first seven digits and the whole
                        // string compared, so "12345670" passes while "12345671" gives "<ERROR>".
                        if (barcode == CheckSumModulo10(barcode.Substring(0, 7)))
                        {
                            barcode = HumanToFont8(barcode, boHumanReadable);
                        }
                        else
                        {
                            barcode = "<ERROR>";
                        }
                    }
                    else
                    {
                        barcode = "<ERROR>";
                    }
                    break;

                case 2: //EAN8, check digit added
                    if (barcode.Length == 7)
                    {
                        // For "1234567" this encodes "12345670".
                        barcode = HumanToFont8(CheckSumModulo10(barcode), boHumanReadable);
                    }
                    else
                    {
                        barcode = "<ERROR>";
                    }
                    break;

                case 3: //EAN13
                    if (barcode.Length == 13)
                    {
                        // Same check for EAN-13, using the first twelve digits; "1234567890128"
                        // passes.
                        if (barcode == CheckSumModulo10(barcode.Substring(0, 12)))
                        {
                            barcode = HumanToFont13(barcode, boHumanReadable);
                        }
                        else
                        {
                            barcode = "<ERROR>";
                        }
                    }
                    else
                    {
                        barcode = "<ERROR>";
                    }
                    break;

                case 4: //EAN13, check digit added
                    if (barcode.Length == 12)
                    {
                        // For "123456789012" the check digit 8 is appended before encoding.
                        barcode = HumanToFont13(CheckSumModulo10(barcode), boHumanReadable);
                    }
                    else
                    {
                        barcode = "<ERROR>";
                    }
                    break;

                case 5:
                case 6:
                case 7:
                    // The type number is passed on as FTyp, so 5, 6 and 7 map straight to sets A,
                    // B and C. The text is not length-checked here, and an empty string throws in
                    // HumanToFont128.
                    barcode = HumanToFont128(barcode, barcode_type, boHumanReadable);
                    break;

            }
            return barcode;

        }

    }
}
