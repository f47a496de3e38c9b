/*
 * Main window that ties together the journal scanner, the report, the objectives tree, the EDDB
 * database helper and the Discord log generators. The constructor loads the global config,
 * restores the last Discord template, builds the journal reader and API from that config, loads
 * saved objectives and asks the API to check its databases; the API's availability events later
 * supply the system and station suggestion data. Journal scans from files or from the paste window
 * feed the shared report, and changes to its objectives end in RefreshObjectives rebuilding the
 * tree, with manual adds and removals also written back through the config.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using EliteBGS.BGS;

using EliteBGS.EDDB;

using EliteBGS.UI;

namespace EliteBGS
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Replaced whenever the journal folder changes and opened again on each parse.
        /// </summary>
        private EDJournal.PlayerJournal journal = null;
        private Report report = new Report();

        private Util.Config config = new Util.Config();

        public Util.Config Config => config;
        public Report Report => report;

        private API api = null;

        /// <summary>
        /// Both stay null until the API signals availability, and station suggestions need both.
        /// </summary>
        private PopulatedSystems systems_db = null;
        private Stations stations_db = null;

        /// <summary>
        /// Choices for the template combo box; each generator's ToString is the name stored as the
        /// last used template.
        /// </summary>
        private static readonly List<IDiscordLogGenerator> logtypes = new List<IDiscordLogGenerator>
        {
            new WelvetraDiscordLog(),
            new GenericDiscordLog(),
        };
        
        /// <summary>
        /// Created once and only hidden on close, so pasted text persists between uses.
        /// </summary>
        private LoadEntriesWindow loadentries = new LoadEntriesWindow();

        public MainWindow()
        {
            InitializeComponent();

            // A failed global config load is ignored, leaving the defaults in place.
            try
            {
                config.LoadGlobal();
            }
            catch (Exception) { }

            loadentries.EntriesLoaded += Loadentries_EntriesLoaded;

            report.OnLog += Report_OnLog;

            foreach (var type in logtypes)
                LogType.Items.Add(type);

            var lastused = config.Global.LastUsedDiscordTemplate;
            // Restores the saved template by matching names; an unknown or null saved name selects
            // the first generator.
            var idx = logtypes.FindIndex(x => x.ToString() == lastused);
            if (idx > -1)
                LogType.SelectedIndex = idx;
            else
                LogType.SelectedIndex = 0;

            // The API and journal reader are built only after the config load, since they take its
            // paths.
            api = new API(config.ConfigPath);
            journal = new EDJournal.PlayerJournal(config.Global.JournalLocation);
            startdate.SelectedDate = DateTime.Now;
            enddate.SelectedDate = DateTime.Now;
            journallocation.Text = Config.Global.JournalLocation;
            useeddb.IsChecked = Config.Global.UseEDDB;

            // Objectives are loaded into the report before the first refresh so saved manual
            // objectives appear at start-up.
            try
            {
                config.LoadObjectives(Report);
                RefreshObjectives();
            }
            catch (Exception er)
            {
                Log(er.Message);
            }

            // Handlers are attached before CheckDatabases so any availability signal raised during
            // the check reaches them.
            api.SystemsAvailable += Api_SystemsAvailable;
            api.StationsAvailable += Api_StationsAvailable;

            try
            {
                api.CheckDatabases();
            }
            catch(Exception er)
            {
                Log(er.Message);
            }
        }

        private void Loadentries_EntriesLoaded(List<EDJournal.Entry> lines)
        {
            try
            {
                report.Scan(lines);
                RefreshObjectives();
            }
            catch (Exception ex)
            {
                Log("Something went terribly wrong while parsing the E:D player journal.");
                Log("Please send this to CMDR Soltaren:");
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Station suggestions stay off until both this and the systems database exist.
        /// </summary>
        private void Api_StationsAvailable()
        { 
            try
            {
                stations_db = api.MakeStations();
            }
            catch (Exception er)
            {
                Log(er.Message);
            }
        }

        private void Api_SystemsAvailable()
        {
            try
            {
                // Also installs name suggestions for the system box from the freshly built systems
                // data.
                systems_db = api.MakePopulatedSystems();
                system.Provider = new SystemSuggestionProvider(systems_db);
            }
            catch(Exception er)
            {
                Log(er.Message);
            }
        }

        /// <summary>
        /// Writes each message as one line: local time stamp first, then ": " and the text.
        /// </summary>
        private void Report_OnLog(string message)
        {
            var sb = new StringBuilder();
            sb.Append(DateTime.Now.ToString());
            sb.Append(": ");
            sb.Append(message);
            sb.Append("\n");

            log.AppendText(sb.ToString());
        }

        private void Log(string message)
        {
            Report_OnLog(message);
        }

        /// <summary>
        /// Rebuilds the tree from scratch; manually added objectives are shown expanded and
        /// editable, scanned ones collapsed and disabled, and a null list leaves it empty.
        /// </summary>
        private void RefreshObjectives()
        {
            entries.Items.Clear();

            if (report.Objectives == null)
                return;

            foreach (var o in report.Objectives)
            {
                entries.Items.Add(o);
                o.IsExpanded = o.ManuallyAdded;
                o.IsEnabled = o.ManuallyAdded;
            }
        }

        /// <summary>
        /// The reader is opened on every parse, and errors from opening, scanning or refreshing are
        /// all logged here.
        /// </summary>
        private void ParseJournal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                journal.Open();
                // An unset date picker falls back to the current time.
                var start = startdate.SelectedDate ?? DateTime.Now;
                var end   = enddate.SelectedDate ?? DateTime.Now;
                report.Scan(journal, start, end);
                RefreshObjectives();
            }
            catch(Exception ex)
            {
                Log("Something went terribly wrong while parsing the E:D player journal.");
                Log("Please send this to CMDR Soltaren:");
                Log(ex.ToString());
            }
        }

        private void AddObjective()
        {
            // Builds an objective from the three text boxes; it is kept only if valid and accepted
            // by the report, and only then is the tree refreshed and the list saved.
            var objective = new Objective
            {
                System = this.system.Text,
                Faction = this.faction.Text,
                Station = this.station.Text,
                ManuallyAdded = true
            };

            if (!objective.IsValid)
                return;

            if (report.AddObjective(objective))
            {
                RefreshObjectives();
                config.SaveObjectives(Report);
            }
        }

        private void AddFilter_Click(object sender, RoutedEventArgs e)
        {
            AddObjective();
        }

        private void GenerateDiscord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The selected generator formats the whole report into text for the output box; a
                // missing selection or a generator error ends up in the log.
                var selected = LogType.SelectedItem as IDiscordLogGenerator;
                var log = selected.GenerateDiscordLog(Report);

                DiscordLog.Text = log;
            }
            catch(Exception ex)
            {
                Log("Something went terribly wrong while generating the Discord log.");
                Log("Please send this to CMDR Soltaren:");
                Log(ex.ToString());
            }
        }

        private void RemoveCurrentObjective()
        {
            if (entries.SelectedItem == null)
                return;

            var selected = entries.SelectedItem;
            bool removed = false;

            // Only an exact Objective is removed from the report; a LogEntry, including
            // subclasses, is removed from every objective whose list holds it.
            if (selected.GetType() == typeof(Objective))
                removed = report.Objectives.Remove(selected as Objective);
            else if (selected.GetType() == typeof(LogEntry) || selected.GetType().IsSubclassOf(typeof(LogEntry)))
                foreach (var obj in report.Objectives)
                    if (obj.LogEntries.Remove(selected as LogEntry))
                        removed = true;

            // Refresh and save happen only when something was actually removed.
            if (removed)
            {
                RefreshObjectives();
                config.SaveObjectives(Report);
            }
        }

        private void entries_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                RemoveCurrentObjective();
            }
        }

        private void browsejournallocation_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Ookii.Dialogs.Wpf.VistaFolderBrowserDialog();

            // Cancelling the folder picker keeps the current location and reader.
            if (!dialog.ShowDialog().Value)
                return;

            Config.Global.JournalLocation = dialog.SelectedPath;
            journallocation.Text = Config.Global.JournalLocation;
            // A new reader is needed because the existing one was built with the old path.
            journal = new EDJournal.PlayerJournal(config.Global.JournalLocation);
        }

        private void useeddb_Click(object sender, RoutedEventArgs e)
        {
            // Only the in-memory flag changes here; DownloadData_Click checks it before
            // downloading.
            Config.Global.UseEDDB = useeddb.IsChecked.Value;
        }

        private void Filter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddObjective();
            }
        }

        private void station_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Suggestions need both databases and a non-empty system name, which is turned
                // into an id that limits station suggestions to that system.
                if (stations_db == null || systems_db == null)
                    return;

                var selected = system.Text;
                if (selected == null || selected.Length <= 0)
                    return;

                var id = systems_db.ToId(selected);

                station.Provider = new StationSuggestionProvider(stations_db, id);
            }
            catch (Exception ex)
            {
                // Lookup errors are logged, leaving the previous station provider in place.
                Log(ex.ToString());
                return;
            }
        }

        private void DownloadData_Click(object sender, RoutedEventArgs e)
        {
            if (!Config.Global.UseEDDB)
                return;

            // The download is started before ShowDialog because that call blocks until the dialog
            // closes, which happens when the API reports the update finished.
            var pd = new ProgressDialog(this.api);
            pd.StartDownload();
            pd.ShowDialog(); // blocking
        }

        private void AddCombatZone_Click(object sender, RoutedEventArgs e)
        {
            if (entries.SelectedItem == null)
                return;

            var selected = entries.SelectedItem;
            // Combat zones can only be added under an exact Objective selection; the new entry
            // copies its system, faction and station and takes type, grade and amount from the
            // dialog.
            if (selected.GetType() != typeof(Objective))
                return;

            var objective = selected as Objective;

            // Show dialog
            var dialog = new CombatZoneDialog();
            dialog.Owner = this;

            if (!dialog.ShowDialog().GetValueOrDefault())
                return;

            var cz = new CombatZone
            {
                ManuallyAdded = true,
                Faction = objective.Faction,
                System = objective.System,
                Station = objective.Station,
                Grade = dialog.Grade,
                Type = dialog.Type,
                Amount = dialog.Amount
            };

            objective.LogEntries.Add(cz);
            RefreshObjectives();
        }

        private void AdjustProfit_Click(object sender, RoutedEventArgs e)
        {
            // Only an exact SellCargo entry can be adjusted, and the dialog opens with its current
            // profit.
            if (entries.SelectedItem == null || entries.SelectedItem.GetType() != typeof(SellCargo))
                return;

            var cargo = entries.SelectedItem as SellCargo;

            var adjust = new AdjustProfitWindow();
            adjust.Owner = this;
            adjust.Profit.Text = cargo.Profit.ToString();
            if (!adjust.ShowDialog().GetValueOrDefault())
                return;

            int i;
            // Text that is not a valid int leaves the profit unchanged, e.g. "12k" is ignored
            // while "12000" is stored.
            if (int.TryParse(adjust.Profit.Text, out i))
            {
                cargo.Profit = i;
                RefreshObjectives();
            }
        }

        private void LogType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LogType.SelectedItem == null)
                return;

            // Stores the chosen generator's name so the constructor can reselect it next time.
            var lastused = LogType.SelectedItem.ToString();
            config.Global.LastUsedDiscordTemplate = lastused;
        }

        private void ManuallyParse_Click(object sender, RoutedEventArgs e)
        {
            loadentries.Show();
        }

        /// <summary>
        /// Closing the main window also dismisses the paste window, whose own Closing handler turns
        /// that into a hide.
        /// </summary>
        private void window_Closing(object sender, CancelEventArgs e)
        {
            loadentries.Close();
        }
    }
}
