/*
 * A root contract that wraps the list of annotation records so the whole set serializes as one
 * object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Syncfusion.Maui.ImageEditor
{
    [DataContract]
    internal class AnnotationsData
    {
        [DataMember]
        internal List<AnnotationDetails>? Annotations { get; set; }
    }
}
