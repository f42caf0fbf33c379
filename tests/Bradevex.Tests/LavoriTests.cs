/*
 * Drives the app through the console phone host against a local run of the site host, asserting on
 * the text screens it renders after each command. The site is started once for the class, and each
 * Telefono reaches it through HttpClient.DefaultProxy, which is process-wide state; this is why
 * parallel tests are switched off for the assembly. Each test builds a fresh Telefono, optionally
 * opens a menu entry, then sends commands whose numbers pick tappable rows from the screen
 * rendered last.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bradevex.Tests
{
    // Each job through the app as stubs/Phone starts it, on stubs/Site with its sample data.
    public class LavoriTests
    {
        /// <summary>
        /// Started once for the class, before Avvia first reads it; the site keeps running for the
        /// rest of the process.
        /// </summary>
        static readonly string sito = AvviaSito();
        /// <summary>
        /// The full trainers list begins with this text, and tapping the Roma pin shows exactly
        /// this text, so both assertions change together.
        /// </summary>
        const string TrainersDiRoma = "== Trainers ==\n# Roma\n1. Marco Rossi | http://www.fitnessclub.example/timer/foto/1.jpg\n2. Luca Verdi | http://www.fitnessclub.example/timer/foto/3.jpg\n";

        static string AvviaSito()
        {
            // Five levels up from a bin/configuration/framework output folder is the repository
            // root; another output layout breaks this path.
            var dati = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/Site/sito.json");
            // Since --urls is given, Sito skips its fixed port 5080; port 0 lets the system pick a
            // free port, and Warning logging keeps the output quiet.
            var app = Sito.Crea(new[] { dati, "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning" });
            // Blocks until the site listens; the first reported address is then the proxy for
            // every app.
            app.StartAsync().Wait();
            return app.Urls.First();
        }

        static Telefono Avvia(string menu = null)
        {
            // Set on every start because SenzaSitoListeVuote points the shared proxy at an
            // unreachable address, and test order is not fixed.
            HttpClient.DefaultProxy = new WebProxy(sito);
            var telefono = new Telefono();
            if (menu != null)
            {
                // Opens the menu so that menu can be a row number: 3 is Corsi, 4 Trainers, 5
                // Training Centers, 6 Galleria Fotografica.
                telefono.Esegui("menu");
                telefono.Esegui(menu);
            }
            return telefono;
        }

        [Fact]
        public void AvvioMostraIlMenuEInEvidenza()
        {
            var telefono = Avvia();
            Assert.IsType<InEvidenzaPage>(telefono.Pagina);
            // EndsWith skips the menu's title line; rows are numbered across both groups.
            Assert.EndsWith("# Articoli\n1. In evidenza\n2. Sfida del mese\n# Il club\n3. Corsi\n4. Trainers\n5. Training Centers\n6. Galleria Fotografica\n", telefono.Esegui("menu"));
            telefono.Esegui("3");
            Assert.IsType<CorsiPage>(telefono.Pagina);
        }

        [Fact]
        public void ArticoliECommenti()
        {
            var telefono = Avvia();
            var lista = telefono.Schermo();
            Assert.Equal("== In evidenza ==\n" +
                $"1. Nuovi orari delle palestre | {new DateTime(2026, 12, 1):D} | http://www.fitnessclub.example/wp-content/uploads/orari.jpg\n" +
                $"2. Chiusura per le feste | {new DateTime(2026, 11, 20):D} | http://www.fitnessclub.example/placeholdercrs.jpg\n", lista);
            // Equality also shows that the refresh finished, since a list still refreshing would
            // add an (aggiornamento) line.
            Assert.Equal(lista, telefono.Esegui("refresh"));

            Assert.Contains("<h2>Nuovi orari delle palestre</h2><p>Da gennaio", telefono.Esegui("1"));
            var commenti = telefono.Esegui("Commenta");
            // The comments page address carries the post number 1301 and its link, escaped; the ↺
            // item reloads the same screen.
            Assert.Contains("t_i=1301%20http%3A%2F%2Ffitnessclub.example%2F%3Fp%3D1301&t_u=http://fitnessclub.example/?p=1301&", commenti);
            Assert.Equal(commenti, telefono.Esegui("↺"));
            telefono.Esegui("back");
            telefono.Esegui("back");
            // Only the first article offers Commenta.
            Assert.DoesNotContain("[Commenta]", telefono.Esegui("2"));

            telefono.Esegui("menu");
            var sfida = telefono.Esegui("2");
            Assert.StartsWith("== Sfida del mese ==\n1. Dicembre: 100 burpees al giorno", sfida);
            // The challenge page has a single numbered row.
            Assert.DoesNotContain("2.", sfida);
        }

        [Fact]
        public void CorsiFuturiEIlCorso()
        {
            var telefono = Avvia("3");
            // The site keeps only courses dated today or later, so the sample dates lie in 2030.
            Assert.Equal("== Corsi ==\n1. Corso istruttori functional | 2030-02-14 - Milano\n2. Corso di spinning | 2030-04-10 - Roma\n", telefono.Esegui("refresh"));

            // Labels appear in the page's order: snippet, price, description, then the Iscriviti
            // item given by the course link.
            Assert.Equal("== Corso istruttori functional ==\n2030-02-14 - Milano\n490 €\nTre weekend di teoria e pratica.\n[Iscriviti]\n", telefono.Esegui("1"));
            Assert.EndsWith("aperto: http://fitnessclub.example/iscrizioni/functional\n", telefono.Esegui("Iscriviti"));
            telefono.Esegui("back");
            // A closed course gets the closing label and, with no link, no toolbar item.
            Assert.Equal("== Corso di spinning ==\n2030-04-10 - Roma\n320 €\nIl corso per istruttori di spinning.\nIscrizioni chiuse\n", telefono.Esegui("2"));
        }

        [Fact]
        public void GalleriaTreFotoARiga()
        {
            var telefono = Avvia("6");
            var griglia = (Grid)((ScrollView)((ContentPage)telefono.Pagina).Content).Content;
            // Photos fill three columns: the fourth photo goes to column 0, row 1.
            Assert.Equal(new[] { "0,0", "1,0", "2,0", "0,1", "1,1" }, griglia.Children.Select(foto => $"{Grid.GetColumn(foto)},{Grid.GetRow(foto)}"));
            Assert.EndsWith("\n5. immagine http://www.fitnessclub.example/wp-content/uploads/photo-gallery/staff.jpg\n", telefono.Schermo());
            // A tapped photo opens a Foto page with that image alone.
            Assert.Equal("== Foto ==\nimmagine http://www.fitnessclub.example/wp-content/uploads/photo-gallery/sala-pesi.jpg\n", telefono.Esegui("4"));
        }

        [Fact]
        public void TrainersPerCittaEIlTrainer()
        {
            var telefono = Avvia("4");
            var trainers = telefono.Schermo();
            // Rows keep their numbering across city groups, so Milano's first trainer is 3.
            Assert.Equal(TrainersDiRoma + "# Milano\n3. Giulia Bianchi | http://www.fitnessclub.example/timer/foto/2.jpg\n# Napoli\n4. Sara Esposito | http://www.fitnessclub.example/timer/foto/4.jpg\n", trainers);
            Assert.Equal(trainers, telefono.Esegui("refresh"));

            Assert.Equal("== Trainer ==\nimmagine http://www.fitnessclub.example/timer/foto/1.jpg\nMarco Rossi\nRoma, Palestra Centro, Fit Point\n333 1234567\n" +
                "marco.rossi@fitnessclub.example\nFunctional training e preparazione atletica.\nPT2 (Personal trainer di 2° livello)\nFT (Functional trainer)\n", telefono.Esegui("1"));
            telefono.Esegui("back");
            var verdi = telefono.Esegui("2");
            // Trainers without gyms or notes show fallback texts instead of empty lines.
            Assert.Contains("\nRoma, Nessuna palestra specificata\n", verdi);
            Assert.Contains("\nNessuna nota specificata\n", verdi);
        }

        [Fact]
        public void MappaDeiCentri()
        {
            var telefono = Avvia("5");
            // Napoli, though it has a trainer, gets no pin; each pin's count matches its city's
            // group.
            Assert.Equal("== Training Centers ==\n1. Roma (41.902782, 12.496366) Trainers in questa città: 2\n2. Milano (45.464203, 9.189982) Trainers in questa città: 1\n", telefono.Schermo());
            Assert.Equal(TrainersDiRoma, telefono.Esegui("1"));
        }

        [Fact]
        public async Task SenzaSitoListeVuote()
        {
            // Port 1 refuses connections, so every download fails and must give null or an empty
            // list, not an exception.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
            var wordpress = WordpressManager.Shared;
            Assert.Null(await wordpress.DownloadContenutoCategoria("in-evidenza"));
            Assert.Empty(await wordpress.DownloadCorsiFuturi());
            Assert.Empty(await wordpress.DownloadGalleriaFotografica());
            Assert.Empty(await wordpress.DownloadTrainingCenters());
            Assert.Empty(await wordpress.DownloadQualifiche(new Trainer { ID = "1" }));
            // With nothing downloaded, the start page renders with an empty title and no rows.
            Assert.Equal("==  ==\n", new Telefono().Schermo());
        }

        [Fact]
        public void IlTitoloDellArticoloNonDiventaHtml()
        {
            var articolo = new Articolo { title_plain = "Pesi & <corpo>", content = "<p>Testo</p>" };
            // The title is HTML-escaped inside the heading, while the content is inserted as it
            // is.
            Assert.Contains("<h2>Pesi &amp; &lt;corpo&gt;</h2><p>Testo</p></body>", articolo.BeautifiedContent);
        }
    }
}
