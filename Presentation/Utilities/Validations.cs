/*
 * Form validators that all share one accumulator pattern: each check that fails appends its
 * message plus a newline to errorMessage and sets result to false. None of them ever sets result
 * back to true, so callers start with result true and an empty message, chain several checks, and
 * then read both values. Most methods append at most one message.
 * ValidaDateObbligatorieEIntervalloValido can append two when both dates are missing.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Presentation.Utilities
{
    public static class Validations
    {
        #region Costanti

        private const string CarattereACapo = "\n";

        #endregion

        /// <summary>
        /// Null, empty and whitespace-only strings all fail.
        /// </summary>
        public static void ValidaStringaObbligatoria(string valore, string messaggio, ref string errorMessage, ref bool result)
        {
            if (string.IsNullOrEmpty(valore) || string.IsNullOrWhiteSpace(valore))
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        /// <summary>
        /// Only the space character is looked for, so a tab does not trigger the message.
        /// </summary>
        public static void StringContieneSpazi(string valore, string messaggio, ref string errorMessage, ref bool result)
        {
            if (valore.Contains(' '))
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        /// <summary>
        /// Returns after a missing value, so a blank username gets only the required message and
        /// never the length message.
        /// </summary>
        public static void ValidaUsername(string valore, int lunghezzaMinima, string messaggioObbligatoria, string messaggioLunghezzaMinima, ref string errorMessage, ref bool result)
        {
            if (string.IsNullOrEmpty(valore) || string.IsNullOrWhiteSpace(valore))
            {
                errorMessage += messaggioObbligatoria + CarattereACapo;
                result = false;
                return;
            }
            if (valore.Length < lunghezzaMinima)
            {
                errorMessage += messaggioLunghezzaMinima + CarattereACapo;
                result = false;
            }
        }

        public static void ValidaEmail(string valore, string messaggioVuota, string messaggioNonValida, ref string errorMessage, ref bool result)
        {
            if (string.IsNullOrEmpty(valore) || string.IsNullOrWhiteSpace(valore))
            {
                errorMessage += messaggioVuota + CarattereACapo;
                result = false;
                return;
            }
            if (!Regex.IsMatch(valore, @"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$"))
            {
                errorMessage += messaggioNonValida + CarattereACapo;
                result = false;
            }
        }

        public static void ValidaOggettoNotNull(object valore, string messaggio, ref string errorMessage, ref bool result)
        {
            if (valore == null)
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        public static void ValidaDouble(string valore, string messaggio, ref string errorMessage, ref bool result)
        {
            double val;
            // TryParse uses the current culture, so whether "1,5" or "1.5" is accepted depends on
            // the system's number settings. A null value fails because TryParse returns false.
            if (valore == string.Empty || !double.TryParse(valore, out val))
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        public static void ValidaDoublePositivo(string valore, string messaggio, ref string errorMessage, ref bool result)
        {
            double val;
            // The value must be strictly greater than 0, so "0" fails.
            if (valore == string.Empty || !double.TryParse(valore, out val) || double.Parse(valore) <= 0)
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        public static void ValidaPercentuale(string valore, string messaggio, ref string errorMessage, ref bool result)
        {
            double val;
            // Accepts values in the range (0, 100]: "100" passes, while "0" and "100.5" fail.
            if (valore == string.Empty || !double.TryParse(valore, out val) || double.Parse(valore) <= 0 || double.Parse(valore) > 100)
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        /// <summary>
        /// A null value passes. Otherwise its text must parse as an int greater than 0, so "3"
        /// passes while "0" and "2.5" fail.
        /// </summary>
        public static void ValidaInteroNullOrPositivo(object valore, string messaggio, ref string errorMessage, ref bool result)
        {
            if (valore != null)
            {
                int val;
                if (!int.TryParse(valore.ToString(), out val) || val <= 0)
                {
                    errorMessage += messaggio + CarattereACapo;
                    result = false;
                }
            }
        }

        /// <summary>
        /// A null value passes, and 0 is accepted.
        /// </summary>
        public static void ValidaInteroNullGreatEqualZero(object valore, string messaggio, ref string errorMessage, ref bool result)
        {
            if (valore != null)
            {
                int val;
                if (!int.TryParse(valore.ToString(), out val) || val < 0)
                {
                    errorMessage += messaggio + CarattereACapo;
                    result = false;
                }
            }
        }

        /// <summary>
        /// Same as the method above, except that null fails.
        /// </summary>
        public static void ValidaInteroNotNullGreatEqualZero(object valore, string messaggio, ref string errorMessage, ref bool result)
        {
            int val;
            if (valore == null || !int.TryParse(valore.ToString(), out val) || val < 0)
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        /// <summary>
        /// Null fails, and the parsed int must be greater than 0.
        /// </summary>
        public static void ValidaInteroNotNullAndPositivo(object valore, string messaggio, ref string errorMessage, ref bool result)
        {
            int val;
            if (valore == null || !int.TryParse(valore.ToString(), out val) || val <= 0)
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        public static void ValidaURL(string valore, string messaggio, ref string errorMessage, ref bool result)
        {
            // RelativeOrAbsolute accepts relative strings as well as absolute URLs, so "page.html"
            // passes.
            if (!Uri.IsWellFormedUriString(valore, UriKind.RelativeOrAbsolute))
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        public static void ValidaDataNascita(DateTime? data, string messaggio, ref string errorMessage, ref bool result)
        {
            // A missing date or a date later than the current moment fails.
            if (!data.HasValue || data > DateTime.Now)
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }

        /// <summary>
        /// The checks run in a fixed order (required, match, minimum length, spaces) and stop at
        /// the first of the first three failures. For example, "abc" against "abd" reports only the
        /// mismatch, even when the minimum length is longer.
        /// </summary>
        public static void ValidaPassword(string password, string ripetiPassword, int lunghezzaMinima, string messaggioPasswordObbligatoria, string messaggioPasswordNonCorrispondenti, string messaggioPasswordNonValida, string messaggioPasswordContieneSpazi, ref string errorMessage, ref bool result)
        {
            if (string.IsNullOrEmpty(password) || string.IsNullOrWhiteSpace(password))
            {
                errorMessage += messaggioPasswordObbligatoria + CarattereACapo;
                result = false;
                return;
            }
            if (password != ripetiPassword)
            {
                errorMessage += messaggioPasswordNonCorrispondenti + CarattereACapo;
                result = false;
                return;
            }
            if (password.Length < lunghezzaMinima)
            {
                errorMessage += messaggioPasswordNonValida + CarattereACapo;
                result = false;
                return;
            }
            if (password.Contains(' '))
            {
                errorMessage += messaggioPasswordContieneSpazi + CarattereACapo;
                result = false;
            }
        }

        public static void ValidaDateObbligatorieEIntervalloValido(DateTime? dataFrom, DateTime? dataTo, string dataFromObbligatoria, string dataToObbligatoria, string intervalloNonValido, ref string errorMessage, ref bool result)
        {
            if (!dataFrom.HasValue)
            {
                errorMessage += dataFromObbligatoria + CarattereACapo;
                result = false;
            }

            if (!dataTo.HasValue)
            {
                errorMessage += dataToObbligatoria + CarattereACapo;
                result = false;
            }

            // The range is checked only when both dates are present, so a missing date never also
            // produces the range message.
            if (dataFrom.HasValue && dataTo.HasValue && dataFrom > dataTo)
            {
                errorMessage += intervalloNonValido + CarattereACapo;
                result = false;
            }
        }

        public static void ValidaIndirizzoIP(string ipAddress, string messaggio, ref string errorMessage, ref bool result)
        {
            // IPAddress.TryParse accepts both IPv4 and IPv6 text.
            if (!IPAddress.TryParse(ipAddress, out var _))
            {
                errorMessage += messaggio + CarattereACapo;
                result = false;
            }
        }
    }
}
