/*
 * Groups redeemed vouchers by the first voucher's type and by faction; for vouchers naming
 * factions, only this group's faction amounts count toward the total.
 */
using EDJournal;
using System.Linq;

namespace EliteBGS.BGS
{
	public class Vouchers : LogEntry
	{
		public Vouchers(RedeemVoucherEntry e)
		{
			Entries.Add(e);
		}

		public string Type => Entries.OfType<RedeemVoucherEntry>().First().Type;

		// A bounty voucher lists the amount of each faction it pays for.
		public long TotalSum => Entries.OfType<RedeemVoucherEntry>()
			.Sum(x => x.Factions.Count > 0 ? x.Factions.Where(f => f.Faction == Faction).Sum(f => f.Amount) : x.Amount);

		/// <summary>
		/// Returns 0 for another voucher group with the same type and faction, so a scan merges
		/// them; otherwise -1.
		/// </summary>
		public override int CompareTo(LogEntry other)
		{
			if (!(other is Vouchers v))
				return -1;

			if (v.Type == Type && v.Faction == Faction)
				return 0;

			return -1;
		}

		public override string ToString()
		{
			return string.Format("Handed in {0} vouchers for {1} ({2})", Type, Faction, Credits.FormatCredits(TotalSum));
		}
	}
}
