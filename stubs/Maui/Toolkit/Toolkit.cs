// Stand-in for the parts of CommunityToolkit.Maui the app calls: UseMauiCommunityToolkit, FileSaver
// (saves into the folder asked for: there is no folder picker), TextValidationBehavior (the entry gets the
// valid or invalid style as its text changes) and ToObservableCollection.
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Storage
{
    public record FileSaverResult(string? FilePath, Exception? Exception)
    {
        public bool IsSuccessful => Exception == null;
    }

    public interface IFileSaver
    {
        Task<FileSaverResult> SaveAsync(string initialPath, string fileName, Stream stream, CancellationToken cancellationToken = default);
    }

    public sealed class FileSaver : IFileSaver
    {
        public static IFileSaver Default { get; } = new FileSaver();

        /// <summary>
        /// Only IO and access errors become a failed result here. Cancellation and other exceptions
        /// propagate to the caller, while the toolkit returns any exception in the result.
        /// </summary>
        public async Task<FileSaverResult> SaveAsync(string initialPath, string fileName, Stream stream, CancellationToken cancellationToken = default)
        {
            try
            {
                Directory.CreateDirectory(initialPath);
                var path = Path.Combine(initialPath, fileName);
                await using var file = File.Create(path);
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }

                await stream.CopyToAsync(file, cancellationToken);
                return new FileSaverResult(path, null);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                return new FileSaverResult(null, e);
            }
        }
    }
}

namespace CommunityToolkit.Maui.Behaviors
{
    [Flags]
    public enum ValidationFlags
    {
        None = 0,
        ValidateOnAttaching = 1,
        ValidateOnFocusing = 2,
        ValidateOnUnfocusing = 4,
        ValidateOnValueChanged = 8,
        ForceMakeValidWhenFocused = 16
    }

    public class TextValidationBehavior : Behavior<InputView>
    {
        public static readonly BindableProperty ValidStyleProperty = BindableProperty.Create(nameof(ValidStyle), typeof(Style), typeof(TextValidationBehavior));
        public static readonly BindableProperty InvalidStyleProperty = BindableProperty.Create(nameof(InvalidStyle), typeof(Style), typeof(TextValidationBehavior));
        public static readonly BindableProperty FlagsProperty = BindableProperty.Create(nameof(Flags), typeof(ValidationFlags), typeof(TextValidationBehavior), ValidationFlags.ValidateOnUnfocusing);
        public static readonly BindableProperty MinimumLengthProperty = BindableProperty.Create(nameof(MinimumLength), typeof(int), typeof(TextValidationBehavior), 0);
        public static readonly BindableProperty MaximumLengthProperty = BindableProperty.Create(nameof(MaximumLength), typeof(int), typeof(TextValidationBehavior), int.MaxValue);

        public Style? ValidStyle { get => (Style?)GetValue(ValidStyleProperty); set => SetValue(ValidStyleProperty, value); }

        public Style? InvalidStyle { get => (Style?)GetValue(InvalidStyleProperty); set => SetValue(InvalidStyleProperty, value); }

        public ValidationFlags Flags { get => (ValidationFlags)GetValue(FlagsProperty)!; set => SetValue(FlagsProperty, value); }

        public int MinimumLength { get => (int)GetValue(MinimumLengthProperty)!; set => SetValue(MinimumLengthProperty, value); }

        public int MaximumLength { get => (int)GetValue(MaximumLengthProperty)!; set => SetValue(MaximumLengthProperty, value); }

        public bool IsValid { get; private set; } = true;

        protected override void OnAttachedTo(InputView bindable)
        {
            bindable.TextChanged += OnTextChanged;
            // This stub acts only on ValidateOnAttaching and ValidateOnValueChanged, and ignores
            // the focus flags and ForceMakeValidWhenFocused, which the toolkit honours. With the
            // default ValidateOnUnfocusing, nothing is ever validated, so IsValid stays true and
            // neither style is applied.
            if (Flags.HasFlag(ValidationFlags.ValidateOnAttaching))
            {
                Validate(bindable);
            }
        }

        protected override void OnDetachingFrom(InputView bindable) => bindable.TextChanged -= OnTextChanged;

        private void OnTextChanged(object? sender, TextChangedEventArgs e)
        {
            if (Flags.HasFlag(ValidationFlags.ValidateOnValueChanged))
            {
                Validate((InputView)sender!);
            }
        }

        private void Validate(InputView view)
        {
            var length = view.Text?.Length ?? 0;
            IsValid = length >= MinimumLength && length <= MaximumLength;
            view.Style = IsValid ? ValidStyle : InvalidStyle;
        }
    }
}

namespace CommunityToolkit.Maui.Core.Extensions
{
    public static class ObservableCollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> collection) => new(collection);
    }
}
