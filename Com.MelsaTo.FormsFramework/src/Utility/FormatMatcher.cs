/*
 * Checks a text against a compact format code. "anN" and "an..N" accept any characters, "aN" and
 * "a..N" accept text without digits, and "nN" and "n..N" accept digits only. "n..(P,S)",
 * "n..N(P,S)" and "n..P,S" accept decimal numbers, with P as the total digits and S as the
 * fraction digits. A plain N means exact length, and ".." makes N a maximum only. Decimal checks
 * use the current culture's separator. An empty format, an empty text or an exception while
 * parsing the format leaves the result true. IsValidEmailAddress is a separate regex check.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Com.MelsaTo.FormsFramework.Utility
{
    /// <summary>
    /// Formatmatcher für die Prüfung eingegebener Daten (Datentyp)
    /// Bsp: XRechnung.format = "n9" oder XRechnung.format = "an..9"
    /// </summary>
    public class FormatMatcher
    {
        /// <summary>
        /// Prüft String auf Format
        /// </summary>
        /// <param name="text">Zu prüfender Text</param>
        /// <param name="format">Format, nach dem geprüft werden soll</param>
        /// <returns>true: Text entspricht dem Format</returns>
        public static bool MatchFormat(string text, string format)
        {
            // Minimum length is checked by default, so "n5" requires exactly five digits.
            return MatchFormat(text, format, true);
        }
        /// <summary>
        /// Prüft String auf Format
        /// </summary>
        /// <param name="text">Zu prüfender Text</param>
        /// <param name="format">Format, nach dem geprüft werden soll</param>
		/// <param name="checkMinLength">true: Mindestlänge wird geprüft</param>
        /// <returns></returns>
        public static bool MatchFormat(string text, string format, bool checkMinLength)
        {
            bool returnValue = true;
            // This takes the culture's separator, such as "," in German or "." in English. A "."
            // is escaped, because an unescaped dot would match any character in the counting and
            // fraction patterns below.
            string numberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            if (numberDecimalSeparator.Equals("."))
            {
                numberDecimalSeparator = "\\" + numberDecimalSeparator;
            }
            // A null or empty format accepts any text, and an empty text is accepted for any
            // format at the next check.
            if (!String.IsNullOrEmpty(format))
            {
                // Removing spaces lets "n..( 15, 2 )" match the same branch as "n..(15,2)".
                format = format.Replace(" ", "");
                try
                {
                    if (!String.IsNullOrEmpty(format) && !String.IsNullOrEmpty(text))
                    {

                        // This branch must come before the "n" branches, because "n\d+" also
                        // matches inside "an5" and "n\.\.\d+" inside "an..5". None of the patterns
                        // is anchored.
                        if (Regex.IsMatch(format, "an\\d+") || Regex.IsMatch(format, @"an\.\.\d+"))
                        {
                            if (checkMinLength)
                            {
                                // Only the exact form keeps the minimum check. For example, "an9"
                                // needs exactly 9 characters, while "an..9" accepts "abc".
                                checkMinLength = Regex.IsMatch(format, "an\\d+");
                            }
                            // Stripping "an" and ".." leaves only the number, for example "an..35"
                            // becomes "35". If the rest is not an integer, Convert throws, the
                            // catch swallows it and the result stays true.
                            format = Regex.Replace(format, "an", "");
                            format = Regex.Replace(format, @"\.\.", "");
                            int formatLength = Convert.ToInt32(format);
                            if (text.Length > formatLength)
                            {
                                returnValue = false;
                            }
                            if (checkMinLength && text.Length < formatLength)
                            {
                                returnValue = false;
                            }
                        }
                        else if (Regex.IsMatch(format, @"a\d+") || Regex.IsMatch(format, @"a\.\.\d+"))
                        {
                            if (checkMinLength)
                            {
                                checkMinLength = Regex.IsMatch(format, @"a\d+");
                            }
                            format = Regex.Replace(format, "a", "");
                            format = Regex.Replace(format, @"\.\.", "");
                            int formatLength = Convert.ToInt32(format);
                            // Any digit anywhere fails. For example, with "a..5", "Abc1" fails
                            // because of the digit and "Abcdef" fails because 6 > 5.
                            if (Regex.IsMatch(text, "[\\d]") || text.Length > formatLength || (checkMinLength && text.Length < formatLength))
                            {
                                returnValue = false;
                            }
                        }
                        else if (Regex.IsMatch(format, "n\\.\\.\\(\\d+,\\d+\\)") || Regex.IsMatch(format, "n\\.\\.\\d+\\(\\d+,\\d+\\)")) //Format: n..(15,2)
                        {

                            #region "n..(15,2)"

                            // There are three rejections here: more than one decimal separator,
                            // any non-digit other than the separator (so a minus sign fails), or a
                            // group separator.
                            if (Regex.Matches(text, numberDecimalSeparator).Count > 1 || Regex.IsMatch(text.Clone().ToString().Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ""), "[\\D]") || text.Contains(NumberFormatInfo.CurrentInfo.NumberGroupSeparator))
                            {
                                returnValue = false;
                            }
                            else
                            {
                                // For "n..(15,2)" this gives 2 fraction digits and 15 − 2 = 13
                                // integer digits. In "n..9(15,2)" the leading 9 is ignored,
                                // because only the first "digits,digits" pair is read.
                                int nachkommaStellenFormat = GetNachkommaStellenFormat(format);
                                int vorkommaStellenFormat = GetVorkommaStellenFormat(format) - nachkommaStellenFormat;
                                int vorkommaStellenText = GetVorkommaStellenText(text);
                                int nachkommaStellenText = GetNachkommaStellenText(text, numberDecimalSeparator);

                                // With "n..(15,2)" and a "," separator, "1234,56" passes (4 ≤ 13,
                                // 2 ≤ 2), while "1,234" fails (3 > 2).
                                if (vorkommaStellenText > vorkommaStellenFormat || nachkommaStellenText > nachkommaStellenFormat)
                                {
                                    returnValue = false;
                                }
                            }
                            #endregion
                        }
                        else if (Regex.IsMatch(format, @"n\.\.\d+,\d+")) //z.B. n..90,9
                        {

                            #region "n..(15,2)"

                            // Unlike the branch above, there is no separate group-separator test.
                            // The non-digit test still rejects any group-separator character.
                            if (Regex.Matches(text, numberDecimalSeparator).Count > 1 || Regex.IsMatch(text.Clone().ToString().Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ""), "[\\D]"))
                            {
                                returnValue = false;
                            }
                            else
                            {
                                int nachkommaStellenFormat = GetNachkommaStellenFormat(format);
                                int vorkommaStellenFormat = GetVorkommaStellenFormat(format);
                                int vorkommaStellenText = GetVorkommaStellenText(text);
                                int nachkommaStellenText = GetNachkommaStellenText(text, numberDecimalSeparator);

                                // The allowed integer digits shrink by the fraction digits
                                // actually typed. With "n..9,2", "1234567,89" passes (7 ≤ 9 − 2),
                                // "12345678,9" passes (8 ≤ 9 − 1), and "123456789,12" fails (9 >
                                // 7).
                                if (vorkommaStellenText > (vorkommaStellenFormat - nachkommaStellenText) || nachkommaStellenText > nachkommaStellenFormat)
                                {
                                    returnValue = false;
                                }
                            }
                            #endregion
                        }

                        else if (Regex.IsMatch(format, "n\\d+") || Regex.IsMatch(format, @"n\.\.\d+"))
                        {
                            // Any non-digit fails, including a sign or a decimal separator.
                            if (Regex.IsMatch(text, "[\\D]"))
                            {
                                returnValue = false;
                            }
                            else
                            {
                                // As with "an", only "nN" enforces the minimum, so "n..5" accepts
                                // "12" while "n5" rejects it.
                                if (checkMinLength)
                                {
                                    checkMinLength = Regex.IsMatch(format, "n\\d+");
                                }
                                format = Regex.Replace(format, "n", "");
                                format = Regex.Replace(format, @"\.\.", "");
                                int formatLength = Convert.ToInt32(format);
                                if (text.Length > formatLength)
                                {
                                    returnValue = false;
                                }
                                if (checkMinLength && text.Length < formatLength)
                                {
                                    returnValue = false;
                                }
                            }
                        }

                    }
                }
                catch (Exception) { }
            }
            // This is true unless some branch set it to false.
            return returnValue;
        }

        /// <summary>
        /// Liefert die Anzahl der Nachkommastellen aus dem Format
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        private static int GetNachkommaStellenFormat(string format)
        {
            int returnValue = 0;
            // Takes the first "digits,digits" pair in the format and returns the second group, or
            // 0 if there is no pair.
            System.Text.RegularExpressions.Regex formatRegEx = new System.Text.RegularExpressions.Regex(@"(?<vorkomma>\d+),(?<nachkomma>\d+)", RegexOptions.Compiled);
            System.Text.RegularExpressions.Match mFormat = formatRegEx.Match(format);
            if (mFormat.Success)
            {
                returnValue = Convert.ToInt32(mFormat.Result("${nachkomma}"));
            }
            return returnValue;
        }

        /// <summary>
        /// Liefert die Anzahl der Vorkommastellen aus dem Format
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        private static int GetVorkommaStellenFormat(string format)
        {
            int returnValue = 0;
            // Uses the same pattern as GetNachkommaStellenFormat but returns the first group,
            // which the callers treat as the total digit count.
            System.Text.RegularExpressions.Regex formatRegEx = new System.Text.RegularExpressions.Regex(@"(?<vorkomma>\d+),(?<nachkomma>\d+)", RegexOptions.Compiled);
            System.Text.RegularExpressions.Match mFormat = formatRegEx.Match(format);
            if (mFormat.Success)
            {
                returnValue = Convert.ToInt32(mFormat.Result("${vorkomma}"));
            }
            return returnValue;
        }

        /// <summary>
        /// Liefert die Anzahl der Nachkommastellen des Textes
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static int GetNachkommaStellenText(string text, string numberDecimalSeparatorRegEx)
        {
            int returnValue = 0;
            // The separator pattern is already regex-escaped by the caller. This counts the digits
            // after the first separator and returns 0 when there is no separator or no digit after
            // it, as in "12,".
            System.Text.RegularExpressions.Regex textRegEx = new System.Text.RegularExpressions.Regex(numberDecimalSeparatorRegEx + @"(?<nachkomma>\d+)", RegexOptions.Compiled);
            System.Text.RegularExpressions.Match mText = textRegEx.Match(text);
            if (mText.Success)
            {
                string strNummer = mText.Result("${nachkomma}");
                if (!String.IsNullOrEmpty(strNummer))
                {
                    returnValue = strNummer.Length;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the length of the first run of digits. For example, "007,5" gives 3, and a text
        /// with no digits gives 0.
        /// </summary>
        private static int GetVorkommaStellenText(string text)
        {
            int returnValue = 0;
            System.Text.RegularExpressions.Regex textRegEx = new System.Text.RegularExpressions.Regex(@"(?<vorkomma>\d+)", RegexOptions.Compiled);
            System.Text.RegularExpressions.Match mText = textRegEx.Match(text);
            if (mText.Success)
            {
                string strNummerVorkomma = mText.Result("${vorkomma}");

                if (!String.IsNullOrEmpty(strNummerVorkomma))
                {
                    returnValue = strNummerVorkomma.Length;
                }
            }
            return returnValue;
        }

		/// <summary>
		/// Prüft ob diese Emailadresse eine gültige Emailadresse ist
		/// </summary>
		/// <param name="emailaddress">Zu testende Emailadresse</param>
		/// <returns>true: Emilladresse ist gültig</returns>
		 public static bool IsValidEmailAddress(string emailaddress)
		 {
		   // The whole address is anchored. The domain ends in 2 or more letters or 1 to 3 digits, or
		   // in a bracketed numeric form. A null address throws.
		   return Regex.IsMatch(emailaddress, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,}|[0-9]{1,3})(\]?)$");
		 }
	}
}
