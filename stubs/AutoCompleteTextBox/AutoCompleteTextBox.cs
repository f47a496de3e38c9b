// Stand-in for the AutoCompleteTextBox WPF control: a TextBox that lists its Provider's suggestions
// for the text typed, takes the one clicked as its Text, and shows its Watermark while empty.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace AutoCompleteTextBox.Editors
{
	public interface ISuggestionProvider
	{
		IEnumerable GetSuggestions(string filter);
	}

	public class AutoCompleteTextBox : TextBox
	{
		public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
			nameof(Watermark), typeof(string), typeof(AutoCompleteTextBox),
			new PropertyMetadata(null, (d, e) => ((AutoCompleteTextBox)d).ShowWatermark()));

		private readonly ListBox suggestions = new ListBox();
		private readonly Popup popup;

		public AutoCompleteTextBox()
		{
			popup = new Popup { Child = suggestions, PlacementTarget = this, StaysOpen = false };
			suggestions.PreviewMouseLeftButtonUp += (s, e) => Pick();
		}

		public string Watermark
		{
			get => (string)GetValue(WatermarkProperty);
			set => SetValue(WatermarkProperty, value);
		}

		public ISuggestionProvider Provider { get; set; }

		private void ShowWatermark()
		{
			if (!string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(Watermark))
			{
				Background = SystemColors.WindowBrush;
				return;
			}

			var text = new TextBlock { Text = Watermark, Foreground = Brushes.Gray, Margin = new Thickness(2, 0, 0, 0) };
			Background = new VisualBrush(text) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left };
		}

		private void Pick()
		{
			if (suggestions.SelectedItem == null)
				return;

			Text = suggestions.SelectedItem.ToString();
			CaretIndex = Text.Length;
			popup.IsOpen = false;
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);
			ShowWatermark();

			if (Provider == null || string.IsNullOrEmpty(Text))
			{
				popup.IsOpen = false;
				return;
			}

			suggestions.ItemsSource = Provider.GetSuggestions(Text);
			popup.IsOpen = IsKeyboardFocused && suggestions.HasItems;
		}
	}
}
