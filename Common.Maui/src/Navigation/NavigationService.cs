/*
 * Wraps Shell navigation; the one-argument overload also removes the page at index 1 whenever the
 * stack exceeds two pages after navigating.
 */
namespace Common.Maui.Navigation;

public class NavigationService : INavigationService {

	public async Task GoToAsync(string location) {
		await Shell.Current.GoToAsync(location);
		if (Shell.Current.Navigation.NavigationStack.Count > 2) {
			Shell.Current.Navigation.RemovePage(Shell.Current.Navigation.NavigationStack[1]);
		}
	}

	public async Task GoToAsync(string location, bool animate) {
		await Shell.Current.GoToAsync(location, animate);
	}
}
