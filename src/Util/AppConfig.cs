/*
 * Holds the global settings for journal location, EDDB use and last Discord template, raising
 * PropertyChanged with the property name on each set so bound views update.
 */
using System.ComponentModel;

namespace EliteBGS.Util
{
    public class AppConfig : INotifyPropertyChanged
    {
        /// <summary>
        /// Kept with the environment variable unexpanded; nothing here expands it.
        /// </summary>
        private static readonly string default_journal_location = "%UserProfile%\\Saved Games\\Frontier Developments\\Elite Dangerous";

        private string journal_location = default_journal_location;

        private bool useeddb = false;

        private string lastdiscordlog = null;

        public string DefaultJournalLocation => default_journal_location;

        public bool UseEDDB
        {
            get => useeddb;
            set
            {
                useeddb = value;
                FirePropertyChanged(nameof(UseEDDB));
            }
        }

        public string LastUsedDiscordTemplate
        {
            get => lastdiscordlog;
            set
            {
                lastdiscordlog = value;
                FirePropertyChanged(nameof(LastUsedDiscordTemplate));
            }
        }

        public string JournalLocation
        {
            // A null location, whether never set or set to null, reads back as the default path.
            get
            {
                if (journal_location == null)
                    return DefaultJournalLocation;
                else
                    return journal_location;
            }
            set
            {
                journal_location = value;
                FirePropertyChanged(nameof(JournalLocation));
            }
        }

        private void FirePropertyChanged(string property)
        {
            // No event is raised when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
