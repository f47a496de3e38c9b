/*
 * Summarises cargo sales per cargo type and per market, printing one line for each pair with the
 * total amount and, when it is non-zero, the net profit or loss.
 */
using System.Linq;
using System.Text;
using EDJournal;

namespace EliteBGS.BGS.LogGenerator {
    public class CargoSoldFormatter : LogFormatter {
        public string GenerateLog(Objective objective) {
            StringBuilder builder = new StringBuilder();
            SellCargo[] sold = objective.LogEntries.OfType<SellCargo>().ToArray();

            if (sold == null || sold.Length == 0) {
                return "";
            }

            // Grouping is by cargo and then by market within each cargo, so repeat sales merge:
            // selling 10 and then 5 of the same cargo at one market gives "Sold 15".
            var summary = sold.GroupBy(x => x.Cargo, (key, cargos) => new {
                Cargo = key,
                Markets = cargos.GroupBy(y => y.Market, (market, markets) => new {
                    Market = market,
                    Amount = markets.Sum(x => x.Amount),
                    Profit = markets.Sum(x => x.Profit),
                }),
            });

            foreach (var cargo in summary) {
                foreach (var market in cargo.Markets) {
                    builder.AppendFormat("Sold {0} {1} to the {2}",
                        market.Amount,
                        cargo.Cargo,
                        market.Market
                        );
                    // A net result of exactly zero prints no bracket; a negative sum is labelled
                    // "loss" and is passed to FormatCredits as the negative value.
                    if (market.Profit != 0) {
                        builder.AppendFormat(" ({0} {1})",
                            Credits.FormatCredits(market.Profit),
                            market.Profit < 0 ? "loss" : "profit"
                            );
                    }
                    builder.Append("\n");
                }
            }

            // The extra newline leaves a blank line after this section.
            builder.AppendFormat("\n");

            return builder.ToString();
        }
    }
}
