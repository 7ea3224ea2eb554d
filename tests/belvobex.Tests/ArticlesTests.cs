using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using belvobex.Core;
using StandIn;
using Xunit;

namespace belvobex.Tests
{
    /// <summary>
    /// The article search opened from the main screen, on a company whose articles (MAGART.XML, ALIAS.XML) the
    /// login imports: the detail of an article held only as variants, the search by barcode and alias, and the
    /// images fetched from the role's UrlImmaggini.
    /// </summary>
    [Collection("Database")]
    public class ArticlesTests
    {
        /// <summary>
        /// CallerFilePath makes the compiler fill in this source file's own path, so the Data
        /// folder is found next to the source and not under the working directory.
        /// </summary>
        static string Dati(string cartella, [CallerFilePath] string sorgente = "") => Path.Combine(Path.GetDirectoryName(sorgente), "Data", cartella);

        /// <summary>A company with the articles, logged in (the login imports the files) and the role's settings changed as given.</summary>
        static string DittaConArticoli(string nome, params (string chiave, string valore)[] impostazioni)
        {
            string device = Telefono.NuovaDitta(nome);
            // The files are copied before the login because the login is what imports them.
            foreach (string file in Directory.GetFiles(Dati("Articoli")))
                File.Copy(file, Path.Combine(Telefono.CartellaDitta(device), Path.GetFileName(file)));
            // The settings are written before Accedi so that the role settings read at login
            // already hold them.
            foreach (var (chiave, valore) in impostazioni)
                Telefono.Configura(device, chiave, valore);
            Telefono.Accedi(device, "admin", "segreta");
            // This confirms the dialog that opens right after the login; the import's end message
            // is waited for next.
            Device.Do("button positive");
            // WaitFor polls until the import reports it is complete, and Device.Screen() becomes
            // the failure message if it never does.
            Assert.True(Device.WaitFor(() => Device.Screen().Contains("importazione dati è completata")), Device.Screen());
            Device.Do("button positive");
            Device.Do("back");
            // The test waits until the menu is up and OnLoadDati is false, so the lists have
            // finished loading before it acts.
            Assert.True(Device.WaitFor(() => Device.Current is ac_Menu && !PublicData.OnLoadDati), Device.Screen());
            return device;
        }

        [Fact]
        public void DetailOfAnArticleHeldOnlyAsVariantsShowsItsFields()
        {
            string device = DittaConArticoli("articoli-dettaglio");
            try
            {
                Assert.Contains("1: ART003 | MAGLIA COTONE", Device.Do("menu #2"));
                // A long press opens the row's context menu, and item 3 of that menu opens the
                // detail screen checked below.
                Device.Do("longtap listviewarticoli 1");
                string dettaglio = Device.Do("item 3");

                Assert.IsType<ac_DettaglioArticolo>(Device.Current);
                Assert.Contains("Dettaglio Articolo ART003 - MAGLIA COTONE", dettaglio);
                // Removing "\r" makes the two-line match work whatever line ending the screen dump
                // uses.
                Assert.Contains("- (TextView): \"Listino1\"\n  - (EditText) (off): \"12\"", dettaglio.Replace("\r", ""));
                Assert.DoesNotContain("Errore", dettaglio);
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void SearchFindsTheArticleByBarcodeAndByAlias()
        {
            string device = DittaConArticoli("articoli-ricerca");
            try
            {
                Device.Do("menu #2");
                // Each search is typed into the same field, and each call's returned screen is
                // kept for its own assertions.
                string barcode = Device.Do("type action_search 8001234567890");
                string alias = Device.Do("type action_search acq1l");
                string ignoto = Device.Do("type action_search ZZ999");

                Assert.Contains("Filtro:1", barcode);
                Assert.Contains("0: ART001 | ACQUA MINERALE NATURALE 1L", barcode);
                Assert.Contains("0: ART001 | ACQUA MINERALE NATURALE 1L", alias);
                // A code that matches nothing must leave the list with zero rows.
                Assert.Contains("listviewarticoli (ListView): 0 rows", ignoto);
            }
            finally { Telefono.Elimina(device); }
        }

        [Fact]
        public void ImagesDownloadedFromTheRoleAddressShowInTheListAndTheViewer()
        {
            // Binding to port 0 lets the OS pick a free port; the listener is stopped again so the
            // Python server can bind that port.
            var porta = new TcpListener(IPAddress.Loopback, 0);
            porta.Start();
            int port = ((IPEndPoint)porta.LocalEndpoint).Port;
            porta.Stop();
            var server = new ProcessStartInfo("python3") { RedirectStandardError = true, RedirectStandardOutput = true };
            foreach (string a in new[] { "-m", "http.server", port.ToString(), "--bind", "127.0.0.1", "--directory", Dati("Immagini") })
                server.ArgumentList.Add(a);
            using var http = Process.Start(server);
            // The role's image address points at the local server with a trailing slash, and
            // ListeImmagini is set to 1 before the login reads it.
            string device = DittaConArticoli("articoli-immagini", ("UrlImmaggini", "http://127.0.0.1:" + port + "/"), ("ListeImmagini", "1"));
            try
            {
                Device.Do("menu #12");
                Device.Do("tap rbt_tutti");
                Device.Do("tap btn_downloadimage_ok");
                Device.Do("button positive");
                string immagine = Path.Combine(Telefono.CartellaDitta(device), "IMMAGINI", "ART001.jpg");
                // Downloaded images land in IMMAGINI, named after the article code.
                Assert.True(Device.WaitFor(() => File.Exists(immagine)), Device.Screen());

                Device.Do("menu #2");
                var lista = Device.Current.FindViewById<Android.Widget.ListView>(Resource.Id.listviewarticoli);
                // The row view is built straight from the adapter, with a null convertView, so its
                // image view can be checked.
                var riga = lista.Adapter.GetView(0, null, lista).FindViewById<Android.Widget.ImageView>(Resource.Id.immagine_articolo);
                // Queued work, such as the image load, runs before the drawable is checked.
                Device.RunUntilIdle();
                Assert.IsType<Android.Graphics.Drawables.BitmapDrawable>(riga.Drawable);

                Device.Do("longtap listviewarticoli 0");
                string visore = Device.Do("item 0");
                var switcher = Device.Current.FindViewById<Android.Widget.ImageSwitcher>(Resource.Id.imageSwitcher);
                Assert.Contains("(ART001)", visore);
                // DisplayedChild gives the switcher child that is currently shown.
                Assert.IsType<Android.Graphics.Drawables.BitmapDrawable>(((Android.Widget.ImageView)switcher.GetChildAt(switcher.DisplayedChild)).Drawable);
            }
            finally
            {
                // The server is killed before the phone is deleted, whatever the test's outcome.
                http.Kill();
                Telefono.Elimina(device);
            }
        }
    }
}
