/*
 * Markers read from the properties of grid objects. PropertyOrder gives a property its place in
 * GlobalizedObject's list (lower first; unmarked properties count as 0). IgnoreSetUndo marks a
 * property whose grid edits push no undo entry of their own.
 */
using System;

namespace commComponents.GlobalizedPropertyGrid
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private readonly int order;

        public PropertyOrderAttribute(int order)
        {
            this.order = order;
        }

        public int Order
        {
            get { return order; }
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreSetUndoAttribute : Attribute
    {
    }
}
