/*
 * Builds the storage item edit form in code rather than XAML. LoadDataTemplate stacks labelled
 * inputs for name, barcode and storage place, then a row of count, warning value and unit, and
 * wraps the stack in a ScrollView. Each input sits in a filled text input layout made by
 * CreateInputLayout. Bindings name only a property path and no source, so they resolve against
 * whatever BindingContext the returned view inherits, which is expected to carry the
 * StorageListViewModel members used here.
 */
namespace meinhaushalt.Maui.View;


public partial class StorageListPage : ContentPage
{
	private sealed class StorageEditTemplate
	{
		/// <summary>
		/// Kept only so the barcode entry can raise the page's own focus handler.
		/// </summary>
		private readonly StorageListPage root;

		public StorageEditTemplate(StorageListPage root)
		{
			this.root = root;
		}

		/// <summary>
		/// Every call builds a new, independent view tree. Nothing is cached, so each call also
		/// adds a fresh Focused subscription to the page's handler.
		/// </summary>
		internal object LoadDataTemplate()
		{
			var stack = new Microsoft.Maui.Controls.VerticalStackLayout
			{
				Padding = new Microsoft.Maui.Thickness(12)
			};

			// Name-Autocomplete
			var nameLayout = CreateInputLayout(Common.Maui.Localization.CommonResource.NamePlaceholder);
			var nameAutocomplete = new Syncfusion.Maui.Inputs.SfAutocomplete();
			// A dynamic resource reference, so the style follows later changes to the
			// "AutocompleteBase" entry.
			nameAutocomplete.SetDynamicResource(Microsoft.Maui.Controls.VisualElement.StyleProperty, "AutocompleteBase");
			// Set to TwoWay so typed or picked text flows back into Name. AllNames only supplies
			// the suggestions.
			nameAutocomplete.SetBinding(Syncfusion.Maui.Inputs.SfAutocomplete.TextProperty, new Binding(nameof(ViewModel.StorageListViewModel.Name), BindingMode.TwoWay));
			nameAutocomplete.SetBinding(Syncfusion.Maui.Inputs.SfAutocomplete.ItemsSourceProperty, nameof(ViewModel.StorageListViewModel.AllNames));
			nameLayout.Content = nameAutocomplete;
			stack.Add(nameLayout);

			// --- Barcode-Eingabe ---
			var barcodeLayout = CreateInputLayout(Common.Maui.Localization.CommonResource.BarcodePlaceholder);
			var barcodeEntry = new Microsoft.Maui.Controls.Entry();
			barcodeEntry.Focused += root.Entry_Focused;
			// No mode is given, so this binding uses the Text property's default mode.
			barcodeEntry.SetBinding(Entry.TextProperty, new Binding(nameof(ViewModel.StorageListViewModel.Barcode)));
			barcodeLayout.Content = barcodeEntry;
			stack.Add(barcodeLayout);

			// Lagerort
			var storagePlaceLayout = CreateInputLayout(meinhaushalt.Maui.Localization.AppResource.StoragePlaceTitle);
			var storagePlaceCombo = new Syncfusion.Maui.Inputs.SfComboBox();
			storagePlaceCombo.SetDynamicResource(Microsoft.Maui.Controls.VisualElement.StyleProperty, "SingleComboBoxBase");
			storagePlaceCombo.SetBinding(Syncfusion.Maui.Inputs.SfComboBox.SelectedItemProperty, nameof(ViewModel.StorageListViewModel.SelectedStoragePlace));
			// Items from AllStoragePlaces are shown by their Name property, but SelectedItem binds
			// the whole object.
			storagePlaceCombo.DisplayMemberPath = "Name";
			storagePlaceCombo.SetBinding(Syncfusion.Maui.Inputs.SfComboBox.ItemsSourceProperty, nameof(ViewModel.StorageListViewModel.AllStoragePlaces));
			storagePlaceLayout.Content = storagePlaceCombo;
			stack.Add(storagePlaceLayout);

			// horizontale Gruppe: Anzahl, Meldebestand, Einheit
			var row = new Microsoft.Maui.Controls.HorizontalStackLayout
			{
				HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.CenterAndExpand
			};

			// Anzahl
			var countLayout = CreateInputLayout(meinhaushalt.Maui.Localization.AppResource.StorageCountPlaceholder);
			countLayout.WidthRequest = 100;
			var countEntry = new Syncfusion.Maui.Inputs.SfNumericEntry();
			countEntry.SetBinding(Syncfusion.Maui.Inputs.SfNumericEntry.ValueProperty, nameof(ViewModel.StorageListViewModel.CountValue));
			// Unlike the dynamic styles above, this reads the resource once at build time, so
			// later changes to it are not picked up.
			countEntry.Style = (Style)Application.Current!.Resources["NumericTextBoxDouble"];
			countLayout.Content = countEntry;
			row.Add(countLayout);

			// Meldebestand
			var warnLayout = CreateInputLayout(meinhaushalt.Maui.Localization.AppResource.StorageWarnValuePlaceholder);
			warnLayout.WidthRequest = 100;
			var warnEntry = new Syncfusion.Maui.Inputs.SfNumericEntry();
			warnEntry.SetBinding(Syncfusion.Maui.Inputs.SfNumericEntry.ValueProperty, nameof(ViewModel.StorageListViewModel.WarnValue));
			warnEntry.Style = (Style)Application.Current!.Resources["NumericTextBoxDouble"];
			warnLayout.Content = warnEntry;
			row.Add(warnLayout);

			// Einheit
			var unitLayout = CreateInputLayout(Common.Maui.Localization.CommonResource.UnitTitle);
			unitLayout.WidthRequest = 100;
			var unitCombo = new Syncfusion.Maui.Inputs.SfComboBox();
			unitCombo.SetDynamicResource(Microsoft.Maui.Controls.VisualElement.StyleProperty, "SingleComboBoxBase");
			unitCombo.SetBinding(Syncfusion.Maui.Inputs.SfComboBox.SelectedItemProperty, nameof(ViewModel.StorageListViewModel.SelectedUnit));
			// Units are listed by their Abbr property, while SelectedUnit receives the whole unit
			// object.
			unitCombo.DisplayMemberPath = "Abbr";
			unitCombo.SetBinding(Syncfusion.Maui.Inputs.SfComboBox.ItemsSourceProperty, nameof(ViewModel.StorageListViewModel.AllUnits));
			unitLayout.Content = unitCombo;
			row.Add(unitLayout);

			stack.Add(row);

			// Wrapping the stack lets the form scroll when it is taller than the available space.
			return new Microsoft.Maui.Controls.ScrollView
			{
				Content = stack
			};
		}

		private static Syncfusion.Maui.Core.SfTextInputLayout CreateInputLayout(string hint)
		{
			var layout = new Syncfusion.Maui.Core.SfTextInputLayout
			{
				ContainerType = Syncfusion.Maui.Core.ContainerType.Filled,
				OutlineCornerRadius = 7
			};
			// Picks the light or dark background from application resources and switches it when
			// the app theme changes.
			layout.SetAppTheme<object>(
				Syncfusion.Maui.Core.SfTextInputLayout.ContainerBackgroundProperty,
				Application.Current!.Resources["LightTextInputBackgroundColor"],
				Application.Current!.Resources["DarkTextInputBackgroundColor"]);
			layout.Hint = hint;
			return layout;
		}
	}
}
