/*
 * Layout contract for clearing path selection and reading a child view's z-index.
 */
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.ImageEditor
{
    internal interface IAnnotationLayout
    {
        public void ResetPathSelection();

        public int GetCurrentZIndex(View child);
    }
}
