/*
 * Checks the static helpers for format rules, mail addresses, word wrap, list navigation and value
 * conversion against fixed inputs.
 */
using System;
using System.Globalization;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Utility;
using Xunit;

namespace Com.MelsaTo.Tests.FormsFramework
{
	public class RulesTests
	{
		/// <summary>
		/// As these cases use the formats, n allows digits only, an allows letters and digits, and
		/// a allows letters only. A bare count means exactly that length, ..N means at most N, and
		/// (15,2) allows two decimals. A group separator is refused, an empty text passes, and the
		/// unknown format zz accepts anything.
		/// </summary>
		[Theory]
		[InlineData("12345", "n5", true)]
		[InlineData("1234", "n5", false)]
		[InlineData("1234", "n..5", true)]
		[InlineData("12a", "n..5", false)]
		[InlineData("abc", "an..2", false)]
		[InlineData("ab", "an2", true)]
		[InlineData("ab1", "a..5", false)]
		[InlineData("123.45", "n..(15,2)", true)]
		[InlineData("123.456", "n..(15,2)", false)]
		[InlineData("1,234.5", "n..(15,2)", false)]
		[InlineData("", "n5", true)]
		[InlineData("x", "zz", true)]
		public void FormatMatcherChecksTypeAndLength(string text, string format, bool match)
		{
			// The dot in each case becomes the current culture's decimal separator, so 123.45 is
			// still read as a decimal on a culture that writes 123,45.
			Assert.Equal(match, FormatMatcher.MatchFormat(text.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), format));
		}

		[Fact]
		public void FixedLengthIsOnlyAMaximumWithoutTheMinimumCheckAndMailAddressesNeedADomain()
		{
			// With the minimum check turned off, an5 accepts the two-character text ab.
			Assert.True(FormatMatcher.MatchFormat("ab", "an5", false));
			Assert.True(FormatMatcher.IsValidEmailAddress("a.b@c.de"));
			Assert.True(FormatMatcher.IsValidEmailAddress("info@melsa.online"));
			// A domain without a dot after the at sign is refused.
			Assert.False(FormatMatcher.IsValidEmailAddress("x@y"));
		}

		[Fact]
		public void WordWrapKeepsLeadingPunctuation()
		{
			string text = "- Menge: -12" + Environment.NewLine + "--";
			Assert.Equal(text, StringUtils.WordWrapString(text, 100));
		}

		[Fact]
		public void NavigatingToTheLastOfNoListGivesNull()
		{
			Assert.Null(ArrayNavigation.Navigate(NavigateEnumeration.NavigationType.LAST, null, 0));
		}

		[Fact]
		public void DataConverterConvertsToTheBoundTypeOrKeepsTheCurrentValue()
		{
			Assert.Equal(42, DataConverter.ConvertValueToPropertyType(typeof(int?), "42", 7));
			// A text that cannot be parsed keeps the current value 7.
			Assert.Equal(7, DataConverter.ConvertValueToPropertyType(typeof(int?), "4x", 7));
			// An empty text for a non-nullable int gives null rather than the current value.
			Assert.Null(DataConverter.ConvertValueToPropertyType(typeof(int), "", 7));
			// Enum names match regardless of case.
			Assert.Equal(DayOfWeek.Friday, DataConverter.ConvertValueToPropertyType(typeof(DayOfWeek), "friday", null));
			Assert.Equal(2.5m, DataConverter.ConvertValueToPropertyType(typeof(decimal), 2.5, 0m));
		}
	}
}
