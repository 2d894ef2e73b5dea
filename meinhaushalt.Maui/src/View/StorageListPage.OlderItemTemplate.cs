/*
 * Builds the storage list page, binds it to a storage view model from the app's data repository,
 * and defines a code-built row template for storage list items. Each row is a grid whose controls
 * bind by property name to the item in the row's binding context. Name, place and update date bind
 * two-way, so edits write back to the item.
 */
using meinhaushalt.Common;
using meinhaushalt.Common.ViewModels;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.View;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.Popup;

namespace meinhaushalt.Maui.View;

public partial class StorageListPage : ContentPage
{
    public StorageListPage()
    {
        InitializeComponent();

        // The binding context is set after InitializeComponent, so bindings declared on the page's
        // controls resolve against this view model.
        BindingContext = App.DataRepo.GetStorageViewModel();
    }

    private static DataTemplate CreateStorageItemTemplate()
    {
        // The factory runs for each realized row, so every item gets its own grid and controls.
        return new DataTemplate(() =>
        {
            // Column 0 holds the color bar and column 1 stretches for the text. Columns 2 and 3
            // size to the count and the warning. Row 0 holds the name line and row 1 the place and
            // date line.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var colorMark = new BoxView { WidthRequest = 8 };
            colorMark.SetBinding(BoxView.ColorProperty, nameof(StorageListItem.Color));
            grid.Add(colorMark, 0, 0);
            // The color bar spans both rows, so it marks the whole item.
            Grid.SetRowSpan(colorMark, 2);

            var tap = new TapGestureRecognizer();
            // The "." path binds the parameter to the row's own item, so a command would receive
            // the tapped item.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            grid.GestureRecognizers.Add(tap);

            var nameEntry = new Entry();
            nameEntry.SetBinding(Entry.TextProperty, nameof(StorageListItem.Name), BindingMode.TwoWay);
            grid.Add(nameEntry, 1, 0);

            var countLabel = new Label { VerticalOptions = LayoutOptions.Center };
            countLabel.SetBinding(Label.TextProperty, nameof(StorageListItem.CountWithUnitText));
            grid.Add(countLabel, 2, 0);

            var warningLabel = new Label { Text = "⚠", VerticalOptions = LayoutOptions.Center };
            warningLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(StorageListItem.ShowWarning));
            grid.Add(warningLabel, 3, 0);

            var placeEntry = new Entry();
            placeEntry.SetBinding(Entry.TextProperty, nameof(StorageListItem.StoragePlaceText), BindingMode.TwoWay);
            grid.Add(placeEntry, 1, 1);

            var updatePicker = new DatePicker();
            updatePicker.SetBinding(DatePicker.DateProperty, nameof(StorageListItem.UpdateStamp), BindingMode.TwoWay);
            grid.Add(updatePicker, 2, 1);
            // Spanning columns 2 and 3 places the date picker under both the count and the
            // warning.
            Grid.SetColumnSpan(updatePicker, 2);

            return grid;
        });
    }
}
