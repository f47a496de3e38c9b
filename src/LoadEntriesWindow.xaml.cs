/*
 * Tool window where journal lines are pasted and parsed by hand; each non-blank paste is split
 * into lines, parsed as entries and handed as one list to EntriesLoaded subscribers. Closing only
 * hides it, so the same instance and its text survive between showings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using EDJournal;

namespace EliteBGS
{
    /// <summary>
    /// Interaction logic for LoadEntriesWindow.xaml
    /// </summary>
    public partial class LoadEntriesWindow : Window
    {
        public delegate void EntriesLoadedDelegate(List<Entry> entries);
        public event EntriesLoadedDelegate EntriesLoaded;

        public LoadEntriesWindow()
        {
            InitializeComponent();
        }

        private void Load_Click(object sender, RoutedEventArgs e)
        {
            // Trimming first means whitespace-only input is ignored without a message.
            var lines = Lines.Text.Trim();

            if (lines.Length <= 0)
                return;
            
            try
            {
                var entries = new List<Entry>();
                // A parse failure on any line jumps to the catch, so subscribers get either every
                // pasted line or nothing.
                foreach(var line in lines.Split('\n'))
                {
                    var entry = Entry.Parse(line);
                    entries.Add(entry);
                }

                if (entries.Count > 0)
                    EntriesLoaded?.Invoke(entries);
            }
            catch(Exception ex)
            {
                MessageBox.Show($"There was an error while parsing the JSON: {ex.ToString()}");
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Only hide, so that Manually Parse can show this window again.
            e.Cancel = true;
            Hide();
        }
    }
}
