/*
 * Gives a class a property list ranked by an explicit order number, so a property grid shows its
 * properties in a fixed sequence. GlobalizedObject answers the type-descriptor queries. For
 * properties, it reads each one's PropertyOrderAttribute and ranks name/order pairs with
 * PropertyOrderPair. It then reorders the reflected collection by the ranked names and wraps each
 * descriptor in GlobalizedPropertyDescriptor, which forwards every read, write and reset to the
 * descriptor it holds and makes each write undoable. The sorted, wrapped list is built once per
 * instance and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using UndoMethods;
namespace commComponents.GlobalizedPropertyGrid {
    /// <summary>
    /// Pairs a property name with its order number only so the names can be sorted.
    /// </summary>
    class PropertyOrderPair :IComparable
    {

        private string name;
	    private int	order;
	    public PropertyOrderPair(String prop, int order)  {
            this.name = prop;
            this.order = order;
	    }

        public string Name {
            get { return name; }
        }

        /// <summary>
        /// Orders by number first and by name, using the default string comparer, only when the
        /// numbers match. For example, index and pbx_port both have order 1, so their names decide
        /// which comes first. The cast throws if obj is not a PropertyOrderPair.
        /// </summary>
        public int CompareTo(object obj) {
            PropertyOrderPair p = (PropertyOrderPair) obj;
            return (int.Equals(this.order, p.order)) ? (Comparer<string>.Default.Compare(this.name, p.name)) : (Comparer<int>.Default.Compare(this.order, p.order));
        }
    }

    /// <summary>
    /// Wraps a reflected property descriptor and forwards every value, reset and type query to it,
    /// so the property behaves like the original; a write also pushes its undo entry.
    /// </summary>
    class GlobalizedPropertyDescriptor :PropertyDescriptor
    {

        private PropertyDescriptor basePropertyDescriptor;

        public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor) 
            : base(basePropertyDescriptor) {
            this.basePropertyDescriptor = basePropertyDescriptor;
        }

        public override bool CanResetValue(object component) {
            return basePropertyDescriptor.CanResetValue(component);
        }

        /// <summary>
        /// Copies the wrapped descriptor's attributes so the ordering and Browsable markers stay
        /// visible on the wrapper.
        /// </summary>
        protected override void FillAttributes(IList attributeList) {
            foreach (Attribute attribute in basePropertyDescriptor.Attributes) {
                attributeList.Add(attribute);
            }
        }

        public override Object GetValue(Object component)
        {
            // Have the property fetch its own value.
            return basePropertyDescriptor.GetValue(component);
        }

        public override void ResetValue(object component) {
            basePropertyDescriptor.ResetValue(component);
        }

        /// <summary>
        /// Pushes the setting back of the old value before it sets, unless the property is marked
        /// IgnoreSetUndo (it pushes its own entry, or is no part of the project). Undo and redo
        /// come back through here, so each pushes the opposite entry.
        /// </summary>
        public override void SetValue(Object component, Object value) {
            if (basePropertyDescriptor.Attributes[typeof(IgnoreSetUndoAttribute)] == null)
                UndoRedoManager.Instance().Push(new UndoRedoOperation<object>(old => SetValue(component, old)), basePropertyDescriptor.GetValue(component), "Change " + Name);
            basePropertyDescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component) {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override Type ComponentType {
            get {
                return basePropertyDescriptor.ComponentType;
            }
        }

        public override bool IsReadOnly {
            get {
                return basePropertyDescriptor.IsReadOnly;
            }
        }

        public override Type PropertyType {
            get {
                return basePropertyDescriptor.PropertyType;
            }
        }
    }
    public class GlobalizedObject :ICustomTypeDescriptor
    {

        /// <summary>
        /// Cache shared by both GetProperties overloads: whichever runs first fixes the list, and
        /// later calls return it unchanged whatever attributes they pass.
        /// </summary>
        PropertyDescriptorCollection globalizedProps;
    

    public string GetClassName() {
        return TypeDescriptor.GetClassName(this, true);
    }

    public AttributeCollection GetAttributes() {
        return TypeDescriptor.GetAttributes(this, true);
    }

    public string GetComponentName() {
        return TypeDescriptor.GetComponentName(this,true);
    }

    public TypeConverter GetConverter() {
        return TypeDescriptor.GetConverter(this, true);
    }

    public EventDescriptor GetDefaultEvent() {
        return TypeDescriptor.GetDefaultEvent(this, true);
    }

    public PropertyDescriptor GetDefaultProperty() {
        return TypeDescriptor.GetDefaultProperty(this, true);
    }

    public object GetEditor(Type editorBaseType) {
        return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes) {
        return TypeDescriptor.GetEvents(this, attributes, true);
    }

    public EventDescriptorCollection GetEvents() {
        return TypeDescriptor.GetEvents(this, true);
    }

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
        if (this.globalizedProps == null) {
            // Passing true makes TypeDescriptor skip this custom descriptor and reflect the
            // class's own properties, which avoids calling back into this method.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, attributes, true);
           ArrayList sortedProps= new ArrayList();
            foreach (PropertyDescriptor prop in props) {
                Attribute attr =prop.Attributes[typeof(PropertyOrderAttribute)];
                if (attr != null)
                {
                    PropertyOrderAttribute poAttr = (PropertyOrderAttribute)attr;
                    sortedProps.Add(new PropertyOrderPair(prop.Name, poAttr.Order));
                }
                else {
                    // A property with no order attribute gets 0, so it comes before any positive
                    // order and ties with other unordered ones by name.
                    sortedProps.Add(new PropertyOrderPair(prop.Name, 0));
                }
            }
            sortedProps.Sort();
            {
                ArrayList list = new ArrayList();
                foreach (PropertyOrderPair pair in sortedProps) {
                    list.Add(pair.Name);
                }
                // Every property has a pair, so sorting by this name array puts the whole
                // collection in the ranked order.
                props = props.Sort((string[])list.ToArray(typeof(string)));
                // A null array gives an empty collection, to which the wrapped descriptors are
                // added.
                this.globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor prop in props) {
                    this.globalizedProps.Add(new GlobalizedPropertyDescriptor(prop));
                }
            }
        }
        return this.globalizedProps;
    }

    /// <summary>
    /// Same build as the filtered overload but with no attribute filter, so Browsable(false)
    /// properties are ranked and included too.
    /// </summary>
    public PropertyDescriptorCollection GetProperties() {
        if (this.globalizedProps == null) {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, true);
            ArrayList sortedProps = new ArrayList();
            foreach (PropertyDescriptor prop in props) {
                Attribute attr = prop.Attributes[typeof(PropertyOrderAttribute)];
                if (attr != null)
                {
                    PropertyOrderAttribute poAttr = (PropertyOrderAttribute)attr;
                    sortedProps.Add(new PropertyOrderPair(prop.Name, poAttr.Order));
                }
                else
                {
                    sortedProps.Add(new PropertyOrderPair(prop.Name, 0));
                }
            }
            sortedProps.Sort();
            {
                ArrayList list = new ArrayList();
                foreach (PropertyOrderPair pair in sortedProps)
                {
                    list.Add(pair.Name);
                }
                props = props.Sort((string[])list.ToArray(typeof(String)));
                this.globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor prop in props) {
                    this.globalizedProps.Add(new GlobalizedPropertyDescriptor(prop));
                }
            }
        }
        return globalizedProps;
    }

    /// <summary>
    /// Names this instance as the owner of every property, so a grid reads and writes values here.
    /// </summary>
    public object GetPropertyOwner(PropertyDescriptor pd) {
        return this;
    }
}
}
