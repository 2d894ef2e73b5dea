/*
 * Declares asynchronous navigation to a string location, with an optional animation flag.
 */
namespace Common.Maui.Navigation;
public interface INavigationService
{
    System.Threading.Tasks.Task GoToAsync(string location);
    System.Threading.Tasks.Task GoToAsync(string location, bool animate);
}
