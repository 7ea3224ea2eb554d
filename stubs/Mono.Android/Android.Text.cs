// Stand-in for Android (the phone and its OS): Android.Text, only the members the app calls.
using System;
using System.Collections.Generic;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
        NumberFlagSigned = 4096, NumberFlagDecimal = 8192, NumberVariationPassword = 16,
        TextVariationPassword = 128, TextVariationVisiblePassword = 144, TextVariationEmailAddress = 32,
        TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagMultiLine = 131072, TextFlagNoSuggestions = 524288,
        DatetimeVariationDate = 16, DatetimeVariationTime = 32
    }

    public interface ISpanned : Java.Lang.ICharSequence { }

    public interface IEditable : ISpanned { }

    /// <summary>Text with no markup: the string itself.</summary>
    public class SpannedString : Java.Lang.Object, IEditable
    {
        /// <summary>
        /// Keeps only the plain string, without spans, and counts as editable here, unlike
        /// Android's SpannedString, which keeps the source's markup spans and is read-only.
        /// </summary>
        readonly string text;
        public SpannedString(string text) { this.text = text ?? ""; }
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => text;
    }

    public interface IInputFilter : Android.Runtime.IJavaObject
    {
        Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public interface ITextWatcher : Android.Runtime.IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string text) => string.IsNullOrEmpty(text);
    }
}
