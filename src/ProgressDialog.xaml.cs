/*
 * Modal progress window for a database download: it subscribes to the API's progress and finished
 * events, advances its bar on each progress signal and closes when the update ends.
 */
using System.Windows;
using System.Windows.Controls;

using EliteBGS.EDDB;

namespace EliteBGS
{
    /// <summary>
    /// Interaction logic for ProgressDialog.xaml
    /// </summary>
    public partial class ProgressDialog : Window
    {
        private readonly API api = null;
        public ProgressDialog(API api)
        {
            InitializeComponent();
            this.api = api;

            this.api.DatabaseUpdateFinished += Api_DatabaseUpdateFinished;
            this.api.DatabaseUpdateProgress += Api_DatabaseUpdateProgress;
        }

        private void Api_DatabaseUpdateProgress()
        { 
            // The bar cycles rather than measuring completion, e.g. 99 becomes 0 on the next
            // signal.
            progress.Value = (progress.Value + 1) % 100;
        }

        private void Api_DatabaseUpdateFinished()
        {
            Close();
        }

        public void StartDownload()
        {
            api.Download(true);
        }
    }
}
