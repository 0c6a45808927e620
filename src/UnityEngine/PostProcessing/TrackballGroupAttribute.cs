/*
 * Attribute with no data, so a field is marked only by its presence.
 */
namespace UnityEngine.PostProcessing
{
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
        public TrackballGroupAttribute() {}
    }
}
