/*
 * Builds one Discord message from a report, covering each objective that is enabled and has log
 * entries. The header, footer and per-objective wrappers are virtual hooks, so subclasses can
 * change the frame without touching the loop. Each objective's body is the output of the fixed
 * formatter list, in list order, placed inside a code fence. The text is assembled in one pass
 * with no shared state besides the formatter list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EliteBGS.BGS.LogGenerator;

namespace EliteBGS.BGS {
    public class DiscordLogGenerator : IDiscordLogGenerator {
        /// <summary>
        /// The order of this list is the order of the sections within each objective's block, and
        /// formatters that return empty text leave no gap.
        /// </summary>
        protected List<LogFormatter> formatters = new List<LogFormatter>() {
            new MissionFormat(),
            new FailedMissionFormat(),
            new MurderFormat(),
            new VoucherFormat(),
            new CombatZoneFormat(),
            new KillBondsFormat(),
            new CartographicsFormat(),
            new MicroResourcesFormat(),
            new MarketBuyFormat(),
            new CargoSoldFormatter(),
            new VistaGenomicsFormat(),
            new SearchAndRescueFormat(),
        };

        protected virtual string GenerateHeader() {
            return "";
        }

        protected virtual string GenerateFooter() {
            return "\n";
        }

        protected virtual string GenerateObjectiveHeader(Objective objective) {
            StringBuilder log = new StringBuilder();

            // The date is the local clock at the moment the log is generated, not a time taken
            // from any log entry.
            log.AppendFormat("**Date:** {0}\n", DateTime.Now.ToString("dd/MM/yyyy"));
            log.AppendFormat("**Location:** {0}\n", objective.ToShortString());
            log.AppendFormat("**Faction:** {0}\n", objective.Faction);
            log.AppendLine("");
            // This opens a code fence that GenerateObjectiveFooter must close; an override of one
            // hook needs a matching override of the other.
            log.AppendLine("```");

            return log.ToString();
        }

        protected virtual string GenerateObjectiveFooter(Objective objective) {
            return "```\n";
        }

        public virtual string GenerateDiscordLog(Report report) {
            StringBuilder log = new StringBuilder();

            Objective[] objectives = report.Objectives
                .Where(x => x.IsEnabled && x.LogEntries.Count() > 0)
                .ToArray();

            // When no objective qualifies, the result is an empty string rather than a bare header
            // and footer.
            if (objectives.Count() <= 0) {
                return "";
            }

            log.AppendFormat("{0}\n", GenerateHeader());

            foreach (Objective objective in objectives) {
                StringBuilder entries = new StringBuilder();

                entries.AppendFormat("{0}\n", GenerateObjectiveHeader(objective));

                foreach (LogFormatter formatter in formatters) {
                    string text = formatter.GenerateLog(objective);
                    if (!string.IsNullOrEmpty(text)) {
                        entries.AppendFormat("{0}\n", text);
                    }
                }

                entries.AppendFormat("{0}\n", GenerateObjectiveFooter(objective));

                // Trimming each block drops the blank lines that the AppendFormat "\n" calls stack
                // up after the fence and sections.
                log.AppendFormat("{0}\n", entries.ToString().Trim());
            }

            log.AppendFormat("{0}\n", GenerateFooter());

            // The final Trim removes the leading newline left by the empty default header and the
            // trailing newlines from the footer.
            return log.ToString().Trim();
        }
    }
}
