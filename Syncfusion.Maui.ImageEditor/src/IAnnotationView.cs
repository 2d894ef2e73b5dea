/*
 * Contract each annotation view implements so callers can hit-test, select, transform, edit and
 * undo annotations through one interface. GetAnnotationDetails returns an AnnotationCache, the
 * same type ResetEdit accepts, and AnnotationId is an untyped object.
 */
using Syncfusion.Maui.Core.Internals;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using PointerEventArgs = Syncfusion.Maui.Core.Internals.PointerEventArgs;

namespace Syncfusion.Maui.ImageEditor
{
    internal interface IAnnotationView
    {
        public AnnotationShape AnnotationShape { get; }

        public object AnnotationId { get; }

        public void UpdateAnnotationSettingsChange(string propertyName, object value);

        public void RaiseAnnotationSelectedEvents(bool isSelected = true);

        /// <summary>
        /// Returns a bool to the caller for each pointer event, unlike OnDoubleTap, which returns
        /// nothing.
        /// </summary>
        public bool OnTouch(PointerEventArgs e);

        public void OnDoubleTap();

        public bool ContainsTouchPoint(Point touchPoint);

        public void PushRemoveUndoAction();

        public void TransformView(double rotation = 0, ImageFlipDirection? flipDirection = null);

        public void EnableEditing(bool isEnable, bool isAdd, bool canInvalidate = false, bool isSaveEdit = false);

        public AnnotationCache GetAnnotationDetails();

        public bool ResetEdit(AnnotationCache cacheDetails);
    }
}
