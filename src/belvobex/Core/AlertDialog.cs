/*
 * Two dialog fragments build Android alert dialogs: one shows a list of checkable options and
 * tracks the checked indices, the other places a caller-supplied view inside an inflated layout.
 * Each is opened through a static ShowDialog that calls NewInstance, which runs the constructor
 * and stores the title in the fragment's argument bundle. The framework later calls
 * OnCreateDialog, which reads the title back and builds the dialog with AlertDialog.Builder,
 * wiring the buttons straight to the caller's handlers. For the choice dialog, FinalOptionSelect
 * is reset on construction, reseeded from the initial indices whenever the dialog is built, and
 * then updated by ListClicked as items toggle.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using System.Collections.Generic;
using Android.Database;
using Android.Provider;
using Android.Runtime;

namespace belvobex.Core
{
    public class AlertRequestMulpleChoise : DialogFragment
    {
        EventHandler<DialogClickEventArgs> _eventPositive;
        EventHandler<DialogClickEventArgs> _eventNegative;
        string _textButtonPositive;
        string _textButtonNegative;
        string[] _ValoriOption;
        /// <summary>
        /// Static, so one list is shared by every instance; it holds the option indices currently
        /// checked, in the order they were checked.
        /// </summary>
        static public List<int> FinalOptionSelect = new List<int>();
        /// <summary>
        /// Indices checked when the dialog first appears; each is matched against option positions
        /// 0 to length minus one.
        /// </summary>
        int[] _IndexValoriOptionSelect;

        public AlertRequestMulpleChoise(EventHandler<DialogClickEventArgs> eventPositive, EventHandler<DialogClickEventArgs> eventNegative, string textButtonPositive, string textButtonNegative, string[] ValoriOption, int[] IndexValoriOptionSelect)
        {
            // Replaces the shared list so a new instance does not start with selections left by an
            // earlier one.
            FinalOptionSelect = new List<int>();
            _eventPositive = eventPositive;
            _eventNegative = eventNegative;
            _textButtonNegative = textButtonNegative;
            _textButtonPositive = textButtonPositive;
            _ValoriOption = ValoriOption;
            _IndexValoriOptionSelect = IndexValoriOptionSelect;
        }

        public static void ShowDialog(string Title, FragmentTransaction ft, EventHandler<DialogClickEventArgs> eventPositive, EventHandler<DialogClickEventArgs> eventNegative, string textButtonPositive, string textButtonNegative, string[] ValoriOption, int[] IndexValoriOptionSelect)
        {
            var dialog = NewInstance(Title, eventPositive, eventNegative, textButtonPositive, textButtonNegative, ValoriOption, IndexValoriOptionSelect);
            // Keeps the fragment instance across activity re-creation, which matters because the
            // handlers, button texts and options live only in fields, not in the argument bundle.
            dialog.RetainInstance = true;
            try
            {
                // The title doubles as the fragment tag; any exception from Show is caught and
                // dropped, so the call returns normally either way.
                dialog.Show(ft, Title);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only the title goes into the Bundle; everything else is passed to the constructor and
        /// kept in fields.
        /// </summary>
        public static AlertRequestMulpleChoise NewInstance(string title, EventHandler<DialogClickEventArgs> eventPositive, EventHandler<DialogClickEventArgs> eventNegative, string textButtonPositive, string textButtonNegative, string[] ValoriOption, int[] IndexValoriOptionSelect)
        {
            var dialog = new AlertRequestMulpleChoise(eventPositive, eventNegative, textButtonPositive, textButtonNegative, ValoriOption, IndexValoriOptionSelect);
            var args = new Bundle();
            args.PutString("title", title);
            dialog.Arguments = args;
            return dialog;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var title = Arguments.GetString("title");
            int defaultstyle = 2130772004;
            List<bool> _checkedItems = new List<bool>();
            // Reseeds the selection from the initial indices on every build, discarding toggles
            // from an earlier build of the same fragment.
            FinalOptionSelect = _IndexValoriOptionSelect.ToList();
            for (int i = 0; i < _ValoriOption.Length; i++)
            {
                // One flag per option: for options {"A","B","C"} and initial indices {2} the flags
                // are false, false, true; an index outside the option range checks nothing.
                _checkedItems.Add(FinalOptionSelect.Exists(e => e == i));
            }

            var dialog = new AlertDialog.Builder(Activity)
            .SetTitle(title)
            .SetIconAttribute(defaultstyle)
            .SetMultiChoiceItems(_ValoriOption, _checkedItems.ToArray(), ListClicked)
                          .SetPositiveButton(_textButtonPositive, _eventPositive)
            .SetNegativeButton(_textButtonNegative, _eventNegative)
            .Create();
            return dialog;
        }

        /// <summary>
        /// Which is the option's position in the list; a check appends it, an uncheck removes its
        /// first occurrence, so with [2], checking 0 gives [2,0] and then unchecking 2 gives [0].
        /// </summary>
        void ListClicked(object sender, DialogMultiChoiceClickEventArgs e)
        {
            if (e.IsChecked)
                FinalOptionSelect.Add(e.Which);
            else
            {
                int index = FinalOptionSelect.FindIndex(f => f == e.Which);
                if (index >= 0) FinalOptionSelect.RemoveAt(index);
            }
        }
    }

    public class AlertCustomLayout : DialogFragment
    {
        EventHandler<DialogClickEventArgs> _eventPositive;
        EventHandler<DialogClickEventArgs> _eventNegative;
        /// <summary>
        /// view holds the inflated wrapper layout from the latest OnCreateDialog call.
        /// </summary>
        View _contentLayout, view;
        string _textButtonPositive;
        string _textButtonNegative;

        public AlertCustomLayout(EventHandler<DialogClickEventArgs> eventPositive, EventHandler<DialogClickEventArgs> eventNegative, string textButtonPositive, string textButtonNegative,View contentLayout)
        {
            _eventPositive = eventPositive;
            _eventNegative = eventNegative;
            _contentLayout = contentLayout;
            _textButtonNegative = textButtonNegative;
            _textButtonPositive = textButtonPositive;
              
        }

        public static void ShowDialog(string Title, FragmentTransaction ft, EventHandler<DialogClickEventArgs> eventPositive, EventHandler<DialogClickEventArgs> eventNegative, string textButtonPositive, string textButtonNegative,View contentLayout)
        {
            var dialog = NewInstance(Title, eventPositive, eventNegative, textButtonPositive, textButtonNegative, contentLayout);
            dialog.RetainInstance = true;
            try
            {
                dialog.Show(ft, Title);
            }
            catch (Exception)
            {
            }
        }

        public static AlertCustomLayout NewInstance(string title, EventHandler<DialogClickEventArgs> eventPositive, EventHandler<DialogClickEventArgs> eventNegative, string textButtonPositive, string textButtonNegative,View contentLayout)
        {
            var dialog = new AlertCustomLayout(eventPositive, eventNegative, textButtonPositive, textButtonNegative, contentLayout);
            var args = new Bundle();
            args.PutString("title", title);
            dialog.Arguments = args;
            return dialog;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var title = Arguments.GetString("title");
            int defaultstyle = 2130772006;

            var inflater = LayoutInflater.From(Activity);
            // Inflated without a root, so the wrapper is not attached to any parent until SetView
            // hands it to the dialog.
            view = inflater.Inflate(Resource.Layout.AlertCustomLayout, null);

            // This LinearLayout in the wrapper is the container that receives the caller's view.
            var linearL = (LinearLayout)view.FindViewById(Resource.Id.linearLayout1);
            // The content view is attached here, after leaving any parent from an earlier build.
            var oldParent = _contentLayout.Parent as ViewGroup;
            if (oldParent != null) oldParent.RemoveView(_contentLayout);
            linearL.AddView(_contentLayout);

            // A null negative handler yields a dialog with only the positive button, and the
            // negative button text is then not used.
            if (_eventNegative != null)
            {
                var dialog = new AlertDialog.Builder(Activity)
                .SetTitle(title)
                .SetIconAttribute(defaultstyle)
                .SetView(view)
                .SetPositiveButton(_textButtonPositive, _eventPositive)
                .SetNegativeButton(_textButtonNegative, _eventNegative)
                .Create();
                return dialog;
            }else
            {
                var dialog = new AlertDialog.Builder(Activity)
                .SetTitle(title)
                .SetIconAttribute(defaultstyle)
                .SetView(view)
                .SetPositiveButton(_textButtonPositive, _eventPositive)
                .Create();
                return dialog;

            }
            
        }

 
    }
}
