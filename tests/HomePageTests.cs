/*
 * Drives HomePage through its named controls as a user would, and checks what its labels, pickers
 * and history list show and what reaches the console. The constructor gives each test an empty
 * preferences folder and calls Forms.Init, and Iniciar then builds a page through App. A second
 * Iniciar in the same test reads back what the first page saved, which is how these tests check
 * that choices and draws persist. Sharing and opening a link end in console output here, so
 * Consola captures that output for the assertions. The Juegos table holds each game's
 * expectations, indexed like the TipoJuego picker. The last tests call GeneradorNumeros and
 * FuncionesGlobales directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NumerosDeLaSuerteNS.Helpers;
using Xamarin.Forms;
using Xunit;

// The preferences store and HomePage's ranges are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NumerosDeLaSuerteNS.Tests
{
    public class HomePageTests
    {
        /// <summary>
        /// Indexed like the CantCifras picker, so index i is the key for numbers of i + 1 digits.
        /// </summary>
        static readonly SettingsKey[] ClavesQuiniela =
        {
            SettingsKey.UltimaPrediccionQuinielaUnaCifra, SettingsKey.UltimaPrediccionQuinielaDosCifras,
            SettingsKey.UltimaPrediccionQuinielaTresCifras, SettingsKey.UltimaPrediccionQuinielaCuatroCifras,
            SettingsKey.UltimaPrediccionQuinielaCincoCifras,
        };

        // By TipoJuego index: count of numbers, their range, the placeholder, and the extra's pattern and range
        // (no pattern where the extra label is hidden).
        static readonly (int Cantidad, int Min, int Max, string Marcador, string Extra, string MarcadorExtra, int ExtraMin, int ExtraMax)[] Juegos =
        {
            (6, 0, 45, "XX-XX-XX-XX-XX-XX", null, null, 0, 0),
            (6, 0, 41, "XX-XX-XX-XX-XX-XX", @"J1:(\d+) J2:(\d+)", "J1:XX J2:XX", 0, 9),
            (5, 0, 36, "XX-XX-XX-XX-XX", null, null, 0, 0),
            (6, 0, 39, "XX-XX-XX-XX-XX-XX", null, null, 0, 0),
            (5, 1, 43, "XX-XX-XX-XX-XX", @"SB:(\d+)", "SB: XX", 1, 16),
            (6, 1, 49, "XX-XX-XX-XX-XX-XX", null, null, 0, 0),
            (5, 1, 50, "XX-XX-XX-XX-XX", @"E1:(\d+) E2:(\d+)", "E1:XX E2:XX", 1, 12),
            (5, 1, 69, "XX-XX-XX-XX-XX", @"PB:(\d+)", "PB:XX", 1, 26),
            (5, 1, 75, "XX-XX-XX-XX-XX", @"(\d+)", "XX", 1, 15),
        };

        /// <summary>
        /// On Linux, .NET resolves LocalApplicationData from XDG_DATA_HOME, so the Preferences
        /// store reads and writes under this new folder.
        /// </summary>
        public HomePageTests()
        {
            // A new empty folder for the preferences store, as on a fresh install.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            // Must run before any App is built, because the page's controls need the platform
            // services and system resources it installs.
            Forms.Init();
        }

        /// <summary>
        /// Each call builds a new App and page, so a later call shows what earlier pages saved.
        /// </summary>
        static HomePage Iniciar() => (HomePage)new App().MainPage;

        static string Texto(HomePage pagina, string nombre) => pagina.FindByName<Label>(nombre).Text;

        static void Tocar(HomePage pagina, string boton) => pagina.FindByName<Button>(boton).SendClicked();

        /// <summary>
        /// ToList copies the items, so a list taken before a draw keeps its old contents.
        /// </summary>
        static List<string> Historial(HomePage pagina) => ((IEnumerable<string>)pagina.FindByName<ListView>("HistorialView").ItemsSource).ToList();

        static string Consola(Action accion)
        {
            var anterior = Console.Out;
            var salida = new StringWriter();
            Console.SetOut(salida);
            // The finally block restores the console even when the action throws, so later tests
            // still write to the real output.
            try { accion(); } finally { Console.SetOut(anterior); }
            return salida.ToString();
        }

        /// <summary>
        /// Polls at most 250 times, 20 ms apart, which is about five seconds. The final Assert
        /// fails the test if the condition still does not hold.
        /// </summary>
        static async Task Esperar(Func<bool> condicion)
        {
            for (int i = 0; i < 250 && !condicion(); i++)
            {
                await Task.Delay(20);
            }
            Assert.True(condicion());
        }

        /// <summary>
        /// A fresh store shows placeholders for the default width of 4 and for the first game.
        /// After width 2 and Euromillones (index 6) are chosen and drawn, a new page shows the same
        /// choices, numbers and extra.
        /// </summary>
        [Fact]
        public void Inicio_MuestraMarcadoresLaPrimeraVezYLuegoLoGuardado()
        {
            var pagina = Iniciar();
            Assert.Equal("4", pagina.FindByName<Picker>("CantCifras").SelectedItem);
            Assert.Equal("XXXX", Texto(pagina, "Numero"));
            Assert.Equal("Quini 6 (ARG)", pagina.FindByName<Picker>("TipoJuego").SelectedItem);
            Assert.Equal("XX-XX-XX-XX-XX-XX", Texto(pagina, "NumeroQuiniLoto"));

            pagina.FindByName<Picker>("CantCifras").SelectedIndex = 1;
            Tocar(pagina, "DameSuerteQuiniela");
            pagina.FindByName<Picker>("TipoJuego").SelectedIndex = 6;
            Tocar(pagina, "DameSuerteQuini");

            var otra = Iniciar();
            Assert.Equal("2", otra.FindByName<Picker>("CantCifras").SelectedItem);
            Assert.Equal(Texto(pagina, "Numero"), Texto(otra, "Numero"));
            Assert.Equal("Euromillones (EUR)", otra.FindByName<Picker>("TipoJuego").SelectedItem);
            Assert.Equal(Texto(pagina, "NumeroQuiniLoto"), Texto(otra, "NumeroQuiniLoto"));
            Assert.Equal(Texto(pagina, "NumeroJackPotLoto"), Texto(otra, "NumeroJackPotLoto"));
        }

        /// <summary>
        /// With nothing saved, width i + 1 shows i + 1 X's. The draw saves only the 5-digit number,
        /// because index 4 is still selected. Width 2 therefore falls back to "XX", and returning
        /// to width 5 brings the saved number back.
        /// </summary>
        [Fact]
        public void CantCifras_MuestraLoGuardadoDeEsaCantidadOMarcadorDeSuAncho()
        {
            var pagina = Iniciar();
            var cifras = pagina.FindByName<Picker>("CantCifras");
            for (int i = 0; i < 5; i++)
            {
                cifras.SelectedIndex = i;
                Assert.Equal(new string('X', i + 1), Texto(pagina, "Numero"));
            }

            Tocar(pagina, "DameSuerteQuiniela");
            var numero = Texto(pagina, "Numero");
            cifras.SelectedIndex = 1;
            Assert.Equal("XX", Texto(pagina, "Numero"));
            cifras.SelectedIndex = 4;
            Assert.Equal(numero, Texto(pagina, "Numero"));
        }

        [Fact]
        public void Quiniela_SacaUnNumeroDeSuAnchoLoGuardaYLoAnota()
        {
            var pagina = Iniciar();
            for (int i = 0; i < 5; i++)
            {
                pagina.FindByName<Picker>("CantCifras").SelectedIndex = i;
                // Enough draws that a number shorter than its width comes out.
                for (int vez = 0; vez < 100; vez++)
                {
                    Tocar(pagina, "DameSuerteQuiniela");

                    var numero = Texto(pagina, "Numero");
                    // The pattern demands exactly i + 1 digits, so at i = 2 a draw of 7 must read
                    // "007".
                    Assert.Matches("^[0-9]{" + (i + 1) + "}$", numero);
                    // The shown number must also be stored under the key for this width, and it
                    // must be the newest history entry.
                    Assert.Equal(numero, FuncionesGlobales.LeerSetting(ClavesQuiniela[i]));
                    Assert.EndsWith("Quiniela/Loteria:" + numero, Historial(pagina)[0]);
                }
            }
        }

        /// <summary>
        /// Each case gives a switch, its mode label, its button, its number label and the key the
        /// result is saved under. The Quiniela case uses the four-digit key because 4 is the
        /// default width.
        /// </summary>
        [Theory]
        [InlineData("SwitchQuiniela", "StopTypeQuiniela", "DameSuerteQuiniela", "Numero", SettingsKey.UltimaPrediccionQuinielaCuatroCifras)]
        [InlineData("SwitchQuini", "StopTypeQuini", "DameSuerteQuini", "NumeroQuiniLoto", SettingsKey.UltimaPrediccionQuini)]
        public async Task StopManual_GiraHastaElSegundoToqueYGuardaElUltimo(string llave, string tipo, string boton, string numero, SettingsKey clave)
        {
            var pagina = Iniciar();
            var interruptor = pagina.FindByName<Switch>(llave);
            // Turning the switch on puts the button into two-tap mode: the first tap starts the
            // spin and the second stops it.
            interruptor.IsToggled = true;
            Assert.Equal("Stop Manual", Texto(pagina, tipo));

            Tocar(pagina, boton);
            Assert.Equal("Stop", pagina.FindByName<Button>(boton).Text);
            Assert.False(interruptor.IsEnabled);
            var primero = Texto(pagina, numero);
            // The number keeps changing between the taps, and nothing is saved yet. An unset key
            // reads as an empty string.
            await Esperar(() => Texto(pagina, numero) != primero);
            Assert.Equal(string.Empty, FuncionesGlobales.LeerSetting(clave));

            Tocar(pagina, boton);
            Assert.Equal("Dame Suerte!", pagina.FindByName<Button>(boton).Text);
            // The save happens after the second tap returns, so the test waits for it before
            // comparing.
            await Esperar(() => FuncionesGlobales.LeerSetting(clave) != string.Empty);
            Assert.Equal(Texto(pagina, numero), FuncionesGlobales.LeerSetting(clave));
            Assert.True(interruptor.IsEnabled);
        }

        [Fact]
        public void CompartirQuiniela_ComparteElNumeroMostrado()
        {
            var pagina = Iniciar();
            Tocar(pagina, "DameSuerteQuiniela");
            // The only ImageButton on the first tab shares the number. The Share stub prints
            // "title: text", so the title "Numeros de la Suerte" comes before the message.
            var salida = Consola(() => pagina.Children[0].Descendants().OfType<ImageButton>().Single().SendClicked());
            Assert.Contains("Numeros de la Suerte: Mi numero para hoy es:" + Texto(pagina, "Numero"), salida);
        }

        [Fact]
        public void TipoJuego_MuestraMarcadoresOLoGuardadoYOcultaElExtraSinExtra()
        {
            var pagina = Iniciar();
            var juego = pagina.FindByName<Picker>("TipoJuego");
            var extra = pagina.FindByName<Label>("NumeroJackPotLoto");
            // The loop runs from the last index down. Starting from index 0 on a fresh store,
            // every assignment is then a real change and fires the picker's selection event.
            for (int i = Juegos.Length - 1; i >= 0; i--)
            {
                juego.SelectedIndex = i;
                Assert.Equal(Juegos[i].Marcador, Texto(pagina, "NumeroQuiniLoto"));
                Assert.Equal(Juegos[i].Extra != null, extra.IsVisible);
                if (extra.IsVisible)
                {
                    Assert.Equal(Juegos[i].MarcadorExtra, extra.Text);
                }
            }

            for (int i = 0; i < Juegos.Length; i++)
            {
                juego.SelectedIndex = i;
                Tocar(pagina, "DameSuerteQuini");
                var numeros = Texto(pagina, "NumeroQuiniLoto");
                var extraTexto = extra.Text;
                // Switching to another game and back must bring back the saved numbers. The modulo
                // wraps index 8 to 0, so the switch is always to a different index.
                juego.SelectedIndex = (i + 1) % Juegos.Length;
                juego.SelectedIndex = i;
                Assert.Equal(numeros, Texto(pagina, "NumeroQuiniLoto"));
                Assert.Equal(Juegos[i].Extra != null, extra.IsVisible);
                if (extra.IsVisible)
                {
                    Assert.Equal(extraTexto, extra.Text);
                }
            }
        }

        [Fact]
        public void SorteoDeJuego_SacaSusNumerosYSuExtraYRecuerdaElJuego()
        {
            var pagina = Iniciar();
            for (int i = 0; i < Juegos.Length; i++)
            {
                pagina.FindByName<Picker>("TipoJuego").SelectedIndex = i;
                // Enough draws that an extra ball out of range (one in 17 for a Super Balota of 0) would show.
                for (int vez = 0; vez < 300; vez++)
                {
                    Tocar(pagina, "DameSuerteQuini");
                    var partes = Texto(pagina, "NumeroQuiniLoto").Split('-');
                    var numeros = partes.Select(int.Parse).ToList();
                    Assert.Equal(Juegos[i].Cantidad, numeros.Count);
                    Assert.All(partes, p => Assert.Equal(2, p.Length));
                    // Equality with the distinct, sorted sequence proves the numbers are strictly
                    // ascending with no repeats.
                    Assert.Equal(numeros.Distinct().OrderBy(n => n), numeros);
                    Assert.All(numeros, n => Assert.InRange(n, Juegos[i].Min, Juegos[i].Max));

                    if (Juegos[i].Extra != null)
                    {
                        // The anchors make the whole label match the game's extra pattern, for
                        // example "SB:07" for index 4.
                        var extra = Regex.Match(Texto(pagina, "NumeroJackPotLoto"), "^" + Juegos[i].Extra + "$");
                        Assert.True(extra.Success);
                        var bolas = extra.Groups.Cast<Group>().Skip(1).Select(g => int.Parse(g.Value)).ToList();
                        Assert.Equal(bolas.Distinct().OrderBy(n => n), bolas);
                        Assert.All(bolas, n => Assert.InRange(n, Juegos[i].ExtraMin, Juegos[i].ExtraMax));
                    }
                }
            }

            // The loop leaves index 8 selected, so a new page must show MegaMillions, which proves
            // the game choice is saved.
            Assert.Equal("MegaMillions (EEUU)", Iniciar().FindByName<Picker>("TipoJuego").SelectedItem);
        }

        [Fact]
        public void CompartirJuego_ComparteLoGuardadoYNadaSinGuardar()
        {
            var pagina = Iniciar();
            // The only ImageButton on the second tab shares the current game's last saved draw.
            var compartir = pagina.Children[1].Descendants().OfType<ImageButton>().Single();
            for (int i = 0; i < Juegos.Length; i++)
            {
                pagina.FindByName<Picker>("TipoJuego").SelectedIndex = i;
                // Before this game's first draw nothing is shared, so no line with the share title
                // reaches the console.
                Assert.DoesNotContain("Numeros de la Suerte:", Consola(() => compartir.SendClicked()));

                Tocar(pagina, "DameSuerteQuini");
                var salida = Consola(() => compartir.SendClicked());
                Assert.Contains("Numeros de la Suerte: ", salida);
                Assert.Contains(Texto(pagina, "NumeroQuiniLoto"), salida);
                if (Juegos[i].Extra != null)
                {
                    Assert.Contains(Texto(pagina, "NumeroJackPotLoto"), salida);
                }
            }
        }

        [Fact]
        public void Historial_NuevosPrimeroHastaTreintaYSeBorra()
        {
            var pagina = Iniciar();
            for (int i = 0; i < 32; i++)
            {
                // The history never reads as empty: on a fresh store and after clearing, it holds
                // a single empty entry.
                var anterior = Historial(pagina)[0];
                Tocar(pagina, "DameSuerteQuiniela");
                Assert.EndsWith(":" + Texto(pagina, "Numero"), Historial(pagina)[0]);
                // The check starts at the second draw, so the entry present before any draw is not
                // compared.
                if (i > 0)
                {
                    Assert.Equal(anterior, Historial(pagina)[1]);
                }
            }
            // 32 draws leave 30 entries, so the oldest are dropped past thirty.
            Assert.Equal(30, Historial(pagina).Count);

            // The only Button on the third tab clears the history, which then holds a single empty
            // string rather than nothing.
            pagina.Children[2].Descendants().OfType<Button>().Single().SendClicked();
            Assert.Equal(string.Empty, Assert.Single(Historial(pagina)));
        }

        [Fact]
        public void Info_ClickAquiAbreElSitio()
        {
            var pagina = Iniciar();
            var url = pagina.FindByName<Label>("UrlSitio");
            // The link label has one tap recognizer. Tapping it reaches the stub's OpenUriAction,
            // which prints the address.
            var salida = Consola(() => ((TapGestureRecognizer)url.GestureRecognizers.Single()).SendTapped(url));
            Assert.Contains("OpenUri: http://estudioejemplo.example", salida);
        }

        [Fact]
        public void GenerateRandom_DaValoresDistintosEnElRango()
        {
            // Ten values from 5 up to, but not including, 15 must be 5 to 14 exactly once each, so
            // max is exclusive and no value repeats.
            Assert.Equal(Enumerable.Range(5, 10), GeneradorNumeros.GenerateRandom(10, 5, 15).OrderBy(n => n));
            Assert.Empty(GeneradorNumeros.GenerateRandom(0, 5, 15));
        }

        /// <summary>
        /// The cases are an empty range (min equals max, even for one value), a negative count, and
        /// a count of 11 from the 10 values 0 to 9.
        /// </summary>
        [Theory]
        [InlineData(1, 5, 5)]
        [InlineData(-1, 0, 10)]
        [InlineData(11, 0, 10)]
        public void GenerateRandom_RangoOCantidadIlegalLanza(int cantidad, int min, int max)
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => GeneradorNumeros.GenerateRandom(cantidad, min, max));
        }

        [Fact]
        public void CompletarConCeros_RellenaYNuncaCorta()
        {
            // Pads on the left to the width; a longer input comes back whole.
            Assert.Equal("007", FuncionesGlobales.CompletarConCeros("7", 3));
            Assert.Equal("12345", FuncionesGlobales.CompletarConCeros("12345", 3));
        }

        [Fact]
        public void GrabarSetting_AnotaEnHistorialSoloLasClavesListadas()
        {
            var anotadas = new List<SettingsKey>();
            // History is cleared before each key, so any entry found afterwards comes from that
            // key's write alone.
            foreach (SettingsKey clave in Enum.GetValues(typeof(SettingsKey)))
            {
                FuncionesGlobales.BorrarHistorial();
                FuncionesGlobales.GrabarSetting(clave, "01-02");
                Assert.Equal("01-02", FuncionesGlobales.LeerSetting(clave));
                // The history key is skipped, since writing to it fills the history directly.
                if (clave != SettingsKey.Historial && FuncionesGlobales.LeerSetting(SettingsKey.Historial) != string.Empty)
                {
                    anotadas.Add(clave);
                }
            }

            // Exactly the 14 prediction keys add a history entry: the five Quiniela widths and the
            // nine games.
            Assert.Equal(ClavesQuiniela.Concat(new[]
            {
                SettingsKey.UltimaPrediccionQuini, SettingsKey.UltimaPrediccionLoto5, SettingsKey.UltimaPrediccionBrinco,
                SettingsKey.UltimaPrediccionLotoMasJackPot, SettingsKey.UltimaPrediccionBalotoMasSB, SettingsKey.UltimaPrediccionPrimitiva,
                SettingsKey.UltimaPrediccionEuromillonesMasEstrellas, SettingsKey.UltimaPrediccionNumerosPowerBallMasPB,
                SettingsKey.UltimaPrediccionMegaMillionsMasAdicional,
            }).OrderBy(c => c), anotadas.OrderBy(c => c));

            FuncionesGlobales.BorrarHistorial();
            FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionQuini, "01-02");
            // An entry is the short date padded on the right to 15 characters, then the game's
            // label, a colon and the saved value.
            Assert.Equal(DateTime.Now.ToShortDateString().PadRight(15) + "Quini 6:01-02", FuncionesGlobales.GetHistorial().Single());
        }
    }
}
