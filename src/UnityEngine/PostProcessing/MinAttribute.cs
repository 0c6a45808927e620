/*
 * Attribute that carries a minimum float value for a field.
 */
namespace UnityEngine.PostProcessing
{
    public sealed class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float min)
        {
            this.min = min;
        }
    }
}
