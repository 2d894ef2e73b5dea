/*
 * Builds the app as MauiProgram does and checks it for two merged resource dictionaries and an
 * AppShell as main page. Each listed page is then resolved from the service container. It must
 * have content from its XAML, a style, and a BaseViewModel binding context whose Title the page
 * shows.
 */
using System.Reflection;
using Common.Maui.ViewModel;
using meinhaushalt.Maui;
using meinhaushalt.Maui.View;
using Microsoft.Extensions.DependencyInjection;

namespace meinhaushalt.Tests;

public class AppTests
{
    private static readonly Type[] Pages =
    [
        typeof(StartPage), typeof(ShoppingListPage), typeof(StorageListPage), typeof(StoragePlacePage), typeof(UnitPage),
        typeof(DataExportPage), typeof(SettingsPage), typeof(DbSettingsPage), typeof(AboutPage)
    ];

    [Fact]
    public void EveryRegisteredPageLoadsItsXamlAndBindsItsViewModel()
    {
        Device.Start();
        using var app = MauiProgram.CreateMauiApp();
        var application = (App)app.Services.GetRequiredService<IApplication>();
        Assert.Equal(2, application.Resources.MergedDictionaries.Count);
        Assert.IsType<AppShell>(application.MainPage);

        foreach (var type in Pages)
        {
            var page = (ContentPage)app.Services.GetRequiredService(type);
            var viewModel = Assert.IsAssignableFrom<BaseViewModel>(page.BindingContext);
            Assert.NotNull(page.Content);
            Assert.Equal(viewModel.Title, page.Title);
            Assert.NotNull(page.Style);
            // The non-public Element fields are the ones named in XAML; each must hold the element
            // FindByName finds under its name.
            var names = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Element).IsAssignableFrom(f.FieldType));
            Assert.All(names, field => Assert.Same(page.FindByName(field.Name), field.GetValue(page)));
        }
    }
}
