/*
 * Lets its Content be zoomed by pinching: each gesture update sets the content's Scale and shifts
 * its translation around the pinch point, with zoom never below 1 and the translation kept within
 * bounds set by the content size. The fields carry zoom and offset from one gesture to the next,
 * and Content must be set before a pinch starts.
 */
using Microsoft.Maui.Layouts;

namespace Common.Maui.Helper
{
    public class PinchToZoomContainer : ContentView
    {
        /// <summary>
        /// Accumulated zoom across gestures, never below 1.
        /// </summary>
        private double currentScale = 1;
        private double startScale = 1;
        /// <summary>
        /// Translation left by the last completed gesture, used as the base for the next one.
        /// </summary>
        private double xOffset = 0;
        private double yOffset = 0;

        public PinchToZoomContainer()
        {
            PinchGestureRecognizer pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchGesture);
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                // Store the current scale
                startScale = Content.Scale;
                // With the anchor at the top-left corner, scaling grows the content right and
                // down, which the translation math below relies on.
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }

            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied.
                currentScale += (e.Scale - 1) * startScale;
                // e.Scale is the change since the previous update, so values above 1 zoom in and
                // below 1 zoom out; zooming out stops at 1.
                currentScale = Math.Max(1, currentScale);

                double renderedX = Content.X + xOffset;
                double deltaX = renderedX / Width;
                double deltaWidth = Width / (Content.Width * startScale);
                // ScaleOrigin is relative to this container (0 to 1); this turns it into a
                // position relative to the content at the scale the gesture started with.
                double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                double renderedY = Content.Y + yOffset;
                double deltaY = renderedY / Height;
                double deltaHeight = Height / (Content.Height * startScale);
                double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Calculate the transformed element pixel coordinates.
                double targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                double targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

                // Apply translation based on the change in origin.
                Content.TranslationX = double.Clamp(targetX, -Content.Width * (currentScale - 1), 0);
                // Translation stays between 0 and minus the content size times (scale - 1), e.g.
                // width 300 at scale 2 allows -300 to 0.
                Content.TranslationY = double.Clamp(targetY, -Content.Height * (currentScale - 1), 0);

                // Apply scale factor
                Content.Scale = currentScale;
            }

            if (e.Status == GestureStatus.Completed)
            {
                // Store the translation applied during the pan
                xOffset = Content.TranslationX;
                // Only a completed gesture stores its translation; a cancelled one leaves the
                // previous offsets.
                yOffset = Content.TranslationY;
            }
        }
    }
}
