using System;

namespace Syncfusion.Maui.ImageEditor;

/// <summary>
/// Specifies the effects to be applied.
/// </summary>
/// <example>
/// The following example demonstrates how to apply effect from the toolbar.
/// <code>
/// [XAML]
/// &lt;editor:SfImageEditor x:Name="editor" ImageSource="s70.jpg"&gt;
///     &lt;editor:SfImageEditor.ToolbarSettings&gt;
///         &lt;editor:ImageEditorToolbarSettings&gt;
///             &lt;editor:ImageEditorToolbarSettings.MainItems&gt;
///                 &lt;editor:Effects Position="Start" Effect="Saturation,Exposure,Brightness" /&gt;
///             &lt;/editor:ImageEditorToolbarSettings.MainItems&gt;
///         &lt;/editor:ImageEditorToolbarSettings&gt;
///     &lt;/editor:SfImageEditor.ToolbarSettings&gt;
/// &lt;/editor:SfImageEditor&gt;
/// </code>
/// </example>
[Flags]
public enum ImageEffect
{
    /// <summary>
    /// No effect.
    /// </summary>
    None = 0,

    /// <summary>
    /// Brightness effect.
    /// </summary>
    Brightness = 1,

    /// <summary>
    /// Blur effect.
    /// </summary>
    Blur = 2,

    /// <summary>
    /// Saturation effect.
    /// </summary>
    Saturation = 4,

    /// <summary>
    /// Hue effect.
    /// </summary>
    Hue = 8,

    /// <summary>
    /// Opacity effect.
    /// </summary>
    Opacity = 16,

    /// <summary>
    /// Sharpen effect.
    /// </summary>
    Sharpen = 32,

    /// <summary>
    /// Exposure effect.
    /// </summary>
    Exposure = 64,

    /// <summary>
    /// Contrast effect.
    /// </summary>
    Contrast = 128
}
