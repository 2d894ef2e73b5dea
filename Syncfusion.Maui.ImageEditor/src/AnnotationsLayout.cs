using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using SkiaSharp;
using Syncfusion.Maui.Core.Internals;
using PointerEventArgs = Syncfusion.Maui.Core.Internals.PointerEventArgs;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// The layer over the picture that holds the annotations (shapes, pen strokes, texts and custom views): adding,
    /// deleting, selecting, ordering, their details for undo and serialization, and drawing them into the picture.
    /// </summary>
    internal class AnnotationsLayout : Layout, IAnnotationLayout
    {
        private readonly IImageEditor imageEditorInfo;
        private readonly IToolbarActions toolbarActions;
        private AnnotationView? selectedView;
        /// <summary>
        /// The counter is shared by every layer; NewId checks it only against this layer's
        /// annotations.
        /// </summary>
        private static int nextId;

        internal AnnotationsLayout(IImageEditor imageEditorInfo, IToolbarActions toolbarActions)
        {
            this.imageEditorInfo = imageEditorInfo;
            this.toolbarActions = toolbarActions;
        }

        /// <summary>Gets the annotation views, bottom first.</summary>
        private IEnumerable<AnnotationView> Annotations => this.Children.OfType<AnnotationView>();

        /// <summary>Adds a shape (or pen) annotation; a cached one is added back as it was.</summary>
        internal void AddShape(AnnotationShape shapeType, ImageEditorShapeSettings? shapeSettings, AnnotationCache? cacheDetails = null)
        {
            // A cached annotation keeps its own id and settings. A new one with no settings gets
            // the defaults of its kind.
            var cache = cacheDetails ?? new AnnotationCache { ShapeType = shapeType, AnnotationSettings = shapeSettings ?? new ImageEditorShapeSettings() };
            // Only an annotation built here (no cache) is selected and recorded for undo. A cached
            // one is put back quietly.
            this.AddView(new AnnotationView(this, cache), ToolbarAction.Shape, cacheDetails == null);
        }

        /// <summary>Adds a text annotation; a cached one is added back as it was.</summary>
        internal void AddText(string? text, ImageEditorTextSettings? textSettings, IToolbarActions actions, AnnotationCache? cacheDetails = null)
        {
            var cache = cacheDetails ?? new AnnotationCache { ShapeType = AnnotationShape.Text, Text = text, AnnotationSettings = textSettings ?? new ImageEditorTextSettings() };
            this.AddView(new TextView(this, cache), ToolbarAction.Text, cacheDetails == null);
        }

        /// <summary>Adds a custom view annotation; a cached one is added back as it was.</summary>
        internal void AddCustomView(View customView, ImageEditorAnnotationSettings? annotationSettings, IToolbarActions actions, AnnotationCache? cacheDetails = null)
        {
            var cache = cacheDetails ?? new AnnotationCache { CustomView = customView, AnnotationSettings = annotationSettings ?? new ImageEditorAnnotationSettings() };
            this.AddView(new AnnotationView(this, cache), ToolbarAction.CustomView, cacheDetails == null);
        }

        /// <summary>Deletes the annotation with the id (the selected one when no id is given).</summary>
        internal void DeleteAnnotation(bool isDelete, object? id, EditorAction? editorAction)
        {
            // With no id the selected annotation is used. Ids are boxed objects, so Equals
            // compares values: boxed 3 matches boxed 3, where == would compare references.
            var view = id == null ? this.selectedView : this.Annotations.FirstOrDefault(a => Equals(a.AnnotationId, id));
            if (view == null)
            {
                return;
            }

            // Only with isDelete is a remove step recorded. Otherwise the view goes without an
            // undo entry.
            if (isDelete)
            {
                view.PushRemoveUndoAction();
            }

            // Unselect before removal, so the toolbar and the unselected events see the view while
            // it is still in the layer.
            if (view == this.selectedView)
            {
                this.ClearSelection();
            }

            this.Remove(view);
        }

        /// <summary>Unselects the selected annotation.</summary>
        internal void ClearSelection(bool isSaveEdit = false)
        {
            if (this.selectedView != null)
            {
                var view = this.selectedView;
                // The field is cleared before the calls below. A ClearSelection reached from them
                // then finds nothing selected and does nothing.
                this.selectedView = null;
                view.EnableEditing(false, false, false, isSaveEdit);
                this.toolbarActions.UpdateShapeSettings(null, null!);
                view.RaiseAnnotationSelectedEvents(false);
                // The pattern is true for a null path list as well as an empty one.
                if (view.AnnotationShape == AnnotationShape.Pen && view.GetAnnotationDetails().PathList is not { Count: > 0 })
                {
                    // a pen never drawn on goes away, as if it was never added (it has no undo entry)
                    this.Remove(view);
                }
            }
        }

        /// <summary>Takes back the unsaved change of the selected annotation; true when an annotation was removed.</summary>
        internal bool ResetAnnotation()
        {
            var view = this.selectedView;
            var saved = view?.SavedState;
            // With a saved state the edit is rolled back and the annotation stays. Without one it
            // was added in this edit, so it is removed.
            if (saved != null)
            {
                view!.ResetEdit(saved);
            }

            this.ClearSelection();
            if (view != null && saved == null)
            {
                this.Remove(view);
                return true;
            }

            return false;
        }

        /// <summary>Undoes or redoes a property change of an annotation.</summary>
        internal void UndoRedoShape(EditorAction editorAction, bool isUndo)
        {
            var cache = editorAction.AnnotationCache;
            var view = cache == null ? null : this.Annotations.FirstOrDefault(a => Equals(a.AnnotationId, cache.AnnotationId));
            if (view != null && cache != null)
            {
                // This swaps states. The view takes the cached state, and the action keeps the
                // state just replaced, so the same action can reverse it next time.
                var current = view.GetAnnotationDetails();
                current.CacheAction = cache.CacheAction;
                view.ResetEdit(cache);
                editorAction.AnnotationCache = current;
            }
        }

        /// <summary>Moves the selected annotation to the front or back (or one step).</summary>
        internal void UpdateZIndex(bool isForward, bool isOneStep)
        {
            if (this.selectedView == null)
            {
                return;
            }

            int index = this.IndexOf(this.selectedView);
            // Example with 4 children: the view at 3 moving one step forward gives 4, which is
            // clamped to 3, so nothing moves. To the back gives 0.
            int newIndex = isOneStep ? index + (isForward ? 1 : -1) : (isForward ? this.Count - 1 : 0);
            newIndex = Math.Clamp(newIndex, 0, this.Count - 1);
            if (newIndex != index)
            {
                var view = this.selectedView;
                // After RemoveAt there is one child fewer, so inserting at Count - 1 of the old
                // count appends at the top.
                this.RemoveAt(index);
                this.Insert(newIndex, view);
            }
        }

        /// <summary>Selects the annotation with the id; no id clears the selection (as SfImageEditor.SelectAnnotation says).</summary>
        internal void SelectAnnotation(object? annotationId)
        {
            var view = annotationId == null ? null : this.Annotations.FirstOrDefault(a => Equals(a.AnnotationId, annotationId));
            this.Select(view);
        }

        /// <summary>Turns or flips the annotations with the picture.</summary>
        internal void TransformView(double rotation, ImageFlipDirection? flipDirection)
        {
            foreach (var view in this.Annotations)
            {
                view.TransformView(rotation, flipDirection);
            }
        }

        /// <summary>Gets the details of all annotations, bottom first.</summary>
        internal List<AnnotationCache> GetAnnotationsDetails()
        {
            return this.Annotations.Select(a => a.GetAnnotationDetails()).ToList();
        }

        /// <summary>Ends the drawing of a pen stroke.</summary>
        public void ResetPathSelection()
        {
            foreach (var view in this.Annotations)
            {
                view.IsDrawing = false;
            }

            this.ClearSelection();
        }

        /// <summary>Gets the z-index (place from the bottom) of the child.</summary>
        public int GetCurrentZIndex(View child)
        {
            return this.IndexOf(child);
        }

        /// <summary>Hands a pointer event to the annotation under it (or unselects).</summary>
        internal void OnTouch(PointerEventArgs e)
        {
            // While a pen stroke is drawing, a press stays with it. Otherwise the topmost
            // annotation under the point is selected, and a press on empty space clears the
            // selection.
            if (e.Action == PointerActions.Pressed && this.selectedView?.IsDrawing != true)
            {
                this.Select(this.Annotations.LastOrDefault(a => a.ContainsTouchPoint(e.TouchPoint)));
            }

            // The press that selects an annotation is also handed to it, so one touch both selects
            // and starts the drag.
            this.selectedView?.OnTouch(e);
        }

        /// <summary>Hands a double tap to the selected annotation.</summary>
        internal void OnDoubleTap(TapEventArgs e)
        {
            this.selectedView?.OnDoubleTap();
        }

        /// <summary>
        /// Draws the annotations into a picture of the size (their bounds are relative to the layer, in percent).
        /// </summary>
        internal void DrawAnnotations(SKCanvas canvas, Size size)
        {
            // Bottom first, so upper annotations paint over lower ones.
            foreach (var view in this.Annotations)
            {
                view.Draw(canvas, size);
            }
        }

        /// <summary>Gets a new annotation id, one no annotation has (deserialized ones bring their own ids).</summary>
        internal object NewId()
        {
            // The counter moves at least once and skips ids in use. Example: counter 4 with
            // annotations 5 and 6 returns 7.
            do
            {
                nextId++;
            }
            while (this.Annotations.Any(a => Equals(a.AnnotationId, nextId)));

            return nextId;
        }

        internal IImageEditor ImageEditorInfo => this.imageEditorInfo;

        internal IToolbarActions ToolbarActions => this.toolbarActions;

        /// <inheritdoc/>
        protected override ILayoutManager CreateLayoutManager()
        {
            return new AnnotationsLayoutManager(this);
        }

        private void AddView(AnnotationView view, ToolbarAction action, bool isNew)
        {
            // The view must be in the layer before Select enables its editing.
            this.Add(view);
            if (isNew)
            {
                this.Select(view);
            }
            else
            {
                // Annotations put back from a cache come back unselected and not in edit mode.
                view.EnableEditing(false, false);
            }

            // pushed after the selection, so that it belongs to the new annotation's edits that a cancel takes back
            if (isNew && !view.IsDrawing)
            {
                var cache = view.GetAnnotationDetails();
                cache.CacheAction = AnnotationCacheAction.AddNew;
                this.toolbarActions.PushUndoStack(new EditorAction { Action = action, AnnotationCache = cache });
            }
        }

        private void Select(AnnotationView? view)
        {
            // Reselecting the same view does nothing, so its selected events are not raised twice.
            if (view == this.selectedView)
            {
                return;
            }

            // The old annotation's unselect events fire before the new one's select events. A null
            // view only clears.
            this.ClearSelection();
            this.selectedView = view;
            if (view != null)
            {
                view.EnableEditing(true, false);
                this.toolbarActions.UpdateShapeSettings(view, view.Settings!);
                view.RaiseAnnotationSelectedEvents(true);
            }
        }

        private sealed class AnnotationsLayoutManager(AnnotationsLayout layout) : ILayoutManager
        {
            public Size Measure(double widthConstraint, double heightConstraint)
            {
                foreach (var child in layout.OfType<View>())
                {
                    child.Measure(widthConstraint, heightConstraint);
                }

                // An infinite constraint is reported as 0, so the layer never asks for an
                // unbounded size.
                return new Size(double.IsFinite(widthConstraint) ? widthConstraint : 0, double.IsFinite(heightConstraint) ? heightConstraint : 0);
            }

            public Size ArrangeChildren(Rect bounds)
            {
                foreach (var child in layout.OfType<View>())
                {
                    // Every child gets the whole layer at its origin; annotation bounds are
                    // relative to the layer.
                    child.Arrange(new Rect(0, 0, bounds.Width, bounds.Height));
                }

                return bounds.Size;
            }
        }
    }
}
