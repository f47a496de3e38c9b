// Stand-in for Ookii.Dialogs.Wpf's VistaFolderBrowserDialog: hands on to Windows Forms' FolderBrowserDialog.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
	public class VistaFolderBrowserDialog
	{
		public string SelectedPath { get; set; }

		public bool? ShowDialog()
		{
			// A preset SelectedPath is not used as the starting folder here, unlike Ookii's
			// dialog.
			using (var dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog() != DialogResult.OK)
					return false;

				SelectedPath = dialog.SelectedPath;
				return true;
			}
		}
	}
}
