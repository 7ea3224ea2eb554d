using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Base of the screens that only host the fragments of a layout: OnCreate applies the theme, sets the layout given by LayoutId and shows Up in the action bar; Up (Home) closes the screen.
    /// </summary>
    public abstract class FragmentHostActivity : Activity
    {
        protected abstract int LayoutId { get; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(LayoutId);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return true;
        }
    }

    /// <summary>
    /// Base of the single-pane hosts of one form (the fragment FormId): the form is loaded with the string extra ExtraName (empty when missing), the menu is menu_salva_esci, and a save that succeeds returns Ok, so the list that opened the screen reloads.
    /// </summary>
    public abstract class FormHostActivity<TForm> : FragmentHostActivity where TForm : Fragment
    {
        protected abstract int FormId { get; }
        protected abstract string ExtraName { get; }
        protected abstract void Carica(TForm form, string valore);
        protected abstract bool Salva(TForm form);

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            TForm form = (TForm)FragmentManager.FindFragmentById(FormId);
            if (form != null)
                Carica(form, Intent.GetStringExtra(ExtraName) ?? "");
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_salva_esci, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_salva)
            {
                TForm form = (TForm)FragmentManager.FindFragmentById(FormId);
                if (form != null && Salva(form))
                {
                    SetResult(Result.Ok);
                    Finish();
                }
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }

    /// <summary>
    /// Base of the list screens that, on a large screen, show the form (the fragment FormId) beside the list: the menu has Salva (item 1), which saves the form when it is there.
    /// </summary>
    public abstract class ListHostActivity<TForm> : FragmentHostActivity where TForm : Fragment
    {
        protected abstract int FormId { get; }
        protected abstract bool Salva(TForm form);

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(0, 1, 0, "Salva");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            TForm form = (TForm)FragmentManager.FindFragmentById(FormId);
            if (item.ItemId == 1 && form != null)
                Salva(form);
            return base.OnOptionsItemSelected(item);
        }
    }
}
