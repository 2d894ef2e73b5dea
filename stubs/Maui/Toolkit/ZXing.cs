// Stand-in for ZXing.Net.Maui: there is no camera, so the barcode reader view raises BarcodesDetected
// when the device (stubs/Host) presents a code to it (SendBarcodesDetected).
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace ZXing.Net.Maui
{
    public enum CameraLocation
    {
        Rear,
        Front
    }

    public record BarcodeReaderOptions
    {
        public bool AutoRotate { get; init; }

        public bool Multiple { get; init; }

        public bool TryHarder { get; init; }
    }

    public record BarcodeResult(string Value);

    public class BarcodeDetectionEventArgs(BarcodeResult[] results) : EventArgs
    {
        public BarcodeResult[] Results { get; } = results;
    }

    public static class CameraViewExtensions
    {
        public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
    }
}

namespace ZXing.Net.Maui.Controls
{
    public class CameraBarcodeReaderView : View
    {
        public static readonly BindableProperty OptionsProperty = BindableProperty.Create(nameof(Options), typeof(BarcodeReaderOptions), typeof(CameraBarcodeReaderView), new BarcodeReaderOptions());
        public static readonly BindableProperty IsDetectingProperty = BindableProperty.Create(nameof(IsDetecting), typeof(bool), typeof(CameraBarcodeReaderView), true);
        public static readonly BindableProperty IsTorchOnProperty = BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(CameraBarcodeReaderView), false);
        public static readonly BindableProperty CameraLocationProperty = BindableProperty.Create(nameof(CameraLocation), typeof(CameraLocation), typeof(CameraBarcodeReaderView), CameraLocation.Rear);

        public BarcodeReaderOptions Options { get => (BarcodeReaderOptions)GetValue(OptionsProperty)!; set => SetValue(OptionsProperty, value); }

        public bool IsDetecting { get => (bool)GetValue(IsDetectingProperty)!; set => SetValue(IsDetectingProperty, value); }

        /// <summary>
        /// Has no effect here, unlike ZXing.Net.Maui, which switches the camera torch.
        /// </summary>
        public bool IsTorchOn { get => (bool)GetValue(IsTorchOnProperty)!; set => SetValue(IsTorchOnProperty, value); }

        public CameraLocation CameraLocation { get => (CameraLocation)GetValue(CameraLocationProperty)!; set => SetValue(CameraLocationProperty, value); }

        public event EventHandler<BarcodeDetectionEventArgs>? BarcodesDetected;

        /// <summary>The camera sees a code: raised while the view is visible and detecting.</summary>
        public bool SendBarcodesDetected(string value)
        {
            if (!IsVisible || !IsDetecting)
            {
                return false;
            }

            // Raised on the caller's thread with exactly one result. ZXing.Net.Maui raises it from
            // camera frame processing, off the UI thread, with every code found in the frame.
            BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs([new BarcodeResult(value)]));
            return true;
        }
    }
}
