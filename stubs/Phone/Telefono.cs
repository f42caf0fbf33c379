// Stand-in for the phone and Xamarin.Forms' platform renderers: it runs the app on one main thread
// and shows the current page as text. Commands, one a line: a number taps that item, a toolbar
// item's text activates it, menu, back, refresh, quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Internals;

namespace Bradevex
{
    public class Telefono
    {
        static readonly FiloPrincipale principale = new FiloPrincipale();
        static Uri aperto;
        readonly List<Action> tappabili = new List<Action>();
        public App App;

        public static void Main()
        {
            var telefono = new Telefono();
            Console.WriteLine(telefono.Schermo());
            string comando;
            while ((comando = Console.ReadLine()) != null && comando != "quit")
            {
                Console.WriteLine(telefono.Esegui(comando.Trim()));
            }
        }

        static Telefono()
        {
            var piattaforma = new Piattaforma();
            Device.PlatformServices = piattaforma;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(piattaforma);
            Geocoder.GetPositionsForAddressAsyncFunc = CercaLuogo;
        }

        public Telefono()
        {
            principale.Esegui(() => App = new App());
        }

        MasterDetailPage Radice => (MasterDetailPage)App.MainPage;

        public Page Pagina => Radice.IsPresented ? Radice.Master : ((NavigationPage)Radice.Detail).CurrentPage;

        public string Esegui(string comando)
        {
            principale.Esegui(() =>
            {
                var voce = Pagina.ToolbarItems.FirstOrDefault(t => t.Text == comando);
                if (int.TryParse(comando, out var numero) && numero > 0 && numero <= tappabili.Count)
                    tappabili[numero - 1]();
                else if (voce != null)
                    ((IMenuItemController)voce).Activate();
                else if (comando == "menu")
                    Radice.IsPresented = true;
                else if (comando == "back" && Radice.IsPresented)
                    Radice.IsPresented = false;
                else if (comando == "back")
                    Radice.Detail.Navigation.PopAsync();
                else if (comando == "refresh" && (Pagina as ContentPage)?.Content is ListView lista)
                {
                    lista.IsRefreshing = true;
                    ((IListViewController)lista).SendRefreshing();
                }
                else
                    Console.Error.WriteLine($"? {comando}");
            });
            return Schermo();
        }

        public string Schermo()
        {
            tappabili.Clear();
            var testo = new StringBuilder($"== {Pagina.Title} ==\n");
            Mostra(Pagina, testo);
            foreach (var voce in Pagina.ToolbarItems)
                testo.AppendLine($"[{voce.Text}]");
            if (aperto != null)
                testo.AppendLine($"aperto: {aperto}");
            aperto = null;
            return testo.ToString();
        }

        void Riga(StringBuilder testo, string riga, Action tocco)
        {
            tappabili.Add(tocco);
            testo.AppendLine($"{tappabili.Count}. {riga}");
        }

        void Mostra(Element elemento, StringBuilder testo)
        {
            switch (elemento)
            {
                case Label label:
                    testo.AppendLine(label.Text);
                    break;
                case Image immagine when immagine.GestureRecognizers.FirstOrDefault() is TapGestureRecognizer tap:
                    Riga(testo, $"immagine {Sorgente(immagine.Source)}", () => tap.SendTapped(immagine));
                    break;
                case Image immagine:
                    testo.AppendLine($"immagine {Sorgente(immagine.Source)}");
                    break;
                case WebView web:
                    testo.AppendLine($"web {(web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.Html}");
                    break;
                case Map mappa:
                    foreach (var pin in mappa.Pins)
                        Riga(testo, FormattableString.Invariant($"{pin.Label} ({pin.Position.Latitude}, {pin.Position.Longitude}) {pin.Address}"), () => mappa.SendInfoWindowClicked(pin));
                    break;
                case ListView lista:
                    MostraLista(lista, testo);
                    break;
            }
            foreach (var figlio in ((IElementController)elemento).LogicalChildren)
                Mostra(figlio, testo);
        }

