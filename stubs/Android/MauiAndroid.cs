// Stand-in for MAUI's Android host classes: MauiApplication builds the MauiApp and the app's
// Application when Android creates it; MauiAppCompatActivity creates the window and shows its page.
using Android.OS;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui
{
    public interface IPlatformApplication
    {
        static IPlatformApplication? Current { get; set; }

        IServiceProvider Services { get; }

        IApplication Application { get; }
    }

    public abstract class MauiApplication : Android.App.Application, IPlatformApplication
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public IServiceProvider Services { get; private set; } = null!;

        public IApplication Application { get; private set; } = null!;

        protected abstract MauiApp CreateMauiApp();

        public override void OnCreate()
        {
            IPlatformApplication.Current = this;
            Services = CreateMauiApp().Services;
            Application = Services.GetRequiredService<IApplication>();
            base.OnCreate();
        }
    }

    public class MauiAppCompatActivity : Android.App.Activity
    {
        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var application = IPlatformApplication.Current!.Application;
            // The window here gets null for its activation state and no native views are made,
            // unlike MAUI's activity, which passes an activation state and builds the page's
            // platform view.
            var window = (Microsoft.Maui.Controls.Window)application.CreateWindow(null);
            window.Page?.SendAppearing();
        }
    }
}
