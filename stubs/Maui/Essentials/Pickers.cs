// Stand-in for the Android file and photo pickers behind Microsoft.Maui.Essentials' FilePicker and MediaPicker:
// the device (DeviceHost.PickFile) names the file chosen, and the FileResult reads that file. The device has
// no camera. Plugged in by DevicePlatformServices.
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.Hosting;

internal sealed class HostFilePicker : IFilePicker
{
    public async Task<FileResult?> PickAsync(PickOptions? options = null) =>
        await DeviceHost.PickFile(options?.PickerTitle ?? string.Empty) is { } path ? new HostFileResult(path) : null;

    public Task<IEnumerable<FileResult?>> PickMultipleAsync(PickOptions? options = null) => throw new NotSupportedException();
}

internal sealed class HostMediaPicker : IMediaPicker
{
    public bool IsCaptureSupported => false;

    public async Task<FileResult?> PickPhotoAsync(MediaPickerOptions? options = null) =>
        await DeviceHost.PickFile(options?.Title ?? string.Empty) is { } path ? new HostFileResult(path) : null;

    public Task<FileResult?> CapturePhotoAsync(MediaPickerOptions? options = null) =>
        throw new FeatureNotSupportedException("The device has no camera.");

    public Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions? options = null) => throw new NotSupportedException();

    public Task<FileResult?> PickVideoAsync(MediaPickerOptions? options = null) => throw new NotSupportedException();

    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions? options = null) => throw new NotSupportedException();

    public Task<FileResult?> CaptureVideoAsync(MediaPickerOptions? options = null) => throw new NotSupportedException();
}

/// <summary>A file chosen on the device: reading it opens the file.</summary>
internal sealed class HostFileResult(string fullPath) : FileResult(fullPath)
{
    internal override Task<Stream> PlatformOpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
}
