/*
 * Builds in code the visual tree for one storage list entry: a rounded frame colored by the item's
 * Color, holding a header row (name, count with unit, warning glyph) and a detail row (storage
 * place, update stamp). All bindings except the tap and swipe commands read from the item the
 * template is applied to. Those two commands are found on the nearest ancestor binding context of
 * type StorageListViewModel and receive the item itself. Each call to LoadDataTemplate creates a
 * fresh set of controls and returns the root layout.
 */
namespace meinhaushalt.Maui.View;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using meinhaushalt.Maui.ViewModel;

public partial class StorageListPage : ContentPage
{
	private sealed partial class StorageItemTemplate
	{
		internal object LoadDataTemplate()
		{
			// The bottom margin of 6 keeps consecutive entries apart.
			var itemLayout = new VerticalStackLayout
			{
				Margin = new Thickness(0, 0, 0, 6)
			};

			var itemFrame = new Frame
			{
				Margin = new Thickness(3),
				Padding = new Thickness(6),
				CornerRadius = 7f
			};
			itemFrame.SetBinding(VisualElement.BackgroundColorProperty, "Color");

			var contentLayout = new VerticalStackLayout();

			var tapGesture = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
				new Binding("SelectItemCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(StorageListViewModel))));
			// Binding to "." passes the whole item, so the command knows which entry was tapped.
			tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			contentLayout.GestureRecognizers.Add(tapGesture);

			var swipeGesture = new SwipeGestureRecognizer
			{
				Direction = SwipeDirection.Right
			};
			// Only a rightward swipe raises this command; swipes in other directions are not
			// handled here.
			swipeGesture.SetBinding(SwipeGestureRecognizer.CommandProperty,
				new Binding("SwipeRightItemCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(StorageListViewModel))));
			swipeGesture.SetBinding(SwipeGestureRecognizer.CommandParameterProperty, new Binding("."));
			contentLayout.GestureRecognizers.Add(swipeGesture);

			var headerRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};

			// StartAndExpand lets the name take the free width, pushing the count and the glyph to
			// the right end of the row.
			var nameLabel = new Label
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Colors.White
			};
			nameLabel.SetBinding(Label.TextProperty, "Name");
			// A dynamic resource stays linked to the key, so the style follows later changes to
			// the "HeaderLabel" resource.
			nameLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabel");
			headerRow.Children.Add(nameLabel);

			var countLabel = new Label
			{
				HorizontalOptions = LayoutOptions.End,
				TextColor = Colors.White
			};
			countLabel.SetBinding(Label.TextProperty, "CountWithUnitText");
			countLabel.SetDynamicResource(VisualElement.StyleProperty, "HeaderLabel");
			headerRow.Children.Add(countLabel);

			var warningLabel = new Label
			{
				Text = "\uf071",
				FontFamily = "Fa-Solid",
				FontSize = 18.0,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.End
			};
			warningLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowWarning");
			// The color is read only once, while the template is built. If there is no current
			// application or no such key, the glyph keeps its default text color.
			if (Application.Current?.Resources.TryGetValue("LightThirdColor", out var lightThirdColor) == true)
			{
				warningLabel.SetValue(Label.TextColorProperty, lightThirdColor);
			}
			headerRow.Children.Add(warningLabel);

			contentLayout.Children.Add(headerRow);

			var detailRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};

			var storagePlaceLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				TextColor = Colors.White
			};
			storagePlaceLabel.SetBinding(Label.TextProperty, "StoragePlaceText");
			storagePlaceLabel.SetDynamicResource(VisualElement.StyleProperty, "BasicLabel");
			detailRow.Children.Add(storagePlaceLabel);

			var updateStampLabel = new Label
			{
				HorizontalOptions = LayoutOptions.EndAndExpand,
				TextColor = Colors.White
			};
			// The stamp shows as day.month.year with 24-hour time; seconds are dropped.
			updateStampLabel.SetBinding(Label.TextProperty, new Binding("UpdateStamp", stringFormat: "{0:dd.MM.yyyy HH:mm}"));
			updateStampLabel.SetDynamicResource(VisualElement.StyleProperty, "BasicLabel");
			detailRow.Children.Add(updateStampLabel);

			contentLayout.Children.Add(detailRow);

			itemFrame.Content = contentLayout;
			itemLayout.Children.Add(itemFrame);
			return itemLayout;
		}
	}
}
