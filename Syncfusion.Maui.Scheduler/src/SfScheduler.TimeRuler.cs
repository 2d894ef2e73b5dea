namespace Syncfusion.Maui.Scheduler
{
    public partial class SfScheduler
    {
    }
}
