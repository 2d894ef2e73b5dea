/*
 * Gives the storage list page a constructor without arguments that only builds its declared
 * controls.
 */
using Common.Maui.Localization;
using Common.Maui.Templates;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.Localization;
using meinhaushalt.Maui.ViewModel;
using NLog;
using ZXing.Net.Maui;

namespace meinhaushalt.Maui.View;

public partial class StorageListPage : ContentPage
{
  public StorageListPage()
  {
    // No view model or binding context is set here.
    InitializeComponent();
  }
}
