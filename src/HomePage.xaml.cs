/*
 * Drives a tabbed lottery page with two generators: a single Quiniela number of one to five
 * digits, and a sorted set of numbers for one of nine lotteries, some with an extra ball. The two
 * pickers' change handlers restore the last saved pick from settings and set the static ranges
 * that the draw handlers read. Each draw handler either draws once or, when its switch is on,
 * starts a redraw loop every 100 ms that a second tap stops. The result is then persisted through
 * FuncionesGlobales.GrabarSetting and the history list is reloaded. The share handlers send the
 * shown or saved pick through Xamarin.Essentials Share, and several handlers log App Center
 * Analytics events.
 */
using Microsoft.AppCenter.Analytics;
using NumerosDeLaSuerteNS.Entities;
using NumerosDeLaSuerteNS.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NumerosDeLaSuerteNS
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HomePage : TabbedPage
	{
		#region Members

		/// <summary>
		/// Bounds for the Quiniela draw, set only by CantCifras_SelectedIndexChanged (0, and 10,
		/// 100, 1000, 10000 or 100000 as the upper value); static, so every HomePage instance
		/// shares the last picker choice.
		/// </summary>
		private static int rangoMin;
		private static int rangoMax;

		/// <summary>
		/// Bounds for the main numbers of the lottery draw, set only by
		/// TipoJuego_SelectedIndexChanged per game; the extra balls use fixed bounds written inside
		/// OnQuiniLotoButtonClicked instead.
		/// </summary>
		private static int rangoMinQuini;
		private static int rangoMaxQuini;

		private Historial historial;

		/// <summary>
		/// isRunningQuini keeps the redraw loop going; stopManualQuini mirrors SwitchQuini and
		/// chooses between one draw per tap and a start/stop loop. The Quiniela pair below plays
		/// the same roles for the single number.
		/// </summary>
		private bool isRunningQuini;
		private bool stopManualQuini;

		private bool isRunningQuiniela;
		private bool stopManualQuiniela;

		#endregion Members

		#region Constructors

		public HomePage()
		{
			InitializeComponent();

			InicializarAplicacion();
		}

		private void InicializarAplicacion()
		{
			// Tapping the UrlSitio label opens the site in the device browser through
			// Device.OpenUri.
			var tapGestureRecognizer = new TapGestureRecognizer();
			tapGestureRecognizer.Tapped += (s, e) => {
				Device.OpenUri(new Uri("http://estudioejemplo.example"));
			};
			UrlSitio.GestureRecognizers.Add(tapGestureRecognizer);

			// Picker index n stands for n + 1 digits; CantCifras_SelectedIndexChanged and the save
			// switch in OnQuinielaButtonClicked rely on this order for their ranges and setting
			// keys.
			CantCifras.Items.Add("1");
			CantCifras.Items.Add("2");
			CantCifras.Items.Add("3");
			CantCifras.Items.Add("4");
			CantCifras.Items.Add("5");

			// The position of each game is what all the index checks in this page key on (0 Quini
			// 6 through 8 MegaMillions), so reordering or inserting items would shift the ranges,
			// keys, counts and extra balls.
			TipoJuego.Items.Add("Quini 6 (ARG)");
			TipoJuego.Items.Add("Loto (ARG)");
			TipoJuego.Items.Add("Loto 5 (ARG)");
			TipoJuego.Items.Add("Brinco (ARG)");
			TipoJuego.Items.Add("Baloto (COL)");
			TipoJuego.Items.Add("Primitiva (ESP)");
			TipoJuego.Items.Add("Euromillones (EUR)");
			TipoJuego.Items.Add("PowerBall (EEUU)");
			TipoJuego.Items.Add("MegaMillions (EEUU)");

			// Restoring the index runs CantCifras_SelectedIndexChanged, which is where the saved
			// pick is shown and rangoMin/rangoMax get set. The value was stored as the index's
			// decimal text, which Convert.ToInt32 turns back into the index.
			var lastCifras = FuncionesGlobales.LeerSetting(SettingsKey.CantCifrasQuiniela);
			if (!string.IsNullOrEmpty(lastCifras))
			{
				CantCifras.SelectedIndex = Convert.ToInt32(lastCifras);
			}
			else
			{
				// With no saved count, four digits is the default; the placeholder is written
				// after the index change, so it replaces whatever the handler put in the label.
				CantCifras.SelectedIndex = 3;
				Numero.Text = "XXXX";
			}

			// Same restore for the game; TipoJuego_SelectedIndexChanged then sets
			// rangoMinQuini/rangoMaxQuini and the shown pick. The index is saved only by
			// OnQuiniLotoButtonClicked, so a game chosen but never drawn is not remembered.
			var lastIndex = FuncionesGlobales.LeerSetting(SettingsKey.TipoJuego);
			if (!string.IsNullOrEmpty(lastIndex))
			{
				TipoJuego.SelectedIndex = Convert.ToInt32(lastIndex);
			}
			else
			{
				TipoJuego.SelectedIndex = 0;
			}

			HistorialView.ItemsSource = FuncionesGlobales.GetHistorial();
		}
		#endregion Constructors

		#region Functions

		/// <summary>
		/// Draws the Quiniela number between rangoMin and rangoMax. In automatic mode a tap sets
		/// the flag, draws once and breaks out. In manual mode the first tap starts the loop. A
		/// second tap, running as a separate call, clears isRunningQuiniela and returns early,
		/// which lets the first call's loop end and save the last number shown.
		/// </summary>
		private async void OnQuinielaButtonClicked(object sender, EventArgs e)
		{
			// Logged on every tap, including the stop tap in manual mode.
			Analytics.TrackEvent("Quiniela Button");

			if (stopManualQuiniela)
			{
				if (!isRunningQuiniela)
				{
					isRunningQuiniela = true;
					DameSuerteQuiniela.Text = "Stop";
					DameSuerteQuiniela.TextColor = Color.Red;
					// Disabling the switch keeps the mode fixed while the loop runs, since
					// toggling it resets isRunningQuiniela.
					SwitchQuiniela.IsEnabled = false;
				}
				else
				{
					isRunningQuiniela = false;
					DameSuerteQuiniela.Text = "Dame Suerte!";
					DameSuerteQuiniela.TextColor = Color.Blue;
					SwitchQuiniela.IsEnabled = true;
					// The stop tap saves nothing itself; the call still inside the loop sees the
					// cleared flag after its delay and does the saving.
					return;
				}
			}
			else
			{
				// In automatic mode the flag stays true after the draw; SwitchQuinielaToggled
				// resets it before manual mode is used.
				isRunningQuiniela = true;
			}

			var numero = string.Empty;

			while (isRunningQuiniela)
			{
				// Takes the single value GenerateRandom returns for a count of 1.
				var randonNumber = GeneradorNumeros.GenerateRandom(1, rangoMin, rangoMax)[0];
				// The width is one less than the digit count of rangoMax: with 10000 it is 5 - 1 =
				// 4, matching the four-digit choice and its XXXX placeholder.
				numero = FuncionesGlobales.CompletarConCeros(randonNumber.ToString(), rangoMax.ToString().Length - 1);
				Numero.Text = numero;
				if (!stopManualQuiniela)
				{
					break;
				}
				// Awaiting yields the UI thread between frames, so the label repaints and the stop
				// tap can be handled; the loop resumes on the same context.
				await Task.Delay(100);
			}

			//Se registra la final
			// The last value is saved under a key per digit count, so switching the picker shows
			// the pick for that count. An index outside 0 to 4 saves nothing.
			switch (CantCifras.SelectedIndex)
			{
				case 0:
					FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionQuinielaUnaCifra, numero);
					break;

				case 1:
					FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionQuinielaDosCifras, numero);
					break;

				case 2:
					FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionQuinielaTresCifras, numero);
					break;

				case 3:
					FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionQuinielaCuatroCifras, numero);
					break;

				case 4:
					FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionQuinielaCincoCifras, numero);
					break;
			}

			// Rebinding after the setting is written makes the list show the state after this
			// draw.
			HistorialView.ItemsSource = FuncionesGlobales.GetHistorial();
		}

		/// <summary>
		/// Draws the sorted main numbers for the chosen game. It then draws any extra ball once and
		/// saves three values under game-specific keys: the main numbers, the extra, and the two
		/// joined with a space. Start, stop and automatic behavior follow the same flag protocol as
		/// OnQuinielaButtonClicked, using SwitchQuini and isRunningQuini.
		/// </summary>
		private async void OnQuiniLotoButtonClicked(object sender, EventArgs e)
		{
			int cantNum = 6;

			// Indices 2, 4, 6, 7 and 8 (Loto 5, Baloto, Euromillones, PowerBall, MegaMillions)
			// draw five main numbers and the rest draw six, matching the placeholder group counts
			// in TipoJuego_SelectedIndexChanged.
			if (TipoJuego.SelectedIndex.Equals(2) || TipoJuego.SelectedIndex.Equals(4) || TipoJuego.SelectedIndex.Equals(6) || TipoJuego.SelectedIndex.Equals(7) || TipoJuego.SelectedIndex.Equals(8))
			{
				cantNum = 5;
			}

			// Saved before the start/stop branch, so the game index is stored on every tap, stop
			// taps included.
			FuncionesGlobales.GrabarSetting(SettingsKey.TipoJuego, TipoJuego.SelectedIndex.ToString());

			if (stopManualQuini)
			{
				if (!isRunningQuini)
				{
					isRunningQuini = true;
					DameSuerteQuini.Text = "Stop";
					DameSuerteQuini.TextColor = Color.Red;
					SwitchQuini.IsEnabled = false;
				}
				else
				{
					isRunningQuini = false;
					DameSuerteQuini.Text = "Dame Suerte!";
					DameSuerteQuini.TextColor = Color.Blue;
					SwitchQuini.IsEnabled = true;
					// Returns before the per-game switch; the loop in the earlier call writes the
					// settings and refreshes the history.
					return;
				}
			}
			else
			{
				isRunningQuini = true;
			}

			var numero = string.Empty;

			while (isRunningQuini)
			{
				// Sorting ascending makes the shown string independent of draw order, e.g. 31, 4,
				// 17 become 4, 17, 31.
				List<int> listNumber = GeneradorNumeros.GenerateRandom(cantNum, rangoMinQuini, rangoMaxQuini).OrderBy(p => p).ToList();
				numero = string.Empty;
				foreach (var n in listNumber)
				{
					// A dash goes before every part but the first, because numero is still empty
					// when the first part is appended; each part passes through CompletarConCeros
					// with width 2.
					if (!string.IsNullOrEmpty(numero))
					{
						numero += "-";
					}
					numero += FuncionesGlobales.CompletarConCeros(n.ToString(), 2);
				}

				NumeroQuiniLoto.Text = numero;
				if (!stopManualQuini)
				{
					break;
				}
				await Task.Delay(100);
			}

			// The extra balls are drawn once after the main numbers settle and are not animated.
			// An index outside 0 to 8 logs and saves nothing and leaves NumeroJackPotLoto as it
			// was.
			switch (TipoJuego.SelectedIndex)
			{
				case 0:
					{
						Analytics.TrackEvent("Quini 6 Button");

						NumeroJackPotLoto.IsVisible = false;
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionQuini, numero);
						break;
					}
				case 1:
					{
						Analytics.TrackEvent("Loto Button");

						NumeroJackPotLoto.IsVisible = true;

						// Two jackpot numbers drawn with bounds 0 and 10, sorted, then formatted
						// as J1:a J2:b.
						var jPot = GeneradorNumeros.GenerateRandom(2, 0, 10).OrderBy(p => p).ToList();

						var jPostr = "J1:" + jPot[0] + " " + "J2:" + jPot[1];

						NumeroJackPotLoto.Text = jPostr;
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionLoto, numero);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimoJackPotLoto, jPostr);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionLotoMasJackPot, numero + " " + jPostr);

						break;
					}
				case 2:
					{
						Analytics.TrackEvent("Loto5 Button");

						NumeroJackPotLoto.IsVisible = false;
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionLoto5, numero);
						break;
					}
				case 3:
					{
						Analytics.TrackEvent("Brinco Button");

						NumeroJackPotLoto.IsVisible = false;
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionBrinco, numero);
						break;
					}
				case 4:
					{
						Analytics.TrackEvent("Baloto Button");

						NumeroJackPotLoto.IsVisible = true;

						// One Super Balota value drawn with bounds 1 and 17 and shown as SB:n; the
						// combined key stores the main numbers and this text separated by a space.
						var cSB = GeneradorNumeros.GenerateRandom(1, 1, 17);
						var sb = "SB:" + cSB[0];

						NumeroJackPotLoto.Text = sb;
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionBaloto, numero);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaSuperBalota, sb);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionBalotoMasSB, numero + " " + sb);

						break;
					}
				case 5:
					{
						Analytics.TrackEvent("Primitiva Button");

						NumeroJackPotLoto.IsVisible = false;
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionPrimitiva, numero);
						break;
					}
				case 6:
					{
						Analytics.TrackEvent("Euromillones Button");

						NumeroJackPotLoto.IsVisible = true;

						// Two stars drawn with bounds 1 and 13, sorted, then formatted as E1:a
						// E2:b.
						var cEstrellas = GeneradorNumeros.GenerateRandom(2, 1, 13).OrderBy(p => p).ToList();
						var estrellas = "E1:" + cEstrellas[0] + " " + "E2:" + cEstrellas[1];
						NumeroJackPotLoto.Text = estrellas;
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionEuromillones, numero);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionEstrellasEuromillones, estrellas);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionEuromillonesMasEstrellas, numero + " " + estrellas);

						break;
					}
				case 7:
					{
						Analytics.TrackEvent("PowerBall Button");

						NumeroJackPotLoto.IsVisible = true;

						// One PowerBall drawn with bounds 1 and 27, shown with the PB: prefix.
						var cPowerBall = GeneradorNumeros.GenerateRandom(1, 1, 27);

						var powerBall = "PB:" + cPowerBall[0];

						NumeroJackPotLoto.Text = powerBall;
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionNumerosPowerBall, numero);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionPowerBall, powerBall);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionNumerosPowerBallMasPB, numero + " " + powerBall);
						break;
					}
				case 8:
					{
						Analytics.TrackEvent("MegaMillions Button");

						NumeroJackPotLoto.IsVisible = true;

						// The MegaMillions extra, drawn with bounds 1 and 16, is saved as bare
						// number text with no prefix, unlike the other games.
						var cExtra = GeneradorNumeros.GenerateRandom(1, 1, 16);

						var adicional = cExtra[0].ToString();

						NumeroJackPotLoto.Text = adicional;
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionMegaMillions, numero);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionMegaMillionsAdicional, adicional);
						FuncionesGlobales.GrabarSetting(SettingsKey.UltimaPrediccionMegaMillionsMasAdicional, numero + " " + adicional);
						break;
					}
			}

			// Rebinding after all the writes makes the list show the state after this draw.
			HistorialView.ItemsSource = FuncionesGlobales.GetHistorial();
		}

		/// <summary>
		/// Saves the new digit-count index and shows the last pick saved for that count, or one X
		/// per digit. It then sets rangoMin to 0 and rangoMax to ten to the power of the digit
		/// count; for example, index 2 gives three digits, XXX and 1000. A manual loop already
		/// running reads the new range on its next frame and saves under the key for the index
		/// selected when it stops.
		/// </summary>
		private void CantCifras_SelectedIndexChanged(object sender, EventArgs e)
		{
			var prediccion = string.Empty;

			// Stored as decimal text; InicializarAplicacion converts it back at start.
			FuncionesGlobales.GrabarSetting(SettingsKey.CantCifrasQuiniela, CantCifras.SelectedIndex.ToString());

			switch (CantCifras.SelectedIndex)
			{
				//Una Cifras (0 al 9)
				case 0:
					{
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaUnaCifra)))
						{
							// Each case reads the setting twice, once to test it and once to show
							// it; an empty or missing value falls through to the X placeholder.
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaUnaCifra);
							Numero.Text = prediccion;
						}
						else
						{
							Numero.Text = "X";
						}

						//Rangos
						rangoMin = 0;
						// Upper value 10 for one digit; with the width rule in
						// OnQuinielaButtonClicked this gives "10".Length - 1 = 1.
						rangoMax = 10;
						break;
					}
				//Dos Cifras (0 al 99)
				case 1:
					{
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaDosCifras)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaDosCifras);
							Numero.Text = prediccion;
						}
						else
						{
							Numero.Text = "XX";
						}

						//Rangos
						rangoMin = 0;
						rangoMax = 100;
						break;
					}
				//Tres Cifras (0 al 999)
				case 2:
					{
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaTresCifras)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaTresCifras);
							Numero.Text = prediccion;
						}
						else
						{
							Numero.Text = "XXX";
						}

						//Rangos
						rangoMin = 0;
						rangoMax = 1000;
						break;
					}
				//Cuatro Cifras (0 al 9999)
				case 3:
					{
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaCuatroCifras)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaCuatroCifras);
							Numero.Text = prediccion;
						}
						else
						{
							Numero.Text = "XXXX";
						}

						//Rangos
						rangoMin = 0;
						rangoMax = 10000;
						break;
					}
				//Cinco Cifras (0 al 99999)
				case 4:
					{
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaCincoCifras)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuinielaCincoCifras);
							Numero.Text = prediccion;
						}
						else
						{
							Numero.Text = "XXXXX";
						}

						//Rangos
						rangoMin = 0;
						rangoMax = 100000;
						break;
					}
			}
		}

		/// <summary>
		/// Shows the saved pick for the chosen game and sets whether NumeroJackPotLoto is visible,
		/// with the saved extra or a placeholder. It also sets rangoMinQuini/rangoMaxQuini for the
		/// next draw. Unlike the digit picker handler, it does not save the index;
		/// OnQuiniLotoButtonClicked does.
		/// </summary>
		private void TipoJuego_SelectedIndexChanged(object sender, EventArgs e)
		{
			var prediccion = string.Empty;
			var jPostr = string.Empty;

			switch (TipoJuego.SelectedIndex)
			{
				//Quini
				case 0:
					{
						// Games without an extra ball hide the second label; the draw handler sets
						// the same visibility again after each draw.
						NumeroJackPotLoto.IsVisible = false;
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuini)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuini);
							NumeroQuiniLoto.Text = prediccion;
						}
						else
						{
							NumeroQuiniLoto.Text = "XX-XX-XX-XX-XX-XX";
						}

						//Rangos
						rangoMinQuini = 0;
						// The four games marked ARG start their range at 0 and the other five at
						// 1; both bounds go to GeneradorNumeros.GenerateRandom as they stand.
						rangoMaxQuini = 46;
						break;
					}
				//Loto
				case 1:
					{
						NumeroJackPotLoto.IsVisible = true;
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionLoto)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionLoto);
							NumeroQuiniLoto.Text = prediccion;
						}
						else
						{
							NumeroQuiniLoto.Text = "XX-XX-XX-XX-XX-XX";
						}

						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimoJackPotLoto)))
						{
							jPostr = FuncionesGlobales.LeerSetting(SettingsKey.UltimoJackPotLoto);
							NumeroJackPotLoto.Text = jPostr;
						}
						else
						{
							// Placeholder shapes follow the formats written by
							// OnQuiniLotoButtonClicked, e.g. J1:XX J2:XX for J1:a J2:b.
							NumeroJackPotLoto.Text = "J1:XX J2:XX";
						}

						//Rangos
						rangoMinQuini = 0;
						rangoMaxQuini = 42;
						break;
					}
				//Loto 5
				case 2:
					{
						NumeroJackPotLoto.IsVisible = false;
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionLoto5)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionLoto5);
							NumeroQuiniLoto.Text = prediccion;
						}
						else
						{
							NumeroQuiniLoto.Text = "XX-XX-XX-XX-XX";
						}

						//Rangos
						rangoMinQuini = 0;
						rangoMaxQuini = 37;
						break;
					}
				//Brinco
				case 3:
					{
						NumeroJackPotLoto.IsVisible = false;
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionBrinco)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionBrinco);
							NumeroQuiniLoto.Text = prediccion;
						}
						else
						{
							NumeroQuiniLoto.Text = "XX-XX-XX-XX-XX-XX";
						}

						//Rangos
						rangoMinQuini = 0;
						rangoMaxQuini = 40;
						break;
					}
				//Baloto
				case 4:
					{
						NumeroJackPotLoto.IsVisible = true;

						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionBaloto)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionBaloto);
							NumeroQuiniLoto.Text = prediccion;
						}
						else
						{
							NumeroQuiniLoto.Text = "XX-XX-XX-XX-XX";
						}

						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaSuperBalota)))
						{
							jPostr = FuncionesGlobales.LeerSetting(SettingsKey.UltimaSuperBalota);
							NumeroJackPotLoto.Text = jPostr;
						}
						else
						{
							NumeroJackPotLoto.Text = "SB: XX";
						}

						//Rangos
						rangoMinQuini = 1;
						rangoMaxQuini = 44;

						break;
					}
				//Primitiva
				case 5:
					{
						NumeroJackPotLoto.IsVisible = false;
						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionPrimitiva)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionPrimitiva);
							NumeroQuiniLoto.Text = prediccion;
						}
						else
						{
							NumeroQuiniLoto.Text = "XX-XX-XX-XX-XX-XX";
						}

						//Rangos
						rangoMinQuini = 1;
						rangoMaxQuini = 50;
						break;
					}
				//Euromillones
				case 6:
					{
						NumeroJackPotLoto.IsVisible = true;

						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionEuromillones)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionEuromillones);
							NumeroQuiniLoto.Text = prediccion;
						}
						else
						{
							NumeroQuiniLoto.Text = "XX-XX-XX-XX-XX";
						}

						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionEstrellasEuromillones)))
						{
							jPostr = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionEstrellasEuromillones);
							NumeroJackPotLoto.Text = jPostr;
						}
						else
						{
							NumeroJackPotLoto.Text = "E1:XX E2:XX";
						}

						//Rangos
						rangoMinQuini = 1;
						rangoMaxQuini = 51;

						break;
					}
				//PowerBall
				case 7:
					{
						NumeroJackPotLoto.IsVisible = true;

						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionNumerosPowerBall)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionNumerosPowerBall);

							NumeroQuiniLoto.Text = prediccion;
						}
						else
						{
							NumeroQuiniLoto.Text = "XX-XX-XX-XX-XX";
						}

						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionPowerBall)))
						{
							jPostr = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionPowerBall);
							NumeroJackPotLoto.Text = jPostr;
						}
						else
						{
							NumeroJackPotLoto.Text = "PB:XX";
						}

						//Rangos
						rangoMinQuini = 1;
						rangoMaxQuini = 70;

						break;
					}
				//MegaMillions
				case 8:
					{
						NumeroJackPotLoto.IsVisible = true;

						//Se carga la ultima prediccion
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionMegaMillions)))
						{
							prediccion = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionMegaMillions);

							NumeroQuiniLoto.Text = prediccion;
						}
						else
						{
							NumeroQuiniLoto.Text = "XX-XX-XX-XX-XX";
						}

						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionMegaMillionsAdicional)))
						{
							jPostr = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionMegaMillionsAdicional);
							NumeroJackPotLoto.Text = jPostr;
						}
						else
						{
							// The MegaMillions placeholder has no prefix, matching the bare number
							// the draw handler saves.
							NumeroJackPotLoto.Text = "XX";
						}

						//Rangos
						rangoMinQuini = 1;
						rangoMaxQuini = 76;

						break;
					}
			}
		}

		/// <summary>
		/// Changing the mode clears isRunningQuini first. An automatic draw leaves the flag true
		/// because its loop breaks without resetting it, so without this reset the first tap in
		/// manual mode would take the stop branch and return without drawing. The switch is
		/// disabled during a manual run, so a user toggle cannot cut into an active loop.
		/// </summary>
		private void SwitchQuiniToggled(object sender, ToggledEventArgs e)
		{
			isRunningQuini = false;

			if (e.Value)
			{
				Analytics.TrackEvent("Stop Manual");

				stopManualQuini = true;
				StopTypeQuini.Text = "Stop Manual";
			}
			else
			{
				Analytics.TrackEvent("Stop Automatico");

				stopManualQuini = false;
				StopTypeQuini.Text = "Stop Automatico";
			}
		}

		/// <summary>
		/// Same reset and mode change for the Quiniela switch, without an analytics event.
		/// </summary>
		private void SwitchQuinielaToggled(object sender, ToggledEventArgs e)
		{
			isRunningQuiniela = false;

			if (e.Value)
			{
				stopManualQuiniela = true;
				StopTypeQuiniela.Text = "Stop Manual";
			}
			else
			{
				stopManualQuiniela = false;
				StopTypeQuiniela.Text = "Stop Automatico";
			}
		}

		/// <summary>
		/// Clears the stored history through FuncionesGlobales, then rebinds the list so the view
		/// shows the cleared state.
		/// </summary>
		private void OnBorrarHistorialButtonClicked(object sender, EventArgs e)
		{
			FuncionesGlobales.BorrarHistorial();

			HistorialView.ItemsSource = FuncionesGlobales.GetHistorial();
		}

		/// <summary>
		/// Shares the label text as shown, which is the X placeholder when no Quiniela pick exists
		/// for the current digit count.
		/// </summary>
		async void OnImageQuinielaButtonClicked(object sender, EventArgs e)
		{
			Analytics.TrackEvent("Share Quiniela Button");

			await Share.RequestAsync("Mi numero para hoy es:" + Numero.Text, "Numeros de la Suerte");
		}

		/// <summary>
		/// Shares the saved pick for the currently selected game, read from settings rather than
		/// from the labels. Nothing is shared when the main pick is empty, though the analytics
		/// event is still logged. For games with an extra ball, its saved text follows the main
		/// numbers and is left empty if that part was never saved.
		/// </summary>
		async void OnImageBalotasButtonClicked(object sender, EventArgs e)
		{
			var num = string.Empty;
			var jpOrsb = string.Empty;

			switch (TipoJuego.SelectedIndex)
			{
				case 0:
					{
						Analytics.TrackEvent("Share Quini Button");
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuini)))
						{
							num = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionQuini);
							await Share.RequestAsync("Mis numeros de quini6 son:" + num, "Numeros de la Suerte");
						}
						break;
					}
				case 1:
					{
						Analytics.TrackEvent("Share Loto Button");
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionLoto)))
						{
							num = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionLoto);
							if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimoJackPotLoto)))
							{
								jpOrsb = FuncionesGlobales.LeerSetting(SettingsKey.UltimoJackPotLoto);
							}
							await Share.RequestAsync("Mis numeros de Loto son:" + num + " JackPot:" + jpOrsb, "Numeros de la Suerte");
						}
						break;
					}
				case 2:
					{
						Analytics.TrackEvent("Share Loto5 Button");
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionLoto5)))
						{
							num = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionLoto5);
							await Share.RequestAsync("Mis numeros de Loto5 son:" + num, "Numeros de la Suerte");
						}
						break;
					}
				case 3:
					{
						Analytics.TrackEvent("Share Brinco Button");
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionBrinco)))
						{
							num = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionBrinco);
							await Share.RequestAsync("Mis numeros de Brinco son:" + num, "Numeros de la Suerte");
						}
						break;
					}
				case 4:
					{
						Analytics.TrackEvent("Share Baloto Button");
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionBaloto)))
						{
							num = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionBaloto);
							if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaSuperBalota)))
							{
								jpOrsb = FuncionesGlobales.LeerSetting(SettingsKey.UltimaSuperBalota);
							}
							await Share.RequestAsync("Mis numeros de Baloto son:" + num + " Super Balota:" + jpOrsb, "Numeros de la Suerte");
						}
						break;
					}
				case 5:
					{
						Analytics.TrackEvent("Share Primitiva Button");
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionPrimitiva)))
						{
							num = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionPrimitiva);
							await Share.RequestAsync("Mis numeros de La Primitiva son:" + num, "Numeros de la Suerte");
						}
						break;
					}
				case 6:
					{
						Analytics.TrackEvent("Share Euromillones Button");
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionEuromillones)))
						{
							num = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionEuromillones);
							if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionEstrellasEuromillones)))
							{
								jpOrsb = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionEstrellasEuromillones);
							}

							await Share.RequestAsync("Mis numeros de Euromillones son:" + num + " Estrellas Euromillones:" + jpOrsb, "Numeros de la Suerte");
						}
						break;
					}
				case 7:
					{
						Analytics.TrackEvent("Share PowerBall Button");
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionNumerosPowerBall)))
						{
							num = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionNumerosPowerBall);
							if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionPowerBall)))
							{
								jpOrsb = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionPowerBall);
							}

							await Share.RequestAsync("Mis numeros de PowerBall son:" + num + " Numeros Extra:" + jpOrsb, "Numeros de la Suerte");
						}
						break;
					}
				case 8:
					{
						Analytics.TrackEvent("Share MegaMillions Button");
						if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionMegaMillions)))
						{
							num = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionMegaMillions);
							if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionMegaMillionsAdicional)))
							{
								jpOrsb = FuncionesGlobales.LeerSetting(SettingsKey.UltimaPrediccionMegaMillionsAdicional);
							}

							await Share.RequestAsync("Mis numeros de MegaMillions son:" + num + " Numeros extra:" + jpOrsb, "Numeros de la Suerte");
						}
						break;
					}
			}
		}
		#endregion Functions
	}
}