        void MostraLista(ListView lista, StringBuilder testo)
        {
            var celle = ((ITemplatedItemsView<Cell>)lista).TemplatedItems;
            if (lista.IsRefreshing)
                testo.AppendLine("(aggiornamento)");
            for (int g = 0; g < (lista.IsGroupingEnabled ? celle.Count : 1); g++)
            {
                var gruppo = lista.IsGroupingEnabled ? celle.GetGroup(g) : celle;
                if (lista.IsGroupingEnabled)
                    testo.AppendLine($"# {Testo(gruppo.HeaderContent)}");
                for (int i = 0; i < gruppo.Count; i++)
                {
                    int indiceGruppo = g, indice = i;
                    var cella = gruppo[i];
                    Riga(testo, Testo(cella), () =>
                    {
                        if (lista.IsGroupingEnabled)
                            lista.NotifyRowTapped(indiceGruppo, indice, cella);
                        else
                            lista.NotifyRowTapped(indice, cella);
                    });
                }
            }
        }

        static string Testo(Cell cella)
        {
            var testo = cella as TextCell;
            var riga = testo?.Text;
            if (!string.IsNullOrEmpty(testo?.Detail))
                riga += $" | {testo.Detail}";
            if (cella is ImageCell immagine)
                riga += $" | {Sorgente(immagine.ImageSource)}";
            return riga;
        }

        static string Sorgente(ImageSource sorgente)
        {
            return (sorgente as UriImageSource)?.Uri?.ToString() ?? (sorgente as FileImageSource)?.File;
        }

        // The Geocoder's look-up: a line "city;latitude;longitude" of luoghi.txt, beside the program.
        static Task<IEnumerable<Position>> CercaLuogo(string indirizzo)
        {
            IEnumerable<Position> posizioni = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "luoghi.txt"))
                .Select(riga => riga.Split(';'))
                .Where(campi => string.Equals(campi[0], indirizzo, StringComparison.OrdinalIgnoreCase))
                .Select(campi => new Position(double.Parse(campi[1], CultureInfo.InvariantCulture), double.Parse(campi[2], CultureInfo.InvariantCulture)))
                .ToList();
            return Task.FromResult(posizioni);
        }

        // The main thread: work posted to it runs in Esegui, until no posted or async void work is left.
        class FiloPrincipale : SynchronizationContext
        {
            readonly BlockingCollection<Action> coda = new BlockingCollection<Action>();
            int inCorso;

            public override void Post(SendOrPostCallback d, object state) => coda.Add(() => d(state));
            public override void OperationStarted() => Interlocked.Increment(ref inCorso);
            public override void OperationCompleted() => Interlocked.Decrement(ref inCorso);

            /// <summary>
            /// Unlike a phone's main loop, posted work runs only inside this call: the queue is
            /// drained while posts or async void operations are pending, and waiting stops after 30
            /// seconds with no new work.
            /// </summary>
            public void Esegui(Action azione)
            {
                var prima = Current;
                SetSynchronizationContext(this);
                try
                {
                    azione();
                    while ((inCorso > 0 || coda.Count > 0) && coda.TryTake(out var lavoro, TimeSpan.FromSeconds(30)))
                        lavoro();
                }
                finally
                {
                    SetSynchronizationContext(prima);
                }
            }

            public bool IsCurrent => Current == this;
        }

        // Images are never loaded: the image cache's store holds nothing.
        class Piattaforma : IPlatformServices, ISystemResourcesProvider, IIsolatedStorageFile
        {
            public bool IsInvokeRequired => !principale.IsCurrent;
            /// <summary>
            /// Device.RuntimePlatform is always Android in this stub, so platform-dependent values
            /// take their Android branch.
            /// </summary>
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public void BeginInvokeOnMainThread(Action action) => principale.Post(_ => action(), null);
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            /// <summary>
            /// In this stub the address is only stored for the next screen and nothing is opened,
            /// unlike a phone, which hands it to the system.
            /// </summary>
            public void OpenUriAction(Uri uri) => aperto = uri;
            /// <summary>
            /// Every named color is Color.Default and every named size 14 in this stub, whereas a
            /// real platform gives values per name and size.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            /// <summary>
            /// Every native view measures as zero size in this stub, unlike a real renderer, which
            /// measures the native control.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => this;
            public Task CreateDirectoryAsync(string path) => Task.CompletedTask;
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
            /// <summary>
            /// Does nothing in this stub, so quitting never ends the process.
            /// </summary>
            public void QuitApplication() { }
            /// <summary>
            /// Throws in this stub, whereas a phone calls the callback on each interval until it
            /// returns false.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        }
    }
}
