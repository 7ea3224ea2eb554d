// Stand-in for Android (the phone and its OS): Android's own resources (Android.Resource), only the names the app uses.
// The numbers are Android's; the stand-in builds these rows and strings itself.
namespace Android
{
    /// <summary>
    /// Constant ids of Android's built-in layouts, views, strings, colours and animations, plus
    /// permission names, only those the app uses; Android's own Resource and Manifest classes hold
    /// many more.
    /// </summary>
    public sealed class Resource
    {
        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItem2 = 17367044;
            public const int SimpleListItemChecked = 17367045;
            public const int SimpleExpandableListItem1 = 17367046;
            public const int SimpleExpandableListItem2 = 17367047;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleDropDownItem1Line = 17367050;
            public const int SimpleListItemSingleChoice = 17367055;
            public const int SimpleListItemMultipleChoice = 17367056;
            public const int SimpleListItemActivated1 = 17367062;
        }

        public sealed class Id
        {
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
            public const int List = 16908298;
            public const int Home = 16908332;
            public const int Content = 16908290;
            public const int DatePicker = 16909000;
        }

        public sealed class String
        {
            public const int Ok = 17039370;
            public const int Cancel = 17039360;
            public const int Yes = 17039379;
            public const int No = 17039369;
        }

        public sealed class Color
        {
            public const int Transparent = 17170445;
            public const int DarkerGray = 17170432;
            public const int White = 17170443;
            public const int Black = 17170444;
        }

        public sealed class Animation
        {
            public const int SlideInLeft = 17432578;
            public const int SlideOutRight = 17432579;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }
}
