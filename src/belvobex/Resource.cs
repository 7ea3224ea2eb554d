/*
 * Gives the app's Android resources fixed integer ids so C# code can hand them to platform calls.
 * Each nested class holds one kind of resource as public const int fields: attributes, booleans,
 * colours, dimensions, drawables, ids, integers, layouts, menus, strings, styles and xml.
 * Styleable also holds attribute arrays and the index constants that point into them. Every class
 * has a static constructor that calls Android.Runtime.ResourceIdManager.UpdateIdValues. C# copies
 * const values into callers at compile time, so only a call to Resource.UpdateIdValues, a new
 * Resource(), or a read of one of Styleable's array fields actually makes one of these
 * constructors run. Warning CS1591 (missing XML comment on a publicly visible member) is switched
 * off here and switched back on after the last brace, because almost no member has a doc comment.
 */
#pragma warning disable 1591

namespace belvobex {
    
    
    /// <summary>
    ///  Contiene la definizione di tutte le risorse di progetto
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource {
        
        /// <summary>
        /// Runs once, just before the first use of a static member of Resource or the first new
        /// Resource(). Resource declares no instance constructor, so the compiler gives it a public
        /// parameterless one, unlike the nested classes. Reading Resource.Id.x or any other nested
        /// constant does not count as a use of Resource and does not run this. If the call below
        /// throws, the CLR wraps the exception in a TypeInitializationException, and every later
        /// use of Resource in the process fails the same way.
        /// </summary>
        static Resource() {
            // This is the only work done when Resource is set up. Because it sits in a static
            // constructor, it runs on whichever thread touches Resource first, and the CLR makes
            // any other thread wait until it returns. What it changes is decided inside
            // Android.Runtime, not in this file.
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        /// <summary>
        /// The body is empty, so the call's only effect is to force the static constructor above to
        /// run first, which reaches ResourceIdManager.UpdateIdValues. A second or later call finds
        /// Resource already set up and returns at once without calling the runtime again.
        /// </summary>
        public static void UpdateIdValues() {
        }
        
        /// <summary>
        ///  Contiene tutti gli attributi dinamici
        /// </summary>
        public class Attribute {
            
            /// <summary>
            /// Attribute ids live in 2130771968 to 2130772079. Android packs a resource id as
            /// 0xPPTTEEEE, and 2130771968 is 0x7F010000, so the entry number is value − 2130771968;
            /// here 2130771978 − 2130771968 = 10. Styleable.AppTheme starts at the same base and
            /// has no gaps, so for entries 0 to 79 the entry number is also the AppTheme slot.
            /// Names are listed alphabetically, not by value: Titolo1 just below is 2130771976,
            /// smaller than this one.
            /// </summary>
            public const int RossoCelesteItemListItem = 2130771978;
            
            /// <summary>
            /// Entry 8 (2130771976 − 2130771968); read through Styleable.AppTheme_Titolo1, which is
            /// also 8.
            /// </summary>
            public const int Titolo1 = 2130771976;
            
            /// <summary>
            /// Entry 12; not next to Titolo1 (entry 8) in value, because entries 9 to 11 went to
            /// extraMenu, RossoCelesteItemListItem and lineTitolo1.
            /// </summary>
            public const int Titolo2 = 2130771980;
            
            /// <summary>
            /// Entry 13, slot 13 of Styleable.AppTheme.
            /// </summary>
            public const int TrasmissioniLRLayout = 2130771981;
            
            /// <summary>
            /// Entry 14, one above TrasmissioniLRLayout; slot 14 of Styleable.AppTheme.
            /// </summary>
            public const int TrasmissioniLRText = 2130771982;
            
            /// <summary>
            /// Entry 35 (2130772003 − 2130771968). It is the first of four alertIcon attributes
            /// that sit in a run, 35 to 38.
            /// </summary>
            public const int alertIconAvviso = 2130772003;
            
            /// <summary>
            /// Entry 36, one after alertIconAvviso.
            /// </summary>
            public const int alertIconConferma = 2130772004;
            
            /// <summary>
            /// Entry 37 in the alertIcon run.
            /// </summary>
            public const int alertIconErrore = 2130772005;
            
            /// <summary>
            /// Entry 38, the last of the alertIcon run; the menuIcon attributes start right after
            /// it, at entry 39.
            /// </summary>
            public const int alertIconSuccesso = 2130772006;
            
            /// <summary>
            /// Entry 23 (2130771991 − 2130771968), slot 23 of Styleable.AppTheme.
            /// </summary>
            public const int appunti = 2130771991;
            
            /// <summary>
            /// Entry 76 (2130772044 − 2130771968). Drawable also has a field named apri_lista,
            /// worth 2130837508; the two names are unrelated numbers in different classes, so the
            /// class prefix decides which one a call gets.
            /// </summary>
            public const int apri_lista = 2130772044;
            
            /// <summary>
            /// Entry 4, slot 4 of Styleable.AppTheme. The name is spelled as it stands;
            /// backgroundActivity just below is a different attribute, entry 2.
            /// </summary>
            public const int backgroudFragment = 2130771972;
            
            /// <summary>
            /// Entry 2 (2130771970 − 2130771968), slot 2 of Styleable.AppTheme.
            /// </summary>
            public const int backgroundActivity = 2130771970;
            
            /// <summary>
            /// Entry 30, slot 30 of Styleable.AppTheme.
            /// </summary>
            public const int bgEditRicercaAvanzata = 2130771998;
            
            /// <summary>
            /// Entry 32 (2130772000 − 2130771968). textRicercaAvanzata sits between this and
            /// bgEditRicercaAvanzata at entry 31.
            /// </summary>
            public const int bgSpinnerRicercaAvanzata = 2130772000;
            
            /// <summary>
            /// Entry 33. Drawable.box (2130837536) has the same name but is a separate drawable id,
            /// not this attribute.
            /// </summary>
            public const int box = 2130772001;
            
            /// <summary>
            /// Entry 3, slot 3 of Styleable.AppTheme.
            /// </summary>
            public const int boxFrame = 2130771971;
            
            /// <summary>
            /// Entry 20, slot 20 of Styleable.AppTheme.
            /// </summary>
            public const int calcolatrice_sfondo = 2130771988;
            
            /// <summary>
            /// Entry 21, one after calcolatrice_sfondo.
            /// </summary>
            public const int calcolatrice_testo = 2130771989;
            
            /// <summary>
            /// Entry 84 (2130772052 − 2130771968). It is not in Styleable.AppTheme, which stops at
            /// entry 79. It is slot 0 of Styleable.CirclePageIndicator, because that array starts
            /// at this same value.
            /// </summary>
            public const int centered = 2130772052;
            
            /// <summary>
            /// Entry 92. It is slot 0 of Styleable.TitlePageIndicator, whose first element is this
            /// value, 2130772060.
            /// </summary>
            public const int clipPadding = 2130772060;
            
            /// <summary>
            /// Entry 18, slot 18 of Styleable.AppTheme.
            /// </summary>
            public const int custom_expandable_child = 2130771986;
            
            /// <summary>
            /// Entry 19, one after custom_expandable_child.
            /// </summary>
            public const int custom_expandable_child_grey = 2130771987;
            
            /// <summary>
            /// Entry 29, slot 29 of Styleable.AppTheme.
            /// </summary>
            public const int editText = 2130771997;
            
            /// <summary>
            /// Entry 9, slot 9 of Styleable.AppTheme.
            /// </summary>
            public const int extraMenu = 2130771977;
            
            /// <summary>
            /// Entry 85; slot 1 of Styleable.CirclePageIndicator (2130772053 − 2130772052).
            /// </summary>
            public const int fillColor = 2130772053;
            
            /// <summary>
            /// Entry 93; slot 1 of Styleable.TitlePageIndicator (2130772061 − 2130772060).
            /// </summary>
            public const int footerColor = 2130772061;
            
            /// <summary>
            /// Entry 96; slot 4 of Styleable.TitlePageIndicator (2130772064 − 2130772060).
            /// </summary>
            public const int footerIndicatorHeight = 2130772064;
            
            /// <summary>
            /// Entry 95; slot 3 of Styleable.TitlePageIndicator.
            /// </summary>
            public const int footerIndicatorStyle = 2130772063;
            
            /// <summary>
            /// Entry 97; slot 5 of Styleable.TitlePageIndicator.
            /// </summary>
            public const int footerIndicatorUnderlinePadding = 2130772065;
            
            /// <summary>
            /// Entry 94; slot 2 of Styleable.TitlePageIndicator. That is why it comes before
            /// footerIndicatorStyle in the array, even though it is listed after it here.
            /// </summary>
            public const int footerLineHeight = 2130772062;
            
            /// <summary>
            /// Entry 98; slot 6 of Styleable.TitlePageIndicator.
            /// </summary>
            public const int footerPadding = 2130772066;
            
            /// <summary>
            /// Entry 77, slot 77 of Styleable.AppTheme.
            /// </summary>
            public const int griglia = 2130772045;
            
            /// <summary>
            /// Entry 75, slot 75 of Styleable.AppTheme.
            /// </summary>
            public const int iconFrecciaDx = 2130772043;
            
            /// <summary>
            /// Entry 79 (2130772047 − 2130771968): the highest slot of Styleable.AppTheme, whose 80
            /// elements run from entry 0 to entry 79.
            /// </summary>
            public const int image_stella_off = 2130772047;
            
            /// <summary>
            /// Entry 78, one below image_stella_off.
            /// </summary>
            public const int image_stella_on = 2130772046;
            
            /// <summary>
            /// Entry 5, slot 5 of Styleable.AppTheme.
            /// </summary>
            public const int lineRow = 2130771973;
            
            /// <summary>
            /// Entry 6, one after lineRow.
            /// </summary>
            public const int lineRow3 = 2130771974;
            
            /// <summary>
            /// Entry 7, slot 7 of Styleable.AppTheme.
            /// </summary>
            public const int lineSepToolBar = 2130771975;
            
            /// <summary>
            /// Entry 11, slot 11 of Styleable.AppTheme.
            /// </summary>
            public const int lineTitolo1 = 2130771979;
            
            /// <summary>
            /// Entry 1, slot 1 of Styleable.AppTheme, one after progressBar.
            /// </summary>
            public const int listDragShadowBackground = 2130771969;
            
            /// <summary>
            /// Entry 48. The menuIcon attributes fill entries 39 to 74 with no gaps, 36 in all, in
            /// an order that is not alphabetical: Annulla is 48 while Entra is 39.
            /// </summary>
            public const int menuIconAnnulla = 2130772016;
            
            /// <summary>
            /// Entry 56 (2130772024 − 2130771968).
            /// </summary>
            public const int menuIconArticoli = 2130772024;
            
            /// <summary>
            /// Entry 60.
            /// </summary>
            public const int menuIconCanvas = 2130772028;
            
            /// <summary>
            /// Entry 65; menuIconUnCheck is one above it at 66.
            /// </summary>
            public const int menuIconCheck = 2130772033;
            
            /// <summary>
            /// Entry 41.
            /// </summary>
            public const int menuIconChiudi = 2130772009;
            
            /// <summary>
            /// Entry 63.
            /// </summary>
            public const int menuIconClienti = 2130772031;
            
            /// <summary>
            /// Entry 67.
            /// </summary>
            public const int menuIconConsulta = 2130772035;
            
            /// <summary>
            /// Entry 46.
            /// </summary>
            public const int menuIconCopia = 2130772014;
            
            /// <summary>
            /// Entry 73.
            /// </summary>
            public const int menuIconCreaDitta = 2130772041;
            
            /// <summary>
            /// Entry 64.
            /// </summary>
            public const int menuIconDentro = 2130772032;
            
            /// <summary>
            /// Entry 47.
            /// </summary>
            public const int menuIconElimina = 2130772015;
            
            /// <summary>
            /// Entry 39, the lowest of the menuIcon run (2130772007 − 2130771968).
            /// </summary>
            public const int menuIconEntra = 2130772007;
            
            /// <summary>
            /// Entry 40.
            /// </summary>
            public const int menuIconEsci = 2130772008;
            
            /// <summary>
            /// Entry 52.
            /// </summary>
            public const int menuIconEstratto = 2130772020;
            
            /// <summary>
            /// Entry 69; menuIconFiltroElimina follows at 70.
            /// </summary>
            public const int menuIconFiltro = 2130772037;
            
            /// <summary>
            /// Entry 70.
            /// </summary>
            public const int menuIconFiltroElimina = 2130772038;
            
            /// <summary>
            /// Entry 57.
            /// </summary>
            public const int menuIconFrequenti = 2130772025;
            
            /// <summary>
            /// Entry 74, the highest of the menuIcon run (2130772042 − 2130771968).
            /// </summary>
            public const int menuIconICSearch = 2130772042;
            
            /// <summary>
            /// Entry 50.
            /// </summary>
            public const int menuIconInfo = 2130772018;
            
            /// <summary>
            /// Entry 72.
            /// </summary>
            public const int menuIconInvioCloud = 2130772040;
            
            /// <summary>
            /// Entry 51.
            /// </summary>
            public const int menuIconMappa = 2130772019;
            
            /// <summary>
            /// Entry 45.
            /// </summary>
            public const int menuIconModifica = 2130772013;
            
            /// <summary>
            /// Entry 44.
            /// </summary>
            public const int menuIconNuovo = 2130772012;
            
            /// <summary>
            /// Entry 58.
            /// </summary>
            public const int menuIconOfferte = 2130772026;
            
            /// <summary>
            /// Entry 49.
            /// </summary>
            public const int menuIconOk = 2130772017;
            
            /// <summary>
            /// Entry 42.
            /// </summary>
            public const int menuIconPassword = 2130772010;
            
            /// <summary>
            /// Entry 59.
            /// </summary>
            public const int menuIconReferenze = 2130772027;
            
            /// <summary>
            /// Entry 54.
            /// </summary>
            public const int menuIconRiepilogo = 2130772022;
            
            /// <summary>
            /// Entry 55.
            /// </summary>
            public const int menuIconRighe = 2130772023;
            
            /// <summary>
            /// Entry 43.
            /// </summary>
            public const int menuIconSalva = 2130772011;
            
            /// <summary>
            /// Entry 53.
            /// </summary>
            public const int menuIconSatellite = 2130772021;
            
            /// <summary>
            /// Entry 71.
            /// </summary>
            public const int menuIconServizi = 2130772039;
            
            /// <summary>
            /// Entry 68.
            /// </summary>
            public const int menuIconStampa = 2130772036;
            
            /// <summary>
            /// Entry 61.
            /// </summary>
            public const int menuIconTotali = 2130772029;
            
            /// <summary>
            /// Entry 62.
            /// </summary>
            public const int menuIconTrasmetti = 2130772030;
            
            /// <summary>
            /// Entry 66.
            /// </summary>
            public const int menuIconUnCheck = 2130772034;
            
            /// <summary>
            /// Entry 87; slot 3 of Styleable.CirclePageIndicator (2130772055 − 2130772052).
            /// </summary>
            public const int orientation = 2130772055;
            
            /// <summary>
            /// Entry 86; slot 2 of Styleable.CirclePageIndicator.
            /// </summary>
            public const int pageColor = 2130772054;
            
            /// <summary>
            /// Entry 0: 2130771968 is the type base itself, so this is also element 0 of
            /// Styleable.AppTheme.
            /// </summary>
            public const int progressBar = 2130771968;
            
            /// <summary>
            /// Entry 88; slot 4 of Styleable.CirclePageIndicator.
            /// </summary>
            public const int radius = 2130772056;
            
            /// <summary>
            /// Entry 22, slot 22 of Styleable.AppTheme.
            /// </summary>
            public const int ricercaavanzata_sfondo = 2130771990;
            
            /// <summary>
            /// Entry 15. The three selectCustomList attributes are consecutive, 15 to 17.
            /// </summary>
            public const int selectCustomList = 2130771983;
            
            /// <summary>
            /// Entry 16.
            /// </summary>
            public const int selectCustomListExpandableGroup = 2130771984;
            
            /// <summary>
            /// Entry 17.
            /// </summary>
            public const int selectCustomListExpandableGroupWhite = 2130771985;
            
            /// <summary>
            /// Entry 100; slot 8 of Styleable.TitlePageIndicator (2130772068 − 2130772060).
            /// </summary>
            public const int selectedBold = 2130772068;
            
            /// <summary>
            /// Entry 99; slot 7 of Styleable.TitlePageIndicator, one before selectedBold.
            /// </summary>
            public const int selectedColor = 2130772067;
            
            /// <summary>
            /// Entry 89; slot 5 of Styleable.CirclePageIndicator.
            /// </summary>
            public const int snap = 2130772057;
            
            /// <summary>
            /// Entry 34. Id.spinner (2131493621) shares the name but is a view id in a different
            /// range.
            /// </summary>
            public const int spinner = 2130772002;
            
            /// <summary>
            /// Entry 90; slot 6 of Styleable.CirclePageIndicator.
            /// </summary>
            public const int strokeColor = 2130772058;
            
            /// <summary>
            /// Entry 91; slot 7, the last slot of Styleable.CirclePageIndicator (2130772059 −
            /// 2130772052).
            /// </summary>
            public const int strokeWidth = 2130772059;
            
            /// <summary>
            /// Entry 101; slot 9 of Styleable.TitlePageIndicator.
            /// </summary>
            public const int textColor = 2130772069;
            
            /// <summary>
            /// Entry 27; textSecondary is one above it at 28.
            /// </summary>
            public const int textPrimary = 2130771995;
            
            /// <summary>
            /// Entry 31.
            /// </summary>
            public const int textRicercaAvanzata = 2130771999;
            
            /// <summary>
            /// Entry 28.
            /// </summary>
            public const int textSecondary = 2130771996;
            
            /// <summary>
            /// Entry 102; slot 10 of Styleable.TitlePageIndicator.
            /// </summary>
            public const int textSize = 2130772070;
            
            /// <summary>
            /// Entry 103; slot 11 of Styleable.TitlePageIndicator.
            /// </summary>
            public const int titlePadding = 2130772071;
            
            /// <summary>
            /// Entry 24. The three toastBackground attributes are consecutive, 24 to 26.
            /// </summary>
            public const int toastBackgroundBlue = 2130771992;
            
            /// <summary>
            /// Entry 25.
            /// </summary>
            public const int toastBackgroundRed = 2130771993;
            
            /// <summary>
            /// Entry 26.
            /// </summary>
            public const int toastBackgroundYellow = 2130771994;
            
            /// <summary>
            /// Entry 104; slot 12, the last slot of Styleable.TitlePageIndicator (2130772072 −
            /// 2130772060). It is also the highest value before the constructor.
            /// </summary>
            public const int topPadding = 2130772072;
            
            /// <summary>
            /// Entry 80; slot 0 of Styleable.ViewPagerIndicator (2130772048 − 2130772048). It is
            /// the first value above Styleable.AppTheme's range.
            /// </summary>
            public const int vpiCirclePageIndicatorStyle = 2130772048;
            
            /// <summary>
            /// Entry 82; slot 2 of Styleable.ViewPagerIndicator.
            /// </summary>
            public const int vpiTabPageIndicatorStyle = 2130772050;
            
            /// <summary>
            /// Entry 83; slot 3, the last slot of Styleable.ViewPagerIndicator.
            /// </summary>
            public const int vpiTabTextStyle = 2130772051;
            
            /// <summary>
            /// Entry 81; slot 1 of Styleable.ViewPagerIndicator. It falls between the Circle style
            /// (80) and the Tab style (82).
            /// </summary>
            public const int vpiTitlePageIndicatorStyle = 2130772049;
            
            /// <summary>
            /// Reading a constant never gets here, because the compiler writes the number straight
            /// into the caller. Nothing in Attribute is a field or method, and the private
            /// constructor is not called anywhere in the class. This code therefore runs only if
            /// something sets up the type by other means, for example
            /// RuntimeHelpers.RunClassConstructor.
            /// </summary>
            static Attribute() {
                // The same runtime call as Resource's own static constructor makes. Running it
                // here does not run Resource's, since the CLR sets up each type on its own.
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Being private and empty, this constructor makes new Resource.Attribute() fail to
            /// compile outside the class. The class is only a named scope for its constants.
            /// </summary>
            private Attribute() {
            }
            /// <summary>
            /// The first of seven attributes placed after the constructor. They carry on the
            /// numbering where topPadding (entry 104) stops, from entry 105 (2130772073) to entry
            /// 111. None of them lies in a Styleable array, because the highest array value is
            /// 2130772072.
            /// </summary>
            public const int divider = 2130772073;
            
            /// <summary>
            /// Entry 106.
            /// </summary>
            public const int iconCopia = 2130772074;
            
            /// <summary>
            /// Entry 107.
            /// </summary>
            public const int iconElimina = 2130772075;
            
            /// <summary>
            /// Entry 108.
            /// </summary>
            public const int iconModifica = 2130772076;
            
            /// <summary>
            /// Entry 109.
            /// </summary>
            public const int separatoreColore = 2130772077;
            
            /// <summary>
            /// Entry 110.
            /// </summary>
            public const int stella_bianca_48 = 2130772078;
            
            /// <summary>
            /// Entry 111 (2130772079 − 2130771968), the highest attribute id in the file.
            /// </summary>
            public const int stella_bianca_48_trasp = 2130772079;
            
        }
        
        /// <summary>
        ///  Contiene gli attributi di boolean
        /// </summary>
        public class Boolean {
            
            /// <summary>
            /// Boolean resource ids: 2131296256 is 0x7F090000, so the type byte is 0x09 and these
            /// three fields are entries 0, 1 and 2. With these ids the value is looked up through
            /// Resources.GetBoolean. The ids do not overlap the attribute centered (2130772052);
            /// the link between them is by name only.
            /// </summary>
            public const int default_circle_indicator_centered = 2131296256;
            
            /// <summary>
            /// Entry 1 (2131296257 − 2131296256).
            /// </summary>
            public const int default_circle_indicator_snap = 2131296257;
            
            /// <summary>
            /// Entry 2, the last boolean id.
            /// </summary>
            public const int default_title_indicator_selected_bold = 2131296258;
            
            /// <summary>
            /// Boolean has only consts and a private constructor, so ordinary reads such as
            /// Resource.Boolean.default_circle_indicator_snap are compiled to the number itself and
            /// never start this constructor.
            /// </summary>
            static Boolean() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so the class cannot be instantiated from outside; it only groups the three
            /// ids.
            /// </summary>
            private Boolean() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di colori
        /// </summary>
        public class Color {
            
            /// <summary>
            /// Colour ids: 2131034112 is 0x7F050000, so the entry number is value − 2131034112, and
            /// this one is entry 16. Fields are listed by name, not by value.
            /// actionbar_background_dark is 2131034128, while the _light field just below is
            /// 2131034127, so neighbours in the listing are not neighbours in value. The colour is
            /// looked up by passing the id to the platform's colour getters.
            /// </summary>
            public const int actionbar_background_dark = 2131034128;
            
            /// <summary>
            /// Entry 15, one below the _dark variant listed above it.
            /// </summary>
            public const int actionbar_background_light = 2131034127;
            
            /// <summary>
            /// Entry 13 (2131034125 − 2131034112).
            /// </summary>
            public const int arancione = 2131034125;
            
            /// <summary>
            /// Entry 29. The name is spelled as it stands; the _light variant below is entry 28.
            /// </summary>
            public const int backgourd_titolo2_dark = 2131034141;
            
            /// <summary>
            /// Entry 28.
            /// </summary>
            public const int backgourd_titolo2_light = 2131034140;
            
            /// <summary>
            /// Entry 17. Attribute.backgroudFragment (2130771972) shares the stem but is an
            /// attribute id, not a colour.
            /// </summary>
            public const int backgroudFragment_dark = 2131034129;
            
            /// <summary>
            /// Entry 18, one after the _dark variant.
            /// </summary>
            public const int backgroudFragment_light = 2131034130;
            
            /// <summary>
            /// Entry 21.
            /// </summary>
            public const int bgArticoliInputModifica = 2131034133;
            
            /// <summary>
            /// Entry 19; its Light pair below is 20.
            /// </summary>
            public const int bgRicercaAvanzataDark = 2131034131;
            
            /// <summary>
            /// Entry 20.
            /// </summary>
            public const int bgRicercaAvanzataLight = 2131034132;
            
            /// <summary>
            /// Entry 10.
            /// </summary>
            public const int bianco = 2131034122;
            
            /// <summary>
            /// Entry 14. blue_dark and blue_light are separate colours at entries 27 and 26.
            /// </summary>
            public const int blue = 2131034126;
            
            /// <summary>
            /// Entry 27.
            /// </summary>
            public const int blue_dark = 2131034139;
            
            /// <summary>
            /// Entry 26.
            /// </summary>
            public const int blue_light = 2131034138;
            
            /// <summary>
            /// Entry 6. The three custom_expandable_group colours run 6, 7, 8 in the order dark,
            /// light, white.
            /// </summary>
            public const int custom_expandable_group_dark = 2131034118;
            
            /// <summary>
            /// Entry 7.
            /// </summary>
            public const int custom_expandable_group_light = 2131034119;
            
            /// <summary>
            /// Entry 8.
            /// </summary>
            public const int custom_expandable_group_white = 2131034120;
            
            /// <summary>
            /// Entry 42. The three default_circle_indicator colours are consecutive, 42 to 44.
            /// </summary>
            public const int default_circle_indicator_fill_color = 2131034154;
            
            /// <summary>
            /// Entry 43.
            /// </summary>
            public const int default_circle_indicator_page_color = 2131034155;
            
            /// <summary>
            /// Entry 44.
            /// </summary>
            public const int default_circle_indicator_stroke_color = 2131034156;
            
            /// <summary>
            /// Entry 2.
            /// </summary>
            public const int default_text_color = 2131034114;
            
            /// <summary>
            /// Entry 45. The three default_title_indicator colours follow at 45 to 47, right after
            /// the circle ones.
            /// </summary>
            public const int default_title_indicator_footer_color = 2131034157;
            
            /// <summary>
            /// Entry 46.
            /// </summary>
            public const int default_title_indicator_selected_color = 2131034158;
            
            /// <summary>
            /// Entry 47.
            /// </summary>
            public const int default_title_indicator_text_color = 2131034159;
            
            /// <summary>
            /// Entry 30.
            /// </summary>
            public const int drag_active_color = 2131034142;
            
            /// <summary>
            /// Entry 0: 2131034112 is the type base. Id.edit (2131492873) is a view id with the
            /// same name.
            /// </summary>
            public const int edit = 2131034112;
            
            /// <summary>
            /// Entry 1. Id.label (2131493777) shares the name but is a different resource kind.
            /// </summary>
            public const int label = 2131034113;
            
            /// <summary>
            /// Entry 4.
            /// </summary>
            public const int labelev = 2131034116;
            
            /// <summary>
            /// Entry 22.
            /// </summary>
            public const int lineRow_dark = 2131034134;
            
            /// <summary>
            /// Entry 23.
            /// </summary>
            public const int lineRow_light = 2131034135;
            
            /// <summary>
            /// Entry 9.
            /// </summary>
            public const int nero = 2131034121;
            
            /// <summary>
            /// Entry 11. Resource.Color.red and Resource.Color.Red below the constructor are
            /// different fields with other values, because C# names are case-sensitive.
            /// </summary>
            public const int rosso = 2131034123;
            
            /// <summary>
            /// Entry 33. The three segnalazione colours run 31 (ok), 32 (blocco), 33 (avviso). The
            /// capitalised Avviso, Blocco and Ok after the constructor are separate ids, 50 to 52.
            /// </summary>
            public const int segnalazione_avviso = 2131034145;
            
            /// <summary>
            /// Entry 32.
            /// </summary>
            public const int segnalazione_blocco = 2131034144;
            
            /// <summary>
            /// Entry 31.
            /// </summary>
            public const int segnalazione_ok = 2131034143;
            
            /// <summary>
            /// Entry 25; the Light variant below is 24.
            /// </summary>
            public const int titolo1Dark = 2131034137;
            
            /// <summary>
            /// Entry 24.
            /// </summary>
            public const int titolo1Light = 2131034136;
            
            /// <summary>
            /// Entry 5.
            /// </summary>
            public const int transparent = 2131034117;
            
            /// <summary>
            /// Entry 3.
            /// </summary>
            public const int transparent_red = 2131034115;
            
            /// <summary>
            /// Entry 12.
            /// </summary>
            public const int verde = 2131034124;
            
            /// <summary>
            /// Entry 34. The vpi__ colours run from 34 to 41 in dark/light pairs, then
            /// vpi__dark_theme and vpi__light_theme take 48 and 49.
            /// </summary>
            public const int vpi__background_holo_dark = 2131034146;
            
            /// <summary>
            /// Entry 35.
            /// </summary>
            public const int vpi__background_holo_light = 2131034147;
            
            /// <summary>
            /// Entry 38.
            /// </summary>
            public const int vpi__bright_foreground_disabled_holo_dark = 2131034150;
            
            /// <summary>
            /// Entry 39.
            /// </summary>
            public const int vpi__bright_foreground_disabled_holo_light = 2131034151;
            
            /// <summary>
            /// Entry 36.
            /// </summary>
            public const int vpi__bright_foreground_holo_dark = 2131034148;
            
            /// <summary>
            /// Entry 37.
            /// </summary>
            public const int vpi__bright_foreground_holo_light = 2131034149;
            
            /// <summary>
            /// Entry 40.
            /// </summary>
            public const int vpi__bright_foreground_inverse_holo_dark = 2131034152;
            
            /// <summary>
            /// Entry 41.
            /// </summary>
            public const int vpi__bright_foreground_inverse_holo_light = 2131034153;
            
            /// <summary>
            /// Entry 48.
            /// </summary>
            public const int vpi__dark_theme = 2131034160;
            
            /// <summary>
            /// Entry 49 (2131034161 − 2131034112), the highest colour id before the constructor.
            /// </summary>
            public const int vpi__light_theme = 2131034161;
            
            /// <summary>
            /// Like the other const-only classes, Color never triggers this through a read of its
            /// fields; the CLR runs it only when the type itself is set up.
            /// </summary>
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so no code outside Color can create one.
            /// </summary>
            private Color() {
            }
            /// <summary>
            /// Entry 50. It carries on from vpi__light_theme (49), and the names that follow are
            /// ordered with capitals first: Avviso, Blocco, Ok, OttoLightButton, Red come before
            /// black.
            /// </summary>
            public const int Avviso = 2131034162;
            
            /// <summary>
            /// Entry 51.
            /// </summary>
            public const int Blocco = 2131034163;
            
            /// <summary>
            /// Entry 52.
            /// </summary>
            public const int Ok = 2131034164;
            
            /// <summary>
            /// Entry 53.
            /// </summary>
            public const int OttoLightButton = 2131034165;
            
            /// <summary>
            /// Entry 54 (2131034166 − 2131034112). Not the same colour as red (entry 61) or rosso
            /// (entry 11).
            /// </summary>
            public const int Red = 2131034166;
            
            /// <summary>
            /// Entry 55.
            /// </summary>
            public const int black = 2131034167;
            
            /// <summary>
            /// Entry 56; data_bk_on is 57.
            /// </summary>
            public const int data_bk_off = 2131034168;
            
            /// <summary>
            /// Entry 57.
            /// </summary>
            public const int data_bk_on = 2131034169;
            
            /// <summary>
            /// Entry 58.
            /// </summary>
            public const int giallonetto_25 = 2131034170;
            
            /// <summary>
            /// Entry 59. verde (entry 12) is a separate colour.
            /// </summary>
            public const int green = 2131034171;
            
            /// <summary>
            /// Entry 60.
            /// </summary>
            public const int orange = 2131034172;
            
            /// <summary>
            /// Entry 61, a separate field from Red (entry 54).
            /// </summary>
            public const int red = 2131034173;
            
            /// <summary>
            /// Entry 62.
            /// </summary>
            public const int rossonetto_75 = 2131034174;
            
            /// <summary>
            /// Entry 63.
            /// </summary>
            public const int verdenetto_deem = 2131034175;
            
            /// <summary>
            /// Entry 64 (2131034176 − 2131034112), the highest colour id. bianco (entry 10) is a
            /// separate colour.
            /// </summary>
            public const int white = 2131034176;
            
        }
        
        /// <summary>
        ///  Contiene gli attributi di dimensione
        /// </summary>
        public class Dimension {
            
            /// <summary>
            /// Dimension ids: 2131099648 is 0x7F060000, giving entries 0 to 13. This one is entry 4
            /// (2131099652 − 2131099648). The listing is alphabetical; numero_riga, listed last,
            /// holds entry 0. The value behind an id is read with the platform's dimension getters,
            /// for example Resources.GetDimension.
            /// </summary>
            public const int default_circle_indicator_radius = 2131099652;
            
            /// <summary>
            /// Entry 5.
            /// </summary>
            public const int default_circle_indicator_stroke_width = 2131099653;
            
            /// <summary>
            /// Entry 6.
            /// </summary>
            public const int default_title_indicator_clip_padding = 2131099654;
            
            /// <summary>
            /// Entry 8. footer_line_height, listed two lines later, is entry 7, so the order of
            /// names and values differs here too.
            /// </summary>
            public const int default_title_indicator_footer_indicator_height = 2131099656;
            
            /// <summary>
            /// Entry 9.
            /// </summary>
            public const int default_title_indicator_footer_indicator_underline_padding = 2131099657;
            
            /// <summary>
            /// Entry 7.
            /// </summary>
            public const int default_title_indicator_footer_line_height = 2131099655;
            
            /// <summary>
            /// Entry 10.
            /// </summary>
            public const int default_title_indicator_footer_padding = 2131099658;
            
            /// <summary>
            /// Entry 11.
            /// </summary>
            public const int default_title_indicator_text_size = 2131099659;
            
            /// <summary>
            /// Entry 12.
            /// </summary>
            public const int default_title_indicator_title_padding = 2131099660;
            
            /// <summary>
            /// Entry 13 (2131099661 − 2131099648), the highest dimension id.
            /// </summary>
            public const int default_title_indicator_top_padding = 2131099661;
            
            /// <summary>
            /// Entry 1.
            /// </summary>
            public const int estratto_informazione_documento = 2131099649;
            
            /// <summary>
            /// Entry 2.
            /// </summary>
            public const int listitem_descrizione = 2131099650;
            
            /// <summary>
            /// Entry 3.
            /// </summary>
            public const int listitem_informazioni = 2131099651;
            
            /// <summary>
            /// Entry 0: 2131099648 is the type base.
            /// </summary>
            public const int numero_riga = 2131099648;
            
            /// <summary>
            /// Not reached by reading any of the fourteen consts above, since their values are
            /// copied into callers when they are compiled.
            /// </summary>
            static Dimension() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so Dimension is used only as Resource.Dimension.name and never as an
            /// instance.
            /// </summary>
            private Dimension() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di draw
        /// </summary>
        public class Drawable {
            
            /// <summary>
            /// Drawable ids: 2130837504 is 0x7F020000, so this is entry 0 and any entry is value −
            /// 2130837504. In this block the values rise with the names, letter case ignored:
            /// annulla_blue 2130837504, annulla_dark 2130837505, annulla_light 2130837506. An image
            /// is found from a drawable id through calls such as SetImageResource or the Resources
            /// drawable getters.
            /// </summary>
            public const int annulla_blue = 2130837504;
            
            /// <summary>
            /// Entry 1.
            /// </summary>
            public const int annulla_dark = 2130837505;
            
            /// <summary>
            /// Entry 2.
            /// </summary>
            public const int annulla_light = 2130837506;
            
            /// <summary>
            /// Entry 3.
            /// </summary>
            public const int annulla_rosso = 2130837507;
            
            /// <summary>
            /// Entry 4. Attribute.apri_lista (2130772044) has the same name but is a theme
            /// attribute, so Resource.Drawable.apri_lista and Resource.Attribute.apri_lista cannot
            /// be swapped.
            /// </summary>
            public const int apri_lista = 2130837508;
            
            /// <summary>
            /// Entry 5. The _80 variants come before the plain ones, so articoli_dark (entry 7) and
            /// articoli_light (entry 12) are five apart.
            /// </summary>
            public const int articoli_80_dark = 2130837509;
            
            public const int articoli_80_light = 2130837510;
            
            /// <summary>
            /// Entry 7.
            /// </summary>
            public const int articoli_dark = 2130837511;
            
            public const int articoli_frequenti_80_dark = 2130837512;
            
            public const int articoli_frequenti_80_light = 2130837513;
            
            public const int articoli_frequenti_dark = 2130837514;
            
            public const int articoli_frequenti_light = 2130837515;
            
            /// <summary>
            /// Entry 12, listed after the articoli_frequenti and before the articoli_referenze
            /// ones.
            /// </summary>
            public const int articoli_light = 2130837516;
            
            public const int articoli_referenze_80_dark = 2130837517;
            
            public const int articoli_referenze_80_light = 2130837518;
            
            public const int articoli_referenze_dark = 2130837519;
            
            public const int articoli_referenze_light = 2130837520;
            
            public const int assegna_codici_ditta_dark_80 = 2130837521;
            
            public const int assegna_codici_ditta_light_80 = 2130837522;
            
            /// <summary>
            /// Entry 19.
            /// </summary>
            public const int avatar_default = 2130837523;
            
            public const int avviso_dark = 2130837524;
            
            public const int avviso_light = 2130837525;
            
            public const int backup_80_dark = 2130837526;
            
            public const int backup_80_light = 2130837527;
            
            public const int balloon_overlay_bg_selector = 2130837528;
            
            public const int balloon_overlay_close = 2130837529;
            
            public const int balloon_overlay_focused = 2130837530;
            
            public const int balloon_overlay_unfocused = 2130837531;
            
            /// <summary>
            /// Entry 28 (2130837532 − 2130837504). The capital B does not move it: it sits in
            /// case-insensitive order between balloon_overlay_unfocused (27) and bg_griglia_default
            /// (29).
            /// </summary>
            public const int Barcode_80_light = 2130837532;
            
            public const int bg_griglia_default = 2130837533;
            
            public const int bg_griglia_default_piena = 2130837534;
            
            public const int bg_griglia_selected = 2130837535;
            
            /// <summary>
            /// Entry 32. Attribute.box (2130772001) is an attribute id of the same name.
            /// </summary>
            public const int box = 2130837536;
            
            public const int box_dark = 2130837537;
            
            public const int box_frame_dark = 2130837538;
            
            public const int box_frame_light = 2130837539;
            
            public const int box_light = 2130837540;
            
            public const int btn_star_off_normal_holo_dark = 2130837541;
            
            public const int btn_star_off_normal_holo_light = 2130837542;
            
            public const int btn_star_on_normal_holo_dark = 2130837543;
            
            public const int btn_star_on_normal_holo_light = 2130837544;
            
            public const int button_down = 2130837545;
            
            public const int button_sposta = 2130837546;
            
            public const int button_up = 2130837547;
            
            public const int cambia_mappa_black = 2130837548;
            
            public const int cambia_mappa_dark = 2130837549;
            
            public const int cambia_mappa_light = 2130837550;
            
            public const int canvas_dark = 2130837551;
            
            public const int canvas_light = 2130837552;
            
            public const int cell_shape_canvas_varianti = 2130837553;
            
            public const int cell_shape_griglia = 2130837554;
            
            public const int cell_shape_griglia_h = 2130837555;
            
            public const int cell_shape_griglia_hcol1 = 2130837556;
            
            public const int cell_shape_griglia_piena = 2130837557;
            
            public const int cell_shape_griglia_select = 2130837558;
            
            public const int cestino_rosso = 2130837559;
            
            /// <summary>
            /// Entry 56. Id.check (2131493327) is a view id of the same name.
            /// </summary>
            public const int check = 2130837560;
            
            public const int chiudi_dark = 2130837561;
            
            public const int chiudi_light = 2130837562;
            
            public const int clienti_80_dark = 2130837563;
            
            public const int clienti_80_light = 2130837564;
            
            public const int clienti_dark = 2130837565;
            
            public const int clienti_light = 2130837566;
            
            /// <summary>
            /// Entry 63; cloud_send_80 is entry 64.
            /// </summary>
            public const int cloud_send = 2130837567;
            
            public const int cloud_send_80 = 2130837568;
            
            public const int conferma_dark = 2130837569;
            
            public const int conferma_light = 2130837570;
            
            public const int config_moduli_dark_80 = 2130837571;
            
            public const int config_moduli_light_80 = 2130837572;
            
            public const int configura_80_dark = 2130837573;
            
            public const int configura_80_light = 2130837574;
            
            public const int configura_dark = 2130837575;
            
            public const int configura_light = 2130837576;
            
            public const int contatore_80_dark = 2130837577;
            
            public const int contatore_80_light = 2130837578;
            
            public const int copia_dark = 2130837579;
            
            public const int copia_light = 2130837580;
            
            public const int crea_ditta_80_dark = 2130837581;
            
            public const int crea_ditta_80_light = 2130837582;
            
            public const int crea_ditta_dark = 2130837583;
            
            public const int crea_ditta_light = 2130837584;
            
            public const int custom_tab_indicator = 2130837585;
            
            public const int custom_tab_indicator_focused = 2130837586;
            
            public const int custom_tab_indicator_selected = 2130837587;
            
            public const int custom_tab_indicator_selected_focused = 2130837588;
            
            public const int custom_tab_indicator_selected_pressed = 2130837589;
            
            public const int custom_tab_indicator_unselected = 2130837590;
            
            public const int custom_tab_indicator_unselected_focused = 2130837591;
            
            public const int custom_tab_indicator_unselected_pressed = 2130837592;
            
            public const int dialog_full_holo_dark = 2130837593;
            
            public const int dialog_full_holo_light = 2130837594;
            
            public const int documento_80_pre_light = 2130837595;
            
            public const int documento_dark = 2130837596;
            
            public const int documento_fast_dark_80 = 2130837597;
            
            public const int documento_fast_light_80 = 2130837598;
            
            public const int documento_light = 2130837599;
            
            public const int documento_modifica_dark = 2130837600;
            
            public const int documento_modifica_light = 2130837601;
            
            public const int documentoconsolidato_dark = 2130837602;
            
            public const int documentoconsolidato_light = 2130837603;
            
            public const int documentoconsulta_dark = 2130837604;
            
            public const int documentoconsulta_light = 2130837605;
            
            public const int doppio_click_dark = 2130837606;
            
            public const int doppio_click_light = 2130837607;
            
            public const int download_80_dark = 2130837608;
            
            public const int download_80_light = 2130837609;
            
            public const int download_stampe_dark_80 = 2130837610;
            
            public const int download_stampe_light_80 = 2130837611;
            
            public const int edit_text_holo_dark = 2130837612;
            
            public const int edit_text_holo_light = 2130837613;
            
            public const int elenco_dark = 2130837614;
            
            public const int elenco_light = 2130837615;
            
            public const int elimina_riga_dark = 2130837616;
            
            public const int elimina_riga_light = 2130837617;
            
            public const int elimina_rosso = 2130837618;
            
            /// <summary>
            /// Entry 115.
            /// </summary>
            public const int encodata = 2130837619;
            
            public const int entra_dark = 2130837620;
            
            public const int entra_light = 2130837621;
            
            public const int errore_dark = 2130837622;
            
            public const int errore_light = 2130837623;
            
            public const int esci_dark = 2130837624;
            
            public const int estratto_dark = 2130837625;
            
            public const int estratto_light = 2130837626;
            
            public const int filtro_dark = 2130837627;
            
            public const int filtro_delete_dark = 2130837628;
            
            public const int filtro_delete_light = 2130837629;
            
            public const int filtro_light = 2130837630;
            
            public const int fine_giornata_rimborsi_80_light = 2130837631;
            
            public const int folder_80_dark = 2130837632;
            
            public const int folder_80_light = 2130837633;
            
            public const int funzioni_80_dark = 2130837634;
            
            public const int funzioni_80_light = 2130837635;
            
            public const int griglia_dark = 2130837636;
            
            public const int griglia_light = 2130837637;
            
            public const int gruppi_dark = 2130837638;
            
            public const int gruppi_light = 2130837639;
            
            public const int ic_arrow_dx_dark = 2130837640;
            
            public const int ic_arrow_dx_light = 2130837641;
            
            public const int ic_btn_search = 2130837642;
            
            /// <summary>
            /// Entry 139.
            /// </summary>
            public const int ic_menu_paste_holo_dark = 2130837643;
            
            public const int ic_menu_paste_holo_light = 2130837644;
            
            public const int image_container = 2130837645;
            
            public const int immagine_dark = 2130837646;
            
            public const int immagine_light = 2130837647;
            
            public const int incassi_80_dark = 2130837648;
            
            public const int incassi_80_light = 2130837649;
            
            public const int info_80_dark = 2130837650;
            
            public const int info_80_light = 2130837651;
            
            public const int info_dark = 2130837652;
            
            public const int info_light = 2130837653;
            
            public const int inizio_giornata_rimborsi_80_light = 2130837654;
            
            public const int line = 2130837655;
            
            public const int list_activated_holo = 2130837656;
            
            public const int list_focused_holo = 2130837657;
            
            public const int list_frequenti = 2130837658;
            
            public const int list_longpressed_holo = 2130837659;
            
            public const int list_offerte = 2130837660;
            
            public const int list_pressed_green = 2130837661;
            
            public const int list_pressed_grey = 2130837662;
            
            public const int list_pressed_holo_dark = 2130837663;
            
            public const int list_pressed_holo_light = 2130837664;
            
            public const int list_selector_background_transition_holo_dark = 2130837665;
            
            public const int list_selector_background_transition_holo_light = 2130837666;
            
            public const int list_selector_disabled_holo_dark = 2130837667;
            
            public const int list_selector_disabled_holo_light = 2130837668;
            
            public const int list_selector_expandablegroup_dark = 2130837669;
            
            public const int list_selector_expandablegroup_light = 2130837670;
            
            public const int list_selector_expandablegroup_white = 2130837671;
            
            public const int list_selector_holo_dark = 2130837672;
            
            public const int list_selector_holo_light = 2130837673;
            
            /// <summary>
            /// Entry 170.
            /// </summary>
            public const int logo = 2130837674;
            
            public const int magazzino_dark = 2130837675;
            
            public const int magazzino_frecce_dark = 2130837676;
            
            public const int magazzino_frecce_light = 2130837677;
            
            /// <summary>
            /// Entry 174. Magazzino_light, after the constructor, is a different field worth
            /// 2130837835 (entry 331), because C# tells names apart by case.
            /// </summary>
            public const int magazzino_light = 2130837678;
            
            public const int magazzino_pieno_dark = 2130837679;
            
            /// <summary>
            /// Entry 176; Magazzino_pieno_light after the constructor is entry 332.
            /// </summary>
            public const int magazzino_pieno_light = 2130837680;
            
            public const int magazzino_stampa_80_dark = 2130837681;
            
            public const int magazzino_stampa_80_light = 2130837682;
            
            public const int magazzino_vuoto_dark = 2130837683;
            
            /// <summary>
            /// Entry 180; Magazzino_vuoto_light after the constructor is entry 333.
            /// </summary>
            public const int magazzino_vuoto_light = 2130837684;
            
            public const int mappa_dark = 2130837685;
            
            public const int mappa_light = 2130837686;
            
            public const int marker_obbligatorio = 2130837687;
            
            public const int marker_univoco = 2130837688;
            
            public const int meno = 2130837689;
            
            public const int modifica_dark = 2130837690;
            
            public const int modifica_documento_80_dark = 2130837691;
            
            public const int modifica_documento_80_light = 2130837692;
            
            public const int modifica_light = 2130837693;
            
            /// <summary>
            /// Entry 190. noimage (entry 376) and image_not_found (entry 369) are other drawables
            /// with similar names.
            /// </summary>
            public const int no_image = 2130837694;
            
            public const int nuovo_documento_80_black = 2130837695;
            
            public const int nuovo_documento_80_dark = 2130837696;
            
            public const int nuovo_documento_80_light = 2130837697;
            
            public const int offerte_80_dark = 2130837698;
            
            public const int offerte_80_light = 2130837699;
            
            public const int offerte_dark = 2130837700;
            
            public const int offerte_light = 2130837701;
            
            public const int ok_dark = 2130837702;
            
            public const int ok_light = 2130837703;
            
            public const int ok_verde = 2130837704;
            
            public const int password_80_dark = 2130837705;
            
            public const int password_80_light = 2130837706;
            
            public const int password_dark = 2130837707;
            
            public const int password_light = 2130837708;
            
            /// <summary>
            /// Entry 205.
            /// </summary>
            public const int piu = 2130837709;
            
            public const int ricerca_dark = 2130837710;
            
            public const int ricerca_light = 2130837711;
            
            public const int riepilogo_ordine_dark = 2130837712;
            
            public const int riepilogo_ordine_light = 2130837713;
            
            public const int righe_dark = 2130837714;
            
            public const int righe_light = 2130837715;
            
            public const int ruoli_80_dark = 2130837716;
            
            public const int ruoli_80_light = 2130837717;
            
            public const int ruota_immagine_dark = 2130837718;
            
            public const int ruota_immagine_light = 2130837719;
            
            public const int salva_dark = 2130837720;
            
            public const int salva_light = 2130837721;
            
            public const int satellite_dark = 2130837722;
            
            public const int satellite_light = 2130837723;
            
            public const int servizi_dark = 2130837724;
            
            public const int servizi_light = 2130837725;
            
            /// <summary>
            /// Entry 222.
            /// </summary>
            public const int sfondo_item_menu = 2130837726;
            
            public const int sfondo_item_menu_select = 2130837727;
            
            public const int shopping_cart = 2130837728;
            
            public const int shopping_cart_blue = 2130837729;
            
            public const int shopping_cart_overlay = 2130837730;
            
            public const int shopping_cart_red = 2130837731;
            
            public const int shopping_cart_red_overlay = 2130837732;
            
            public const int spinner_cab_background_holo_dark = 2130837733;
            
            public const int spinner_cab_background_holo_light = 2130837734;
            
            public const int spinner_cab_default_holo_dark = 2130837735;
            
            public const int spinner_cab_default_holo_light = 2130837736;
            
            public const int spinner_cab_disabled_holo_dark = 2130837737;
            
            public const int spinner_cab_disabled_holo_light = 2130837738;
            
            public const int spinner_cab_focused_holo_dark = 2130837739;
            
            public const int spinner_cab_focused_holo_light = 2130837740;
            
            public const int spinner_cab_pressed_holo_dark = 2130837741;
            
            public const int spinner_cab_pressed_holo_light = 2130837742;
            
            /// <summary>
            /// Entry 239.
            /// </summary>
            public const int spinner_default = 2130837743;
            
            public const int spinner_disabled = 2130837744;
            
            public const int spinner_pressed_green = 2130837745;
            
            public const int spinner_selected_green = 2130837746;
            
            public const int stampa_bluetooth_80_dark = 2130837747;
            
            public const int stampa_bluetooth_80_light = 2130837748;
            
            public const int stampa_dark = 2130837749;
            
            public const int stampa_dark_80 = 2130837750;
            
            public const int stampa_light = 2130837751;
            
            public const int stampa_light_80 = 2130837752;
            
            public const int statistiche_dark_80 = 2130837753;
            
            public const int statistiche_light_80 = 2130837754;
            
            public const int street_view_dark = 2130837755;
            
            public const int street_view_light = 2130837756;
            
            public const int subito = 2130837757;
            
            public const int successo_dark = 2130837758;
            
            public const int successo_light = 2130837759;
            
            public const int talloncino_frequente = 2130837760;
            
            public const int tastiera_dark = 2130837761;
            
            public const int tastiera_light = 2130837762;
            
            /// <summary>
            /// Entry 259 (2130837763 − 2130837504). The capital T does not move it out of place: it
            /// sits between tastiera_light (258) and textcarrello (260).
            /// </summary>
            public const int TextBoxBorder = 2130837763;
            
            public const int textcarrello = 2130837764;
            
            public const int textfield_activated_holo_dark = 2130837765;
            
            public const int textfield_activated_holo_light = 2130837766;
            
            public const int textfield_active_holo_dark = 2130837767;
            
            public const int textfield_active_holo_light = 2130837768;
            
            public const int textfield_default = 2130837769;
            
            public const int textfield_default_holo_dark = 2130837770;
            
            public const int textfield_default_holo_light = 2130837771;
            
            public const int textfield_disabled = 2130837772;
            
            public const int textfield_disabled_focused_holo_dark = 2130837773;
            
            public const int textfield_disabled_focused_holo_light = 2130837774;
            
            public const int textfield_disabled_holo_dark = 2130837775;
            
            public const int textfield_disabled_holo_light = 2130837776;
            
            public const int textfield_disabled_selected = 2130837777;
            
            public const int textfield_focused_holo_dark = 2130837778;
            
            public const int textfield_focused_holo_light = 2130837779;
            
            public const int textfield_longpress_holo = 2130837780;
            
            public const int textfield_multiline_activated_holo_dark = 2130837781;
            
            public const int textfield_multiline_activated_holo_light = 2130837782;
            
            public const int textfield_multiline_active_holo_dark = 2130837783;
            
            public const int textfield_multiline_active_holo_light = 2130837784;
            
            public const int textfield_multiline_default_holo_dark = 2130837785;
            
            public const int textfield_multiline_default_holo_light = 2130837786;
            
            public const int textfield_multiline_disabled_focused_holo_dark = 2130837787;
            
            public const int textfield_multiline_disabled_focused_holo_light = 2130837788;
            
            public const int textfield_multiline_disabled_holo_dark = 2130837789;
            
            public const int textfield_multiline_disabled_holo_light = 2130837790;
            
            public const int textfield_multiline_focused_holo_dark = 2130837791;
            
            public const int textfield_multiline_focused_holo_light = 2130837792;
            
            /// <summary>
            /// Entry 289.
            /// </summary>
            public const int textfield_pressed_green = 2130837793;
            
            public const int textfield_pressed_holo = 2130837794;
            
            public const int textfield_selected_green = 2130837795;
            
            public const int toast_blue_dark = 2130837796;
            
            public const int toast_blue_light = 2130837797;
            
            public const int toast_red_dark = 2130837798;
            
            public const int toast_red_light = 2130837799;
            
            public const int toast_yellow_dark = 2130837800;
            
            public const int toast_yellow_light = 2130837801;
            
            public const int totali_dark = 2130837802;
            
            public const int totali_light = 2130837803;
            
            public const int trasmissioni_80_dark = 2130837804;
            
            public const int trasmissioni_80_light = 2130837805;
            
            public const int trasmissioni_dark = 2130837806;
            
            public const int trasmissioni_light = 2130837807;
            
            public const int trasmissioni_log_80_light = 2130837808;
            
            public const int uncheck = 2130837809;
            
            public const int utente_dark = 2130837810;
            
            public const int utente_funzioni_dark = 2130837811;
            
            public const int utente_funzioni_light = 2130837812;
            
            public const int utente_light = 2130837813;
            
            public const int utente_ruoli_dark = 2130837814;
            
            public const int utente_ruoli_light = 2130837815;
            
            public const int utenti_80_dark = 2130837816;
            
            public const int utenti_80_light = 2130837817;
            
            public const int versamenti_80 = 2130837818;
            
            public const int vpi__tab_indicator = 2130837819;
            
            public const int vpi__tab_selected_focused_holo = 2130837820;
            
            public const int vpi__tab_selected_holo = 2130837821;
            
            public const int vpi__tab_selected_pressed_holo = 2130837822;
            
            public const int vpi__tab_unselected_focused_holo = 2130837823;
            
            public const int vpi__tab_unselected_holo = 2130837824;
            
            public const int vpi__tab_unselected_pressed_holo = 2130837825;
            
            /// <summary>
            /// Entry 322. zippy_screen, just below, is entry 323.
            /// </summary>
            public const int ZIPPY = 2130837826;
            
            /// <summary>
            /// Entry 323.
            /// </summary>
            public const int zippy_screen = 2130837827;
            
            public const int zoom_in_dark = 2130837828;
            
            public const int zoom_in_light = 2130837829;
            
            public const int zoom_out_dark = 2130837830;
            
            /// <summary>
            /// Entry 327 (2130837831 − 2130837504), the highest drawable id before the constructor.
            /// </summary>
            public const int zoom_out_light = 2130837831;
            
            /// <summary>
            /// Drawable holds only consts, so this is not triggered by reading an image id. The
            /// type is set up only by an explicit request, such as a reflective class-constructor
            /// run.
            /// </summary>
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so the class cannot be instantiated; it is only a scope for ids.
            /// </summary>
            private Drawable() {
            }
            /// <summary>
            /// Entry 328. It carries on from zoom_out_light (327). In this block names starting
            /// with a capital come first (BlueButton to RedButton), then the lower-case ones from
            /// addAll.
            /// </summary>
            public const int BlueButton = 2130837832;
            
            public const int GreenButton = 2130837833;
            
            public const int GreyButton = 2130837834;
            
            /// <summary>
            /// Entry 331, not the same image as magazzino_light (entry 174).
            /// </summary>
            public const int Magazzino_light = 2130837835;
            
            /// <summary>
            /// Entry 332.
            /// </summary>
            public const int Magazzino_pieno_light = 2130837836;
            
            /// <summary>
            /// Entry 333.
            /// </summary>
            public const int Magazzino_vuoto_light = 2130837837;
            
            public const int OleFlag = 2130837838;
            
            /// <summary>
            /// Entry 335, the last capitalised name; addAll follows at 336.
            /// </summary>
            public const int RedButton = 2130837839;
            
            /// <summary>
            /// Entry 336; addAll_frequenti is 337.
            /// </summary>
            public const int addAll = 2130837840;
            
            public const int addAll_frequenti = 2130837841;
            
            public const int agenda = 2130837842;
            
            public const int alert = 2130837843;
            
            public const int appuntamenti = 2130837844;
            
            public const int bg_check_ok = 2130837845;
            
            public const int bg_line_green_list = 2130837846;
            
            public const int bg_line_red_list = 2130837847;
            
            public const int bg_line_yellow_list = 2130837848;
            
            public const int borsa_euro = 2130837849;
            
            public const int calendar_pending = 2130837850;
            
            public const int calendario = 2130837851;
            
            public const int card = 2130837852;
            
            public const int cell_style_columns = 2130837853;
            
            public const int cell_top_style_columns = 2130837854;
            
            /// <summary>
            /// Entry 351.
            /// </summary>
            public const int cestino32 = 2130837855;
            
            public const int collapse = 2130837856;
            
            public const int cuoricinonormalebianco = 2130837857;
            
            public const int cuoricinonormalenero = 2130837858;
            
            public const int cuoricinorosa = 2130837859;
            
            public const int cuoricinorosso = 2130837860;
            
            public const int documento32 = 2130837861;
            
            public const int effe = 2130837862;
            
            public const int euro34 = 2130837863;
            
            public const int expand = 2130837864;
            
            public const int fatturazeta = 2130837865;
            
            public const int flash1_grey = 2130837866;
            
            public const int flash1_meta = 2130837867;
            
            public const int fornitore = 2130837868;
            
            public const int generic_user = 2130837869;
            
            public const int group = 2130837870;
            
            public const int i_file_filter = 2130837871;
            
            public const int icon_3 = 2130837872;
            
            /// <summary>
            /// Entry 369.
            /// </summary>
            public const int image_not_found = 2130837873;
            
            public const int list = 2130837874;
            
            public const int lista = 2130837875;
            
            public const int listavolata = 2130837876;
            
            public const int mappa_relax = 2130837877;
            
            public const int memo = 2130837878;
            
            public const int memo_meta = 2130837879;
            
            /// <summary>
            /// Entry 376. no_image is entry 190; both names exist side by side.
            /// </summary>
            public const int noimage = 2130837880;
            
            public const int printer_grey = 2130837881;
            
            public const int printer_meta = 2130837882;
            
            public const int productList = 2130837883;
            
            public const int prospect = 2130837884;
            
            public const int reports = 2130837885;
            
            public const int results = 2130837886;
            
            public const int riga = 2130837887;
            
            public const int rubrica = 2130837888;
            
            public const int rubrica_filtra = 2130837889;
            
            public const int samples = 2130837890;
            
            public const int save = 2130837891;
            
            public const int sheet32 = 2130837892;
            
            public const int sondaggio = 2130837893;
            
            public const int tag = 2130837894;
            
            public const int target4 = 2130837895;
            
            public const int target4_meta = 2130837896;
            
            public const int temporeale = 2130837897;
            
            public const int treno = 2130837898;
            
            public const int user = 2130837899;
            
            public const int user1 = 2130837900;
            
            public const int user1_meta = 2130837901;
            
            public const int usergear_grey = 2130837902;
            
            /// <summary>
            /// Entry 399 (2130837903 − 2130837504), the highest drawable id.
            /// </summary>
            public const int usergear_meta = 2130837903;
            
        }
        
        /// <summary>
        /// View and menu-item ids: 2131492864 is 0x7F0C0000, so entries run from 0 (horizontal) to
        /// 1797 (vw_funzioni). Before the constructor the fields are listed alphabetically but
        /// their values are not in that order; Acconto, listed first, is entry 984. Many names
        /// differ only in letter case (Rowlotto, lblEMail and lblEmail, partitaIva and partitaiva).
        /// Each is a distinct id, so a lookup must use the exact spelling.
        /// </summary>
        public class Id {
            
            /// <summary>
            /// Entry 984 (2131493848 − 2131492864).
            /// </summary>
            public const int Acconto = 2131493848;
            
            /// <summary>
            /// Entry 642. cliente, lower case, is a different id, 2131493843.
            /// </summary>
            public const int Cliente = 2131493506;
            
            public const int CodiceDocumento = 2131493535;
            
            public const int DataAssegno = 2131493513;
            
            public const int DataDocumento = 2131493533;
            
            public const int DataScadenza = 2131493536;
            
            public const int DescCliente = 2131493490;
            
            /// <summary>
            /// Entry 862. Descrizione2 and Descrizione3 are 864 and 865, so entry 863 sits between
            /// them and belongs to Quantita.
            /// </summary>
            public const int Descrizione1 = 2131493726;
            
            public const int Descrizione2 = 2131493728;
            
            public const int Descrizione3 = 2131493729;
            
            public const int FilesDaInviare = 2131493803;
            
            public const int FilesDaRicevere = 2131493800;
            
            public const int FilesInviati = 2131493805;
            
            public const int FilesRicevuti = 2131493798;
            
            public const int FlagMail = 2131493355;
            
            public const int FlagSoloConversioneDati = 2131493793;
            
            public const int FlagStampa = 2131493343;
            
            public const int Funzione = 2131493557;
            
            public const int Giacenza = 2131492902;
            
            public const int GiacenzaAttuale = 2131493370;
            
            public const int GiacenzaBox = 2131493626;
            
            public const int GiacenzaRiservata = 2131492903;
            
            public const int HFilesDaInviare = 2131493802;
            
            public const int HFilesDaRicevere = 2131493799;
            
            public const int HFilesInviati = 2131493804;
            
            public const int HFilesRicevuti = 2131493797;
            
            /// <summary>
            /// Entry 524.
            /// </summary>
            public const int HScrollNumericPicker = 2131493388;
            
            public const int Immagine = 2131493849;
            
            public const int Importo = 2131493724;
            
            public const int ImportoFattura = 2131493539;
            
            public const int ImportoScadenza = 2131493537;
            
            public const int Incasso = 2131493510;
            
            public const int IncassoCliente = 2131493524;
            
            public const int MandaMailAnagrafica = 2131493363;
            
            public const int MandaMailAzienda = 2131493361;
            
            public const int Media = 2131493730;
            
            public const int MyButton = 2131493681;
            
            public const int NomeDispositivo = 2131493007;
            
            /// <summary>
            /// Entry 775. NumPicker1 to NumPicker10 hold 2131493639 to 2131493648 without gaps, so
            /// NumPickerN equals NumPicker1 + N − 1 for N from 1 to 10. Virgola follows at
            /// 2131493649. NumPicker1V to NumPicker5V continue at 2131493650 to 2131493654.
            /// </summary>
            public const int NumPicker1 = 2131493639;
            
            /// <summary>
            /// NumPicker1 + 9 = 2131493648, the end of the NumPicker run.
            /// </summary>
            public const int NumPicker10 = 2131493648;
            
            /// <summary>
            /// NumPicker1V starts the V run at 2131493650, one past Virgola (2131493649).
            /// </summary>
            public const int NumPicker1V = 2131493650;
            
            public const int NumPicker2 = 2131493640;
            
            public const int NumPicker2V = 2131493651;
            
            public const int NumPicker3 = 2131493641;
            
            public const int NumPicker3V = 2131493652;
            
            public const int NumPicker4 = 2131493642;
            
            public const int NumPicker4V = 2131493653;
            
            public const int NumPicker5 = 2131493643;
            
            public const int NumPicker5V = 2131493654;
            
            public const int NumPicker6 = 2131493644;
            
            public const int NumPicker7 = 2131493645;
            
            public const int NumPicker8 = 2131493646;
            
            public const int NumPicker9 = 2131493647;
            
            public const int Numero = 2131493534;
            
            public const int Offerta = 2131493498;
            
            public const int Prezzo = 2131493499;
            
            public const int PrezzoUltimo = 2131493497;
            
            public const int Qta = 2131493725;
            
            public const int Quantita = 2131493727;
            
            public const int ResiduoCliente = 2131493525;
            
            public const int ResiduoScadenza = 2131493538;
            
            public const int RichiestaConfermaMail = 2131493365;
            
            public const int RichiestaConfermaStampa = 2131493349;
            
            public const int RiferimentoAssegno = 2131493514;
            
            /// <summary>
            /// Entry 73. Rowvariante1, with a lower-case v, is a different id, 2131492993 (entry
            /// 129).
            /// </summary>
            public const int RowVariante1 = 2131492937;
            
            /// <summary>
            /// Entry 77; Rowvariante2 is 2131492995.
            /// </summary>
            public const int RowVariante2 = 2131492941;
            
            /// <summary>
            /// Entry 66. Its neighbours in value are lblLotto (2131492931), lotto (2131492932) and
            /// btn_apri_lista_lotti (2131492933), in that order.
            /// </summary>
            public const int Rowlotto = 2131492930;
            
            public const int Rowlotto_non_vendibile = 2131492934;
            
            public const int Rowmodificadescrizione = 2131492997;
            
            public const int Rownote = 2131492946;
            
            public const int Rowprezzo = 2131492973;
            
            public const int Rowprezzorichiesto = 2131492978;
            
            public const int Rowqta2 = 2131492961;
            
            public const int Rowqta3 = 2131492967;
            
            public const int RowqtaU = 2131492925;
            
            public const int Rowsconto = 2131492982;
            
            public const int Rowscontoimporto = 2131492987;
            
            /// <summary>
            /// Entry 129. Not the same id as RowVariante1 (entry 73).
            /// </summary>
            public const int Rowvariante1 = 2131492993;
            
            public const int Rowvariante2 = 2131492995;
            
            public const int Saldo = 2131493509;
            
            public const int SaldoCliente = 2131493523;
            
            public const int Sconto = 2131493617;
            
            public const int ScrollView01 = 2131493054;
            
            public const int ScrollViewInputArticolo = 2131492912;
            
            public const int ScrollViewInputIncassoSingolo = 2131493516;
            
            public const int SelAll = 2131493862;
            
            /// <summary>
            /// Entry 758. txtPassword (2131494583), txtpassword (2131494652) and password
            /// (2131493608) are three other ids with similar spelling.
            /// </summary>
            public const int TXTpassword = 2131493622;
            
            public const int TableLayout01 = 2131493620;
            
            public const int TipoDocumento = 2131493633;
            
            public const int Totali = 2131493389;
            
            public const int UM = 2131493706;
            
            public const int Valore = 2131493610;
            
            public const int Varie = 2131493500;
            
            /// <summary>
            /// 2131493649, between NumPicker10 (2131493648) and NumPicker1V (2131493650).
            /// </summary>
            public const int Virgola = 2131493649;
            
            public const int addversamento_removeversamento = 2131493822;
            
            public const int aggiorna = 2131493905;
            
            public const int aggiornadittademo = 2131493872;
            
            public const int annulla = 2131493825;
            
            public const int annulla_acquisizione_firma = 2131493855;
            
            public const int applica_filtro = 2131493399;
            
            public const int archivi = 2131492880;
            
            public const int archivio = 2131492886;
            
            public const int articoli = 2131493896;
            
            public const int articoli_ordine_input = 2131492911;
            
            public const int articolo = 2131493679;
            
            public const int articolo_ricerca = 2131493413;
            
            public const int assegna_sconto = 2131493870;
            
            public const int backup = 2131493013;
            
            public const int balloon_close = 2131493377;
            
            public const int balloon_item_snippet = 2131493376;
            
            public const int balloon_item_title = 2131493375;
            
            public const int balloon_main_layout = 2131493374;
            
            public const int banca1 = 2131493157;
            
            public const int banca2 = 2131493160;
            
            public const int barcode_reader = 2131493618;
            
            public const int bloccoemissione = 2131493635;
            
            public const int bloccomodifica = 2131493637;
            
            public const int btnCercaDispositivi = 2131493009;
            
            public const int btnElementoFisso = 2131493502;
            
            public const int btnElementoInCanvas = 2131492905;
            
            public const int btnElementoUnivoco = 2131493503;
            
            public const int btnImageArticolo = 2131492951;
            
            public const int btnImpostaPagamenti = 2131493467;
            
            public const int btnImpostaVisualizzazioni = 2131492953;
            
            public const int btnInfoArticolo = 2131492914;
            
            public const int btnRicalcolaSconti = 2131493462;
            
            public const int btnScan = 2131493014;
            
            public const int btnSchedaArticolo = 2131492952;
            
            public const int btn_apri_griglia_1 = 2131492940;
            
            public const int btn_apri_griglia_2 = 2131492944;
            
            public const int btn_apri_lista_listino = 2131492975;
            
            public const int btn_apri_lista_lotti = 2131492933;
            
            public const int btn_apri_lista_sconti = 2131492985;
            
            public const int btn_apri_notecon = 2131492949;
            
            public const int btn_close_pannello = 2131493526;
            
            public const int btn_expand_columns = 2131493763;
            
            public const int btn_expand_filtri = 2131493766;
            
            public const int btn_expand_ordinamento = 2131493769;
            
            public const int btn_filter_caratteristiche = 2131493493;
            
            public const int btn_incasso_ciclico = 2131493531;
            
            public const int btn_inserisci_resi = 2131493494;
            
            public const int btn_orizzontale = 2131493021;
            
            public const int btn_orizzontale_reverse = 2131493022;
            
            /// <summary>
            /// Entry 749. btnsalva (2131493039) and salva (2131493826) are separate ids.
            /// </summary>
            public const int btn_salva = 2131493613;
            
            public const int btn_verticale = 2131493023;
            
            public const int btn_verticale_reverse = 2131493024;
            
            public const int btnaggiungiarticolo = 2131492917;
            
            public const int btnaggiungiqta = 2131492922;
            
            public const int btnaggiungiqta2 = 2131492964;
            
            public const int btnaggiungiqta3 = 2131492970;
            
            public const int btnaggiungiqtaU = 2131492928;
            
            /// <summary>
            /// Entry 174. btnAnnulla, with a capital A, is 2131494024, a different id.
            /// </summary>
            public const int btnannulla = 2131493038;
            
            public const int btnannullaarticolo = 2131492916;
            
            public const int btneliminaimpostazionepagamento = 2131493401;
            
            public const int btneliminarigadocumento = 2131492915;
            
            public const int btnsalva = 2131493039;
            
            public const int btntogliqta = 2131492923;
            
            public const int btntogliqta2 = 2131492965;
            
            public const int btntogliqta3 = 2131492971;
            
            public const int btntogliqtaU = 2131492929;
            
            public const int button_annulla = 2131493020;
            
            public const int button_column_add = 2131493745;
            
            public const int button_column_add_annulla = 2131493746;
            
            public const int button_column_elimina = 2131493742;
            
            public const int button_column_sposta = 2131493743;
            
            public const int button_elimina_spesa = 2131493549;
            
            public const int button_filtro_add = 2131493750;
            
            public const int button_filtro_add_annulla = 2131493751;
            
            public const int button_filtro_elimina = 2131493748;
            
            public const int button_gruppo_elimina = 2131493753;
            
            public const int button_ok = 2131493019;
            
            public const int button_ordinamento_add = 2131493774;
            
            public const int button_ordinamento_add_annulla = 2131493775;
            
            public const int button_ordinamento_elimina = 2131493772;
            
            public const int button_ordine_down = 2131493757;
            
            public const int button_ordine_up = 2131493756;
            
            public const int button_spesa_add = 2131493546;
            
            public const int button_spesa_add_annulla = 2131493547;
            
            public const int button_taglio_add = 2131493302;
            
            /// <summary>
            /// Entry 1022. Calcolatrice, with a capital C, is 2131493930, and menu_Calcolatrice is
            /// 2131494372.
            /// </summary>
            public const int calcolatrice = 2131493886;
            
            public const int calcolatrice_acconto = 2131493466;
            
            public const int calcolatrice_disponibile = 2131493468;
            
            public const int calcolatrice_esposizione = 2131493463;
            
            public const int calcolatrice_fido = 2131493469;
            
            public const int calcolatrice_imponibile = 2131493473;
            
            public const int calcolatrice_imponibile_escluso_omaggi = 2131493474;
            
            public const int calcolatrice_imposta = 2131493475;
            
            public const int calcolatrice_lbl_marginalita = 2131493470;
            
            public const int calcolatrice_marginalita = 2131493471;
            
            public const int calcolatrice_omaggi = 2131493472;
            
            public const int calcolatrice_quantita = 2131493476;
            
            public const int calcolatrice_quantita_caricate = 2131493478;
            
            public const int calcolatrice_quantita_scaricate = 2131493477;
            
            public const int calcolatrice_referenze = 2131493482;
            
            public const int calcolatrice_righe = 2131493479;
            
            public const int calcolatrice_totale_a_pagare = 2131493465;
            
            public const int calcolatrice_totale_documento = 2131493464;
            
            public const int calcolatrice_valore_volume_peso = 2131493480;
            
            public const int calcolatrice_volume_peso = 2131493481;
            
            public const int cambia_orientamento_schermo = 2131493874;
            
            public const int campi = 2131492884;
            
            public const int campo_principale = 2131492883;
            
            public const int canvas = 2131493850;
            
            /// <summary>
            /// Entry 208 (2131493072 − 2131492864). Its label lblCap is one lower, 2131493071. The
            /// contact fields follow this label-then-field pattern: lblCodFiscale 2131493067 then
            /// codFiscale 2131493068, lblIndirizzo 2131493069 then indirizzo 2131493070.
            /// </summary>
            public const int cap = 2131493072;
            
            public const int cap1 = 2131493167;
            
            public const int cap2 = 2131493189;
            
            public const int cap3 = 2131493243;
            
            public const int caratteristiche = 2131493501;
            
            public const int carrello = 2131492908;
            
            public const int causale = 2131493394;
            
            public const int cciaaRea = 2131493088;
            
            public const int cerca = 2131493823;
            
            /// <summary>
            /// Entry 463. Drawable.check (2130837560) has the same name in another class.
            /// </summary>
            public const int check = 2131493327;
            
            public const int check_all = 2131492870;
            
            public const int check_consegna_pomeridiana = 2131493440;
            
            public const int check_dettaglio_informazioni = 2131493575;
            
            public const int check_importo_ciclo_assegno = 2131493529;
            
            public const int check_mappa = 2131493758;
            
            public const int check_nascondi_se_vuoto = 2131493760;
            
            public const int check_picking = 2131493902;
            
            public const int check_picking_righe = 2131493390;
            
            public const int check_reso = 2131492919;
            
            public const int check_visualizzato = 2131493759;
            
            public const int checkbox = 2131493778;
            
            public const int cliente = 2131493843;
            
            public const int cliente_carta_intestata = 2131493838;
            
            public const int clienti_view_configurazione_schede = 2131493292;
            
            public const int close_calcolatrice = 2131493461;
            
            /// <summary>
            /// Entry 794. close_ricercaavanzata (2131494075) is a different id with no underscore
            /// between the last two words.
            /// </summary>
            public const int close_ricerca_avanzata = 2131493658;
            
            public const int codArticolo = 2131493699;
            
            public const int codFiscale = 2131493068;
            
            public const int codice = 2131492899;
            
            public const int codiceArticolo = 2131493416;
            
            public const int codiceArticoloVarianti = 2131493393;
            
            public const int codice_articolo = 2131492888;
            
            public const int codice_barre = 2131493411;
            
            public const int codice_cliente = 2131493057;
            
            public const int codice_ditta = 2131493006;
            
            public const int cognome = 2131493814;
            
            public const int colonne_new = 2131493744;
            
            public const int column = 2131493739;
            
            public const int column_as = 2131493740;
            
            public const int comune = 2131493074;
            
            public const int condPagamentoDeperibili = 2131493092;
            
            public const int condPagamentoNonDeperibili = 2131493094;
            
            public const int conferma = 2131493857;
            
            public const int confezioneIntegra = 2131493710;
            
            public const int configurazione_schede = 2131493832;
            
            public const int configurazioniGruppi = 2131493320;
            
            public const int configurazioniImpostazioni = 2131493322;
            
            public const int configurazioniImpostazioniPreferenze = 2131493321;
            
            public const int consolida = 2131493859;
            
            public const int consulta = 2131493863;
            
            public const int contatore = 2131493336;
            
            public const int content_file = 2131492879;
            
            public const int controlloAgente = 2131493714;
            
            public const int copia_righe_documento = 2131493851;
            
            public const int corpo_articoli_ordine_input = 2131492955;
            
            public const int corpo_mail = 2131493369;
            
            public const int costo_totale = 2131493047;
            
            public const int costo_unitario = 2131493048;
            
            public const int creadittademo = 2131493869;
            
            public const int data = 2131493615;
            
            public const int dataConsegna = 2131493685;
            
            public const int dataInserimento = 2131493684;
            
            public const int dataScadenza = 2131493708;
            
            public const int data_a = 2131492872;
            
            public const int data_consegna = 2131493439;
            
            public const int data_da = 2131492871;
            
            public const int data_documento = 2131493587;
            
            public const int data_fine_giornata = 2131493541;
            
            public const int data_incasso = 2131493527;
            
            public const int data_inizio_fine = 2131493045;
            
            public const int data_pagamento = 2131493407;
            
            public const int dataaggiornamento = 2131493595;
            
            public const int datePicker1 = 2131493018;
            
            public const int ddl = 2131493540;
            
            public const int ddlBarcodeMaskDescriptionFissi = 2131493409;
            
            public const int ddlCausale = 2131492956;
            
            public const int ddlCessionario = 2131493457;
            
            public const int ddlCodiceDocumento = 2131493719;
            
            public const int ddlDittaDefault = 2131493810;
            
            public const int ddlDocumento = 2131493436;
            
            public const int ddlEsenzioneIva = 2131493452;
            
            public const int ddlIndirizzo = 2131493791;
            
            public const int ddlInvioDati = 2131493788;
            
            public const int ddlMacchinario = 2131493459;
            
            public const int ddlModulo = 2131493559;
            
            public const int ddlModuloMail = 2131493357;
            
            public const int ddlModuloStampa = 2131493345;
            
            public const int ddlPagamento = 2131493444;
            
            public const int ddlRicezioneArchivi = 2131493790;
            
            public const int ddlRuolo = 2131493808;
            
            public const int ddlSostituzioneBarcodeClasse = 2131493410;
            
            public const int ddlTipo = 2131493561;
            
            public const int ddlTipoConsegna = 2131493441;
            
            public const int ddlTipoMail = 2131493359;
            
            public const int ddlTipoStampa = 2131493347;
            
            public const int ddlTipoStampante = 2131493305;
            
            public const int ddlTipoValorizzazione = 2131493449;
            
            public const int ddlTipoVisualizzazioneLotto = 2131493340;
            
            public const int ddlVariante1 = 2131492939;
            
            public const int ddlVariante2 = 2131492943;
            
            public const int ddl_tipi_pagamento = 2131493404;
            
            public const int description = 2131493051;
            
            public const int descrizione = 2131492898;
            
            public const int descrizioneArticolo = 2131493392;
            
            public const int descrizione_articolo = 2131492887;
            
            public const int descrizione_cliente = 2131493585;
            
            public const int descrizione_gruppo1 = 2131492890;
            
            public const int descrizione_gruppo2 = 2131492891;
            
            public const int descrizione_incasso = 2131493528;
            
            public const int descrizione_riferimenti_pagamento = 2131493406;
            
            public const int descrizione_spesa = 2131493545;
            
            public const int destMerceComune1 = 2131493169;
            
            public const int destMerceComune2 = 2131493191;
            
            public const int destMerceComune3 = 2131493245;
            
            public const int destMerceIndirizzo1 = 2131493165;
            
            public const int destMerceIndirizzo2 = 2131493187;
            
            public const int destMerceIndirizzo3 = 2131493241;
            
            public const int destinatari_mail = 2131493565;
            
            public const int dettaglio = 2131493837;
            
            public const int dettaglio_campi_frequenti = 2131492906;
            
            public const int dettaglio_giacenza = 2131493418;
            
            public const int devices_associati = 2131493008;
            
            public const int differenza_distinta = 2131493383;
            
            public const int dimenticatoaccessi = 2131493873;
            
            public const int disponibili = 2131493901;
            
            public const int distinta_taglio = 2131493385;
            
            public const int distinta_tipo = 2131493386;
            
            public const int ditta = 2131493373;
            
            public const int documento_fast = 2131493829;
            
            public const int documento_nuovo = 2131493828;
            
            public const int documento_pre = 2131493830;
            
            public const int documento_righe_magazzino = 2131493415;
            
            public const int download = 2131493488;
            
            public const int download_install_apk = 2131493875;
            
            /// <summary>
            /// Entry 9. Color.edit (2131034112) has the same name but is a colour.
            /// </summary>
            public const int edit = 2131492873;
            
            public const int editText1 = 2131493043;
            
            public const int edit_codicefiscale = 2131493784;
            
            public const int edit_data = 2131493782;
            
            public const int edit_decimale = 2131493781;
            
            public const int edit_numerico = 2131493780;
            
            public const int edit_partitaiva = 2131493783;
            
            public const int edit_testo = 2131493779;
            
            public const int elimina = 2131493824;
            
            public const int elimina_filtro = 2131493400;
            
            public const int eliminaconsolida = 2131493860;
            
            public const int email = 2131493082;
            
            public const int email1 = 2131493179;
            
            public const int email2 = 2131493205;
            
            public const int email3 = 2131493259;
            
            public const int entra = 2131493871;
            
            public const int estratto = 2131493847;
            
            public const int estratto_conto = 2131493831;
            
            public const int etichetta = 2131493734;
            
            public const int etichettaOriginale = 2131493712;
            
            public const int extra = 2131493426;
            
            public const int famigliaArticolo = 2131493702;
            
            public const int fasciaOrariaMattina1 = 2131493118;
            
            public const int fasciaOrariaMattina2 = 2131493223;
            
            public const int fasciaOrariaMattina3 = 2131493277;
            
            public const int fasciaOrariaPomeriggio1 = 2131493120;
            
            public const int fasciaOrariaPomeriggio2 = 2131493226;
            
            public const int fasciaOrariaPomeriggio3 = 2131493280;
            
            public const int fasciaPrezzo1 = 2131493130;
            
            public const int fasciaPrezzo2 = 2131493237;
            
            public const int fasciaPrezzo3 = 2131493291;
            
            public const int fatturatoMensilePrevisto = 2131493096;
            
            public const int favorito = 2131493721;
            
            public const int fax = 2131493080;
            
            public const int fido = 2131493098;
            
            public const int fill_parent = 2131493566;
            
            public const int fillable_area = 2131492889;
            
            public const int filtri_ddl = 2131493298;
            
            public const int filtro_caratteristiche = 2131493889;
            
            public const int filtro_new = 2131493749;
            
            public const int firma = 2131493856;
            
            public const int fixed_column = 2131492894;
            
            public const int format = 2131493741;
            
            public const int formatnomefile = 2131493341;
            
            public const int frag_assegnacodiciditta_lista_ditte = 2131493003;
            
            public const int frag_clienti_form = 2131493137;
            
            public const int frag_clienti_lista = 2131493299;
            
            public const int frag_configurazioni = 2131493318;
            
            public const int frag_contatori_form_contatori = 2131493330;
            
            public const int frag_contatori_lista_contatori = 2131493329;
            
            public const int frag_form_assegnacodiciditta = 2131493004;
            
            public const int frag_form_password = 2131493656;
            
            public const int frag_funzioni_disabilitate = 2131493551;
            
            public const int frag_funzioni_moduli_stampe = 2131493555;
            
            public const int frag_funzionistampe_lista_funzionistampe = 2131493554;
            
            public const int frag_moduliconfig_form_moduloconfig = 2131493632;
            
            public const int frag_moduliconfig_lista_tipidoc = 2131493631;
            
            public const int frag_ruoli_form_ruoli = 2131493680;
            
            public const int frag_ruoli_lista_ruoli = 2131493317;
            
            public const int frag_utenti_form_utente = 2131493806;
            
            public const int frag_utenti_lista_utenti = 2131493655;
            
            public const int frags = 2131493002;
            
            public const int fragscontatori = 2131493328;
            
            public const int fragsfunzioni = 2131493553;
            
            public const int fragsmoduliconfig = 2131493630;
            
            public const int fragsruoli = 2131493316;
            
            public const int framelayout_large = 2131493623;
            
            public const int framelayout_xlarge = 2131493624;
            
            public const int frequente_testata = 2131492959;
            
            public const int frequenti = 2131493897;
            
            public const int generascadenze = 2131493338;
            
            public const int geolocalizzazione = 2131493882;
            
            public const int giacenze = 2131493420;
            
            public const int giorniConsegna1 = 2131493104;
            
            public const int giorniConsegna2 = 2131493208;
            
            public const int giorniConsegna3 = 2131493262;
            
            public const int giornoChiusura1 = 2131493122;
            
            public const int giornoChiusura2 = 2131493229;
            
            public const int giornoChiusura3 = 2131493283;
            
            public const int gruppo = 2131493324;
            
            public const int gruppo_columns = 2131493764;
            
            public const int gruppo_filters = 2131493767;
            
            public const int gruppo_header = 2131493752;
            
            public const int gruppo_ordinamento = 2131493770;
            
            public const int gruppo_sottogruppo = 2131492901;
            
            public const int h_scrollview_row = 2131492892;
            
            public const int headerLocale = 2131493794;
            
            public const int headerRemoto = 2131493795;
            
            /// <summary>
            /// Entry 0: 2131492864 is the type base. horizontal, vertical, none, triangle and
            /// underline hold entries 0 to 4 (2131492864 to 2131492868), the lowest ids in this
            /// class.
            /// </summary>
            public const int horizontal = 2131492864;
            
            public const int icona = 2131493423;
            
            public const int icona_freccia = 2131493325;
            
            /// <summary>
            /// Entry 704. imageGray2 and imageGray3 follow at 705 and 706; img_gray, img_gray2 and
            /// img_gray3 (2131494227 to 2131494229) are separate ids.
            /// </summary>
            public const int imageGray = 2131493568;
            
            public const int imageGray2 = 2131493569;
            
            public const int imageGray3 = 2131493570;
            
            public const int image_view = 2131493715;
            
            public const int imei = 2131493599;
            
            public const int img_talloncino_frequente = 2131492910;
            
            public const int immagine_articolo = 2131492897;
            
            public const int immagine_canvas = 2131493044;
            
            public const int immagine_cliente = 2131493293;
            
            public const int importo_altro_pagamento = 2131493520;
            
            public const int importo_commissioni = 2131493522;
            
            public const int importo_incasso = 2131493588;
            
            public const int importo_incasso_ciclico = 2131493530;
            
            public const int importo_pagamento = 2131493402;
            
            public const int importo_partite_scadute = 2131493521;
            
            public const int importo_spesa = 2131493544;
            
            public const int imposta_giro_visita = 2131493892;
            
            public const int impostazioni = 2131493833;
            
            public const int incassato = 2131493731;
            
            public const int incassi = 2131493583;
            
            public const int indicator = 2131493036;
            
            public const int indirizzo = 2131493070;
            
            public const int indirizzoDestinazione = 2131493687;
            
            public const int indirizzo_localita = 2131493294;
            
            public const int info = 2131493010;
            
            public const int informazioni = 2131492950;
            
            public const int inserisci_resi = 2131493885;
            
            public const int intestatario = 2131493601;
            
            public const int invio_cloud = 2131493867;
            
            public const int invio_email = 2131493864;
            
            public const int km_finali = 2131493543;
            
            public const int km_iniziali = 2131493542;
            
            /// <summary>
            /// Entry 913. Color.label (2131034113) is a colour of the same name.
            /// </summary>
            public const int label = 2131493777;
            
            public const int label_documenti_caricati = 2131493577;
            
            public const int layoutDettaglio = 2131493732;
            
            public const int layout_calcolatrice = 2131493460;
            
            public const int layout_cliente_form = 2131493053;
            
            public const int layout_cliente_loading = 2131493131;
            
            public const int layout_definizione_cliente = 2131493058;
            
            public const int layout_file_loading = 2131492875;
            
            public const int layout_invio = 2131493801;
            
            public const int layout_pdfview = 2131493550;
            
            public const int layout_ricerca_avanzata = 2131493657;
            
            public const int layout_ricerca_avanzata_imposta = 2131493668;
            
            public const int layout_ricerca_avanzata_ricerca = 2131493659;
            
            public const int layout_ricezione = 2131493796;
            
            public const int layout_riferimenti_pagamento = 2131493405;
            
            public const int layout_riga_codicedocumento = 2131493434;
            
            public const int layout_riga_codicepagamento = 2131493442;
            
            public const int layout_riga_consegna = 2131493437;
            
            public const int layout_riga_esenzioneiva = 2131493450;
            
            public const int layout_riga_numerocolli = 2131493453;
            
            public const int layout_riga_tipovalorizzazione = 2131493447;
            
            public const int layout_seleziona_pagamento = 2131493403;
            
            public const int layout_signatureView = 2131493611;
            
            public const int layout_view_loading = 2131492877;
            
            public const int lbLocalitaDestinazione = 2131493688;
            
            public const int lblBanca1 = 2131493156;
            
            public const int lblBanca2 = 2131493159;
            
            public const int lblBloccoEmissione = 2131493634;
            
            public const int lblBloccoModifica = 2131493636;
            
            /// <summary>
            /// Entry 207, one below cap (2131493072).
            /// </summary>
            public const int lblCap = 2131493071;
            
            public const int lblCap1 = 2131493166;
            
            public const int lblCap2 = 2131493188;
            
            public const int lblCap3 = 2131493242;
            
            public const int lblCciaaRea = 2131493087;
            
            public const int lblCessionario = 2131493456;
            
            public const int lblCliente = 2131493600;
            
            public const int lblCodArticolo = 2131493698;
            
            public const int lblCodFiscale = 2131493067;
            
            public const int lblCodice = 2131493331;
            
            public const int lblCodiceDocumento = 2131493718;
            
            public const int lblCognome = 2131493813;
            
            public const int lblComune = 2131493073;
            
            public const int lblCondPagamentoDeperibili = 2131493091;
            
            public const int lblCondPagamentoNonDeperibili = 2131493093;
            
            public const int lblConfezioneIntegra = 2131493709;
            
            public const int lblContatore = 2131493335;
            
            public const int lblControlloAgente = 2131493713;
            
            public const int lblCorpoMail = 2131493368;
            
            public const int lblDataAggiornamento = 2131493594;
            
            public const int lblDataAssegno = 2131493511;
            
            public const int lblDataConsegna = 2131493438;
            
            public const int lblDataDocumento = 2131493720;
            
            public const int lblDataInserimento = 2131493683;
            
            public const int lblDataScadenza = 2131493707;
            
            public const int lblDescrizione = 2131493332;
            
            public const int lblDescrizioneArticolo = 2131493700;
            
            public const int lblDestMerceComune1 = 2131493168;
            
            public const int lblDestMerceComune2 = 2131493190;
            
            public const int lblDestMerceComune3 = 2131493244;
            
            public const int lblDestMerceIndirizzo1 = 2131493164;
            
            public const int lblDestMerceIndirizzo2 = 2131493186;
            
            public const int lblDestMerceIndirizzo3 = 2131493240;
            
            public const int lblDestinatariMail = 2131493564;
            
            public const int lblDitta = 2131493005;
            
            public const int lblDittaDefault = 2131493809;
            
            public const int lblDocumento = 2131493435;
            
            /// <summary>
            /// Entry 951 (2131493815 − 2131492864). lblEmail, with a lower-case m, is 2131493081
            /// (entry 217); the two are different views.
            /// </summary>
            public const int lblEMail = 2131493815;
            
            /// <summary>
            /// Entry 217, directly below email (2131493082).
            /// </summary>
            public const int lblEmail = 2131493081;
            
            public const int lblEmail1 = 2131493178;
            
            public const int lblEmail2 = 2131493204;
            
            public const int lblEmail3 = 2131493258;
            
            public const int lblEsenzioneIva = 2131493451;
            
            public const int lblEtichettaOriginale = 2131493711;
            
            public const int lblFamigliaArticolo = 2131493701;
            
            public const int lblFasciaOrariaMattina1 = 2131493117;
            
            public const int lblFasciaOrariaMattina2 = 2131493222;
            
            public const int lblFasciaOrariaMattina3 = 2131493276;
            
            public const int lblFasciaOrariaPomeriggio1 = 2131493119;
            
            public const int lblFasciaOrariaPomeriggio2 = 2131493225;
            
            public const int lblFasciaOrariaPomeriggio3 = 2131493279;
            
            public const int lblFasciaPrezzo1 = 2131493129;
            
            public const int lblFasciaPrezzo2 = 2131493236;
            
            public const int lblFasciaPrezzo3 = 2131493290;
            
            public const int lblFatturatoMensilePrevisto = 2131493095;
            
            public const int lblFax = 2131493079;
            
            public const int lblFido = 2131493097;
            
            public const int lblFlagMail = 2131493354;
            
            public const int lblFlagStampa = 2131493342;
            
            public const int lblFunzione = 2131493556;
            
            public const int lblGeneraScadenze = 2131493337;
            
            public const int lblGiacenzaRiservata = 2131493001;
            
            public const int lblGiorniConsegna1 = 2131493103;
            
            public const int lblGiorniConsegna2 = 2131493207;
            
            public const int lblGiorniConsegna3 = 2131493261;
            
            public const int lblGiornoChiusura1 = 2131493121;
            
            public const int lblGiornoChiusura2 = 2131493228;
            
            public const int lblGiornoChiusura3 = 2131493282;
            
            public const int lblImei = 2131493598;
            
            public const int lblIncasso = 2131493508;
            
            public const int lblIndirizzo = 2131493069;
            
            public const int lblIndirizzoDestinazione = 2131493686;
            
            public const int lblInvioDati = 2131493787;
            
            public const int lblLicenza = 2131493592;
            
            public const int lblLogin = 2131493605;
            
            public const int lblLotto = 2131492931;
            
            public const int lblLotto_non_vendibile = 2131492936;
            
            public const int lblMacchinario = 2131493458;
            
            public const int lblMandaMailAnagrafica = 2131493362;
            
            public const int lblMandaMailAzienda = 2131493360;
            
            public const int lblModalitaFatturazione = 2131493089;
            
            public const int lblModalitaScontoImporto = 2131492991;
            
            public const int lblModulo = 2131493558;
            
            public const int lblModuloMail = 2131493356;
            
            public const int lblModuloStampa = 2131493344;
            
            public const int lblNPostiASedere1 = 2131493123;
            
            public const int lblNPostiASedere2 = 2131493230;
            
            public const int lblNPostiASedere3 = 2131493284;
            
            public const int lblNome = 2131493811;
            
            public const int lblNomeFileResult = 2131493562;
            
            public const int lblNotaRitiro = 2131493703;
            
            public const int lblNote = 2131492947;
            
            public const int lblNumeroColli = 2131493454;
            
            public const int lblNumeroCopie = 2131493350;
            
            public const int lblNumeroCopieContoCessione = 2131493352;
            
            public const int lblOggettoMail = 2131493366;
            
            public const int lblPEC = 2131493083;
            
            public const int lblPagamento = 2131493443;
            
            public const int lblPartitaIva = 2131493065;
            
            public const int lblPassword = 2131493607;
            
            public const int lblPausaCopie = 2131493314;
            
            public const int lblPrezzo = 2131492974;
            
            public const int lblPrezzoRichiesto = 2131492979;
            
            public const int lblPrezzoScontato = 2131492976;
            
            public const int lblPrezzoTotaleCanvas = 2131493031;
            
            public const int lblPrezzoUnitarioCanvas = 2131493030;
            
            public const int lblProvincia = 2131493075;
            
            public const int lblProvincia1 = 2131493170;
            
            public const int lblProvincia2 = 2131493192;
            
            public const int lblProvincia3 = 2131493246;
            
            public const int lblPuntoRif1 = 2131493099;
            
            public const int lblPuntoRif2 = 2131493195;
            
            public const int lblPuntoRif3 = 2131493249;
            
            public const int lblQta = 2131492920;
            
            public const int lblQta2 = 2131492962;
            
            public const int lblQta3 = 2131492968;
            
            public const int lblQtaU = 2131492926;
            
            public const int lblQuantitaCanvas = 2131493029;
            
            public const int lblRagSociale1 = 2131493162;
            
            public const int lblRagioneSociale = 2131493061;
            
            public const int lblRagioneSociale2 = 2131493184;
            
            public const int lblRagioneSociale3 = 2131493238;
            
            public const int lblRespOrdini1 = 2131493101;
            
            public const int lblRespOrdini2 = 2131493198;
            
            public const int lblRespOrdini3 = 2131493252;
            
            public const int lblRicezioneArchivi = 2131493789;
            
            public const int lblRichiestaConfermaMail = 2131493364;
            
            public const int lblRichiestaConfermaStampa = 2131493348;
            
            public const int lblRiferimentoAssegno = 2131493512;
            
            public const int lblRigheVuotePiede = 2131493312;
            
            public const int lblRigheVuoteTesta = 2131493310;
            
            public const int lblRivenditore = 2131493603;
            
            public const int lblRuolo = 2131493807;
            
            public const int lblSaldo = 2131493507;
            
            /// <summary>
            /// Entry 242 (2131493106 − 2131492864). The unloading-time fields come in runs of four:
            /// ly_ScaricoDalleAlle1_1 2131493105, this label 2131493106, sca_dalle1_1 2131493107,
            /// sca_alle1_1 2131493108. The next run starts at ly_ScaricoDalleAlle1_2, 2131493109.
            /// </summary>
            public const int lblScaricoDalleAlle1_1 = 2131493106;
            
            public const int lblScaricoDalleAlle1_2 = 2131493110;
            
            public const int lblScaricoDalleAlle1_3 = 2131493114;
            
            public const int lblScaricoDalleAlle2_1 = 2131493210;
            
            public const int lblScaricoDalleAlle2_2 = 2131493214;
            
            public const int lblScaricoDalleAlle2_3 = 2131493218;
            
            public const int lblScaricoDalleAlle3_1 = 2131493264;
            
            public const int lblScaricoDalleAlle3_2 = 2131493268;
            
            public const int lblScaricoDalleAlle3_3 = 2131493272;
            
            public const int lblSconto = 2131492983;
            
            public const int lblScontoImporto = 2131492988;
            
            public const int lblScontoTestata = 2131493445;
            
            public const int lblSedeAmministrativa = 2131493059;
            
            public const int lblSegnalazioneLogistica = 2131493690;
            
            public const int lblSegnalazioneProdotto = 2131493694;
            
            public const int lblShiftCaratteri = 2131493308;
            
            public const int lblSitoInternet = 2131493085;
            
            public const int lblSoloConversione = 2131493792;
            
            public const int lblTarga = 2131493816;
            
            public const int lblTelefono = 2131493077;
            
            public const int lblTelefono1 = 2131493175;
            
            public const int lblTelefono2 = 2131493201;
            
            public const int lblTelefono3 = 2131493255;
            
            public const int lblTipo = 2131493560;
            
            public const int lblTipoCucinaPrevalente1 = 2131493127;
            
            public const int lblTipoCucinaPrevalente2 = 2131493234;
            
            public const int lblTipoCucinaPrevalente3 = 2131493288;
            
            public const int lblTipoDocumento = 2131493333;
            
            public const int lblTipoFigura = 2131493063;
            
            public const int lblTipoLocale1 = 2131493125;
            
            public const int lblTipoLocale2 = 2131493232;
            
            public const int lblTipoLocale3 = 2131493286;
            
            public const int lblTipoMail = 2131493358;
            
            public const int lblTipoSegnalazioneLogistica = 2131493692;
            
            public const int lblTipoSegnalazioneProdotto = 2131493696;
            
            public const int lblTipoStampa = 2131493346;
            
            public const int lblTipoStampante = 2131493304;
            
            public const int lblTipoVisualizzazioneLotto = 2131493339;
            
            public const int lblTipovalorizzazione = 2131493448;
            
            public const int lblTrattativa = 2131493138;
            
            public const int lblUM = 2131493705;
            
            public const int lblUtente = 2131493590;
            
            public const int lblVariante1 = 2131492938;
            
            public const int lblVariante2 = 2131492942;
            
            public const int lblVelocitaTrasmissione = 2131493306;
            
            public const int lblVersione = 2131493596;
            
            public const int lbl_date_select = 2131493017;
            
            public const int lblbarcode = 2131493015;
            
            public const int lblmodificadescrizione = 2131492998;
            
            public const int licenza = 2131493593;
            
            public const int lineNote = 2131492945;
            
            public const int linePrezzo = 2131492977;
            
            public const int linePrezzoRichiesto = 2131492981;
            
            public const int lineQta2 = 2131492966;
            
            public const int lineQta3 = 2131492972;
            
            public const int lineQtaU = 2131492924;
            
            public const int lineReso = 2131492918;
            
            public const int lineSconto = 2131492986;
            
            public const int lineScontoImporto = 2131492992;
            
            public const int lineVariante1 = 2131492994;
            
            public const int lineVariante2 = 2131492996;
            
            public const int linearText = 2131493424;
            
            public const int linear_custom_layout = 2131492869;
            
            public const int linemodificadescrizione = 2131493000;
            
            public const int list_archivi = 2131492881;
            
            public const int list_base = 2131493495;
            
            public const int list_canvas = 2131493674;
            
            public const int list_elementi_canvas = 2131493676;
            
            public const int list_expandable = 2131493049;
            
            public const int list_template_group_listviewdati = 2131493136;
            
            public const int lista_documenti = 2131493578;
            
            public const int listini = 2131493899;
            
            public const int localitaDestinazione = 2131493689;
            
            public const int log = 2131493422;
            
            public const int logTrasmissioni = 2131493379;
            
            /// <summary>
            /// Entry 742. Layout.login (2130903151) and Menu.login (2131427376) are other resources
            /// with the same name, told apart only by the class prefix.
            /// </summary>
            public const int login = 2131493606;
            
            public const int logo_cliente = 2131493055;
            
            public const int logtrasmissioni = 2131493625;
            
            public const int lotto = 2131492932;
            
            public const int lotto_non_vendibile = 2131492935;
            
            public const int ly_Banca = 2131493155;
            
            public const int ly_Banca2 = 2131493158;
            
            public const int ly_Cap = 2131493142;
            
            public const int ly_CciaaRea = 2131493150;
            
            public const int ly_Comune = 2131493143;
            
            public const int ly_CondPagamentoDeperibili = 2131493152;
            
            public const int ly_CondPagamentoNonDeperibili = 2131493153;
            
            public const int ly_Email = 2131493147;
            
            public const int ly_Email1 = 2131493177;
            
            public const int ly_Email2 = 2131493203;
            
            public const int ly_Email3 = 2131493257;
            
            public const int ly_FasciaOrariaMattina1 = 2131493181;
            
            public const int ly_FasciaOrariaMattina2 = 2131493221;
            
            public const int ly_FasciaOrariaMattina3 = 2131493275;
            
            public const int ly_FasciaOrariaPomeriggio1 = 2131493182;
            
            public const int ly_FasciaOrariaPomeriggio2 = 2131493224;
            
            public const int ly_FasciaOrariaPomeriggio3 = 2131493278;
            
            public const int ly_FatturatoMensilePrevisto = 2131493154;
            
            public const int ly_Fax = 2131493146;
            
            public const int ly_GiorniConsegna1 = 2131493180;
            
            public const int ly_GiorniConsegna2 = 2131493206;
            
            public const int ly_GiorniConsegna3 = 2131493260;
            
            public const int ly_GiornoChiusura1 = 2131493183;
            
            public const int ly_GiornoChiusura2 = 2131493227;
            
            public const int ly_GiornoChiusura3 = 2131493281;
            
            public const int ly_Indirizzo = 2131493141;
            
            public const int ly_ModalitaFatturazione = 2131493151;
            
            public const int ly_Note = 2131493161;
            
            public const int ly_PEC = 2131493148;
            
            public const int ly_Provincia = 2131493144;
            
            public const int ly_PuntoRif1 = 2131493172;
            
            public const int ly_PuntoRif2 = 2131493194;
            
            public const int ly_PuntoRif3 = 2131493248;
            
            public const int ly_RagioneSociale = 2131493140;
            
            public const int ly_RespOrdini1 = 2131493173;
            
            public const int ly_RespOrdini2 = 2131493197;
            
            public const int ly_RespOrdini3 = 2131493251;
            
            public const int ly_ScaricoDalleAlle1_1 = 2131493105;
            
            public const int ly_ScaricoDalleAlle1_2 = 2131493109;
            
            public const int ly_ScaricoDalleAlle1_3 = 2131493113;
            
            public const int ly_ScaricoDalleAlle2_1 = 2131493209;
            
            public const int ly_ScaricoDalleAlle2_2 = 2131493213;
            
            public const int ly_ScaricoDalleAlle2_3 = 2131493217;
            
            public const int ly_ScaricoDalleAlle3_1 = 2131493263;
            
            public const int ly_ScaricoDalleAlle3_2 = 2131493267;
            
            public const int ly_ScaricoDalleAlle3_3 = 2131493271;
            
            public const int ly_SitoInternet = 2131493149;
            
            public const int ly_Telefono = 2131493145;
            
            public const int ly_Telefono1 = 2131493174;
            
            public const int ly_Telefono2 = 2131493200;
            
            public const int ly_Telefono3 = 2131493254;
            
            public const int magazzino_articoli = 2131493877;
            
            public const int magazzino_righe = 2131493876;
            
            public const int mainlayout = 2131493628;
            
            public const int mappa = 2131493629;
            
            public const int mapview_static = 2131493736;
            
            public const int marginalitaRiga = 2131493430;
            
            public const int marginalita_riga = 2131492957;
            
            public const int menu_filtro_articoli = 2131493884;
            
            public const int menu_filtro_tipiversamenti = 2131493906;
            
            public const int menu_search = 2131493839;
            
            public const int message = 2131492874;
            
            /// <summary>
            /// Entry 226, after lblModalitaFatturazione (2131493089). modalitafatturazione, lower
            /// case, is 2131494421.
            /// </summary>
            public const int modalitaFatturazione = 2131493090;
            
            public const int modalita_sconto_importo = 2131492990;
            
            public const int modifica = 2131493052;
            
            public const int modifica_cliente = 2131493835;
            
            public const int modifica_targa_automezzo = 2131493880;
            
            public const int modificadescrizione = 2131492999;
            
            public const int nPostiASedere1 = 2131493124;
            
            public const int nPostiASedere2 = 2131493231;
            
            public const int nPostiASedere3 = 2131493285;
            
            public const int new_devices = 2131493016;
            
            public const int next = 2131493581;
            
            public const int next_button = 2131493627;
            
            public const int nome = 2131493812;
            
            public const int nomefilestampa = 2131493563;
            
            public const int none = 2131492866;
            
            public const int notaRitiro = 2131493704;
            
            public const int note = 2131492948;
            
            public const int note_agente = 2131493879;
            
            public const int note_cliente_articolo = 2131492958;
            
            public const int note_offerta = 2131492904;
            
            public const int noteriga = 2131493431;
            
            public const int numeric_input = 2131493609;
            
            public const int numeric_picker = 2131493638;
            
            public const int numero_colli = 2131493455;
            
            public const int numero_documento = 2131493589;
            
            public const int numerocopie = 2131493351;
            
            public const int numerocopiecontocessione = 2131493353;
            
            public const int numeroriga = 2131493391;
            
            public const int nuovo = 2131493840;
            
            public const int nuovo_cliente = 2131493834;
            
            public const int offerte = 2131493898;
            
            public const int oggetto_mail = 2131493367;
            
            public const int opzioni = 2131493891;
            
            public const int ordinamento_new = 2131493773;
            
            public const int ordine = 2131493755;
            
            public const int pager = 2131493037;
            
            public const int panel_columns = 2131493761;
            
            public const int panel_filtri = 2131493765;
            
            public const int panel_ordinamento = 2131493768;
            
            public const int pannello_totali = 2131493518;
            
            /// <summary>
            /// Entry 202. partitaiva, lower case, is 2131493602 (entry 738).
            /// </summary>
            public const int partitaIva = 2131493066;
            
            /// <summary>
            /// Entry 738.
            /// </summary>
            public const int partitaiva = 2131493602;
            
            public const int password = 2131493608;
            
            public const int passwordConferma = 2131493027;
            
            public const int passwordNew = 2131493026;
            
            public const int passwordOld = 2131493025;
            
            public const int pausa_copia = 2131493315;
            
            public const int pec = 2131493084;
            
            public const int predocumento_exist_nodocumento = 2131493295;
            
            public const int predocumento_exist_nodocumento_modifica = 2131493296;
            
            public const int predocumento_exist_sidocumento = 2131493297;
            
            public const int preferiti = 2131493903;
            
            public const int previous = 2131493582;
            
            public const int prezzo = 2131492900;
            
            public const int prezzo_listino = 2131493505;
            
            public const int prezzo_richiesto = 2131492980;
            
            public const int prezzo_sconto = 2131493395;
            
            public const int prezzo_totale_canvas = 2131493034;
            
            public const int prezzo_unitario_canvas = 2131493033;
            
            public const int prezzoscontato = 2131493432;
            
            public const int progressBar1 = 2131492876;
            
            public const int provincia = 2131493076;
            
            public const int provincia1 = 2131493171;
            
            public const int provincia2 = 2131493193;
            
            public const int provincia3 = 2131493247;
            
            public const int puntoRif1 = 2131493100;
            
            public const int puntoRif2 = 2131493196;
            
            public const int puntoRif3 = 2131493250;
            
            public const int qta = 2131492921;
            
            public const int qta2 = 2131492963;
            
            public const int qta3 = 2131492969;
            
            public const int qtaTotDoc = 2131493372;
            
            public const int qtaU = 2131492927;
            
            public const int qtaUlte = 2131493419;
            
            public const int qta_evasa = 2131493397;
            
            public const int qta_richiesta = 2131493396;
            
            public const int qta_rimanente = 2131493398;
            
            public const int quantita = 2131493046;
            
            public const int quantita_canvas = 2131493032;
            
            public const int quantita_elemento_prezzo = 2131493504;
            
            public const int query_base = 2131493754;
            
            public const int r_scrollview_row = 2131492895;
            
            public const int radio_group_opzione_invio = 2131493571;
            
            public const int radio_invio_all = 2131493573;
            
            public const int radio_invio_non_inviati = 2131493572;
            
            public const int radio_invio_storico = 2131493574;
            
            public const int raggruppamento_id_incasso = 2131493584;
            
            public const int ragioneSociale = 2131493062;
            
            public const int ragioneSociale1 = 2131493163;
            
            public const int ragioneSociale2 = 2131493185;
            
            public const int ragioneSociale3 = 2131493239;
            
            public const int ragione_sociale = 2131493056;
            
            public const int rb_XE = 2131493716;
            
            public const int rb_XF = 2131493717;
            
            public const int rb_backup = 2131493011;
            
            public const int rb_backup_assistenza = 2131493012;
            
            public const int rb_nuove = 2131493487;
            
            public const int rb_tutte = 2131493486;
            
            public const int referenze = 2131493900;
            
            public const int reportfinegiornata = 2131493883;
            
            public const int respOrdini1 = 2131493102;
            
            public const int respOrdini2 = 2131493199;
            
            public const int respOrdini3 = 2131493253;
            
            public const int riapplicasconti = 2131493895;
            
            public const int ricalcola_sconti = 2131493846;
            
            /// <summary>
            /// Entry 803. ricercaavanzata_cerca (2131494448) is a separate id without the inner
            /// underscore.
            /// </summary>
            public const int ricerca_avanzata_cerca = 2131493667;
            
            public const int ricerca_avanzata_cerca_pulisci = 2131493666;
            
            public const int ricerca_avanzata_codice = 2131493661;
            
            public const int ricerca_avanzata_colora_righe = 2131493671;
            
            public const int ricerca_avanzata_descrizione = 2131493663;
            
            public const int ricerca_avanzata_filtro_articoli = 2131493670;
            
            public const int ricerca_avanzata_gruppo = 2131493664;
            
            public const int ricerca_avanzata_imposta = 2131493672;
            
            public const int ricerca_avanzata_ordinamento = 2131493669;
            
            public const int ricerca_avanzata_sottogruppo = 2131493665;
            
            public const int ricerca_avanzata_tipo_filtro_codice = 2131493660;
            
            public const int ricerca_avanzata_tipo_filtro_descrizione = 2131493662;
            
            public const int ricerca_base = 2131493489;
            
            public const int ricerca_canvas = 2131493673;
            
            public const int ricerca_elementi_canvas = 2131493675;
            
            public const int ricercaavanzata = 2131493887;
            
            public const int ricercaavanzataimposta = 2131493888;
            
            public const int ricevuta = 2131493868;
            
            public const int riferimenti = 2131493819;
            
            public const int riferimenti_cliente = 2131493820;
            
            public const int riferimento_pagamento = 2131493408;
            
            public const int riga = 2131493776;
            
            public const int riga_ricerca_scan = 2131493412;
            
            public const int righe = 2131493844;
            
            public const int righeDocumenti = 2131493515;
            
            public const int righeDocumento_expandable = 2131493427;
            
            public const int righe_config_distinta = 2131493303;
            
            public const int righe_distinta_versamento = 2131493384;
            
            public const int righe_scadenze_aperte = 2131493532;
            
            public const int righe_spese_rimborso = 2131493548;
            
            public const int righe_vuote_piede = 2131493313;
            
            public const int righe_vuote_testa = 2131493311;
            
            public const int rimanenza_importo_pagamento = 2131493519;
            
            public const int rinvio_documento = 2131493865;
            
            public const int ripristina = 2131493861;
            
            public const int riservati = 2131493678;
            
            public const int rivenditore = 2131493604;
            
            public const int row = 2131493737;
            
            public const int salva = 2131493826;
            
            public const int satellite = 2131493878;
            
            /// <summary>
            /// Entry 244, the fourth id of its run (ly 2131493105, label 2131493106, dalle
            /// 2131493107, alle 2131493108).
            /// </summary>
            public const int sca_alle1_1 = 2131493108;
            
            public const int sca_alle1_2 = 2131493112;
            
            public const int sca_alle1_3 = 2131493116;
            
            public const int sca_alle2_1 = 2131493212;
            
            public const int sca_alle2_2 = 2131493216;
            
            public const int sca_alle2_3 = 2131493220;
            
            public const int sca_alle3_1 = 2131493266;
            
            public const int sca_alle3_2 = 2131493270;
            
            public const int sca_alle3_3 = 2131493274;
            
            /// <summary>
            /// Entry 243, one below sca_alle1_1.
            /// </summary>
            public const int sca_dalle1_1 = 2131493107;
            
            public const int sca_dalle1_2 = 2131493111;
            
            public const int sca_dalle1_3 = 2131493115;
            
            public const int sca_dalle2_1 = 2131493211;
            
            public const int sca_dalle2_2 = 2131493215;
            
            public const int sca_dalle2_3 = 2131493219;
            
            public const int sca_dalle3_1 = 2131493265;
            
            public const int sca_dalle3_2 = 2131493269;
            
            public const int sca_dalle3_3 = 2131493273;
            
            public const int scheda_articolo = 2131493890;
            
            public const int scheda_cliente = 2131493852;
            
            public const int sconto = 2131492984;
            
            public const int sconto_assegnato = 2131493433;
            
            public const int sconto_importo = 2131492989;
            
            public const int scontotestata = 2131493446;
            
            public const int scrollView1 = 2131492878;
            
            public const int scroll_layout_calcolatrice = 2131493428;
            
            public const int scroll_layout_ricerca_avanzata = 2131493496;
            
            public const int scroll_trasmissioni = 2131493378;
            
            public const int scrollable_part = 2131492896;
            
            public const int search_view = 2131493035;
            
            public const int sedeAmministrativa = 2131493060;
            
            public const int segnalazione = 2131492913;
            
            public const int segnalazioneLogistica = 2131493691;
            
            public const int segnalazioneProdotto = 2131493695;
            
            public const int segnalazione_cliente = 2131493836;
            
            public const int segnalazione_tipodocumento = 2131493414;
            
            public const int seleziona = 2131493827;
            
            public const int seleziona_documento = 2131493858;
            
            public const int seleziona_tutti = 2131493866;
            
            public const int semaforo = 2131493028;
            
            public const int shift_caratteri = 2131493309;
            
            public const int signatureView = 2131493614;
            
            public const int sitemap = 2131493319;
            
            public const int sitoInternet = 2131493086;
            
            public const int sommatoria = 2131493371;
            
            public const int source = 2131493567;
            
            /// <summary>
            /// Entry 757. Attribute.spinner (2130772002) is an attribute of the same name.
            /// </summary>
            public const int spinner = 2131493621;
            
            public const int spinner_cliente = 2131493722;
            
            public const int spinner_gruppi = 2131493492;
            
            public const int spinner_selezione = 2131493491;
            
            public const int spinner_tipo = 2131493723;
            
            public const int stampa = 2131493841;
            
            public const int stampa_incassi_non_versati = 2131493907;
            
            public const int stampa_incassi_versati = 2131493908;
            
            public const int stampa_rapporto_visite = 2131493854;
            
            public const int stato_aperto = 2131493133;
            
            public const int stato_avviso = 2131493134;
            
            public const int stato_avviso_arancione = 2131493135;
            
            public const int stato_bloccato = 2131493132;
            
            public const int stato_versamento = 2131493821;
            
            public const int status_icon = 2131493483;
            
            public const int status_progress = 2131493485;
            
            public const int status_text = 2131493484;
            
            public const int switcher1 = 2131493580;
            
            public const int tabella = 2131493040;
            
            public const int tableDettaglio = 2131493733;
            
            public const int tableIncasso = 2131493517;
            
            public const int tableRow1 = 2131493041;
            
            public const int table_header = 2131492893;
            
            public const int table_row = 2131493738;
            
            public const int taglio = 2131493301;
            
            public const int targa = 2131493817;
            
            public const int targa_automezzo = 2131493616;
            
            public const int telefono = 2131493078;
            
            public const int telefono1 = 2131493176;
            
            public const int telefono2 = 2131493202;
            
            public const int telefono3 = 2131493256;
            
            public const int testata = 2131493845;
            
            public const int testata_documento = 2131493894;
            
            public const int testo_carrello = 2131492907;
            
            public const int text = 2131493786;
            
            public const int textView1 = 2131493042;
            
            public const int textView2 = 2131493576;
            
            public const int textview_descrizione = 2131493579;
            
            public const int tipo = 2131493771;
            
            public const int tipoCucinaPrevalente1 = 2131493128;
            
            public const int tipoCucinaPrevalente2 = 2131493235;
            
            public const int tipoCucinaPrevalente3 = 2131493289;
            
            /// <summary>
            /// Entry 200. tipofigura, lower case, is 2131494519.
            /// </summary>
            public const int tipoFigura = 2131493064;
            
            public const int tipoLocale1 = 2131493126;
            
            public const int tipoLocale2 = 2131493233;
            
            public const int tipoLocale3 = 2131493287;
            
            public const int tipoSegnalazioneLogistica = 2131493693;
            
            public const int tipoSegnalazioneProdotto = 2131493697;
            
            public const int tipo_documento = 2131493586;
            
            public const int tipo_taglio = 2131493300;
            
            public const int tipodocumento = 2131493334;
            
            public const int title = 2131493050;
            
            public const int titolo = 2131493425;
            
            public const int toast_layout_dettaglio_cliente = 2131493785;
            
            public const int totaleRiga = 2131493429;
            
            public const int totale_distinta = 2131493382;
            
            public const int totale_incassato = 2131493380;
            
            public const int totale_incassato_contanti = 2131493381;
            
            public const int totale_taglio = 2131493387;
            
            public const int trasmetti = 2131493842;
            
            public const int trattativa = 2131493139;
            
            /// <summary>
            /// Entry 3.
            /// </summary>
            public const int triangle = 2131492867;
            
            public const int tv = 2131493682;
            
            public const int txt_nominativo_firma = 2131493612;
            
            public const int txt_talloncino_frequente = 2131492909;
            
            /// <summary>
            /// Entry 4, the last of the five lowest ids.
            /// </summary>
            public const int underline = 2131492868;
            
            public const int utente = 2131493591;
            
            public const int valore = 2131493326;
            
            public const int valore_filtro = 2131493747;
            
            public const int valore_link = 2131493735;
            
            public const int value = 2131493762;
            
            public const int varianti = 2131493417;
            
            public const int variazione_cliente = 2131493893;
            
            public const int velocita_trasmissione = 2131493307;
            
            public const int versamentiincassi_expandable = 2131493818;
            
            public const int versione = 2131493597;
            
            /// <summary>
            /// Entry 1, one above horizontal.
            /// </summary>
            public const int vertical = 2131492865;
            
            public const int view1 = 2131492960;
            
            public const int view2 = 2131492954;
            
            public const int visualizza_monteomaggio = 2131493881;
            
            public const int visualizza_totali = 2131493853;
            
            public const int visualizzalog = 2131493904;
            
            public const int vociFunzioni = 2131493552;
            
            public const int vociMenu = 2131493421;
            
            public const int vociRipristini = 2131493677;
            
            public const int widget28 = 2131493323;
            
            public const int widgetArchiviBase = 2131492885;
            
            public const int widgetArchiviDettaglio = 2131492882;
            
            public const int widgetClientiBase = 2131493619;
            
            /// <summary>
            /// Id is const-only like its sibling classes, so a FindViewById(Resource.Id.x) call
            /// compiles to the number and never initialises Id; this constructor is not reached
            /// that way.
            /// </summary>
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private and unused inside the class, so Id is never instantiated by the code shown.
            /// </summary>
            private Id() {
            }
            /// <summary>
            /// Entry 1045 (2131493909 − 2131492864). It carries on directly from
            /// stampa_incassi_versati (2131493908, entry 1044). From here to the end of the class
            /// each name gets the next value, capitalised names first.
            /// </summary>
            public const int AlertMessageEditText_Input = 2131493909;
            
            public const int CAMPO1 = 2131493910;
            
            public const int CAMPO2 = 2131493911;
            
            public const int CF = 2131493912;
            
            public const int CFAgente = 2131493913;
            
            public const int CFBanca1 = 2131493914;
            
            public const int CFBanca2 = 2131493915;
            
            public const int CFBancaAppoggio = 2131493916;
            
            public const int CFCampagna = 2131493917;
            
            public const int CFGenerico1 = 2131493918;
            
            public const int CFGenerico2 = 2131493919;
            
            public const int CFGenerico3 = 2131493920;
            
            public const int CFGenerico4 = 2131493921;
            
            public const int CFGenerico5 = 2131493922;
            
            public const int CFGenerico6 = 2131493923;
            
            public const int CFListino = 2131493924;
            
            public const int CFMacroLinea = 2131493925;
            
            public const int CFPagamento = 2131493926;
            
            public const int CFSecondoAgente = 2131493927;
            
            public const int CFSpesaTrasporto = 2131493928;
            
            public const int CFTerzoAgente = 2131493929;
            
            /// <summary>
            /// Entry 1066. calcolatrice (2131493886) is a different id.
            /// </summary>
            public const int Calcolatrice = 2131493930;
            
            public const int ChkRicercaAvanzataColoraRigheDiverse = 2131493931;
            
            public const int CmbUtenteDitte = 2131493932;
            
            public const int CmbUtenteRuolo = 2131493933;
            
            public const int DatiDestConsegna2_1 = 2131493934;
            
            public const int DatiDestConsegna2_2 = 2131493935;
            
            public const int DatiDestConsegna2_3 = 2131493936;
            
            public const int DatiDestConsegna3_1 = 2131493937;
            
            public const int DatiDestConsegna3_2 = 2131493938;
            
            public const int DatiDestConsegna3_3 = 2131493939;
            
            public const int DatiDestConsegna_1 = 2131493940;
            
            public const int DatiDestConsegna_2 = 2131493941;
            
            public const int DatiDestConsegna_3 = 2131493942;
            
            public const int DatiDestGDO_1 = 2131493943;
            
            public const int DatiDestGDO_2 = 2131493944;
            
            public const int DatiDestGDO_3 = 2131493945;
            
            public const int DatiDestGenerico2_1 = 2131493946;
            
            public const int DatiDestGenerico2_2 = 2131493947;
            
            public const int DatiDestGenerico2_3 = 2131493948;
            
            public const int DatiDestGenerico3_1 = 2131493949;
            
            public const int DatiDestGenerico3_2 = 2131493950;
            
            public const int DatiDestGenerico3_3 = 2131493951;
            
            public const int DatiDestGenerico4_1 = 2131493952;
            
            public const int DatiDestGenerico4_2 = 2131493953;
            
            public const int DatiDestGenerico4_3 = 2131493954;
            
            public const int DatiDestGenerico5_1 = 2131493955;
            
            public const int DatiDestGenerico5_2 = 2131493956;
            
            public const int DatiDestGenerico5_3 = 2131493957;
            
            public const int DatiDestGenerico6_1 = 2131493958;
            
            public const int DatiDestGenerico6_2 = 2131493959;
            
            public const int DatiDestGenerico6_3 = 2131493960;
            
            public const int DatiDestGenerico_1 = 2131493961;
            
            public const int DatiDestGenerico_2 = 2131493962;
            
            public const int DatiDestGenerico_3 = 2131493963;
            
            public const int DatiDest_1 = 2131493964;
            
            public const int DatiDest_2 = 2131493965;
            
            public const int DatiDest_3 = 2131493966;
            
            public const int EdValore = 2131493967;
            
            public const int Ed_DialogQta = 2131493968;
            
            public const int EdtUtenteCognome = 2131493969;
            
            public const int EdtUtenteEmail = 2131493970;
            
            public const int EdtUtenteLogin = 2131493971;
            
            public const int EdtUtenteNome = 2131493972;
            
            public const int EdtUtenteTelefono = 2131493973;
            
            public const int EdtUtenteVeicolo = 2131493974;
            
            public const int ExpandableListViewRigheDocumento = 2131493975;
            
            public const int InizializzaDitta = 2131493976;
            
            public const int InizializzaPasswordUtenteAmm = 2131493977;
            
            public const int InizializzaUtenteAmm = 2131493978;
            
            public const int LTiposconto = 2131493979;
            
            public const int ListaTipiDoc = 2131493980;
            
            public const int ListaUtenti = 2131493981;
            
            public const int MenuIcona = 2131493982;
            
            public const int MenuTitolo = 2131493983;
            
            public const int ParametriImpostaRicercaAvanzata = 2131493984;
            
            public const int ParametriRicercaAvanzata = 2131493985;
            
            public const int RicercaAvanzataChecBoxRigheDiverse = 2131493986;
            
            public const int RicercaAvanzataDescrizione = 2131493987;
            
            public const int RicercaAvanzataLayout = 2131493988;
            
            public const int RicercaAvanzataPNT = 2131493989;
            
            public const int RicercaAvanzataPanel = 2131493990;
            
            public const int RicercaAvanzataSpinnerFiltroCodice = 2131493991;
            
            public const int RicercaAvanzataSpinnerFiltroDescrizione = 2131493992;
            
            public const int RicercaAvanzataSpinnerGruppiList = 2131493993;
            
            public const int RicercaAvanzataSpinnerOrdinamentoArticoli = 2131493994;
            
            public const int RicercaAvanzataSpinnerSottoGruppiList = 2131493995;
            
            public const int RicercaAvanzataSpinnerTipoArticoli = 2131493996;
            
            public const int SalvaFormModuloConfig = 2131493997;
            
            public const int TAGLIO = 2131493998;
            
            public const int TAGLIO_TIPO = 2131493999;
            
            public const int TxtLotto = 2131494000;
            
            public const int TxtPrezzoZE = 2131494001;
            
            public const int TxtScontoZE = 2131494002;
            
            public const int TxtTaglia = 2131494003;
            
            public const int View_BackgroundSegna = 2131494004;
            
            public const int ac_downloadstampa_textView_trasmissioni = 2131494005;
            
            public const int accambiapwd = 2131494006;
            
            public const int actDownloadDemo = 2131494007;
            
            public const int actRecupUtenti = 2131494008;
            
            public const int actimportCSV = 2131494009;
            
            public const int actino1 = 2131494010;
            
            public const int actionOrientation = 2131494011;
            
            public const int actionUpgradeZEAPK = 2131494012;
            
            public const int action_close = 2131494013;
            
            public const int action_new = 2131494014;
            
            public const int action_open_ricercaavanzataimposta = 2131494015;
            
            public const int action_save = 2131494016;
            
            public const int action_search = 2131494017;
            
            public const int action_searchArticolo = 2131494018;
            
            public const int action_settings = 2131494019;
            
            public const int action_totali = 2131494020;
            
            public const int articoloricerca = 2131494021;
            
            public const int barcode = 2131494022;
            
            public const int bcf = 2131494023;
            
            /// <summary>
            /// Entry 1160. btnannulla (2131493038) is the lower-case id.
            /// </summary>
            public const int btnAnnulla = 2131494024;
            
            public const int btnAperturaGrigliaVariante1 = 2131494025;
            
            public const int btnAperturaGrigliaVariante2 = 2131494026;
            
            public const int btnCalenAnnulla = 2131494027;
            
            public const int btnCalenOk = 2131494028;
            
            public const int btnCancella = 2131494029;
            
            public const int btnConferma = 2131494030;
            
            public const int btnOkKMIniziali = 2131494031;
            
            public const int btnSaveEliminaInviati = 2131494032;
            
            public const int btnScegliVisualizzazioni = 2131494033;
            
            public const int btnStampa = 2131494034;
            
            public const int btn_Gruppo_elimina = 2131494035;
            
            public const int btn_add_qta = 2131494036;
            
            public const int btn_add_qta_prim = 2131494037;
            
            public const int btn_add_taglio = 2131494038;
            
            public const int btn_downloadimage_ok = 2131494039;
            
            public const int btn_gruppo_expand_collapse_columns = 2131494040;
            
            public const int btn_gruppo_expand_collapse_filtro = 2131494041;
            
            public const int btn_gruppo_expand_collapse_ordine = 2131494042;
            
            public const int btn_importo_taglio = 2131494043;
            
            public const int btn_minus_qta = 2131494044;
            
            public const int btn_minus_qta_prim = 2131494045;
            
            public const int btn_ordine_down = 2131494046;
            
            public const int btn_ordine_up = 2131494047;
            
            public const int btn_ricalcolasconti = 2131494048;
            
            public const int btn_segnalazioni = 2131494049;
            
            public const int btnannullaimpostazionepagamento = 2131494050;
            
            public const int btnclose_calcolatrice = 2131494051;
            
            public const int btnimpostapagamenti = 2131494052;
            
            public const int btnsalvaimpostazionepagamento = 2131494053;
            
            public const int buttonSegnalazioneArt = 2131494054;
            
            public const int button_ordine_elimina = 2131494055;
            
            public const int calView = 2131494056;
            
            public const int cb_Gruppo_Header_view_ismappa = 2131494057;
            
            public const int cb_Gruppo_Header_view_nascondi_se_vuoto = 2131494058;
            
            public const int cb_Gruppo_Header_visualizzato = 2131494059;
            
            public const int cb_func_disabilita = 2131494060;
            
            public const int check_lotto_non_vendibile = 2131494061;
            
            public const int check_range_data_all = 2131494062;
            
            public const int chkBloccoEmissione = 2131494063;
            
            public const int chkBloccoModifica = 2131494064;
            
            public const int chkFlagMail = 2131494065;
            
            public const int chkFlagStampa = 2131494066;
            
            public const int chkGeneraScadenze = 2131494067;
            
            public const int chkItem = 2131494068;
            
            public const int chkMandaMailAnagrafica = 2131494069;
            
            public const int chkMandaMailAzienda = 2131494070;
            
            public const int chkRichiestaConfermaMail = 2131494071;
            
            public const int chkRichiestaConfermaStampa = 2131494072;
            
            public const int chkSoloConversioneDati = 2131494073;
            
            public const int ckConsegnaPom = 2131494074;
            
            public const int close_ricercaavanzata = 2131494075;
            
            public const int cmb_tipo_taglio = 2131494076;
            
            public const int creadittamenu_crea = 2131494077;
            
            public const int cucinagen1 = 2131494078;
            
            public const int cucinagen2 = 2131494079;
            
            public const int cucinagen3 = 2131494080;
            
            public const int cuoricino = 2131494081;
            
            public const int dataAEliminaInviati = 2131494082;
            
            public const int dataDaEliminaInviati = 2131494083;
            
            public const int dataoperazione_assegno = 2131494084;
            
            public const int deperibili = 2131494085;
            
            public const int desc = 2131494086;
            
            public const int dest_scarico_alle_2 = 2131494087;
            
            public const int dest_scarico_alle_2_2 = 2131494088;
            
            public const int dest_scarico_alle_2_3 = 2131494089;
            
            public const int dest_scarico_alle_3 = 2131494090;
            
            public const int dest_scarico_alle_3_2 = 2131494091;
            
            public const int dest_scarico_alle_3_3 = 2131494092;
            
            public const int dest_scarico_dalle_2 = 2131494093;
            
            public const int dest_scarico_dalle_2_2 = 2131494094;
            
            public const int dest_scarico_dalle_2_3 = 2131494095;
            
            public const int dest_scarico_dalle_3 = 2131494096;
            
            public const int dest_scarico_dalle_3_2 = 2131494097;
            
            public const int dest_scarico_dalle_3_3 = 2131494098;
            
            public const int destinazione_01 = 2131494099;
            
            public const int destinazione_04 = 2131494100;
            
            public const int destinazione_05 = 2131494101;
            
            public const int destinazione_06 = 2131494102;
            
            public const int destinazione_07 = 2131494103;
            
            public const int destinazione_08 = 2131494104;
            
            public const int destinazione_09 = 2131494105;
            
            public const int destinazione_10 = 2131494106;
            
            public const int destinazione_13 = 2131494107;
            
            public const int destinazione_14 = 2131494108;
            
            public const int destinazione_15 = 2131494109;
            
            public const int destinazione_19 = 2131494110;
            
            public const int destinazione_26 = 2131494111;
            
            public const int destinazione_27 = 2131494112;
            
            public const int destinazione_28 = 2131494113;
            
            public const int destinazione_31 = 2131494114;
            
            public const int destinazione_32 = 2131494115;
            
            public const int destinazione_33 = 2131494116;
            
            public const int destinazione_34 = 2131494117;
            
            public const int destinazione_35 = 2131494118;
            
            public const int destinazione_36 = 2131494119;
            
            public const int destinazione_37 = 2131494120;
            
            public const int destinazione_38 = 2131494121;
            
            public const int destinazione_39 = 2131494122;
            
            public const int destinazione_40 = 2131494123;
            
            public const int destinazione_41 = 2131494124;
            
            public const int destinazione_42 = 2131494125;
            
            public const int destinazione_45 = 2131494126;
            
            public const int destinazione_57 = 2131494127;
            
            public const int destinazione_58 = 2131494128;
            
            public const int destinazione_60 = 2131494129;
            
            public const int destinazione_61 = 2131494130;
            
            public const int destinazione_62 = 2131494131;
            
            public const int destinazione_63 = 2131494132;
            
            public const int destinazione_64 = 2131494133;
            
            public const int destinazione_65 = 2131494134;
            
            public const int destinazione_66 = 2131494135;
            
            public const int destinazione_67 = 2131494136;
            
            public const int destinazione_68 = 2131494137;
            
            public const int destinazione_69 = 2131494138;
            
            public const int destinazione_70 = 2131494139;
            
            public const int destinazione_71 = 2131494140;
            
            public const int dialog_range_data_tv_data_a = 2131494141;
            
            public const int dialog_range_data_tv_data_da = 2131494142;
            
            public const int docanaFlagMail = 2131494143;
            
            public const int docanaTipologiaVisualizzazioneLotti = 2131494144;
            
            public const int docana_FlagStampa = 2131494145;
            
            public const int docana_MandaMailAnagrafica = 2131494146;
            
            public const int docana_MandaMailAzienda = 2131494147;
            
            public const int docana_ModuloMail = 2131494148;
            
            public const int docana_ModuloStampa = 2131494149;
            
            public const int docana_NumeroCopie = 2131494150;
            
            public const int docana_NumeroCopieConto = 2131494151;
            
            public const int docana_RichiestaConfermaMail = 2131494152;
            
            public const int docana_RichiestaConfermaStampa = 2131494153;
            
            public const int docana_TipoMail = 2131494154;
            
            public const int docana_TipoStampa = 2131494155;
            
            public const int docana_corpomail = 2131494156;
            
            public const int docana_formatNomeFileStampaEmail = 2131494157;
            
            public const int docana_oggetomail = 2131494158;
            
            public const int docanacodicedocumento = 2131494159;
            
            public const int docanacontatore = 2131494160;
            
            public const int docanadescrizione = 2131494161;
            
            public const int docanageneraScadenze = 2131494162;
            
            public const int docanatipodocumento = 2131494163;
            
            public const int edEsposizione = 2131494164;
            
            public const int edLimiteDiFido = 2131494165;
            
            public const int edNettoAPagare = 2131494166;
            
            public const int edNote = 2131494167;
            
            public const int edNumColli = 2131494168;
            
            public const int edRicaricoMargine = 2131494169;
            
            public const int edSconto = 2131494170;
            
            public const int edTotDisponibile = 2131494171;
            
            /// <summary>
            /// Entry 1308. The edTotDocCalkt ids are numbered by name as text, not as numbers:
            /// edTotDocCalkt1 is 2131494173, edTotDocCalkt10 is 2131494174 and edTotDocCalkt2 is
            /// 2131494175, so an id cannot be computed by adding a counter.
            /// </summary>
            public const int edTotDocCalkt = 2131494172;
            
            public const int edTotDocCalkt1 = 2131494173;
            
            public const int edTotDocCalkt10 = 2131494174;
            
            public const int edTotDocCalkt2 = 2131494175;
            
            public const int edTotDocCalkt3 = 2131494176;
            
            public const int edTotDocCalkt4 = 2131494177;
            
            public const int edTotDocCalkt5 = 2131494178;
            
            public const int edTotDocCalkt6 = 2131494179;
            
            public const int edTotDocCalkt7 = 2131494180;
            
            public const int edTotDocCalkt8 = 2131494181;
            
            public const int edTotDocCalkt9 = 2131494182;
            
            public const int edTotOmaggiContributo = 2131494183;
            
            public const int editTxt_Gruppo_Header_Name = 2131494184;
            
            public const int editTxt_column_as = 2131494185;
            
            public const int editTxt_filtro_mod_valore = 2131494186;
            
            public const int edit_qta_um = 2131494187;
            
            public const int edit_qta_um_prim = 2131494188;
            
            public const int edit_txt_lotto = 2131494189;
            
            public const int edit_txt_note = 2131494190;
            
            public const int edit_um_prim = 2131494191;
            
            public const int edt = 2131494192;
            
            public const int efData = 2131494193;
            
            public const int etValore = 2131494194;
            
            public const int fasciagen1 = 2131494195;
            
            public const int fasciagen2 = 2131494196;
            
            public const int fasciagen3 = 2131494197;
            
            public const int fatturato = 2131494198;
            
            public const int fe_quantita = 2131494199;
            
            public const int fgUtentiListaUtenti = 2131494200;
            
            public const int fgUtentiformUtente = 2131494201;
            
            public const int fg_confimpostazioni_Elenco = 2131494202;
            
            public const int fg_frmruomod_Elenco = 2131494203;
            
            public const int fgformPassword = 2131494204;
            
            public const int fgformUtente = 2131494205;
            
            public const int field_ddl_tipo_pagamento = 2131494206;
            
            public const int field_riferimento_assegno = 2131494207;
            
            public const int fm_Configurazioni = 2131494208;
            
            public const int fm_FunzioniDisabilitate = 2131494209;
            
            public const int fm_ListaRuoli = 2131494210;
            
            public const int fm_RuoliRecord = 2131494211;
            
            /// <summary>
            /// Entry 1348. Layout.formModuloConfig (2130903279) has the same name but is a layout
            /// id.
            /// </summary>
            public const int formModuloConfig = 2131494212;
            
            public const int form_assegnacodiciditta_container = 2131494213;
            
            public const int form_contatori_container = 2131494214;
            
            public const int form_moduloconfig_container = 2131494215;
            
            public const int fragment_container_tb10 = 2131494216;
            
            public const int fragment_container_tb7 = 2131494217;
            
            public const int framelayout_ruolicfg_container = 2131494218;
            
            public const int framelayout_ruoliform_container = 2131494219;
            
            public const int imageSwitcher = 2131494220;
            
            public const int image_ArticoloItem_articolo = 2131494221;
            
            public const int image_cliente = 2131494222;
            
            public const int imageview_image_forLIST_canvas = 2131494223;
            
            public const int imgDettaglioStatoCliente = 2131494224;
            
            public const int imgImage = 2131494225;
            
            public const int imgPickDecimali = 2131494226;
            
            public const int img_gray = 2131494227;
            
            public const int img_gray2 = 2131494228;
            
            public const int img_gray3 = 2131494229;
            
            public const int img_gruppo = 2131494230;
            
            public const int img_source = 2131494231;
            
            public const int info_ArticoliItem_Footer = 2131494232;
            
            public const int inserimento_articolo_Rowlotto = 2131494233;
            
            public const int inserimento_articolo_Rowmodificadescrizione = 2131494234;
            
            public const int inserimento_articolo_Rownote = 2131494235;
            
            public const int inserimento_articolo_Rowprezzo = 2131494236;
            
            public const int inserimento_articolo_Rowprezzorichiesto = 2131494237;
            
            public const int inserimento_articolo_Rowqta2 = 2131494238;
            
            public const int inserimento_articolo_Rowqta3 = 2131494239;
            
            public const int inserimento_articolo_RowqtaU = 2131494240;
            
            public const int inserimento_articolo_Rowsconto = 2131494241;
            
            public const int inserimento_articolo_Rowscontoimporto = 2131494242;
            
            public const int inserimento_articolo_Rowvariante1 = 2131494243;
            
            public const int inserimento_articolo_Rowvariante2 = 2131494244;
            
            public const int inserimento_articolo_btn_apri_lista_griglia1 = 2131494245;
            
            public const int inserimento_articolo_btn_apri_lista_griglia2 = 2131494246;
            
            public const int inserimento_articolo_btn_apri_lista_listino = 2131494247;
            
            public const int inserimento_articolo_btn_apri_lista_lotti = 2131494248;
            
            public const int inserimento_articolo_btn_apri_lista_sconti = 2131494249;
            
            public const int inserimento_articolo_btn_apri_note_con = 2131494250;
            
            public const int inserimento_articolo_btn_meno_qta = 2131494251;
            
            public const int inserimento_articolo_btn_meno_qta_2 = 2131494252;
            
            public const int inserimento_articolo_btn_meno_qta_3 = 2131494253;
            
            public const int inserimento_articolo_btn_meno_qta_u = 2131494254;
            
            public const int inserimento_articolo_btn_piu_qta = 2131494255;
            
            public const int inserimento_articolo_btn_piu_qta_2 = 2131494256;
            
            public const int inserimento_articolo_btn_piu_qta_3 = 2131494257;
            
            public const int inserimento_articolo_btn_piu_qta_u = 2131494258;
            
            public const int inserimento_articolo_causale = 2131494259;
            
            public const int inserimento_articolo_frequente_testata = 2131494260;
            
            public const int inserimento_articolo_giacenza_riservata = 2131494261;
            
            public const int inserimento_articolo_informazioni = 2131494262;
            
            public const int inserimento_articolo_lineNote = 2131494263;
            
            public const int inserimento_articolo_linePrezzo = 2131494264;
            
            public const int inserimento_articolo_linePrezzorichiesto = 2131494265;
            
            public const int inserimento_articolo_lineQta2 = 2131494266;
            
            public const int inserimento_articolo_lineQta3 = 2131494267;
            
            public const int inserimento_articolo_lineQtaU = 2131494268;
            
            public const int inserimento_articolo_lineSconto = 2131494269;
            
            public const int inserimento_articolo_lineScontoimporto = 2131494270;
            
            public const int inserimento_articolo_lineVariante1 = 2131494271;
            
            public const int inserimento_articolo_lineVariante2 = 2131494272;
            
            public const int inserimento_articolo_linemodificadescrizione = 2131494273;
            
            public const int inserimento_articolo_lotto = 2131494274;
            
            public const int inserimento_articolo_lotto_non_vendibile = 2131494275;
            
            public const int inserimento_articolo_marginalita_riga = 2131494276;
            
            public const int inserimento_articolo_modalita_sconto_importo = 2131494277;
            
            public const int inserimento_articolo_modifica_descrizione = 2131494278;
            
            public const int inserimento_articolo_note = 2131494279;
            
            public const int inserimento_articolo_note_cliente_articolo = 2131494280;
            
            public const int inserimento_articolo_note_offerta = 2131494281;
            
            public const int inserimento_articolo_prezzo = 2131494282;
            
            public const int inserimento_articolo_prezzo_richiesto = 2131494283;
            
            public const int inserimento_articolo_qta = 2131494284;
            
            public const int inserimento_articolo_qta_2 = 2131494285;
            
            public const int inserimento_articolo_qta_3 = 2131494286;
            
            public const int inserimento_articolo_qta_u = 2131494287;
            
            public const int inserimento_articolo_sconto = 2131494288;
            
            public const int inserimento_articolo_sconto_importo = 2131494289;
            
            public const int inserimento_articolo_variante1 = 2131494290;
            
            public const int inserimento_articolo_variante2 = 2131494291;
            
            public const int intestazione_01 = 2131494292;
            
            public const int intestazione_03 = 2131494293;
            
            public const int intestazione_04 = 2131494294;
            
            public const int intestazione_05 = 2131494295;
            
            public const int intestazione_06 = 2131494296;
            
            public const int intestazione_07 = 2131494297;
            
            public const int intestazione_08 = 2131494298;
            
            public const int intestazione_09 = 2131494299;
            
            public const int intestazione_10 = 2131494300;
            
            public const int intestazione_11 = 2131494301;
            
            public const int intestazione_12 = 2131494302;
            
            public const int intestazione_13 = 2131494303;
            
            public const int intestazione_14 = 2131494304;
            
            public const int intestazione_23 = 2131494305;
            
            public const int intestazione_24 = 2131494306;
            
            public const int intestazione_25 = 2131494307;
            
            public const int itemAimp = 2131494308;
            
            public const int itemArcodart = 2131494309;
            
            public const int itemArdesart = 2131494310;
            
            public const int itemDesDesda = 2131494311;
            
            public const int itemDesListino = 2131494312;
            
            public const int itemDesListino1 = 2131494313;
            
            public const int itemDesListino2 = 2131494314;
            
            public const int itemDettaglio = 2131494315;
            
            public const int itemDoPrzstd = 2131494316;
            
            public const int itemDoQtaart = 2131494317;
            
            public const int itemDoSeqart = 2131494318;
            
            public const int itemDooribart = 2131494319;
            
            public const int itemIconeListaCanvas = 2131494320;
            
            public const int itemImptot = 2131494321;
            
            public const int itemMargine = 2131494322;
            
            public const int itemNote = 2131494323;
            
            public const int itemTipdeb = 2131494324;
            
            public const int itemTitolo = 2131494325;
            
            public const int itemVariante = 2131494326;
            
            public const int layout_campo = 2131494327;
            
            public const int layout_dettaglio = 2131494328;
            
            public const int layout_dettaglio_tabella = 2131494329;
            
            public const int layout_imposta_filtri = 2131494330;
            
            public const int layout_manuale_filtri = 2131494331;
            
            public const int lblCalcolatriceTipo = 2131494332;
            
            public const int lblCustomerName = 2131494333;
            
            public const int lbl_DescrDes = 2131494334;
            
            public const int lbl_DescrGruCli = 2131494335;
            
            public const int linearDocumentoTestata = 2131494336;
            
            public const int linearLayout1 = 2131494337;
            
            public const int linearLayoutBtnSalvaConfigurazioni = 2131494338;
            
            public const int linearTipoCedente = 2131494339;
            
            public const int linearTipoConsegna = 2131494340;
            
            public const int linearUMPrimaria = 2131494341;
            
            public const int linearlayoutBARCODEScAN = 2131494342;
            
            public const int linearlayoutrigaarchivio = 2131494343;
            
            public const int list_righe_config_distinta_versamento = 2131494344;
            
            public const int list_righe_distinta_versamento = 2131494345;
            
            public const int listini_nome = 2131494346;
            
            public const int listview_itembase_search = 2131494347;
            
            public const int listview_itembase_search_canvas = 2131494348;
            
            public const int listviewarticoli = 2131494349;
            
            public const int llFilesDaInviare = 2131494350;
            
            public const int llFilesDaRicevere = 2131494351;
            
            public const int ll_colonneheader = 2131494352;
            
            public const int ll_column_list = 2131494353;
            
            public const int ll_filtriheader = 2131494354;
            
            public const int ll_filtrilist = 2131494355;
            
            public const int ll_gruppi = 2131494356;
            
            /// <summary>
            /// 2131494358, two above ll_gruppi (2131494356).
            /// </summary>
            public const int ll_ordineheader = 2131494358;
            
            public const int ll_ordinelist = 2131494359;
            
            public const int loteditText = 2131494360;
            
            public const int ls_menu_documento = 2131494361;
            
            public const int lstConfigurazioniGruppi = 2131494362;
            
            public const int lstConfigurazioniImpostazioni = 2131494363;
            
            public const int lv_Source = 2131494364;
            
            public const int lv_canvas_ordine = 2131494365;
            
            public const int lv_confimpostazioni_Elenco = 2131494366;
            
            public const int lyRigaVariante1 = 2131494367;
            
            public const int lyRigaVariante2 = 2131494368;
            
            public const int ly_Reso = 2131494369;
            
            public const int ly_note = 2131494370;
            
            public const int mListViewArticoli = 2131494371;
            
            public const int menu_Calcolatrice = 2131494372;
            
            public const int menu_SearchArticoli = 2131494373;
            
            public const int menu_articolo_annotazioni = 2131494374;
            
            public const int menu_articolo_image = 2131494375;
            
            public const int menu_cancella = 2131494376;
            
            public const int menu_cliente = 2131494377;
            
            public const int menu_cliente2 = 2131494378;
            
            public const int menu_copia_da_documento = 2131494379;
            
            public const int menu_dettagliarticolo = 2131494380;
            
            public const int menu_documento_righe_salva = 2131494381;
            
            public const int menu_documento_righe_testata_documento = 2131494382;
            
            public const int menu_documento_righe_visualizza_totali = 2131494383;
            
            /// <summary>
            /// Entry 1520. Menu.menu_esci (2131427385) shares the name but is a menu resource.
            /// </summary>
            public const int menu_esci = 2131494384;
            
            public const int menu_estratto_conto = 2131494385;
            
            public const int menu_extoconto = 2131494386;
            
            public const int menu_filtra_caratteristiche = 2131494387;
            
            public const int menu_header_esci = 2131494388;
            
            public const int menu_imposta_pagamenti = 2131494389;
            
            public const int menu_info_cliente = 2131494390;
            
            public const int menu_invia_conferma_ordine_agente = 2131494391;
            
            public const int menu_mostra_report = 2131494392;
            
            public const int menu_new_articolo = 2131494393;
            
            public const int menu_nuovo = 2131494394;
            
            public const int menu_resi = 2131494395;
            
            public const int menu_ricalcola_sconti = 2131494396;
            
            public const int menu_righe = 2131494397;
            
            public const int menu_righe_canvas = 2131494398;
            
            public const int menu_righe_estratto_conto = 2131494399;
            
            public const int menu_righe_lista_articoli_copia_righe = 2131494400;
            
            public const int menu_righe_lista_articoli_disponibili = 2131494401;
            
            public const int menu_righe_lista_articoli_frequenti = 2131494402;
            
            public const int menu_righe_lista_articoli_generici = 2131494403;
            
            public const int menu_righe_lista_articoli_listini = 2131494404;
            
            public const int menu_righe_lista_articoli_offerte = 2131494405;
            
            public const int menu_righe_lista_articoli_referenze = 2131494406;
            
            public const int menu_righe_riapplica_sconto = 2131494407;
            
            public const int menu_salva = 2131494408;
            
            public const int menu_seleziona = 2131494409;
            
            public const int menu_setting = 2131494410;
            
            public const int menu_testata = 2131494411;
            
            public const int menu_ver_picking = 2131494412;
            
            public const int menulist = 2131494413;
            
            public const int messaggio = 2131494414;
            
            public const int mnDittaDemo = 2131494415;
            
            public const int mnInizializzaDitta = 2131494416;
            
            public const int mnuLogTrasmissione = 2131494417;
            
            public const int mnuTrasmisisonEsegui = 2131494418;
            
            public const int mnuTrasmisisonePulisci = 2131494419;
            
            public const int mnu_cerca = 2131494420;
            
            /// <summary>
            /// Entry 1557, not the same id as modalitaFatturazione (2131493090).
            /// </summary>
            public const int modalitafatturazione = 2131494421;
            
            public const int myListArticoli = 2131494422;
            
            public const int nondeperibili = 2131494423;
            
            /// <summary>
            /// Entry 1560. As with edTotDocCalkt, the order follows the text of the names: numVal1
            /// 2131494424, numVal10 2131494425, numVal11 2131494426, numVal12 2131494427, then
            /// numVal2 2131494428. numValN is therefore not numVal1 + N − 1.
            /// </summary>
            public const int numVal1 = 2131494424;
            
            public const int numVal10 = 2131494425;
            
            public const int numVal11 = 2131494426;
            
            public const int numVal12 = 2131494427;
            
            /// <summary>
            /// numVal2 is 2131494428, four above numVal1, because numVal10 to numVal12 come between
            /// them.
            /// </summary>
            public const int numVal2 = 2131494428;
            
            public const int numVal3 = 2131494429;
            
            public const int numVal4 = 2131494430;
            
            public const int numVal5 = 2131494431;
            
            public const int numVal6 = 2131494432;
            
            public const int numVal7 = 2131494433;
            
            public const int numVal8 = 2131494434;
            
            /// <summary>
            /// Entry 1571, the end of the numVal run before numValD1 (2131494436).
            /// </summary>
            public const int numVal9 = 2131494435;
            
            public const int numValD1 = 2131494436;
            
            public const int numValD2 = 2131494437;
            
            public const int numValD3 = 2131494438;
            
            public const int output = 2131494439;
            
            public const int prezzoEdit = 2131494440;
            
            public const int pwd_sblocco = 2131494441;
            
            public const int qta2Edit = 2131494442;
            
            public const int qta3Edit = 2131494443;
            
            public const int qtaEdit = 2131494444;
            
            public const int qtaUEdit = 2131494445;
            
            public const int rbt_tutti = 2131494446;
            
            public const int rbt_ultimi = 2131494447;
            
            public const int ricercaavanzata_cerca = 2131494448;
            
            public const int ricercaavanzata_cerca_pulisci = 2131494449;
            
            public const int ricercaavanzata_imposta = 2131494450;
            
            public const int riferimento_assegno = 2131494451;
            
            public const int saveMenu = 2131494452;
            
            public const int sblocco = 2131494453;
            
            public const int scarico_alle = 2131494454;
            
            public const int scarico_alle_2 = 2131494455;
            
            public const int scarico_alle_3 = 2131494456;
            
            public const int scarico_dalle = 2131494457;
            
            public const int scarico_dalle_2 = 2131494458;
            
            public const int scarico_dalle_3 = 2131494459;
            
            public const int scontoEdit = 2131494460;
            
            public const int scrl_calcolatrice = 2131494461;
            
            public const int scrollInfo = 2131494462;
            
            public const int scrollViewTotali = 2131494463;
            
            public const int scrollView_totali = 2131494464;
            
            public const int scroll_ricercaavanzata = 2131494465;
            
            public const int scrollnumeri = 2131494466;
            
            public const int searchViewArticolo = 2131494467;
            
            public const int search_articoli = 2131494468;
            
            public const int search_canvas = 2131494469;
            
            public const int spBarcodeMaskDescription = 2131494470;
            
            public const int spBarcodeSostituzionePerClasse = 2131494471;
            
            public const int spCedSpe = 2131494472;
            
            public const int spCmb = 2131494473;
            
            public const int spCodiciIva = 2131494474;
            
            public const int spIndirizzo = 2131494475;
            
            public const int spInvio = 2131494476;
            
            public const int spMacchina = 2131494477;
            
            public const int spPagamenti = 2131494478;
            
            public const int spRicezione = 2131494479;
            
            public const int spSelezione = 2131494480;
            
            public const int spTipiConsegna = 2131494481;
            
            public const int spTipovalorizzazione = 2131494482;
            
            public const int spVariante1 = 2131494483;
            
            public const int spVariante2 = 2131494484;
            
            public const int sp_column_as_add = 2131494485;
            
            public const int sp_column_format = 2131494486;
            
            public const int sp_filtro_add_colonna = 2131494487;
            
            public const int sp_ordine_add_colonna = 2131494488;
            
            public const int sp_ordine_mod_tipo = 2131494489;
            
            public const int spinnDitta = 2131494490;
            
            public const int spinner_barcode_classi = 2131494491;
            
            public const int spinner_barcode_tipo = 2131494492;
            
            public const int spinner_menu_filtro_articoli = 2131494493;
            
            public const int splash_image = 2131494494;
            
            public const int tableLayout1 = 2131494495;
            
            public const int tbEstStatoLog = 2131494496;
            
            public const int textMarginalita = 2131494497;
            
            public const int textViewDataDocVend = 2131494498;
            
            public const int textViewDataScadevin = 2131494499;
            
            public const int textViewDatiIF = 2131494500;
            
            public const int textViewDatiIS = 2131494501;
            
            public const int textViewDatiInc = 2131494502;
            
            public const int textViewDatiRS = 2131494503;
            
            public const int textViewNrDocVend = 2131494504;
            
            public const int textViewNriga = 2131494505;
            
            public const int textViewTipoDocVend = 2131494506;
            
            public const int text_cliente = 2131494507;
            
            public const int text_entry = 2131494508;
            
            public const int text_entry_view = 2131494509;
            
            public const int textview_Acconto = 2131494510;
            
            public const int textview_Marginalita = 2131494511;
            
            public const int textview_item_codice_canvas = 2131494512;
            
            public const int textview_item_date_canvas = 2131494513;
            
            public const int textview_item_descrizione_canvas = 2131494514;
            
            public const int textview_item_prezzo_canvas = 2131494515;
            
            public const int textview_item_prezzo_medio_canvas = 2131494516;
            
            public const int textview_item_quantita_canvas = 2131494517;
            
            public const int textview_item_totale_canvas = 2131494518;
            
            /// <summary>
            /// Entry 1655. tipoFigura (2131493064) is the camel-case id.
            /// </summary>
            public const int tipofigura = 2131494519;
            
            public const int tipologiagen1 = 2131494520;
            
            public const int tipologiagen2 = 2131494521;
            
            public const int tipologiagen3 = 2131494522;
            
            public const int totalidocumento_inclusa = 2131494523;
            
            public const int tvAssegCodDitta_Ditta = 2131494524;
            
            public const int tvPasswordAttuale = 2131494525;
            
            public const int tv_confimpostazioni_Valore = 2131494526;
            
            public const int tv_sep_descr = 2131494527;
            
            public const int txtAssegCodDitta_CodiceDitta = 2131494528;
            
            public const int txtBarCode = 2131494529;
            
            public const int txtCalcolaAccontoNetto = 2131494530;
            
            public const int txtCalcolaAffido = 2131494531;
            
            public const int txtCalcolaAffidoDisponibile = 2131494532;
            
            public const int txtCalcolaEsposizione = 2131494533;
            
            public const int txtCalcolaImponibile = 2131494534;
            
            public const int txtCalcolaImponibileNetto = 2131494535;
            
            public const int txtCalcolaImponibileOmaggioEsculo = 2131494536;
            
            public const int txtCalcolaImposta = 2131494537;
            
            public const int txtCalcolaMarginalita = 2131494538;
            
            public const int txtCalcolaNumeroReferenze = 2131494539;
            
            public const int txtCalcolaNumeroRighe = 2131494540;
            
            public const int txtCalcolaTotaleOmaggi = 2131494541;
            
            public const int txtCalcoladocumentoQuantita = 2131494542;
            
            public const int txtConPassword = 2131494543;
            
            public const int txtConfigurazioniDescrizione = 2131494544;
            
            public const int txtConfigurazioniGruppo = 2131494545;
            
            public const int txtConfigurazioniValore = 2131494546;
            
            public const int txtCorpoMail = 2131494547;
            
            public const int txtDataInizioGiornata = 2131494548;
            
            public const int txtDescrizione = 2131494549;
            
            public const int txtDettaglioCodice = 2131494550;
            
            public const int txtDettaglioRagSoc = 2131494551;
            
            public const int txtDocDisponibileDocumento = 2131494552;
            
            public const int txtDocEsposizioneDocumento = 2131494553;
            
            public const int txtDocFido = 2131494554;
            
            public const int txtDocNetto = 2131494555;
            
            public const int txtDocTotaleImponibile = 2131494556;
            
            public const int txtDocTotaleImponibileNetto = 2131494557;
            
            public const int txtDocTotaleImponibileNettoEclusoOmaggi = 2131494558;
            
            public const int txtDocTotaleIva = 2131494559;
            
            public const int txtDocTotaleMarginalita = 2131494560;
            
            public const int txtDocTotaleOmaggi = 2131494561;
            
            public const int txtDocTotaleQta = 2131494562;
            
            public const int txtDocTotaleQtaCaricate = 2131494563;
            
            public const int txtDocTotaleQtaScaricate = 2131494564;
            
            public const int txtDocTotaleReferenze = 2131494565;
            
            public const int txtDocTotaleRighe = 2131494566;
            
            public const int txtDocTotaleValorePeso = 2131494567;
            
            public const int txtDocTotaleVolumePeso = 2131494568;
            
            public const int txtDocVersatoDocumento = 2131494569;
            
            public const int txtFilesDaInviare = 2131494570;
            
            public const int txtFilesDaRicevere = 2131494571;
            
            public const int txtFilesInviati = 2131494572;
            
            public const int txtFilesRicevuti = 2131494573;
            
            public const int txtFormatNomeFileStampa = 2131494574;
            
            public const int txtKmInizioGiornata = 2131494575;
            
            public const int txtLogTrasmissioni = 2131494576;
            
            public const int txtLogin = 2131494577;
            
            public const int txtMessaggio = 2131494578;
            
            /// <summary>
            /// Entry 1715. txtnewpassword (2131494651) and passwordNew (2131493026) are other ids
            /// with close names.
            /// </summary>
            public const int txtNewPassword = 2131494579;
            
            public const int txtNumeroCopie = 2131494580;
            
            public const int txtNumeroCopieContoCassione = 2131494581;
            
            public const int txtOggettoMail = 2131494582;
            
            public const int txtPassword = 2131494583;
            
            public const int txtPathConfig = 2131494584;
            
            public const int txtPesoValore = 2131494585;
            
            public const int txtPesoVolume = 2131494586;
            
            public const int txtTargaInizioGiornata = 2131494587;
            
            public const int txtTipoDocumento = 2131494588;
            
            public const int txtTotCaricoQuantita = 2131494589;
            
            public const int txtTotDocumento = 2131494590;
            
            public const int txtTotScaricoQuantita = 2131494591;
            
            public const int txtValoreConfig = 2131494592;
            
            public const int txt_alert_testo = 2131494593;
            
            public const int txt_aperto = 2131494594;
            
            public const int txt_articolo_qta = 2131494595;
            
            public const int txt_articolo_qta_u = 2131494596;
            
            public const int txt_avviso = 2131494597;
            
            public const int txt_avviso_arancione = 2131494598;
            
            public const int txt_bloccato = 2131494599;
            
            public const int txt_caratteristiche = 2131494600;
            
            public const int txt_codice = 2131494601;
            
            public const int txt_col_tipocheck = 2131494602;
            
            public const int txt_col_tipocodfisc = 2131494603;
            
            public const int txt_col_tipodata = 2131494604;
            
            public const int txt_col_tipodecimale = 2131494605;
            
            public const int txt_col_tipointero = 2131494606;
            
            public const int txt_col_tipopartitaiva = 2131494607;
            
            public const int txt_col_tipospinner = 2131494608;
            
            public const int txt_col_tipostringa = 2131494609;
            
            public const int txt_day = 2131494610;
            
            public const int txt_descrizione = 2131494611;
            
            public const int txt_differenza = 2131494612;
            
            public const int txt_distinta_versamento_contanti = 2131494613;
            
            public const int txt_distinta_versamento_qta = 2131494614;
            
            public const int txt_distinta_versamento_tipo = 2131494615;
            
            public const int txt_distinta_versamento_totale = 2131494616;
            
            public const int txt_extra = 2131494617;
            
            public const int txt_funzione = 2131494618;
            
            public const int txt_giacencestatut = 2131494619;
            
            public const int txt_giacenza = 2131494620;
            
            public const int txt_giacenzaattuale = 2131494621;
            
            public const int txt_incassateContanti = 2131494622;
            
            public const int txt_indirizzo_localita = 2131494623;
            
            public const int txt_info = 2131494624;
            
            public const int txt_lotto = 2131494625;
            
            public const int txt_note = 2131494626;
            
            public const int txt_note_offerta = 2131494627;
            
            public const int txt_offerta = 2131494628;
            
            public const int txt_predocumento_exist_nodocumento = 2131494629;
            
            public const int txt_predocumento_exist_nodocumento_modifica = 2131494630;
            
            public const int txt_predocumento_exist_sidocumento = 2131494631;
            
            public const int txt_prezzo = 2131494632;
            
            public const int txt_prezzoUltimo = 2131494633;
            
            public const int txt_qtaTotDoc = 2131494634;
            
            public const int txt_rowCausale = 2131494635;
            
            public const int txt_rowCodiceArticolo = 2131494636;
            
            public const int txt_rowDescrizione = 2131494637;
            
            public const int txt_rowLotto = 2131494638;
            
            public const int txt_rowNum = 2131494639;
            
            public const int txt_rowPrezzo = 2131494640;
            
            public const int txt_rowQtaEvasa = 2131494641;
            
            public const int txt_rowQtaRichiesta = 2131494642;
            
            public const int txt_rowQtaRimanente = 2131494643;
            
            public const int txt_sommatoria = 2131494644;
            
            public const int txt_titolo = 2131494645;
            
            public const int txt_totaleContanti = 2131494646;
            
            public const int txt_um = 2131494647;
            
            public const int txt_varie = 2131494648;
            
            public const int txt_versamento = 2131494649;
            
            public const int txtconfirmpassword = 2131494650;
            
            /// <summary>
            /// Entry 1787, not the same view as txtNewPassword.
            /// </summary>
            public const int txtnewpassword = 2131494651;
            
            /// <summary>
            /// Entry 1788. TXTpassword (2131493622) and txtPassword (2131494583) are two more ids
            /// of this spelling.
            /// </summary>
            public const int txtpassword = 2131494652;
            
            public const int txttrattaassegno = 2131494653;
            
            public const int txtvw_Gruppo_Header_query_base = 2131494654;
            
            public const int txtvw_Gruppo_Header_view_ordine = 2131494655;
            
            public const int txtvw_column = 2131494656;
            
            public const int victoriabutton_inserimento_articolo_aggiungi = 2131494657;
            
            public const int victoriabutton_inserimento_articolo_annulla = 2131494658;
            
            public const int victoriabutton_inserimento_articolo_elimina = 2131494659;
            
            public const int view_note = 2131494660;
            
            /// <summary>
            /// Entry 1797 (2131494661 − 2131492864), the highest id in the class.
            /// </summary>
            public const int vw_funzioni = 2131494661;
            
        }
        
        /// <summary>
        ///  Contiene gli attributi di integer
        /// </summary>
        public class Integer {
            
            /// <summary>
            /// Integer ids: 2131361792 is 0x7F0A0000, so this is entry 0 and the next field is
            /// entry 1. The integer behind an id is read with Resources.GetInteger.
            /// </summary>
            public const int default_circle_indicator_orientation = 2131361792;
            
            /// <summary>
            /// Entry 1 (2131361793 − 2131361792).
            /// </summary>
            public const int default_title_indicator_footer_indicator_style = 2131361793;
            
            /// <summary>
            /// Only consts live in Integer, so reading them does not initialise the type or run
            /// this call.
            /// </summary>
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so Integer is a name scope and not something to instantiate.
            /// </summary>
            private Integer() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di layout
        /// </summary>
        public class Layout {
            
            /// <summary>
            /// Layout ids: 2130903040 is 0x7F030000, so this is entry 0. Values rise with the
            /// names, letter case ignored: alert_dialog_custom_layout 2130903040,
            /// alert_dialog_range_date 2130903041, up to AnteprimaFileTesto 2130903044. A layout id
            /// is what SetContentView or LayoutInflater.Inflate takes.
            /// </summary>
            public const int alert_dialog_custom_layout = 2130903040;
            
            public const int alert_dialog_range_date = 2130903041;
            
            public const int alert_dialog_text_entry = 2130903042;
            
            public const int alert_dialog_text_entry_message = 2130903043;
            
            /// <summary>
            /// Entry 4. The capital A sorts it after alert_dialog_text_entry_message (3) and not
            /// ahead of it.
            /// </summary>
            public const int AnteprimaFileTesto = 2130903044;
            
            public const int Archivi = 2130903045;
            
            public const int ArchiviDettaglio1ListItem = 2130903046;
            
            public const int ArchiviListItem = 2130903047;
            
            public const int ArticoliInputGriglia = 2130903048;
            
            public const int ArticoliListItem = 2130903049;
            
            public const int ArticoliMagaInput = 2130903050;
            
            public const int ArticoliOrdineInput = 2130903051;
            
            public const int ArticoliOrdineInputEasy = 2130903052;
            
            public const int AssegnaCodiciDitta = 2130903053;
            
            public const int AssegnaCodiciDittaContent = 2130903054;
            
            public const int AssegnaCodiciDittaForm = 2130903055;
            
            public const int AssociaStampanteBluetooth = 2130903056;
            
            public const int BackupZippy = 2130903057;
            
            public const int Barcode = 2130903058;
            
            public const int BluetoothDeviceList = 2130903059;
            
            public const int CalendarView = 2130903060;
            
            public const int CambiaOrientamentoSchermo = 2130903061;
            
            /// <summary>
            /// Entry 22. ac_CambioPassword, after the constructor, is a separate layout
            /// (2130903244).
            /// </summary>
            public const int CambioPassword = 2130903062;
            
            public const int CanvasInput = 2130903063;
            
            public const int CanvasInputVarianti = 2130903064;
            
            public const int CanvasInputVariantiRow = 2130903065;
            
            public const int CanvasListItem = 2130903066;
            
            public const int CanvasRigheOrdine = 2130903067;
            
            public const int CanvasRigheOrdineListItemChild = 2130903068;
            
            public const int CanvasRigheOrdineListItemGroup = 2130903069;
            
            public const int ClienteNuovoConf = 2130903070;
            
            public const int ClienteVariazione = 2130903071;
            
            public const int ClienteView = 2130903072;
            
            public const int ClienteViewMainContent = 2130903073;
            
            public const int ClientiNuovo = 2130903074;
            
            public const int ClientiViewConfigurazioneSchede = 2130903075;
            
            public const int ClientiViewListItem = 2130903076;
            
            /// <summary>
            /// Entry 37; ClientiViewMain_port, just below, is entry 38 and a layout in its own
            /// right.
            /// </summary>
            public const int ClientiViewMain = 2130903077;
            
            /// <summary>
            /// Entry 38 (2130903078 − 2130903040).
            /// </summary>
            public const int ClientiViewMain_port = 2130903078;
            
            public const int ConfigDistintaVersamento = 2130903079;
            
            public const int ConfiguraStampanteBT = 2130903080;
            
            public const int Configurazioni = 2130903081;
            
            public const int ConfigurazioniContent = 2130903082;
            
            public const int ConfigurazioniForm = 2130903083;
            
            public const int ConfigurazioniGruppiListItem = 2130903084;
            
            public const int ConfigurazioniImpostazioniListItem = 2130903085;
            
            public const int ConfigurazioniPreferenzeListItem = 2130903086;
            
            public const int ConfigurazioniTestataListItem = 2130903087;
            
            public const int Contatori = 2130903088;
            
            public const int ContatoriContent = 2130903089;
            
            public const int ContatoriForm = 2130903090;
            
            public const int ContatoriiListItem = 2130903091;
            
            public const int CopiaEasyDocumentoListItem = 2130903092;
            
            public const int CreaDitta = 2130903093;
            
            public const int custom_overlay_popup = 2130903094;
            
            public const int DatiDemoDownload = 2130903095;
            
            public const int device_name = 2130903096;
            
            public const int DistintaVersamentoTagli = 2130903097;
            
            public const int DistintaVersamentoTagliListItem = 2130903098;
            
            public const int DocumentoCheckPicking = 2130903099;
            
            public const int DocumentoCheckPickingListItem = 2130903100;
            
            public const int DocumentoGestione = 2130903101;
            
            public const int DocumentoInputTipoPagamento = 2130903102;
            
            public const int DocumentoMagazzinoRighe = 2130903103;
            
            public const int DocumentoMagazzinoRigheListItem = 2130903104;
            
            public const int DocumentoMenu = 2130903105;
            
            public const int DocumentoMenuListItem = 2130903106;
            
            public const int DocumentoRighe = 2130903107;
            
            public const int DocumentoRigheListItem = 2130903108;
            
            public const int DocumentoTestata = 2130903109;
            
            public const int DocumentoTotali = 2130903110;
            
            public const int download_progress = 2130903111;
            
            public const int DownloadImage = 2130903112;
            
            public const int EasyDocumento = 2130903113;
            
            public const int EasyDocumentoListItem = 2130903114;
            
            public const int ElementiCanvasListItem = 2130903115;
            
            public const int EstrattoConto = 2130903116;
            
            public const int EstrattoContoDialog = 2130903117;
            
            public const int EstrattoContoNew = 2130903118;
            
            public const int EstrattoContoRigheListItem = 2130903119;
            
            public const int FiltriddlListItem = 2130903120;
            
            public const int FineGiornataRimborsi = 2130903121;
            
            public const int FineGiornataRimborsiSpeseListItem = 2130903122;
            
            public const int FirmaPdf = 2130903123;
            
            public const int FunzioniDisabilitate = 2130903124;
            
            public const int FunzioniDisabilitateContent = 2130903125;
            
            public const int FunzioniDisabilitateForm = 2130903126;
            
            public const int FunzioniDisabilitateListItem = 2130903127;
            
            public const int FunzioniModuliStampe = 2130903128;
            
            public const int FunzioniModuliStampeContent = 2130903129;
            
            public const int FunzioniModuliStampeForm = 2130903130;
            
            /// <summary>
            /// Entry 91. GrayScale after the constructor is another layout, 2130903228.
            /// </summary>
            public const int garyscale = 2130903131;
            
            public const int GestioneInvioCloud = 2130903132;
            
            public const int GestioneInvioCloudListItem = 2130903133;
            
            public const int ImageView = 2130903134;
            
            public const int ImageViewBase = 2130903135;
            
            public const int Incassi = 2130903136;
            
            public const int IncassiListItem = 2130903137;
            
            public const int Info = 2130903138;
            
            public const int Inizializza = 2130903139;
            
            public const int InputGriglia = 2130903140;
            
            public const int InputSignaturePad = 2130903141;
            
            public const int KMIniziali = 2130903142;
            
            public const int layout1 = 2130903143;
            
            public const int layout2 = 2130903144;
            
            public const int LetturaEtichetteSpot = 2130903145;
            
            public const int Licenza = 2130903146;
            
            public const int ListaBaseListItem = 2130903147;
            
            public const int ListItem = 2130903148;
            
            public const int ListItemDettaglio = 2130903149;
            
            public const int ListItemMultiline = 2130903150;
            
            /// <summary>
            /// Entry 111. ac_Login (2130903247) is a different layout, and Id.login and Menu.login
            /// are other kinds of resource.
            /// </summary>
            public const int login = 2130903151;
            
            public const int LogTrasmissioni = 2130903152;
            
            public const int Magazzino = 2130903153;
            
            public const int MagazzinoListItem = 2130903154;
            
            public const int Main = 2130903155;
            
            public const int mapview = 2130903156;
            
            public const int menu = 2130903157;
            
            public const int MenuListItem = 2130903158;
            
            public const int ModuliConfig = 2130903159;
            
            public const int ModuliConfigContent = 2130903160;
            
            public const int ModuliConfigForm = 2130903161;
            
            public const int NumericInput = 2130903162;
            
            public const int NumericPicker = 2130903163;
            
            public const int OpzioniConfigurazioni = 2130903164;
            
            public const int Password = 2130903165;
            
            public const int PasswordContent = 2130903166;
            
            public const int PasswordForm = 2130903167;
            
            public const int RicercaArticoli = 2130903168;
            
            public const int RicercaBase = 2130903169;
            
            public const int RicercaCanvas = 2130903170;
            
            public const int RicercaClienti = 2130903171;
            
            public const int RicercaElementiCanvas = 2130903172;
            
            public const int RigheOrdineListItemGroup = 2130903173;
            
            public const int Ripristini = 2130903174;
            
            public const int RipristiniEliminaDocumentiInviati = 2130903175;
            
            public const int RipristiniEliminaIncassiInviati = 2130903176;
            
            public const int RipristiniMenuListItem = 2130903177;
            
            public const int Riservati = 2130903178;
            
            public const int RiservatiListItem = 2130903179;
            
            public const int Ruoli = 2130903180;
            
            public const int RuoliContent = 2130903181;
            
            public const int RuoliForm = 2130903182;
            
            public const int RuoliListItem = 2130903183;
            
            public const int scanwifi = 2130903184;
            
            public const int SegnalazioneCliente = 2130903185;
            
            public const int SpinnerItemMultiline = 2130903186;
            
            public const int SplashScreen = 2130903187;
            
            public const int StampaMagazzino = 2130903188;
            
            public const int StampeChildListItem = 2130903189;
            
            public const int Statistiche = 2130903190;
            
            public const int StatisticheListItem = 2130903191;
            
            public const int StrutturaDettaglio = 2130903192;
            
            public const int template_group_dati_listitem = 2130903193;
            
            public const int template_group_dati_listitem_lista_row = 2130903194;
            
            public const int template_group_listviewdati = 2130903195;
            
            public const int template_group_struct_columns = 2130903196;
            
            public const int template_group_struct_columns_new = 2130903197;
            
            public const int template_group_struct_filtri = 2130903198;
            
            public const int template_group_struct_filtri_new = 2130903199;
            
            public const int template_group_struct_header = 2130903200;
            
            public const int template_group_struct_ordinamenti = 2130903201;
            
            public const int template_group_struct_ordinamenti_new = 2130903202;
            
            public const int template_row_cliente_conf = 2130903203;
            
            public const int ToastDettaglioClienteInFido = 2130903204;
            
            public const int ToastDettaglioClienteOutFidoAvviso = 2130903205;
            
            public const int ToastDettaglioClienteOutFidoBlocco = 2130903206;
            
            public const int Trasmissioni = 2130903207;
            
            public const int TrasmissioniListItem = 2130903208;
            
            public const int Utenti = 2130903209;
            
            public const int UtentiContent = 2130903210;
            
            public const int UtentiForm = 2130903211;
            
            public const int UtentiListItem = 2130903212;
            
            public const int VersamentiIncassi = 2130903213;
            
            public const int VersamentiIncassiListItemChild = 2130903214;
            
            public const int VersamentiIncassiListItemGroup = 2130903215;
            
            public const int vpi__tab = 2130903216;
            
            /// <summary>
            /// Entry 177 (2130903217 − 2130903040), the highest layout id before the constructor.
            /// </summary>
            public const int Vuoto = 2130903217;
            
            /// <summary>
            /// Not run by SetContentView(Resource.Layout.Main) or any other const read, because the
            /// number is built into the call when it is compiled.
            /// </summary>
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so Layout exists only as a container of ids.
            /// </summary>
            private Layout() {
            }
            /// <summary>
            /// Entry 178. It carries on from Vuoto (177); capitalised names come first in this
            /// block, and ac_CambioPassword starts the lower-case ones at 2130903244.
            /// </summary>
            public const int AlertCustomLayout = 2130903218;
            
            public const int ArticoliRicerca = 2130903219;
            
            public const int CellSpinnerDropdownItem = 2130903220;
            
            public const int ChildAnteprimaLayout = 2130903221;
            
            public const int DettaglioArchivio4 = 2130903222;
            
            public const int DettaglioArticolo = 2130903223;
            
            public const int DialogInputGriglia = 2130903224;
            
            public const int DialogParametriRangeDate = 2130903225;
            
            public const int DropDownItemTemplate = 2130903226;
            
            /// <summary>
            /// Entry 187. The name matches a platform widget type, but the value is a layout id
            /// like the others.
            /// </summary>
            public const int EditText = 2130903227;
            
            /// <summary>
            /// Entry 188, not the same layout as garyscale (91).
            /// </summary>
            public const int GrayScale = 2130903228;
            
            public const int InputDocumentoGestionePagamentoLayout = 2130903229;
            
            public const int InputKmIniziali = 2130903230;
            
            public const int ListCell_spinner_single_choice = 2130903231;
            
            public const int MenuDocumentoRow = 2130903232;
            
            public const int MenuItemList = 2130903233;
            
            public const int ModuloConfig = 2130903234;
            
            public const int MyTextView = 2130903235;
            
            public const int RowGenericEasyMagart2 = 2130903236;
            
            public const int SpinnerJustifyAllRight = 2130903237;
            
            public const int SpinnerRow = 2130903238;
            
            public const int Spinner_Item = 2130903239;
            
            public const int Spinner_view_dropdown_o = 2130903240;
            
            public const int Trasmissioni2 = 2130903241;
            
            public const int Utenti_Utenti_form = 2130903242;
            
            public const int VWlv_Listautenti = 2130903243;
            
            /// <summary>
            /// Entry 204, the first lower-case name after the constructor.
            /// </summary>
            public const int ac_CambioPassword = 2130903244;
            
            public const int ac_DistintaVersamento = 2130903245;
            
            public const int ac_EasyDocumento_main = 2130903246;
            
            public const int ac_Login = 2130903247;
            
            public const int ac_Password = 2130903248;
            
            public const int ac_SpinnerLiveView = 2130903249;
            
            public const int ac_Utenti = 2130903250;
            
            public const int ac_canvas_main = 2130903251;
            
            public const int ac_clientinuovo = 2130903252;
            
            public const int ac_configdistinta_versamento = 2130903253;
            
            public const int ac_configura_nuovo_cliente = 2130903254;
            
            public const int ac_documento_righe = 2130903255;
            
            public const int ac_documento_testata = 2130903256;
            
            public const int ac_downloadstampe = 2130903257;
            
            public const int ac_magazzino = 2130903258;
            
            public const int activity_android_clienti_view_configurazione_schede = 2130903259;
            
            public const int anagrafe_list_item8 = 2130903260;
            
            public const int appcustom_spinner_item = 2130903261;
            
            public const int c_opzioniconfigura = 2130903262;
            
            public const int calendar = 2130903263;
            
            public const int canvas_ordine = 2130903264;
            
            public const int canvas_ordine_listitem = 2130903265;
            
            public const int canvas_ordine_listitem_group = 2130903266;
            
            public const int cdt_lv_Single = 2130903267;
            
            public const int config_distinta_row_layout = 2130903268;
            
            public const int context_content_frame = 2130903269;
            
            public const int correction_layout = 2130903270;
            
            public const int customBackground = 2130903271;
            
            public const int dialogo_pick = 2130903272;
            
            public const int dialogo_qta = 2130903273;
            
            public const int editorelementart = 2130903274;
            
            public const int elimina_documenti_inviati_layout = 2130903275;
            
            public const int elimina_incassi_inviati_layout = 2130903276;
            
            public const int expandiale_list_view_titolo = 2130903277;
            
            public const int fgUtentiformPassword = 2130903278;
            
            /// <summary>
            /// Entry 239. Id.formModuloConfig (2131494212) is a view id of the same name.
            /// </summary>
            public const int formModuloConfig = 2130903279;
            
            public const int form_assegnacodiciditta = 2130903280;
            
            public const int generic_menu = 2130903281;
            
            public const int generic_menurow = 2130903282;
            
            public const int gridview_rowlayout = 2130903283;
            
            public const int inizializza = 2130903284;
            
            public const int input_articolo = 2130903285;
            
            public const int item_configurazione_schede_colonne_add = 2130903286;
            
            public const int item_configurazione_schede_colonne_mod = 2130903287;
            
            public const int item_configurazione_schede_filtro_add = 2130903288;
            
            public const int item_configurazione_schede_filtro_mod = 2130903289;
            
            public const int item_configurazione_schede_headergroup = 2130903290;
            
            public const int item_configurazione_schede_ordine_add = 2130903291;
            
            public const int item_configurazione_schede_ordine_mod = 2130903292;
            
            public const int itemconfigurazionigruppi = 2130903293;
            
            public const int itemconfigurazioniimpostazioni = 2130903294;
            
            public const int itemconfigurazionisep = 2130903295;
            
            public const int itemconfigurazionisw = 2130903296;
            
            public const int itemopzioniconfiguracheckboestese = 2130903297;
            
            public const int itemopzioniconfiguraimpostazioni = 2130903298;
            
            public const int itemscazdeze = 2130903299;
            
            public const int la_DownloadImage = 2130903300;
            
            public const int layout_funzioni_disabilitare_content = 2130903301;
            
            public const int layout_ruoli_list = 2130903302;
            
            public const int layout_ruoli_record = 2130903303;
            
            public const int layoutconfigurazioni = 2130903304;
            
            public const int list_item = 2130903305;
            
            public const int lista_canvas_articoli = 2130903306;
            
            public const int lista_canvas_articoli_singoli = 2130903307;
            
            public const int lista_ditte_item = 2130903308;
            
            public const int listview_item_canvas = 2130903309;
            
            public const int listview_singola_riga = 2130903310;
            
            public const int manager_distinta_versamento_row = 2130903311;
            
            public const int menu_spinner_item = 2130903312;
            
            public const int report_finegiornata_layout_childitem = 2130903313;
            
            public const int riga_check_picking = 2130903314;
            
            public const int riga_documento = 2130903315;
            
            public const int row_anagrafica_campi = 2130903316;
            
            public const int ruoli_item_funzioni_disabilitare = 2130903317;
            
            public const int sep_list = 2130903318;
            
            public const int spinner_2px_item = 2130903319;
            
            public const int spinner_dropdownufficiale = 2130903320;
            
            public const int spinner_item = 2130903321;
            
            public const int splash = 2130903322;
            
            public const int stampamail = 2130903323;
            
            public const int support_simple_spinner_dropdown_item = 2130903324;
            
            public const int trasmissioneDati = 2130903325;
            
            public const int view_input_articolo = 2130903326;
            
            /// <summary>
            /// Entry 287 (2130903327 − 2130903040), the highest layout id.
            /// </summary>
            public const int wgt_toolbar_input_articolo = 2130903327;
            
        }
        
        /// <summary>
        ///  Contiene gli attributi di menu
        /// </summary>
        public class Menu {
            
            /// <summary>
            /// Menu ids: 2131427328 is 0x7F0B0000, so this is entry 0. Values rise with the names,
            /// ignoring case, up to menu_vuoto at entry 34. A menu id is what MenuInflater.Inflate
            /// takes.
            /// </summary>
            public const int menu_canvasinput = 2131427328;
            
            public const int menu_cliente = 2131427329;
            
            public const int menu_clienti_view = 2131427330;
            
            public const int menu_clienti_view_configurazione_schede = 2131427331;
            
            public const int menu_distinta_versamento = 2131427332;
            
            public const int menu_documento_check_picking = 2131427333;
            
            public const int menu_downloaddatidittademo = 2131427334;
            
            /// <summary>
            /// Entry 7 (2131427335 − 2131427328). The capital E does not move it out of place: it
            /// sits between menu_downloaddatidittademo (6) and menu_estratto_conto (8).
            /// </summary>
            public const int menu_EasyDocumento = 2131427335;
            
            public const int menu_estratto_conto = 2131427336;
            
            public const int menu_fine_giornata_rimborsi = 2131427337;
            
            public const int menu_firmapdf = 2131427338;
            
            public const int menu_gestione_documento = 2131427339;
            
            public const int menu_gestioneinviocloud = 2131427340;
            
            public const int menu_incassi = 2131427341;
            
            public const int menu_inizializza = 2131427342;
            
            public const int menu_lettura_etichette_spot = 2131427343;
            
            /// <summary>
            /// Entry 16. menu_login_small (17) and login, after the constructor (48), are separate
            /// menus.
            /// </summary>
            public const int menu_login = 2131427344;
            
            public const int menu_login_small = 2131427345;
            
            public const int menu_magazzino = 2131427346;
            
            public const int menu_magazzino_righe = 2131427347;
            
            public const int menu_mappa = 2131427348;
            
            /// <summary>
            /// Entry 21. Menu.menu (2131427380) is a different menu; its name has no prefix.
            /// </summary>
            public const int menu_menu = 2131427349;
            
            public const int menu_reportfinegiornata = 2131427350;
            
            public const int menu_ricercaarticoli = 2131427351;
            
            public const int menu_ricercacanvas = 2131427352;
            
            public const int menu_ricercacliente = 2131427353;
            
            public const int menu_righedocumento = 2131427354;
            
            public const int menu_stampa_magazzino = 2131427355;
            
            public const int menu_stampe = 2131427356;
            
            public const int menu_standard = 2131427357;
            
            public const int menu_standard_nd = 2131427358;
            
            public const int menu_statistiche = 2131427359;
            
            public const int menu_trasmissioni = 2131427360;
            
            public const int menu_versamentiincassi = 2131427361;
            
            /// <summary>
            /// Entry 34 (2131427362 − 2131427328), the highest menu id before the constructor.
            /// </summary>
            public const int menu_vuoto = 2131427362;
            
            /// <summary>
            /// Menu holds only consts, so inflating with Resource.Menu.x never initialises the type
            /// and never gets here.
            /// </summary>
            static Menu() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so Menu cannot be instantiated from outside.
            /// </summary>
            private Menu() {
            }
            /// <summary>
            /// Entry 35. It carries on from menu_vuoto (34), with capitalised names first in this
            /// block.
            /// </summary>
            public const int CanvasOrdineMenu = 2131427363;
            
            public const int M_CANVAS = 2131427364;
            
            public const int ScansionaDispositiviMenu = 2131427365;
            
            public const int ac_appsrelatededit = 2131427366;
            
            public const int ac_configdistintaversamento_menu = 2131427367;
            
            public const int ac_downloadbackup_action = 2131427368;
            
            public const int acellidoc = 2131427369;
            
            public const int act_menu = 2131427370;
            
            public const int activity_documento_righe_option_menu = 2131427371;
            
            public const int activity_form_utenti = 2131427372;
            
            public const int creadittamenu = 2131427373;
            
            public const int docmenu = 2131427374;
            
            public const int finegiornatamenu = 2131427375;
            
            /// <summary>
            /// Entry 48. Layout.login (2130903151) and Id.login (2131493606) share the name in
            /// other classes.
            /// </summary>
            public const int login = 2131427376;
            
            public const int logonmenu = 2131427377;
            
            public const int logonmenu_smartphone = 2131427378;
            
            public const int me_explore_download = 2131427379;
            
            /// <summary>
            /// Entry 52, not the same as menu_menu (21).
            /// </summary>
            public const int menu = 2131427380;
            
            public const int menu_DistintaVersamento_Sopra = 2131427381;
            
            public const int menu_Trasmissioni = 2131427382;
            
            public const int menu_dettaglio = 2131427383;
            
            public const int menu_documento_testata = 2131427384;
            
            /// <summary>
            /// Entry 57. Id.menu_esci (2131494384) is a view id with the same name.
            /// </summary>
            public const int menu_esci = 2131427385;
            
            public const int menu_info = 2131427386;
            
            public const int menu_moduli_config = 2131427387;
            
            public const int menu_salva = 2131427388;
            
            public const int menu_salva_esci = 2131427389;
            
            public const int menu_toolbar = 2131427390;
            
            /// <summary>
            /// Entry 63 (2131427391 − 2131427328), the highest menu id.
            /// </summary>
            public const int tab_menu = 2131427391;
            
        }
        
        /// <summary>
        ///  Contiene gli attributi di string
        /// </summary>
        public class String {
            
            /// <summary>
            /// String ids: 2131165184 is 0x7F070000, so the entry is value − 2131165184, and this
            /// one is entry 340. The listing is alphabetical and the values are not in order:
            /// app_name, listed well below, holds entry 0. The text behind an id is read with
            /// GetString.
            /// </summary>
            public const int VisualizzaPreferiti = 2131165524;
            
            /// <summary>
            /// Entry 341, the highest string id before the constructor.
            /// </summary>
            public const int VisualizzaReportFineGiornata = 2131165525;
            
            /// <summary>
            /// Entry 339. VisualizzaTutti, VisualizzaPreferiti and VisualizzaReportFineGiornata
            /// hold 339, 340 and 341, in that order.
            /// </summary>
            public const int VisualizzaTutti = 2131165523;
            
            /// <summary>
            /// Entry 47.
            /// </summary>
            public const int ac_EasyDocumento_label = 2131165231;
            
            public const int ac_archivi_label = 2131165205;
            
            public const int ac_articolidisponibiliricerca_label = 2131165221;
            
            public const int ac_articolifrequentiricerca_label = 2131165217;
            
            public const int ac_articolilistiniricerca_label = 2131165219;
            
            public const int ac_articolioffertericerca_label = 2131165218;
            
            public const int ac_articolireferenzericerca_label = 2131165220;
            
            public const int ac_articoliresi_label = 2131165222;
            
            public const int ac_articoliricerca_label = 2131165216;
            
            public const int ac_assegnacodiciditta_label = 2131165192;
            
            public const int ac_associastampantebluetooth_label = 2131165210;
            
            public const int ac_backup_label = 2131165213;
            
            public const int ac_cambiopassword_label = 2131165187;
            
            public const int ac_canvas_ordine_label = 2131165235;
            
            public const int ac_canvasricerca_label = 2131165223;
            
            public const int ac_clientinuovo_label = 2131165188;
            
            public const int ac_clientiricerca_label = 2131165215;
            
            public const int ac_clientivariazione_label = 2131165189;
            
            public const int ac_configurastampantebt_label = 2131165234;
            
            public const int ac_configurazioni_label = 2131165202;
            
            public const int ac_contatori_label = 2131165228;
            
            public const int ac_creaditta_label = 2131165195;
            
            public const int ac_documento_righe_label = 2131165225;
            
            public const int ac_documento_testata_label = 2131165226;
            
            public const int ac_downloaddatidemo_label = 2131165206;
            
            public const int ac_downloadimage_label = 2131165214;
            
            public const int ac_downloadstampe_label = 2131165207;
            
            public const int ac_downloadstampepersonalizzate_label = 2131165208;
            
            public const int ac_estratto_conto_label = 2131165227;
            
            public const int ac_funzionidisabilitate_label = 2131165201;
            
            public const int ac_funzionimoduistampe_label = 2131165211;
            
            public const int ac_incassi_label = 2131165212;
            
            public const int ac_info_label = 2131165204;
            
            public const int ac_inizializza_label = 2131165190;
            
            public const int ac_licenza_label = 2131165203;
            
            /// <summary>
            /// Entry 2 (2131165186 − 2131165184).
            /// </summary>
            public const int ac_login_label = 2131165186;
            
            public const int ac_magazzino_label = 2131165229;
            
            public const int ac_menu_documento_label = 2131165224;
            
            public const int ac_menu_label = 2131165191;
            
            public const int ac_moduliConfig_label = 2131165209;
            
            public const int ac_opzioniconfigura_label = 2131165236;
            
            public const int ac_password_label = 2131165198;
            
            public const int ac_report_finegiornata_label = 2131165233;
            
            public const int ac_ruoli_label = 2131165199;
            
            public const int ac_ruolo_label = 2131165200;
            
            public const int ac_segnalazionecliente_label = 2131165238;
            
            public const int ac_stampa_magazzino_label = 2131165237;
            
            public const int ac_stampe_label = 2131165232;
            
            public const int ac_statistiche_label = 2131165230;
            
            public const int ac_utente_label = 2131165197;
            
            public const int ac_utenti_label = 2131165196;
            
            public const int ac_versamenti_incassi_label = 2131165239;
            
            /// <summary>
            /// Entry 0: 2131165184 is the type base. app_name_short is entry 1.
            /// </summary>
            public const int app_name = 2131165184;
            
            /// <summary>
            /// Entry 1.
            /// </summary>
            public const int app_name_short = 2131165185;
            
            public const int barcodemaskfissi_prompt = 2131165240;
            
            public const int barcoderepbcclasse_prompt = 2131165241;
            
            public const int causali_prompt = 2131165250;
            
            public const int cessionario_prompt = 2131165248;
            
            public const int ditte_prompt = 2131165243;
            
            public const int documento_prompt = 2131165246;
            
            public const int esenzioneiva_prompt = 2131165262;
            
            public const int formatomodulo_prompt = 2131165257;
            
            public const int gruppi_prompt = 2131165254;
            
            public const int inviodati_prompt = 2131165251;
            
            public const int macchinario_prompt = 2131165249;
            
            /// <summary>
            /// Entry 271. Each menuXxxT/menuXxxV pair here sits side by side with the V id one
            /// lower: menuArchiviV is 2131165454 and menuArchiviT is 2131165455.
            /// </summary>
            public const int menuArchiviT = 2131165455;
            
            /// <summary>
            /// Entry 270, one below menuArchiviT.
            /// </summary>
            public const int menuArchiviV = 2131165454;
            
            public const int menuArticoliBaseT = 2131165439;
            
            public const int menuArticoliBaseV = 2131165438;
            
            public const int menuArticoliFrequentiT = 2131165441;
            
            public const int menuArticoliFrequentiV = 2131165440;
            
            public const int menuArticoliOfferteT = 2131165443;
            
            public const int menuArticoliOfferteV = 2131165442;
            
            public const int menuArticoliReferenzeT = 2131165445;
            
            public const int menuArticoliReferenzeV = 2131165444;
            
            public const int menuAssegnaCodiciDittaT = 2131165497;
            
            public const int menuAssegnaCodiciDittaV = 2131165496;
            
            public const int menuAssociaStampanteBluetoothT = 2131165509;
            
            public const int menuAssociaStampanteBluetoothV = 2131165508;
            
            public const int menuBackupT = 2131165515;
            
            public const int menuBackupV = 2131165514;
            
            /// <summary>
            /// Entry 253. menuClientiBaseV is 252, and menuDocumentoNuovoV/T (248, 249) are the
            /// lowest pair.
            /// </summary>
            public const int menuClientiBaseT = 2131165437;
            
            public const int menuClientiBaseV = 2131165436;
            
            public const int menuConfiguraT = 2131165499;
            
            public const int menuConfiguraV = 2131165498;
            
            public const int menuConfigurazioneDistintaVersamentoT = 2131165507;
            
            public const int menuConfigurazioneDistintaVersamentoV = 2131165506;
            
            public const int menuContatoriT = 2131165453;
            
            public const int menuContatoriV = 2131165452;
            
            public const int menuCreaDittaT = 2131165495;
            
            public const int menuCreaDittaV = 2131165494;
            
            public const int menuDistintaVersamentoT = 2131165481;
            
            public const int menuDistintaVersamentoV = 2131165480;
            
            public const int menuDocumentoFastT = 2131165473;
            
            public const int menuDocumentoFastV = 2131165472;
            
            public const int menuDocumentoGeoT = 2131165459;
            
            public const int menuDocumentoGeoV = 2131165458;
            
            public const int menuDocumentoInfoT = 2131165457;
            
            public const int menuDocumentoInfoV = 2131165456;
            
            public const int menuDocumentoModificaT = 2131165435;
            
            public const int menuDocumentoModificaV = 2131165434;
            
            public const int menuDocumentoNuovoT = 2131165433;
            
            /// <summary>
            /// Entry 248, the lowest of the menu pairs.
            /// </summary>
            public const int menuDocumentoNuovoV = 2131165432;
            
            public const int menuDocumentoPreT = 2131165475;
            
            public const int menuDocumentoPreV = 2131165474;
            
            public const int menuDocumentoTrasmissioniT = 2131165449;
            
            public const int menuDocumentoTrasmissioniV = 2131165448;
            
            public const int menuDownloadImageT = 2131165517;
            
            public const int menuDownloadImageV = 2131165516;
            
            public const int menuDownloadReportPersT = 2131165479;
            
            public const int menuDownloadReportPersV = 2131165478;
            
            public const int menuFineGiornataRiborsiT = 2131165465;
            
            public const int menuFineGiornataRiborsiV = 2131165464;
            
            public const int menuFunzioniModuliStampeT = 2131165503;
            
            public const int menuFunzioniModuliStampeV = 2131165502;
            
            public const int menuGestioneInvioCloudT = 2131165451;
            
            public const int menuGestioneInvioCloudV = 2131165450;
            
            public const int menuIncassiT = 2131165511;
            
            public const int menuIncassiV = 2131165510;
            
            public const int menuInizioGiornataRimborsiT = 2131165467;
            
            public const int menuInizioGiornataRimborsiV = 2131165466;
            
            public const int menuLetturaEtichetteSpotT = 2131165469;
            
            public const int menuLetturaEtichetteSpotV = 2131165468;
            
            public const int menuLogtrasmissioniT = 2131165485;
            
            public const int menuLogtrasmissioniV = 2131165484;
            
            public const int menuMagazzinoStampaT = 2131165463;
            
            public const int menuMagazzinoStampaV = 2131165462;
            
            public const int menuMagazzinoT = 2131165461;
            
            public const int menuMagazzinoV = 2131165460;
            
            public const int menuModuliConfigT = 2131165501;
            
            public const int menuModuliConfigV = 2131165500;
            
            public const int menuNuovoClienteT = 2131165519;
            
            public const int menuNuovoClienteV = 2131165518;
            
            public const int menuPasswordT = 2131165493;
            
            public const int menuPasswordV = 2131165492;
            
            public const int menuRipristiniT = 2131165483;
            
            public const int menuRipristiniV = 2131165482;
            
            public const int menuRiservatiT = 2131165447;
            
            public const int menuRiservatiV = 2131165446;
            
            public const int menuStampeFineGiornataT = 2131165505;
            
            public const int menuStampeFineGiornataV = 2131165504;
            
            public const int menuStampeT = 2131165477;
            
            public const int menuStampeV = 2131165476;
            
            public const int menuStatisticheT = 2131165471;
            
            public const int menuStatisticheV = 2131165470;
            
            public const int menuUtentiFunzioniT = 2131165489;
            
            public const int menuUtentiFunzioniV = 2131165488;
            
            public const int menuUtentiRuoliT = 2131165487;
            
            public const int menuUtentiRuoliV = 2131165486;
            
            public const int menuUtentiT = 2131165491;
            
            public const int menuUtentiV = 2131165490;
            
            public const int menuVersamentiT = 2131165513;
            
            /// <summary>
            /// Entry 328. With menuVersamentiT at 329 it is the highest T/V pair before the
            /// menuNuovoCliente pair (334, 335).
            /// </summary>
            public const int menuVersamentiV = 2131165512;
            
            public const int moduli_prompt = 2131165245;
            
            /// <summary>
            /// Entry 10; singoloincasso is entry 9.
            /// </summary>
            public const int multiincasso = 2131165194;
            
            public const int none_found = 2131165521;
            
            public const int ordinamento_prompt = 2131165255;
            
            public const int pagamento_prompt = 2131165247;
            
            public const int ricezionearchivi_prompt = 2131165252;
            
            public const int ruoli_prompt = 2131165244;
            
            public const int scanning = 2131165522;
            
            public const int select_device = 2131165520;
            
            public const int singoloincasso = 2131165193;
            
            public const int tabellasconti_prompt = 2131165260;
            
            public const int tipo_consegna_prompt = 2131165242;
            
            public const int tipo_filtro_prompt = 2131165256;
            
            public const int tipohost_prompt = 2131165253;
            
            public const int tipostampante_prompt = 2131165259;
            
            public const int tipovalorizzazione_prompt = 2131165261;
            
            /// <summary>
            /// Entry 162. The txt fields hold entries 162 to 247 and the xml fields entries 79 to
            /// 161. Each txtXxx and its xmlXxx twin sit in separate blocks, for example txtAlias
            /// 2131165346 and xmlAlias 2131165277.
            /// </summary>
            public const int txtAlias = 2131165346;
            
            public const int txtAliquote = 2131165347;
            
            public const int txtAnagrafe = 2131165348;
            
            public const int txtAnagrafeArchivio = 2131165349;
            
            public const int txtAnagrafePers = 2131165406;
            
            public const int txtArt3060 = 2131165417;
            
            public const int txtArticoliNonVendibili = 2131165351;
            
            public const int txtArticoliSbloccati = 2131165350;
            
            public const int txtArticoliScontoNaturaBloccati = 2131165426;
            
            public const int txtBlackList = 2131165353;
            
            public const int txtCampagna = 2131165354;
            
            public const int txtCanvas = 2131165356;
            
            public const int txtCanvasElemento = 2131165358;
            
            public const int txtCanvasGruppo = 2131165357;
            
            public const int txtCanvasGruppoCliente = 2131165414;
            
            public const int txtCaratteristiche = 2131165359;
            
            public const int txtCaratteristicheArticoli = 2131165360;
            
            public const int txtCauCliGru = 2131165361;
            
            public const int txtCessionari = 2131165362;
            
            public const int txtConfigRepBC = 2131165400;
            
            public const int txtConfigurazione = 2131165418;
            
            public const int txtCucinaPrevalente = 2131165420;
            
            public const int txtDescOmaggi = 2131165363;
            
            public const int txtDisponibile = 2131165366;
            
            public const int txtDistintaVersamento = 2131165367;
            
            public const int txtDocArt = 2131165365;
            
            public const int txtDocCopie = 2131165415;
            
            public const int txtDocana = 2131165364;
            
            public const int txtFasciaPrezzo = 2131165421;
            
            public const int txtFido = 2131165405;
            
            public const int txtFrequenti = 2131165368;
            
            public const int txtFunzioniModuliStampe = 2131165404;
            
            public const int txtGGRitPag = 2131165419;
            
            public const int txtGiacSede = 2131165407;
            
            public const int txtGruppo = 2131165369;
            
            public const int txtGruppoVarianti = 2131165370;
            
            public const int txtIncassi = 2131165371;
            
            public const int txtIntegrazione = 2131165410;
            
            public const int txtIntegrazioneBox = 2131165411;
            
            public const int txtIntegrazioneDocana = 2131165412;
            
            public const int txtIntegrazioneMagart = 2131165413;
            
            public const int txtIvaRidotta = 2131165372;
            
            public const int txtIvaSc = 2131165373;
            
            public const int txtListConf = 2131165374;
            
            public const int txtListeVol = 2131165375;
            
            public const int txtListini = 2131165376;
            
            public const int txtListiniBaseAValidita = 2131165427;
            
            public const int txtMacchinario = 2131165377;
            
            public const int txtMagSede = 2131165408;
            
            public const int txtMagart = 2131165378;
            
            public const int txtMagazzino = 2131165379;
            
            public const int txtMaggrp = 2131165380;
            
            public const int txtMaxQtaVendibile = 2131165381;
            
            public const int txtModuliConfig = 2131165403;
            
            public const int txtMonteOmaggio = 2131165409;
            
            public const int txtNoteAgente = 2131165382;
            
            public const int txtNoteCli = 2131165383;
            
            public const int txtNoteCliArt = 2131165384;
            
            public const int txtNoteCon = 2131165385;
            
            public const int txtObiettivo = 2131165386;
            
            public const int txtOfferte = 2131165387;
            
            public const int txtPagSpese = 2131165391;
            
            public const int txtPagUltimaFat = 2131165390;
            
            public const int txtPagXArt = 2131165389;
            
            public const int txtPagament = 2131165388;
            
            public const int txtPreDocumento = 2131165392;
            
            public const int txtProGru1Gru2 = 2131165394;
            
            public const int txtProdAlt = 2131165393;
            
            public const int txtProdBlocc = 2131165416;
            
            public const int txtQtrscamp = 2131165355;
            
            public const int txtReferenze = 2131165395;
            
            public const int txtRepBC = 2131165401;
            
            public const int txtRiassegnaSconti = 2131165352;
            
            public const int txtRiservati = 2131165430;
            
            public const int txtScadenze = 2131165396;
            
            public const int txtSchedaArticolo = 2131165398;
            
            public const int txtSconti = 2131165397;
            
            public const int txtScontoPerLotto = 2131165429;
            
            public const int txtStorico = 2131165399;
            
            public const int txtTipiConsegna = 2131165428;
            
            public const int txtTipiPagamento = 2131165425;
            
            public const int txtTipoSegnalazioneLogistica = 2131165423;
            
            public const int txtTipoSegnalazioneProdotto = 2131165424;
            
            public const int txtTipologiaLocale = 2131165422;
            
            public const int txtUmultexdo = 2131165431;
            
            public const int txtVarianti = 2131165402;
            
            public const int varianti_prompt = 2131165258;
            
            /// <summary>
            /// Entry 93 (2131165277 − 2131165184).
            /// </summary>
            public const int xmlAlias = 2131165277;
            
            public const int xmlAliquote = 2131165278;
            
            public const int xmlAnagrafe = 2131165279;
            
            public const int xmlAnagrafeArchivio = 2131165280;
            
            public const int xmlArticoliNonVendibili = 2131165282;
            
            public const int xmlArticoliSbloccati = 2131165281;
            
            public const int xmlArticoliScontoNaturaBloccati = 2131165345;
            
            public const int xmlBlackList = 2131165284;
            
            public const int xmlCanvas = 2131165285;
            
            public const int xmlCanvasElemento = 2131165287;
            
            public const int xmlCanvasGruppo = 2131165286;
            
            public const int xmlCauCliGru = 2131165288;
            
            public const int xmlCessionari = 2131165289;
            
            public const int xmlConfAnagrafe = 2131165341;
            
            public const int xmlConfAnagrafeImport = 2131165342;
            
            public const int xmlConfig = 2131165268;
            
            public const int xmlConfigDistintaVersamento = 2131165269;
            
            public const int xmlConfigRepBC = 2131165327;
            
            public const int xmlConfigUtente = 2131165276;
            
            public const int xmlConfigurazioneMenu = 2131165334;
            
            public const int xmlCucinaPrevalente = 2131165335;
            
            public const int xmlDescOmaggi = 2131165290;
            
            public const int xmlDisponibile = 2131165292;
            
            public const int xmlDistintaVersamento = 2131165293;
            
            /// <summary>
            /// Entry 79, the lowest of the xml strings; xmlUtenti (80) and xmlUtentiRuoli (81)
            /// follow.
            /// </summary>
            public const int xmlDitte = 2131165263;
            
            public const int xmlDocArt = 2131165294;
            
            public const int xmlDocana = 2131165291;
            
            public const int xmlFasciaPrezzo = 2131165336;
            
            public const int xmlFineGiornata = 2131165295;
            
            public const int xmlFrequenti = 2131165296;
            
            public const int xmlFunzioniModuliStampe = 2131165331;
            
            public const int xmlFunzioniModuliStampeImport = 2131165344;
            
            public const int xmlGridDec = 2131165271;
            
            public const int xmlGridDocumenti = 2131165270;
            
            public const int xmlGruppo = 2131165297;
            
            public const int xmlGruppoVarianti = 2131165298;
            
            public const int xmlIncassi = 2131165299;
            
            public const int xmlIvaRidotta = 2131165300;
            
            public const int xmlIvaSc = 2131165301;
            
            public const int xmlListConf = 2131165302;
            
            public const int xmlListDettaglio = 2131165275;
            
            public const int xmlListeVol = 2131165303;
            
            public const int xmlListini = 2131165304;
            
            public const int xmlMacchinario = 2131165305;
            
            public const int xmlMagart = 2131165306;
            
            public const int xmlMagazzino = 2131165307;
            
            public const int xmlMaggrp = 2131165308;
            
            public const int xmlMaxQtaVendibile = 2131165309;
            
            public const int xmlModuliConfig = 2131165330;
            
            public const int xmlModuliConfigImport = 2131165343;
            
            public const int xmlNoteAgente = 2131165310;
            
            public const int xmlNoteCli = 2131165311;
            
            public const int xmlNoteCliArt = 2131165312;
            
            public const int xmlNoteCon = 2131165313;
            
            public const int xmlOfferte = 2131165314;
            
            public const int xmlPagSpese = 2131165318;
            
            public const int xmlPagUltimaFat = 2131165317;
            
            public const int xmlPagXArt = 2131165316;
            
            public const int xmlPagament = 2131165315;
            
            public const int xmlPreDocumento = 2131165319;
            
            public const int xmlProGru1Gru2 = 2131165321;
            
            public const int xmlProdAlt = 2131165320;
            
            public const int xmlReferenze = 2131165322;
            
            public const int xmlRepBC = 2131165328;
            
            public const int xmlReportFineGiornata = 2131165333;
            
            public const int xmlReportPreferiti = 2131165332;
            
            public const int xmlRiassegnaSconti = 2131165283;
            
            public const int xmlScadenze = 2131165323;
            
            public const int xmlSchedaArticolo = 2131165325;
            
            public const int xmlSconti = 2131165324;
            
            public const int xmlStampanteDef = 2131165273;
            
            public const int xmlStampanti = 2131165274;
            
            public const int xmlStampe = 2131165272;
            
            public const int xmlStorico = 2131165326;
            
            public const int xmlTipiPagamento = 2131165340;
            
            public const int xmlTipoSegnalazioneLogistica = 2131165338;
            
            public const int xmlTipoSegnalazioneProdotto = 2131165339;
            
            public const int xmlTipologiaLocale = 2131165337;
            
            public const int xmlUtenti = 2131165264;
            
            public const int xmlUtentiFunzioni = 2131165266;
            
            public const int xmlUtentiFunzioniDisabilitate = 2131165267;
            
            public const int xmlUtentiRuoli = 2131165265;
            
            public const int xmlVarianti = 2131165329;
            
            /// <summary>
            /// Like the other resource classes, String exposes only consts, so a
            /// GetString(Resource.String.x) call carries the number inline and does not initialise
            /// String.
            /// </summary>
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so String is used only as Resource.String.name. Being nested, it hides
            /// System.String inside Resource, where the keyword string still means System.String.
            /// </summary>
            private String() {
            }
            /// <summary>
            /// Entry 342. It carries on from VisualizzaReportFineGiornata (341), and from here the
            /// values rise with the names, capitals first.
            /// </summary>
            public const int DBModuliConfigXML = 2131165526;
            
            public const int FILE_ALIAS_XML = 2131165527;
            
            public const int FILE_ALIQUOTE_XML = 2131165528;
            
            public const int FILE_ANAGRAFE_ARCHIVIO_XML = 2131165529;
            
            public const int FILE_ANAGRAFE_XML = 2131165530;
            
            public const int FILE_GRUPPOVARIANTI_XML = 2131165531;
            
            public const int FILE_GRUPPO_XML = 2131165532;
            
            public const int FILE_INCASSI_XML = 2131165533;
            
            public const int FILE_MAGART_XML = 2131165534;
            
            public const int FILE_MAGAZZINO_XML = 2131165535;
            
            public const int FILE_PREDOCUMENTO = 2131165536;
            
            public const int FILE_PROGRU1GRU2_XML = 2131165537;
            
            public const int FILE_SCADENZE = 2131165538;
            
            public const int FILE_VARIANTI_XML = 2131165539;
            
            public const int FileConfigurazioni = 2131165540;
            
            public const int FileFINEGIORNATEALL = 2131165541;
            
            public const int FilePath_DATA_CodiciDitte = 2131165542;
            
            public const int FileUSERS = 2131165543;
            
            public const int FileUtenti = 2131165544;
            
            public const int FileXMLART3060TXT = 2131165545;
            
            public const int FileXMLAliquote = 2131165546;
            
            public const int FileXMLAliquoteTXT = 2131165547;
            
            public const int FileXMLAnagrafePersonalizzatiTXT = 2131165548;
            
            public const int FileXMLAnagrafica = 2131165549;
            
            public const int FileXMLAnagraficaArchivio = 2131165550;
            
            public const int FileXMLAnagraficaArchivioTXT = 2131165551;
            
            public const int FileXMLAnagraficaTXT = 2131165552;
            
            public const int FileXMLArticoli = 2131165553;
            
            public const int FileXMLArticoliNonVendibili = 2131165554;
            
            public const int FileXMLArticoliNonVendibiliTXT = 2131165555;
            
            public const int FileXMLArticoliSbloccati = 2131165556;
            
            public const int FileXMLArticoliSbloccatiTXT = 2131165557;
            
            public const int FileXMLArticoliScontoNaturaBloccati = 2131165558;
            
            public const int FileXMLArticoliScontoNaturaBloccatiTXT = 2131165559;
            
            public const int FileXMLArticoliTXT = 2131165560;
            
            public const int FileXMLCAMPAGNATXT = 2131165561;
            
            public const int FileXMLCANVASGRUPPOCLIENTETXT = 2131165562;
            
            public const int FileXMLCONF_ANAGRAFE = 2131165563;
            
            public const int FileXMLCanvas = 2131165564;
            
            public const int FileXMLCanvasElemento = 2131165565;
            
            public const int FileXMLCanvasElementoTXT = 2131165566;
            
            public const int FileXMLCanvasGruppo = 2131165567;
            
            public const int FileXMLCanvasGruppoTXT = 2131165568;
            
            public const int FileXMLCanvasTXT = 2131165569;
            
            public const int FileXMLCaratteristicheArticoliTXT = 2131165570;
            
            public const int FileXMLCaratteristicheTXT = 2131165571;
            
            public const int FileXMLCauCliGru = 2131165572;
            
            public const int FileXMLCauCliGruTXT = 2131165573;
            
            public const int FileXMLCessionari = 2131165574;
            
            public const int FileXMLCessionariTXT = 2131165575;
            
            public const int FileXMLCodiciDitte = 2131165576;
            
            public const int FileXMLConfMenu = 2131165577;
            
            public const int FileXMLConfig = 2131165578;
            
            public const int FileXMLConfigDistintaVersamento = 2131165579;
            
            public const int FileXMLConfigRepBC = 2131165580;
            
            public const int FileXMLConfigRepBCTXT = 2131165581;
            
            public const int FileXMLConfigUtenti = 2131165582;
            
            public const int FileXMLCucinaPrevalente = 2131165583;
            
            public const int FileXMLCucinaPrevalenteTXT = 2131165584;
            
            public const int FileXMLDOCCOPIETXT = 2131165585;
            
            public const int FileXMLDescOmaggi = 2131165586;
            
            public const int FileXMLDescOmaggiTXT = 2131165587;
            
            public const int FileXMLDisponibile = 2131165588;
            
            public const int FileXMLDisponibileTXT = 2131165589;
            
            public const int FileXMLDistintaVersamento = 2131165590;
            
            public const int FileXMLDistintaVersamentoTXT = 2131165591;
            
            public const int FileXMLDocArt = 2131165592;
            
            public const int FileXMLDocArtTXT = 2131165593;
            
            public const int FileXMLDocana = 2131165594;
            
            public const int FileXMLDocanaTXT = 2131165595;
            
            public const int FileXMLFasciaPrezzo = 2131165596;
            
            public const int FileXMLFasciaPrezzoTXT = 2131165597;
            
            public const int FileXMLFido = 2131165598;
            
            public const int FileXMLFinegiornataTestata = 2131165599;
            
            public const int FileXMLFrequenti = 2131165600;
            
            public const int FileXMLFrequentiTXT = 2131165601;
            
            public const int FileXMLGGRITPAGTXT = 2131165602;
            
            public const int FileXMLGIACSEDETXT = 2131165603;
            
            public const int FileXMLGridDocumenti = 2131165604;
            
            public const int FileXMLGridEC = 2131165605;
            
            public const int FileXMLGruppo = 2131165606;
            
            public const int FileXMLGruppoTXT = 2131165607;
            
            public const int FileXMLGruppoVarianti = 2131165608;
            
            public const int FileXMLGruppoVariantiTXT = 2131165609;
            
            public const int FileXMLINTEGRAZIONEBOXTXT = 2131165610;
            
            public const int FileXMLINTEGRAZIONEDOCANATXT = 2131165611;
            
            public const int FileXMLINTEGRAZIONEMAGARTTXT = 2131165612;
            
            public const int FileXMLINTEGRAZIONETXT = 2131165613;
            
            public const int FileXMLIvaRidotta = 2131165614;
            
            public const int FileXMLIvaRidottaTXT = 2131165615;
            
            public const int FileXMLIvaSc = 2131165616;
            
            public const int FileXMLIvaScTXT = 2131165617;
            
            public const int FileXMLListConf = 2131165618;
            
            public const int FileXMLListConfTXT = 2131165619;
            
            public const int FileXMLListEvol = 2131165620;
            
            public const int FileXMLListEvolTXT = 2131165621;
            
            public const int FileXMLListeDettaglio = 2131165622;
            
            public const int FileXMLListini = 2131165623;
            
            public const int FileXMLListiniBaseAValiditaTXT = 2131165624;
            
            public const int FileXMLListiniTXT = 2131165625;
            
            public const int FileXMLLstBlocked = 2131165626;
            
            public const int FileXMLLstBlockedTXT = 2131165627;
            
            public const int FileXMLMAGSEDETXT = 2131165628;
            
            public const int FileXMLMONTEOMAGGIOTXT = 2131165629;
            
            public const int FileXMLMONTEOMAGGITXT = 2131165630;
            
            public const int FileXMLMacchinario = 2131165631;
            
            public const int FileXMLMacchinarioTXT = 2131165632;
            
            public const int FileXMLMagart = 2131165633;
            
            public const int FileXMLMagartTXT = 2131165634;
            
            public const int FileXMLMagazzino = 2131165635;
            
            public const int FileXMLMagazzinoTXT = 2131165636;
            
            public const int FileXMLMaggrp = 2131165637;
            
            public const int FileXMLMaggrpTXT = 2131165638;
            
            public const int FileXMLMaxQtaVendibile = 2131165639;
            
            public const int FileXMLMaxQtaVendibileTXT = 2131165640;
            
            public const int FileXMLModuliConfig = 2131165641;
            
            public const int FileXMLModuliConfigTXT = 2131165642;
            
            public const int FileXMLModuliFunzioniStampe = 2131165643;
            
            public const int FileXMLModuliFunzioniStampeTXT = 2131165644;
            
            public const int FileXMLNoteAgente = 2131165645;
            
            public const int FileXMLNoteAgenteTXT = 2131165646;
            
            public const int FileXMLNoteCliArt = 2131165647;
            
            public const int FileXMLNoteCliArtTXT = 2131165648;
            
            public const int FileXMLNoteCliTXT = 2131165649;
            
            public const int FileXMLNoteCon = 2131165650;
            
            public const int FileXMLNoteConTXT = 2131165651;
            
            public const int FileXMLNotecli = 2131165652;
            
            public const int FileXMLOBIETTIVOTXT = 2131165653;
            
            public const int FileXMLOfferte = 2131165654;
            
            public const int FileXMLOfferteTXT = 2131165655;
            
            public const int FileXMLPRODBLOCCTXT = 2131165656;
            
            public const int FileXMLPagSpese = 2131165657;
            
            public const int FileXMLPagSpeseTXT = 2131165658;
            
            public const int FileXMLPagUltimaFat = 2131165659;
            
            public const int FileXMLPagUltimaFatTXT = 2131165660;
            
            public const int FileXMLPagXArt = 2131165661;
            
            public const int FileXMLPagXArtTXT = 2131165662;
            
            public const int FileXMLPagament = 2131165663;
            
            public const int FileXMLPagamentTXT = 2131165664;
            
            public const int FileXMLPredocumento = 2131165665;
            
            public const int FileXMLPredocumentoTXT = 2131165666;
            
            public const int FileXMLProGru1Gru2 = 2131165667;
            
            public const int FileXMLProGru1Gru2TXT = 2131165668;
            
            public const int FileXMLProdalt = 2131165669;
            
            public const int FileXMLProdaltTXT = 2131165670;
            
            public const int FileXMLQTRSCAMPTXT = 2131165671;
            
            public const int FileXMLReferenze = 2131165672;
            
            public const int FileXMLReferenzeTXT = 2131165673;
            
            public const int FileXMLRepBC = 2131165674;
            
            public const int FileXMLRepBCTXT = 2131165675;
            
            public const int FileXMLReportFineGiornata = 2131165676;
            
            public const int FileXMLReportPreferiti = 2131165677;
            
            public const int FileXMLRiassegnaSconti = 2131165678;
            
            public const int FileXMLRiassegnaScontiTXT = 2131165679;
            
            public const int FileXMLRiservatiTXT = 2131165680;
            
            public const int FileXMLScadenze = 2131165681;
            
            public const int FileXMLScadenzeTXT = 2131165682;
            
            public const int FileXMLSchedaArticolo = 2131165683;
            
            public const int FileXMLSchedaArticoloTXT = 2131165684;
            
            public const int FileXMLSconti = 2131165685;
            
            public const int FileXMLScontiTXT = 2131165686;
            
            public const int FileXMLScontoPerLottoTXT = 2131165687;
            
            public const int FileXMLStampanteDefault = 2131165688;
            
            public const int FileXMLStampanti = 2131165689;
            
            public const int FileXMLStampe = 2131165690;
            
            public const int FileXMLStorico = 2131165691;
            
            public const int FileXMLStoricoTXT = 2131165692;
            
            public const int FileXMLTipiConsegnaTXT = 2131165693;
            
            public const int FileXMLTipiPagamento = 2131165694;
            
            public const int FileXMLTipiPagamentoTXT = 2131165695;
            
            public const int FileXMLTipoSegnalazioneLogistica = 2131165696;
            
            public const int FileXMLTipoSegnalazioneLogisticaTXT = 2131165697;
            
            public const int FileXMLTipoSegnalazioneProdotto = 2131165698;
            
            public const int FileXMLTipoSegnalazioneProdottoTXT = 2131165699;
            
            public const int FileXMLTipologiaLocale = 2131165700;
            
            public const int FileXMLTipologiaLocaleTXT = 2131165701;
            
            public const int FileXMLUMULTEXDOTXT = 2131165702;
            
            public const int FileXMLUtenti = 2131165703;
            
            public const int FileXMLUtentiRuoli = 2131165704;
            
            public const int FileXMLVarianti = 2131165705;
            
            public const int FileXMLVariantiTXT = 2131165706;
            
            /// <summary>
            /// Entry 523. Most MainActivityXxx names are followed at once by MainActivityXxxVis,
            /// one higher: MainActivityAltro 2131165707, MainActivityAltroVis 2131165708.
            /// </summary>
            public const int MainActivityAltro = 2131165707;
            
            public const int MainActivityAltroVis = 2131165708;
            
            public const int MainActivityAppuntaAttivitaLibera = 2131165709;
            
            public const int MainActivityAppuntaAttivitaLiberaVis = 2131165710;
            
            public const int MainActivityAppuntiEventi = 2131165711;
            
            public const int MainActivityAppuntiEventiVis = 2131165712;
            
            public const int MainActivityApriChiudiGiornata = 2131165713;
            
            public const int MainActivityApriChiudiGiornataVis = 2131165714;
            
            public const int MainActivityCercaInBaseDati = 2131165715;
            
            public const int MainActivityCercaInBaseDatiVis = 2131165716;
            
            public const int MainActivityCompilaQuestionario = 2131165717;
            
            public const int MainActivityCompilaQuestionarioVis = 2131165718;
            
            public const int MainActivityControlloDocumenti = 2131165719;
            
            public const int MainActivityControlloDocumentiVis = 2131165720;
            
            public const int MainActivityControlloNote = 2131165721;
            
            public const int MainActivityControlloNoteVis = 2131165722;
            
            /// <summary>
            /// Entry 539. MainActivityEstrattoContoVis is not next to it: it is 2131165726, because
            /// the EstrattoContoFornitori pair (540, 541) sorts between them.
            /// </summary>
            public const int MainActivityEstrattoConto = 2131165723;
            
            public const int MainActivityEstrattoContoFornitori = 2131165724;
            
            public const int MainActivityEstrattoContoFornitoriVis = 2131165725;
            
            /// <summary>
            /// Entry 542, three above MainActivityEstrattoConto.
            /// </summary>
            public const int MainActivityEstrattoContoVis = 2131165726;
            
            public const int MainActivityFaxSinistri = 2131165727;
            
            public const int MainActivityFaxSinistriVis = 2131165728;
            
            public const int MainActivityMemo = 2131165729;
            
            public const int MainActivityMemoAttivi = 2131165730;
            
            public const int MainActivityMemoAttiviVis = 2131165731;
            
            public const int MainActivityMemoVis = 2131165732;
            
            public const int MainActivityModificaLimiti = 2131165733;
            
            public const int MainActivityModificaLimitiVis = 2131165734;
            
            public const int MainActivityPerfomance = 2131165735;
            
            public const int MainActivityPerfomanceClienti = 2131165736;
            
            public const int MainActivityPerfomanceClientiVis = 2131165737;
            
            public const int MainActivityPerfomanceVis = 2131165738;
            
            public const int MainActivityPianificaAppuntamenti = 2131165739;
            
            public const int MainActivityPianificaAppuntamentiVis = 2131165740;
            
            public const int MainActivityPianificaDocumenti = 2131165741;
            
            public const int MainActivityPianificaDocumentiVis = 2131165742;
            
            public const int MainActivityProspectFiltrali = 2131165743;
            
            public const int MainActivityProspectFiltraliVis = 2131165744;
            
            public const int MainActivitySalvaDatiAPDA = 2131165745;
            
            public const int MainActivitySalvaDatiAPDAVis = 2131165746;
            
            public const int MainActivityScegliCliente = 2131165747;
            
            public const int MainActivityScegliClienteVis = 2131165748;
            
            public const int MainActivityScegliFornitore = 2131165749;
            
            public const int MainActivityScegliFornitoreVis = 2131165750;
            
            public const int MainActivityScegliGenericApp1 = 2131165751;
            
            public const int MainActivityScegliGenericApp1Vis = 2131165752;
            
            public const int MainActivityScegliGenericApp2 = 2131165753;
            
            public const int MainActivityScegliGenericApp2Vis = 2131165754;
            
            public const int MainActivityScegliGenericApp3 = 2131165755;
            
            public const int MainActivityScegliGenericApp3Vis = 2131165756;
            
            public const int MainActivityScegliProspect = 2131165757;
            
            public const int MainActivityScegliProspectVis = 2131165758;
            
            public const int MainActivitySfidaAppuntamenti = 2131165759;
            
            public const int MainActivitySfidaAppuntamentiVis = 2131165760;
            
            public const int MainActivityStampaADisposizione = 2131165761;
            
            public const int MainActivityStampaADisposizioneVis = 2131165762;
            
            public const int MainActivityStampaReport = 2131165763;
            
            public const int MainActivityStampaReportVis = 2131165764;
            
            public const int MainActivityStampeDeposito = 2131165765;
            
            public const int MainActivityStampeDepositoVis = 2131165766;
            
            public const int MainActivityStorna = 2131165767;
            
            public const int MainActivityStornaVis = 2131165768;
            
            public const int MainActivityTelefonaStampaMemo = 2131165769;
            
            public const int MainActivityTelefonaStampaMemoVis = 2131165770;
            
            public const int MainActivityVeicoliInMagazzino = 2131165771;
            
            public const int MainActivityVeicoliInMagazzinoVis = 2131165772;
            
            public const int MainActivityVersamenti = 2131165773;
            
            public const int MainActivityVersamentiVis = 2131165774;
            
            public const int MainActivityVersamentoIncassi = 2131165775;
            
            public const int MainActivityVersamentoIncassiVis = 2131165776;
            
            public const int MainActivityVisualizzaDocInStorico = 2131165777;
            
            public const int MainActivityVisualizzaDocInStoricoVis = 2131165778;
            
            public const int PathStampantiDefault = 2131165779;
            
            public const int PathXmlConfig = 2131165780;
            
            public const int PathXmlConfigRuolo = 2131165781;
            
            public const int PathXmlFunzioniModuliStampe = 2131165782;
            
            public const int PathXmlModuliConfig = 2131165783;
            
            public const int PathXmlUtentiFunzioni = 2131165784;
            
            public const int PathXmlUtentiFunzioniDisabilitate = 2131165785;
            
            public const int PathXmlUtentiRuoli = 2131165786;
            
            public const int STDT_Config_file = 2131165787;
            
            public const int STDT_Utenti_FunzioniDisabilitate_file = 2131165788;
            
            public const int STDT_Utenti_Ruoli_file = 2131165789;
            
            public const int XML_FILE_NAME_UTENTI = 2131165790;
            
            public const int ac_FastDocumentoTitle = 2131165791;
            
            public const int config_serialize_file = 2131165792;
            
            public const int file_configdistintaversamento = 2131165793;
            
            public const int file_stampanti = 2131165794;
            
            public const int file_stampeServer = 2131165795;
            
            public const int filesUtenti = 2131165796;
            
            /// <summary>
            /// Entry 613. The it_Art fields rise one at a time as their names sort: it_ArtVA0 to
            /// it_ArtVA9, then it_ArtVAA onward.
            /// </summary>
            public const int it_ArtVA0 = 2131165797;
            
            public const int it_ArtVA1 = 2131165798;
            
            public const int it_ArtVA2 = 2131165799;
            
            public const int it_ArtVA3 = 2131165800;
            
            public const int it_ArtVA4 = 2131165801;
            
            public const int it_ArtVA5 = 2131165802;
            
            public const int it_ArtVA6 = 2131165803;
            
            public const int it_ArtVA7 = 2131165804;
            
            public const int it_ArtVA8 = 2131165805;
            
            public const int it_ArtVA9 = 2131165806;
            
            public const int it_ArtVAA = 2131165807;
            
            public const int it_ArtVAB = 2131165808;
            
            public const int it_ArtVAC = 2131165809;
            
            public const int it_ArtVAD = 2131165810;
            
            public const int it_ArtVAE = 2131165811;
            
            public const int it_ArtVAF = 2131165812;
            
            public const int it_ArtVAG = 2131165813;
            
            public const int it_ArtVAH = 2131165814;
            
            public const int it_ArtVAI = 2131165815;
            
            public const int it_ArtVAJ = 2131165816;
            
            public const int it_ArtVAK = 2131165817;
            
            public const int it_ArtVAL = 2131165818;
            
            public const int it_ArtVAM = 2131165819;
            
            public const int it_ArtVAN = 2131165820;
            
            public const int it_ArtVAO = 2131165821;
            
            public const int it_ArtVAP = 2131165822;
            
            public const int it_ArtVAQ = 2131165823;
            
            public const int it_ArtVAR = 2131165824;
            
            public const int it_ArtVAS = 2131165825;
            
            public const int it_ArtVAT = 2131165826;
            
            public const int it_ArtVAU = 2131165827;
            
            public const int it_ArtVAV = 2131165828;
            
            public const int it_ArtVAW = 2131165829;
            
            public const int it_ArtVAX = 2131165830;
            
            public const int it_ArtVAY = 2131165831;
            
            public const int it_ArtVAZ = 2131165832;
            
            public const int it_ArtVBA = 2131165833;
            
            public const int it_ArtVBB = 2131165834;
            
            public const int it_ArtVBC = 2131165835;
            
            public const int it_ArtVBD = 2131165836;
            
            public const int it_ArtVBE = 2131165837;
            
            public const int it_ArtVBF = 2131165838;
            
            public const int it_ArtVBG = 2131165839;
            
            public const int it_ArtVBH = 2131165840;
            
            public const int it_ArtVBI = 2131165841;
            
            public const int it_ArtVBJ = 2131165842;
            
            public const int it_ArtVBK = 2131165843;
            
            public const int it_ArtVBL = 2131165844;
            
            public const int it_ArtVBM = 2131165845;
            
            public const int it_ArtVBN = 2131165846;
            
            public const int it_ArtVBO = 2131165847;
            
            public const int it_ArtVBP = 2131165848;
            
            public const int it_ArtVBQ = 2131165849;
            
            public const int it_ArtVBR = 2131165850;
            
            public const int it_ArtVBS = 2131165851;
            
            public const int it_ArtVBT = 2131165852;
            
            public const int it_ArtVBU = 2131165853;
            
            public const int it_ArtVBV = 2131165854;
            
            public const int it_ArtVBW = 2131165855;
            
            public const int it_ArtVBX = 2131165856;
            
            public const int it_ArtVBY = 2131165857;
            
            public const int it_ArtVBZ = 2131165858;
            
            public const int it_ArtVCA = 2131165859;
            
            public const int it_ArtVCB = 2131165860;
            
            public const int it_ArtVCC = 2131165861;
            
            public const int it_ArtVCE = 2131165862;
            
            public const int it_ArtVCF = 2131165863;
            
            public const int it_ArtVCI = 2131165864;
            
            public const int it_ArtVCJ = 2131165865;
            
            public const int it_ArtVCK = 2131165866;
            
            public const int it_ArtVCL = 2131165867;
            
            public const int it_ArtVCM = 2131165868;
            
            public const int it_ArtVCP = 2131165869;
            
            public const int it_ArtVCQ = 2131165870;
            
            public const int it_ArtVCR = 2131165871;
            
            public const int it_ArtVCS = 2131165872;
            
            public const int it_ArtVCT = 2131165873;
            
            public const int it_ArtVCU = 2131165874;
            
            public const int it_ArtVCV = 2131165875;
            
            public const int it_ArtVCW = 2131165876;
            
            public const int it_ArtVCX = 2131165877;
            
            public const int it_ArtVCY = 2131165878;
            
            /// <summary>
            /// Entry 695, the last of the it_Art run before it_FileConfig (696).
            /// </summary>
            public const int it_ArtVCZ = 2131165879;
            
            public const int it_FileConfig = 2131165880;
            
            public const int it_PathStrumentale = 2131165881;
            
            public const int it_codkey = 2131165882;
            
            public const int menu_mostra_solo_i_report_selezionati = 2131165883;
            
            public const int menu_mostra_tutti_i_report = 2131165884;
            
            public const int ml_FileRecuperaUtenti = 2131165885;
            
            public const int pathRightListDataCopy = 2131165886;
            
            public const int path_DOCANA = 2131165887;
            
            public const int path_XML4DITTA_PREDOCUMENTI = 2131165888;
            
            public const int path_schedaarticolo = 2131165889;
            
            public const int percorsoXmlReportFineGiornata = 2131165890;
            
            public const int scr_path_ArticoliSbloccati = 2131165891;
            
            public const int scr_path_BlackList = 2131165892;
            
            public const int scr_path_Canvas = 2131165893;
            
            public const int scr_path_CanvasElemento = 2131165894;
            
            public const int scr_path_CanvasGruppo = 2131165895;
            
            public const int scr_path_CauCliGru = 2131165896;
            
            public const int scr_path_Cessionari = 2131165897;
            
            public const int scr_path_ConfigRepBC = 2131165898;
            
            public const int scr_path_CucinaPrevalente = 2131165899;
            
            public const int scr_path_DescOmaggi = 2131165900;
            
            public const int scr_path_Disponibile = 2131165901;
            
            public const int scr_path_DistintaVersamento = 2131165902;
            
            public const int scr_path_DocArt = 2131165903;
            
            public const int scr_path_Docana = 2131165904;
            
            public const int scr_path_FasciaPrezzo = 2131165905;
            
            public const int scr_path_FinegiornataTestata = 2131165906;
            
            public const int scr_path_Frequenti = 2131165907;
            
            public const int scr_path_IvaRidotta = 2131165908;
            
            public const int scr_path_IvaSc = 2131165909;
            
            public const int scr_path_ListConf = 2131165910;
            
            public const int scr_path_ListEvol = 2131165911;
            
            public const int scr_path_Listini = 2131165912;
            
            public const int scr_path_Macchinario = 2131165913;
            
            public const int scr_path_Maggrp = 2131165914;
            
            public const int scr_path_MaxQtaVendibile = 2131165915;
            
            public const int scr_path_NoteAgente = 2131165916;
            
            public const int scr_path_Notecli = 2131165917;
            
            public const int scr_path_NotecliArt = 2131165918;
            
            public const int scr_path_Notecon = 2131165919;
            
            public const int scr_path_Offerte = 2131165920;
            
            public const int scr_path_PagSpese = 2131165921;
            
            public const int scr_path_PagUltimaFat = 2131165922;
            
            public const int scr_path_PagXArt = 2131165923;
            
            public const int scr_path_Pagament = 2131165924;
            
            public const int scr_path_Predocumento = 2131165925;
            
            public const int scr_path_Prodalt = 2131165926;
            
            public const int scr_path_Referenze = 2131165927;
            
            public const int scr_path_RepBC = 2131165928;
            
            public const int scr_path_RiassegnaSconti = 2131165929;
            
            public const int scr_path_Scadenze = 2131165930;
            
            public const int scr_path_SchedaArticolo = 2131165931;
            
            public const int scr_path_Sconti = 2131165932;
            
            public const int scr_path_Storico = 2131165933;
            
            public const int scr_path_TipiPagamento = 2131165934;
            
            public const int scr_path_TipoSegnalazioneLogistica = 2131165935;
            
            public const int scr_path_TipoSegnalazioneProdotto = 2131165936;
            
            public const int scr_path_TipologiaLocale = 2131165937;
            
            public const int scr_path_configGenerico = 2131165938;
            
            public const int scr_path_configUtente = 2131165939;
            
            public const int stampe_xml = 2131165940;
            
            public const int table_listini = 2131165941;
            
            public const int titoloDisponibili = 2131165942;
            
            public const int titoloFrequenti = 2131165943;
            
            public const int titoloListini = 2131165944;
            
            public const int titoloOfferte = 2131165945;
            
            public const int titoloReferenze = 2131165946;
            
            public const int titoloTuttiArticoli = 2131165947;
            
            public const int xml_docana = 2131165948;
            
            /// <summary>
            /// Entry 765 (2131165949 − 2131165184), the highest string id.
            /// </summary>
            public const int xml_utenti = 2131165949;
            
        }
        
        /// <summary>
        ///  Contiene gli attributi di style
        /// </summary>
        public class Style {
            
            /// <summary>
            /// Style ids: 2131230720 is 0x7F080000, so this is entry 0. The listing is alphabetical
            /// and the values are not in order: AppTheme_Light, listed below, is entry 1. A style
            /// id is what SetTheme takes.
            /// </summary>
            public const int ActionBar = 2131230720;
            
            /// <summary>
            /// Entry 4; ActionBar_Light below is entry 3.
            /// </summary>
            public const int ActionBar_Dark = 2131230724;
            
            public const int ActionBar_Light = 2131230723;
            
            /// <summary>
            /// Entry 2. It is a style id, not an index: it has no relation to the AppTheme_
            /// constants in Styleable, which are array positions from 0 to 79.
            /// </summary>
            public const int AppTheme_Dark = 2131230722;
            
            /// <summary>
            /// Entry 1.
            /// </summary>
            public const int AppTheme_Light = 2131230721;
            
            public const int CustomTabPageIndicatorDark = 2131230767;
            
            public const int CustomTabPageIndicatorDark_Text = 2131230768;
            
            public const int CustomTabPageIndicatorLight = 2131230765;
            
            public const int CustomTabPageIndicatorLight_Text = 2131230766;
            
            public const int RossoCelesteItemListItem_Dark = 2131230728;
            
            public const int RossoCelesteItemListItem_Light = 2131230727;
            
            /// <summary>
            /// Entry 56 (2131230776 − 2131230720), the highest style id before the constructor.
            /// </summary>
            public const int TextAppearance_TabPageIndicator = 2131230776;
            
            public const int Theme_EditRicercaAvanzata = 2131230753;
            
            public const int Theme_HeaderGruppo = 2131230733;
            
            public const int Theme_InfoAssi = 2131230748;
            
            public const int Theme_Label = 2131230758;
            
            public const int Theme_LabelInfoTitle = 2131230759;
            
            public const int Theme_LabelInfoTitleSmall = 2131230760;
            
            public const int Theme_LabelInfoValue = 2131230761;
            
            public const int Theme_LabelInfoValueLink = 2131230762;
            
            public const int Theme_LabelNota = 2131230764;
            
            public const int Theme_LineInfo = 2131230763;
            
            public const int Theme_ListItem = 2131230746;
            
            public const int Theme_ListItemArchiviCampi = 2131230751;
            
            public const int Theme_ListItemArchiviCampoPrincipale = 2131230750;
            
            public const int Theme_ListItemDettaglio = 2131230749;
            
            public const int Theme_ListItemSub = 2131230747;
            
            /// <summary>
            /// Entry 23.
            /// </summary>
            public const int Theme_NoTitle = 2131230743;
            
            public const int Theme_PageIndicatorDefaults = 2131230770;
            
            public const int Theme_Spinner = 2131230757;
            
            public const int Theme_SpinnerRicercaAvanzata = 2131230754;
            
            public const int Theme_SpinnerTitolo = 2131230755;
            
            /// <summary>
            /// Entry 22.
            /// </summary>
            public const int Theme_Splash = 2131230742;
            
            public const int Theme_ToastMonoSpace = 2131230752;
            
            public const int Theme_Window_NoMinWidth = 2131230769;
            
            public const int Theme_box_frame = 2131230744;
            
            public const int Theme_edittext = 2131230756;
            
            public const int Theme_header_prompt = 2131230745;
            
            public const int Titolo1_Dark = 2131230738;
            
            public const int Titolo1_Light = 2131230734;
            
            public const int Titolo2_Dark = 2131230739;
            
            public const int Titolo2_Light = 2131230735;
            
            public const int TrasmissioniLRLayout_Dark = 2131230740;
            
            public const int TrasmissioniLRLayout_Light = 2131230736;
            
            public const int TrasmissioniLRText_Dark = 2131230741;
            
            public const int TrasmissioniLRText_Light = 2131230737;
            
            public const int Widget = 2131230771;
            
            public const int Widget_CirclePageIndicator = 2131230772;
            
            public const int Widget_TabPageIndicator = 2131230774;
            
            public const int Widget_TabPageIndicator_Text = 2131230775;
            
            public const int Widget_TitlePageIndicator = 2131230773;
            
            public const int custom_expandable_child_Dark = 2131230730;
            
            public const int custom_expandable_child_Light = 2131230729;
            
            public const int custom_expandable_child_grey_Dark = 2131230732;
            
            public const int custom_expandable_child_grey_Light = 2131230731;
            
            public const int extraMenu_Dark = 2131230726;
            
            public const int extraMenu_Light = 2131230725;
            
            /// <summary>
            /// Style holds only consts, so SetTheme(Resource.Style.x) does not initialise it and
            /// this call is not reached from such reads.
            /// </summary>
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so Style is a name scope only.
            /// </summary>
            private Style() {
            }
            /// <summary>
            /// Entry 57. It carries on from TextAppearance_TabPageIndicator (56), with capitalised
            /// names first.
            /// </summary>
            public const int AppBaseTheme = 2131230777;
            
            /// <summary>
            /// Entry 58. Resource.Style.AppTheme is a single style id. Resource.Styleable.AppTheme
            /// is an array of 80 attribute ids, a different kind of member, and the two cannot be
            /// swapped.
            /// </summary>
            public const int AppTheme = 2131230778;
            
            public const int AppThemeTitoloCategoria = 2131230779;
            
            public const int ItemSpinnerElement = 2131230780;
            
            public const int Theme_Light = 2131230781;
            
            /// <summary>
            /// Entry 62.
            /// </summary>
            public const int Theme_META = 2131230782;
            
            public const int Theme_Zeta = 2131230783;
            
            public const int labelStileInformazione = 2131230784;
            
            public const int testoStileInformazioneNuovoModello = 2131230785;
            
            public const int txtVwDetail4 = 2131230786;
            
            /// <summary>
            /// Entry 67 (2131230787 − 2131230720), the highest style id.
            /// </summary>
            public const int txtVwLabel4 = 2131230787;
            
        }
        
        /// <summary>
        ///  Contiene gli attributi di xml
        /// </summary>
        public class Xml {
            
            /// <summary>
            /// Xml ids: 2130968576 is 0x7F040000, so this single field is entry 0 of its type.
            /// </summary>
            public const int file_paths = 2130968576;
            
            /// <summary>
            /// Xml's one member is a const, so nothing in this class triggers this constructor
            /// through ordinary use.
            /// </summary>
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so Xml cannot be instantiated; it only scopes file_paths.
            /// </summary>
            private Xml() {
            }
        }
        
        /// <summary>
        /// Attribute sets for styled views. Each int[] lists attribute ids, and each const index
        /// points into one array. The array and the matching index are the pair used with Android's
        /// ObtainStyledAttributes and the TypedArray it returns: element i of the array comes back
        /// at position i. Unlike every other class here, the arrays are real static fields. The
        /// first read of one runs the static constructor below before the value is returned, and
        /// all readers share the same array instance.
        /// </summary>
        public class Styleable {
            
            /// <summary>
            /// 80 attribute ids, Attribute entries 0 to 79, rising by one from 2130771968 to
            /// 2130772047. A slot is therefore value − 2130771968: element 10 is 2130771978,
            /// Attribute.RossoCelesteItemListItem. The field is not readonly and the array is one
            /// shared object, so a write into it, or a reassignment, is seen by every later reader.
            /// </summary>
            public static int[] AppTheme = new int[] {
                    2130771968,
                    2130771969,
                    2130771970,
                    2130771971,
                    2130771972,
                    2130771973,
                    2130771974,
                    2130771975,
                    2130771976,
                    2130771977,
                    2130771978,
                    2130771979,
                    2130771980,
                    2130771981,
                    2130771982,
                    2130771983,
                    2130771984,
                    2130771985,
                    2130771986,
                    2130771987,
                    2130771988,
                    2130771989,
                    2130771990,
                    2130771991,
                    2130771992,
                    2130771993,
                    2130771994,
                    2130771995,
                    2130771996,
                    2130771997,
                    2130771998,
                    2130771999,
                    2130772000,
                    2130772001,
                    2130772002,
                    2130772003,
                    2130772004,
                    2130772005,
                    2130772006,
                    2130772007,
                    2130772008,
                    2130772009,
                    2130772010,
                    2130772011,
                    2130772012,
                    2130772013,
                    2130772014,
                    2130772015,
                    2130772016,
                    2130772017,
                    2130772018,
                    2130772019,
                    2130772020,
                    2130772021,
                    2130772022,
                    2130772023,
                    2130772024,
                    2130772025,
                    2130772026,
                    2130772027,
                    2130772028,
                    2130772029,
                    2130772030,
                    2130772031,
                    2130772032,
                    2130772033,
                    2130772034,
                    2130772035,
                    2130772036,
                    2130772037,
                    2130772038,
                    2130772039,
                    2130772040,
                    2130772041,
                    2130772042,
                    2130772043,
                    2130772044,
                    2130772045,
                    2130772046,
                    2130772047};
            
            /// <summary>
            /// AppTheme[10] = 2130771968 + 10 = 2130771978 = Attribute.RossoCelesteItemListItem, so
            /// a TypedArray built from AppTheme gives that attribute at position 10.
            /// </summary>
            public const int AppTheme_RossoCelesteItemListItem = 10;
            
            /// <summary>
            /// AppTheme[8] = 2130771976 = Attribute.Titolo1.
            /// </summary>
            public const int AppTheme_Titolo1 = 8;
            
            /// <summary>
            /// AppTheme[12] = 2130771980 = Attribute.Titolo2.
            /// </summary>
            public const int AppTheme_Titolo2 = 12;
            
            /// <summary>
            /// AppTheme[13] = 2130771981 = Attribute.TrasmissioniLRLayout.
            /// </summary>
            public const int AppTheme_TrasmissioniLRLayout = 13;
            
            /// <summary>
            /// AppTheme[14] = 2130771982 = Attribute.TrasmissioniLRText.
            /// </summary>
            public const int AppTheme_TrasmissioniLRText = 14;
            
            /// <summary>
            /// AppTheme[35] = 2130771968 + 35 = 2130772003 = Attribute.alertIconAvviso.
            /// </summary>
            public const int AppTheme_alertIconAvviso = 35;
            
            /// <summary>
            /// AppTheme[36] = 2130772004 = Attribute.alertIconConferma.
            /// </summary>
            public const int AppTheme_alertIconConferma = 36;
            
            /// <summary>
            /// AppTheme[37] = 2130772005 = Attribute.alertIconErrore.
            /// </summary>
            public const int AppTheme_alertIconErrore = 37;
            
            /// <summary>
            /// AppTheme[38] = 2130772006 = Attribute.alertIconSuccesso.
            /// </summary>
            public const int AppTheme_alertIconSuccesso = 38;
            
            /// <summary>
            /// AppTheme[23] = 2130771991 = Attribute.appunti.
            /// </summary>
            public const int AppTheme_appunti = 23;
            
            /// <summary>
            /// AppTheme[76] = 2130772044 = Attribute.apri_lista, not Drawable.apri_lista.
            /// </summary>
            public const int AppTheme_apri_lista = 76;
            
            /// <summary>
            /// AppTheme[4] = 2130771972 = Attribute.backgroudFragment.
            /// </summary>
            public const int AppTheme_backgroudFragment = 4;
            
            /// <summary>
            /// AppTheme[2] = 2130771970 = Attribute.backgroundActivity.
            /// </summary>
            public const int AppTheme_backgroundActivity = 2;
            
            /// <summary>
            /// AppTheme[30] = 2130771998 = Attribute.bgEditRicercaAvanzata.
            /// </summary>
            public const int AppTheme_bgEditRicercaAvanzata = 30;
            
            /// <summary>
            /// AppTheme[32] = 2130772000 = Attribute.bgSpinnerRicercaAvanzata.
            /// </summary>
            public const int AppTheme_bgSpinnerRicercaAvanzata = 32;
            
            /// <summary>
            /// AppTheme[33] = 2130772001 = Attribute.box.
            /// </summary>
            public const int AppTheme_box = 33;
            
            /// <summary>
            /// AppTheme[3] = 2130771971 = Attribute.boxFrame.
            /// </summary>
            public const int AppTheme_boxFrame = 3;
            
            /// <summary>
            /// AppTheme[20] = 2130771988 = Attribute.calcolatrice_sfondo.
            /// </summary>
            public const int AppTheme_calcolatrice_sfondo = 20;
            
            /// <summary>
            /// AppTheme[21] = 2130771989 = Attribute.calcolatrice_testo.
            /// </summary>
            public const int AppTheme_calcolatrice_testo = 21;
            
            /// <summary>
            /// AppTheme[18] = 2130771986 = Attribute.custom_expandable_child.
            /// </summary>
            public const int AppTheme_custom_expandable_child = 18;
            
            /// <summary>
            /// AppTheme[19] = 2130771987 = Attribute.custom_expandable_child_grey.
            /// </summary>
            public const int AppTheme_custom_expandable_child_grey = 19;
            
            /// <summary>
            /// AppTheme[29] = 2130771997 = Attribute.editText.
            /// </summary>
            public const int AppTheme_editText = 29;
            
            /// <summary>
            /// AppTheme[9] = 2130771977 = Attribute.extraMenu.
            /// </summary>
            public const int AppTheme_extraMenu = 9;
            
            /// <summary>
            /// AppTheme[77] = 2130772045 = Attribute.griglia.
            /// </summary>
            public const int AppTheme_griglia = 77;
            
            /// <summary>
            /// AppTheme[75] = 2130772043 = Attribute.iconFrecciaDx.
            /// </summary>
            public const int AppTheme_iconFrecciaDx = 75;
            
            /// <summary>
            /// AppTheme[79] = 2130772047 = Attribute.image_stella_off. It is the last valid
            /// position; 80 would fall outside the array.
            /// </summary>
            public const int AppTheme_image_stella_off = 79;
            
            /// <summary>
            /// AppTheme[78] = 2130772046 = Attribute.image_stella_on.
            /// </summary>
            public const int AppTheme_image_stella_on = 78;
            
            /// <summary>
            /// AppTheme[5] = 2130771973 = Attribute.lineRow.
            /// </summary>
            public const int AppTheme_lineRow = 5;
            
            /// <summary>
            /// AppTheme[6] = 2130771974 = Attribute.lineRow3.
            /// </summary>
            public const int AppTheme_lineRow3 = 6;
            
            /// <summary>
            /// AppTheme[7] = 2130771975 = Attribute.lineSepToolBar.
            /// </summary>
            public const int AppTheme_lineSepToolBar = 7;
            
            /// <summary>
            /// AppTheme[11] = 2130771979 = Attribute.lineTitolo1.
            /// </summary>
            public const int AppTheme_lineTitolo1 = 11;
            
            /// <summary>
            /// AppTheme[1] = 2130771969 = Attribute.listDragShadowBackground.
            /// </summary>
            public const int AppTheme_listDragShadowBackground = 1;
            
            /// <summary>
            /// AppTheme[48] = 2130772016 = Attribute.menuIconAnnulla. The menuIcon indexes cover 39
            /// to 74 with no gaps.
            /// </summary>
            public const int AppTheme_menuIconAnnulla = 48;
            
            /// <summary>
            /// AppTheme[56] = 2130772024 = Attribute.menuIconArticoli.
            /// </summary>
            public const int AppTheme_menuIconArticoli = 56;
            
            /// <summary>
            /// AppTheme[60] = 2130772028 = Attribute.menuIconCanvas.
            /// </summary>
            public const int AppTheme_menuIconCanvas = 60;
            
            /// <summary>
            /// AppTheme[65] = 2130772033 = Attribute.menuIconCheck.
            /// </summary>
            public const int AppTheme_menuIconCheck = 65;
            
            /// <summary>
            /// AppTheme[41] = 2130772009 = Attribute.menuIconChiudi.
            /// </summary>
            public const int AppTheme_menuIconChiudi = 41;
            
            /// <summary>
            /// AppTheme[63] = 2130772031 = Attribute.menuIconClienti.
            /// </summary>
            public const int AppTheme_menuIconClienti = 63;
            
            /// <summary>
            /// AppTheme[67] = 2130772035 = Attribute.menuIconConsulta.
            /// </summary>
            public const int AppTheme_menuIconConsulta = 67;
            
            /// <summary>
            /// AppTheme[46] = 2130772014 = Attribute.menuIconCopia.
            /// </summary>
            public const int AppTheme_menuIconCopia = 46;
            
            /// <summary>
            /// AppTheme[73] = 2130772041 = Attribute.menuIconCreaDitta.
            /// </summary>
            public const int AppTheme_menuIconCreaDitta = 73;
            
            /// <summary>
            /// AppTheme[64] = 2130772032 = Attribute.menuIconDentro.
            /// </summary>
            public const int AppTheme_menuIconDentro = 64;
            
            /// <summary>
            /// AppTheme[47] = 2130772015 = Attribute.menuIconElimina.
            /// </summary>
            public const int AppTheme_menuIconElimina = 47;
            
            /// <summary>
            /// AppTheme[39] = 2130772007 = Attribute.menuIconEntra, the lowest menuIcon position.
            /// </summary>
            public const int AppTheme_menuIconEntra = 39;
            
            /// <summary>
            /// AppTheme[40] = 2130772008 = Attribute.menuIconEsci.
            /// </summary>
            public const int AppTheme_menuIconEsci = 40;
            
            /// <summary>
            /// AppTheme[52] = 2130772020 = Attribute.menuIconEstratto.
            /// </summary>
            public const int AppTheme_menuIconEstratto = 52;
            
            /// <summary>
            /// AppTheme[69] = 2130772037 = Attribute.menuIconFiltro.
            /// </summary>
            public const int AppTheme_menuIconFiltro = 69;
            
            /// <summary>
            /// AppTheme[70] = 2130772038 = Attribute.menuIconFiltroElimina.
            /// </summary>
            public const int AppTheme_menuIconFiltroElimina = 70;
            
            /// <summary>
            /// AppTheme[57] = 2130772025 = Attribute.menuIconFrequenti.
            /// </summary>
            public const int AppTheme_menuIconFrequenti = 57;
            
            /// <summary>
            /// AppTheme[74] = 2130772042 = Attribute.menuIconICSearch, the highest menuIcon
            /// position.
            /// </summary>
            public const int AppTheme_menuIconICSearch = 74;
            
            /// <summary>
            /// AppTheme[50] = 2130772018 = Attribute.menuIconInfo.
            /// </summary>
            public const int AppTheme_menuIconInfo = 50;
            
            /// <summary>
            /// AppTheme[72] = 2130772040 = Attribute.menuIconInvioCloud.
            /// </summary>
            public const int AppTheme_menuIconInvioCloud = 72;
            
            /// <summary>
            /// AppTheme[51] = 2130772019 = Attribute.menuIconMappa.
            /// </summary>
            public const int AppTheme_menuIconMappa = 51;
            
            /// <summary>
            /// AppTheme[45] = 2130772013 = Attribute.menuIconModifica.
            /// </summary>
            public const int AppTheme_menuIconModifica = 45;
            
            /// <summary>
            /// AppTheme[44] = 2130772012 = Attribute.menuIconNuovo.
            /// </summary>
            public const int AppTheme_menuIconNuovo = 44;
            
            /// <summary>
            /// AppTheme[58] = 2130772026 = Attribute.menuIconOfferte.
            /// </summary>
            public const int AppTheme_menuIconOfferte = 58;
            
            /// <summary>
            /// AppTheme[49] = 2130772017 = Attribute.menuIconOk.
            /// </summary>
            public const int AppTheme_menuIconOk = 49;
            
            /// <summary>
            /// AppTheme[42] = 2130772010 = Attribute.menuIconPassword.
            /// </summary>
            public const int AppTheme_menuIconPassword = 42;
            
            /// <summary>
            /// AppTheme[59] = 2130772027 = Attribute.menuIconReferenze.
            /// </summary>
            public const int AppTheme_menuIconReferenze = 59;
            
            /// <summary>
            /// AppTheme[54] = 2130772022 = Attribute.menuIconRiepilogo.
            /// </summary>
            public const int AppTheme_menuIconRiepilogo = 54;
            
            /// <summary>
            /// AppTheme[55] = 2130772023 = Attribute.menuIconRighe.
            /// </summary>
            public const int AppTheme_menuIconRighe = 55;
            
            /// <summary>
            /// AppTheme[43] = 2130772011 = Attribute.menuIconSalva.
            /// </summary>
            public const int AppTheme_menuIconSalva = 43;
            
            /// <summary>
            /// AppTheme[53] = 2130772021 = Attribute.menuIconSatellite.
            /// </summary>
            public const int AppTheme_menuIconSatellite = 53;
            
            /// <summary>
            /// AppTheme[71] = 2130772039 = Attribute.menuIconServizi.
            /// </summary>
            public const int AppTheme_menuIconServizi = 71;
            
            /// <summary>
            /// AppTheme[68] = 2130772036 = Attribute.menuIconStampa.
            /// </summary>
            public const int AppTheme_menuIconStampa = 68;
            
            /// <summary>
            /// AppTheme[61] = 2130772029 = Attribute.menuIconTotali.
            /// </summary>
            public const int AppTheme_menuIconTotali = 61;
            
            /// <summary>
            /// AppTheme[62] = 2130772030 = Attribute.menuIconTrasmetti.
            /// </summary>
            public const int AppTheme_menuIconTrasmetti = 62;
            
            /// <summary>
            /// AppTheme[66] = 2130772034 = Attribute.menuIconUnCheck.
            /// </summary>
            public const int AppTheme_menuIconUnCheck = 66;
            
            /// <summary>
            /// AppTheme[0] = 2130771968 = Attribute.progressBar, the first element.
            /// </summary>
            public const int AppTheme_progressBar = 0;
            
            /// <summary>
            /// AppTheme[22] = 2130771990 = Attribute.ricercaavanzata_sfondo.
            /// </summary>
            public const int AppTheme_ricercaavanzata_sfondo = 22;
            
            /// <summary>
            /// AppTheme[15] = 2130771983 = Attribute.selectCustomList.
            /// </summary>
            public const int AppTheme_selectCustomList = 15;
            
            /// <summary>
            /// AppTheme[16] = 2130771984 = Attribute.selectCustomListExpandableGroup.
            /// </summary>
            public const int AppTheme_selectCustomListExpandableGroup = 16;
            
            /// <summary>
            /// AppTheme[17] = 2130771985 = Attribute.selectCustomListExpandableGroupWhite.
            /// </summary>
            public const int AppTheme_selectCustomListExpandableGroupWhite = 17;
            
            /// <summary>
            /// AppTheme[34] = 2130772002 = Attribute.spinner.
            /// </summary>
            public const int AppTheme_spinner = 34;
            
            /// <summary>
            /// AppTheme[27] = 2130771995 = Attribute.textPrimary.
            /// </summary>
            public const int AppTheme_textPrimary = 27;
            
            /// <summary>
            /// AppTheme[31] = 2130771999 = Attribute.textRicercaAvanzata.
            /// </summary>
            public const int AppTheme_textRicercaAvanzata = 31;
            
            /// <summary>
            /// AppTheme[28] = 2130771996 = Attribute.textSecondary.
            /// </summary>
            public const int AppTheme_textSecondary = 28;
            
            /// <summary>
            /// AppTheme[24] = 2130771992 = Attribute.toastBackgroundBlue.
            /// </summary>
            public const int AppTheme_toastBackgroundBlue = 24;
            
            /// <summary>
            /// AppTheme[25] = 2130771993 = Attribute.toastBackgroundRed.
            /// </summary>
            public const int AppTheme_toastBackgroundRed = 25;
            
            /// <summary>
            /// AppTheme[26] = 2130771994 = Attribute.toastBackgroundYellow. That makes 80 AppTheme_
            /// indexes in all, one for each position 0 to 79.
            /// </summary>
            public const int AppTheme_toastBackgroundYellow = 26;
            
            /// <summary>
            /// Eight attribute ids, 2130772052 to 2130772059, rising by one, so a slot is value −
            /// 2130772052. Like AppTheme it is a shared, writable static array, and reading it
            /// first initialises Styleable.
            /// </summary>
            public static int[] CirclePageIndicator = new int[] {
                    2130772052,
                    2130772053,
                    2130772054,
                    2130772055,
                    2130772056,
                    2130772057,
                    2130772058,
                    2130772059};
            
            /// <summary>
            /// CirclePageIndicator[0] = 2130772052 = Attribute.centered.
            /// </summary>
            public const int CirclePageIndicator_centered = 0;
            
            /// <summary>
            /// CirclePageIndicator[1] = 2130772053 = Attribute.fillColor.
            /// </summary>
            public const int CirclePageIndicator_fillColor = 1;
            
            /// <summary>
            /// CirclePageIndicator[3] = 2130772055 = Attribute.orientation. It is listed before
            /// pageColor here, but sits after it in the array.
            /// </summary>
            public const int CirclePageIndicator_orientation = 3;
            
            /// <summary>
            /// CirclePageIndicator[2] = 2130772054 = Attribute.pageColor.
            /// </summary>
            public const int CirclePageIndicator_pageColor = 2;
            
            /// <summary>
            /// CirclePageIndicator[4] = 2130772056 = Attribute.radius.
            /// </summary>
            public const int CirclePageIndicator_radius = 4;
            
            /// <summary>
            /// CirclePageIndicator[5] = 2130772057 = Attribute.snap.
            /// </summary>
            public const int CirclePageIndicator_snap = 5;
            
            /// <summary>
            /// CirclePageIndicator[6] = 2130772058 = Attribute.strokeColor.
            /// </summary>
            public const int CirclePageIndicator_strokeColor = 6;
            
            /// <summary>
            /// CirclePageIndicator[7] = 2130772059 = Attribute.strokeWidth, the last of the eight
            /// positions.
            /// </summary>
            public const int CirclePageIndicator_strokeWidth = 7;
            
            /// <summary>
            /// Thirteen attribute ids, 2130772060 to 2130772072, rising by one, so a slot is value
            /// − 2130772060. Its last element, 2130772072, is the highest value in any Styleable
            /// array.
            /// </summary>
            public static int[] TitlePageIndicator = new int[] {
                    2130772060,
                    2130772061,
                    2130772062,
                    2130772063,
                    2130772064,
                    2130772065,
                    2130772066,
                    2130772067,
                    2130772068,
                    2130772069,
                    2130772070,
                    2130772071,
                    2130772072};
            
            /// <summary>
            /// TitlePageIndicator[0] = 2130772060 = Attribute.clipPadding.
            /// </summary>
            public const int TitlePageIndicator_clipPadding = 0;
            
            /// <summary>
            /// TitlePageIndicator[1] = 2130772061 = Attribute.footerColor.
            /// </summary>
            public const int TitlePageIndicator_footerColor = 1;
            
            /// <summary>
            /// TitlePageIndicator[4] = 2130772064 = Attribute.footerIndicatorHeight.
            /// </summary>
            public const int TitlePageIndicator_footerIndicatorHeight = 4;
            
            /// <summary>
            /// TitlePageIndicator[3] = 2130772063 = Attribute.footerIndicatorStyle.
            /// </summary>
            public const int TitlePageIndicator_footerIndicatorStyle = 3;
            
            /// <summary>
            /// TitlePageIndicator[5] = 2130772065 = Attribute.footerIndicatorUnderlinePadding.
            /// </summary>
            public const int TitlePageIndicator_footerIndicatorUnderlinePadding = 5;
            
            /// <summary>
            /// TitlePageIndicator[2] = 2130772062 = Attribute.footerLineHeight. It is listed after
            /// the footerIndicator ones, but its array position is lower than theirs.
            /// </summary>
            public const int TitlePageIndicator_footerLineHeight = 2;
            
            /// <summary>
            /// TitlePageIndicator[6] = 2130772066 = Attribute.footerPadding.
            /// </summary>
            public const int TitlePageIndicator_footerPadding = 6;
            
            /// <summary>
            /// TitlePageIndicator[8] = 2130772068 = Attribute.selectedBold.
            /// </summary>
            public const int TitlePageIndicator_selectedBold = 8;
            
            /// <summary>
            /// TitlePageIndicator[7] = 2130772067 = Attribute.selectedColor.
            /// </summary>
            public const int TitlePageIndicator_selectedColor = 7;
            
            /// <summary>
            /// TitlePageIndicator[9] = 2130772069 = Attribute.textColor.
            /// </summary>
            public const int TitlePageIndicator_textColor = 9;
            
            /// <summary>
            /// TitlePageIndicator[10] = 2130772070 = Attribute.textSize.
            /// </summary>
            public const int TitlePageIndicator_textSize = 10;
            
            /// <summary>
            /// TitlePageIndicator[11] = 2130772071 = Attribute.titlePadding.
            /// </summary>
            public const int TitlePageIndicator_titlePadding = 11;
            
            /// <summary>
            /// TitlePageIndicator[12] = 2130772072 = Attribute.topPadding, the last of the thirteen
            /// positions.
            /// </summary>
            public const int TitlePageIndicator_topPadding = 12;
            
            /// <summary>
            /// Four attribute ids, 2130772048 to 2130772051. They sit just above AppTheme's last
            /// element (2130772047) and just below CirclePageIndicator's first (2130772052), so the
            /// four arrays do not overlap.
            /// </summary>
            public static int[] ViewPagerIndicator = new int[] {
                    2130772048,
                    2130772049,
                    2130772050,
                    2130772051};
            
            /// <summary>
            /// ViewPagerIndicator[0] = 2130772048 = Attribute.vpiCirclePageIndicatorStyle.
            /// </summary>
            public const int ViewPagerIndicator_vpiCirclePageIndicatorStyle = 0;
            
            /// <summary>
            /// ViewPagerIndicator[2] = 2130772050 = Attribute.vpiTabPageIndicatorStyle.
            /// </summary>
            public const int ViewPagerIndicator_vpiTabPageIndicatorStyle = 2;
            
            /// <summary>
            /// ViewPagerIndicator[3] = 2130772051 = Attribute.vpiTabTextStyle, the last position.
            /// </summary>
            public const int ViewPagerIndicator_vpiTabTextStyle = 3;
            
            /// <summary>
            /// ViewPagerIndicator[1] = 2130772049 = Attribute.vpiTitlePageIndicatorStyle.
            /// </summary>
            public const int ViewPagerIndicator_vpiTitlePageIndicatorStyle = 1;
            
            /// <summary>
            /// This is the only nested static constructor that ordinary code reaches. The first
            /// read of AppTheme, CirclePageIndicator, TitlePageIndicator or ViewPagerIndicator runs
            /// it, and so does a write to one of them. The array initialisers above run before this
            /// body, so the arrays already hold their values when the runtime call is made. If the
            /// call throws, that first read fails with TypeInitializationException, and so does
            /// every later use of Styleable.
            /// </summary>
            static Styleable() {
                // The index constants are consts and are still copied into callers at compile
                // time. Only the arrays are read at run time, after this call has finished.
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so Styleable is never instantiated. Its arrays and indexes are reached only
            /// as Resource.Styleable.name.
            /// </summary>
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
