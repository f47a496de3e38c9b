// Stand-in for the EDJournal library: credit amounts as the reports print them, and the crime types.
using System;
using System.Globalization;

namespace EDJournal
{
	public static class Credits
	{
		public static string FormatCredits(long amount)
		{
			CultureInfo ci = CultureInfo.InvariantCulture;
			long abs = Math.Abs(amount);

			if (abs >= 1000000)
				return (amount / 1000000.0).ToString("0.##", ci) + "M CR";
			if (abs >= 1000)
				return (amount / 1000.0).ToString("0.##", ci) + "K CR";
			return amount.ToString(ci) + " CR";
		}
	}

	public static class CrimeTypes
	{
		public const string Murder = "murder";
		public const string OnFootMurder = "onFoot_murder";
	}
}
