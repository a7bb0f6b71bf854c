/*
 * Stores settings and a capped history of predictions through Xamarin.Essentials Preferences,
 * using the names of SettingsKey members as keys. GrabarSetting saves each value under its key.
 * For a fixed group of keys it also builds a dated, labelled entry and puts it in front of one
 * semicolon-separated history string. GetLastHistorial trims the old history before it is
 * appended, GetHistorial splits the history for display and BorrarHistorial empties it. A key that
 * was never stored reads back as an empty string.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;

namespace NumerosDeLaSuerteNS.Helpers
{

    /// <summary>
    /// Each member's ToString() name is the stored key, so renaming a member orphans values saved
    /// under the old name. Historial resolves to the same key as the "Historial" literal used by
    /// the history methods.
    /// </summary>
    public enum SettingsKey
    {
        CantCifrasQuiniela,
        TipoJuego,
        UltimaPrediccionQuinielaUnaCifra,
        UltimaPrediccionQuinielaDosCifras,
        UltimaPrediccionQuinielaTresCifras,
        UltimaPrediccionQuinielaCuatroCifras,
        UltimaPrediccionQuinielaCincoCifras,
        UltimaPrediccionQuini,
        UltimaPrediccionLoto,
        UltimoJackPotLoto,
        UltimaPrediccionLoto5,
        UltimaPrediccionBrinco,
        UltimaPrediccionLotoMasJackPot,
        UltimaPrediccionBaloto,
        UltimaSuperBalota,
        UltimaPrediccionBalotoMasSB,
        UltimaPrediccionPrimitiva,
        UltimaPrediccionEuromillones,
        UltimaPrediccionEstrellasEuromillones,
        UltimaPrediccionEuromillonesMasEstrellas,
        UltimaPrediccionNumerosPowerBall,
        UltimaPrediccionPowerBall,
        UltimaPrediccionNumerosPowerBallMasPB,
        UltimaPrediccionMegaMillions,
        UltimaPrediccionMegaMillionsAdicional,
        UltimaPrediccionMegaMillionsMasAdicional,
        Historial

    }

    
    public class FuncionesGlobales
    {
        /// <summary>
        /// Returned by every read of a key that has never been stored, so absent and empty settings
        /// look the same.
        /// </summary>
        static readonly string SettingsDefault = string.Empty;

        /// <summary>
        /// Left-pads with '0' up to cantPosiciones characters: ("7", 3) gives "007", while ("1234",
        /// 3) comes back unchanged and is never truncated. valor must be non-null because its
        /// Length is read.
        /// </summary>
        public static string CompletarConCeros(string valor, int cantPosiciones)
        {
            string salida = string.Empty;
            if (valor.Length < cantPosiciones)
            {
                salida = valor.PadLeft(cantPosiciones, '0');
            }
            else
            {
                salida = valor;
            }

            return salida;

        }

        /// <summary>
        /// Returns at most the first 29 stored entries, each prefixed with ';', so the result can
        /// go straight after a new entry: stored "a;b" gives ";a;b". An empty store still yields
        /// ";" because Split returns one empty item.
        /// </summary>
        public static string GetLastHistorial()
        {
            string salida = string.Empty;
            int cantidad = 0;
            foreach (var item in Preferences.Get("Historial", SettingsDefault).Split(';'))
            {
                cantidad++;
                // The counter reaches 30 on the thirtieth item, so with the new entry added the
                // history holds at most 30 entries.
                if (cantidad > 29)
                {
                    break;
                }
                salida += ";" + item;

            }
            return salida;

        }

        /// <summary>
        /// Splits the whole history on ';' in stored order, newest first. An empty history yields
        /// one empty string rather than an empty collection.
        /// </summary>
        public static ObservableCollection<string> GetHistorial()
        {
            ObservableCollection<string> salida = new ObservableCollection<string>();
            foreach (var item in Preferences.Get("Historial", SettingsDefault).Split(';'))
            {
                salida.Add(item);
            }
            return salida;

        }

        public static string LeerSetting(SettingsKey key)
        {
            return Preferences.Get(key.ToString(), SettingsDefault);
        }

        public static void BorrarHistorial()
        {

            // Writes an empty string instead of removing the key, and this reads the same as a
            // missing key.
            Preferences.Set("Historial", string.Empty);
        }
        /// <summary>
        /// Always stores value first. Only the combined-result keys in the switch also add a
        /// history entry, so keys such as UltimaPrediccionLoto or UltimoJackPotLoto are saved
        /// without one.
        /// </summary>
        public static void GrabarSetting(SettingsKey key, string value)
        {

            Preferences.Set(key.ToString(), value);

            string strHistoria = string.Empty;
            bool enviarHistorial = false;
            switch (key)
            {
                case SettingsKey.UltimaPrediccionLotoMasJackPot:
                    enviarHistorial = true;
                    // An entry is the current culture's short date padded to 15 characters, then a
                    // game label and the value. A ';' inside value becomes extra entries when the
                    // history is read back.
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Loto+JP:" + value;
                    break;
                case SettingsKey.UltimaPrediccionEuromillonesMasEstrellas:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Euromillones:" + value;
                    break;
                case SettingsKey.UltimaPrediccionMegaMillionsMasAdicional:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "MegaMillions:" + value;
                    break;
                case SettingsKey.UltimaPrediccionBalotoMasSB:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Baloto+SB:" + value;
                    break;
                case SettingsKey.UltimaPrediccionNumerosPowerBallMasPB:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "PowerBall:" + value;
                    break;
                case SettingsKey.UltimaPrediccionLoto5:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Loto 5:" + value;
                    break;
                case SettingsKey.UltimaPrediccionQuini:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Quini 6:" + value;
                    break;
                case SettingsKey.UltimaPrediccionBrinco:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Brinco:" + value;
                    break;
                case SettingsKey.UltimaPrediccionPrimitiva:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "La Primitiva:" + value;
                    break;
                // All five Quiniela digit counts share one label, so their entries differ only by
                // value.
                case SettingsKey.UltimaPrediccionQuinielaUnaCifra:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Quiniela/Loteria:" + value;
                    break;
                case SettingsKey.UltimaPrediccionQuinielaDosCifras:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Quiniela/Loteria:" + value;
                    break;
                case SettingsKey.UltimaPrediccionQuinielaTresCifras:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Quiniela/Loteria:" + value;
                    break;
                case SettingsKey.UltimaPrediccionQuinielaCuatroCifras:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Quiniela/Loteria:" + value;
                    break;
                case SettingsKey.UltimaPrediccionQuinielaCincoCifras:
                    enviarHistorial = true;
                    strHistoria = DateTime.Now.ToShortDateString().PadRight(15) + "Quiniela/Loteria:" + value;
                    break;
            }

            if (enviarHistorial)
            {
                // Skipping the append on an empty history keeps GetLastHistorial's lone ";" from
                // adding a trailing empty entry.
                if (!string.IsNullOrEmpty(FuncionesGlobales.LeerSetting(SettingsKey.Historial)))
                {
                    strHistoria += FuncionesGlobales.GetLastHistorial();
                }

                // The new entry goes first, so the history runs newest-first and the oldest
                // entries beyond the cap drop off the end.
                Preferences.Set("Historial", strHistoria);
            }

        }

    }

}
