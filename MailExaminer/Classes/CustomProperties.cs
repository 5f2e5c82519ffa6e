using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace MailExaminer.Classes
{
    /// <summary>
    /// Required class to handle CustomPropertyGrid functionalities.
    /// </summary>
    public class CustomPropertyGridClass : CollectionBase, ICustomTypeDescriptor
    {
        /// <summary>
        /// Add method to add customproperty values.
        /// </summary>
        /// <param name="Value">CustomProperty</param>
        public void Add(CustomProperty Value)
        {
            // CollectionBase rejects null with ArgumentNullException. Names are not checked, so
            // two entries may share a name and both are shown.
            this.List.Add(Value);
        }

        /// <summary>
        /// Remove method to remove customproperty values. 
        /// </summary>
        /// <param name="Name">string Name of the CustomProperty</param>
        public void Remove(string Name)
        {
            // Removes only the first entry with that name and returns at once. Returning at once
            // also keeps the enumerator from being used after the list has changed, which would
            // throw. With no match the list is left unchanged.
            foreach (CustomProperty prop in this.List)
            {
                if (prop.Name == Name)
                {
                    this.List.Remove(prop);
                    return;
                }
            }
        }

        /// <summary>
        /// Index method to handle CustomProperties.
        /// </summary>
        /// <param name="index">int index</param>
        /// <returns>CustomProperty: returns customproperty value from the list</returns>
        public CustomProperty this[int index]
        {
            get
            {
                // Throws ArgumentOutOfRangeException for an index outside 0 to Count - 1.
                return ((CustomProperty)List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// GetClassName method to return class name(overriden method).
        /// </summary>
        /// <returns>string value, returns classname </returns>
        public string GetClassName()
        {
            // Passing true bypasses this class's own ICustomTypeDescriptor. With false the call
            // would come back into this method and recurse without end. The same holds for the
            // other members that forward to TypeDescriptor.
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// GetAttributes method to return attributes class name(overriden method).
        /// </summary>
        /// <returns>AttributeCollection value</returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// GetComponentName method to return component class name(overriden method).
        /// </summary>
        /// <returns>string vlaue, returns ccomponent class name</returns>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// GetConverter method to return converter class name(overriden method).
        /// </summary>
        /// <returns>TypeConverter</returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// GetDefaultEvent method to return eventdescriptor whlie raising event(overriden method).
        /// </summary>
        /// <returns>EventDescriptor</returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// GetDefaultProperty method to return property descriptor(overriden method).
        /// </summary>
        /// <returns>PropertyDescriptor</returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// GetEditor method to return editor (overriden method).
        /// </summary>
        /// <param name="editorBaseType">Type instance reference</param>
        /// <returns>object, returns TypeDescriptor.</returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// GetEvents method to return eventdescriptorcollection(overriden method).
        /// </summary>
        /// <param name="attributes">Attribute[] attributes</param>
        /// <returns>EventDescriptorCollection.</returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// GetEvents method to return eventdescriptorcollection(overriden method).
        /// </summary>
        /// <returns>EventDescriptorCollection.</returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// GetProperties method is used to return list of PropertyDescriptors(overriden method).
        /// </summary>
        /// <param name="attributes">Attribute[] attributes</param>
        /// <returns>PropertyDescriptorCollection </returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // A PropertyGrid reads this overload. It builds one descriptor per list entry, in list
            // order, so the grid shows the entries instead of the collection's own members. An
            // empty list gives an empty collection. The attributes are passed to each descriptor
            // and not used for filtering here.
            PropertyDescriptor[] props = new PropertyDescriptor[this.Count];

            for (int i = 0; i < this.Count; i++)
            {
                CustomProperty prop = (CustomProperty)this[i];
                props[i] = new CustomPropertyDescriptor(ref prop, attributes);
            }
            return new PropertyDescriptorCollection(props);
        }

        /// <summary>
        /// GetProperties method is used to return list of PropertyDescriptors(overriden method).
        /// </summary>
        /// <returns>PropertyDescriptorCollection </returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // Unlike the overload above, this returns the members reflected from the class itself,
            // not the list entries.
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// GetPropertyOwner method is used to return list of PropertyDescriptors(overriden method).
        /// </summary>
        /// <param name="pd">PropertyDescriptor(referene passed from customproperty class)</param>
        /// <returns>Custom PropertyGrid object reference</returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The collection is returned as owner for every descriptor, whichever one is asked
            // about.
            return this;
        }
    }

    /// <summary>
    /// Required class to handle CustomProperty functionalities for PropertyGrid.
    /// </summary>
    public class CustomProperty
    {
        #region Variables
        /// <summary>
        /// CustomProperty name holder variable.
        /// </summary>
        private string sName;

        /// <summary>
        /// holder variable to handle property readonly.
        /// </summary>
        private bool bReadOnly;

        /// <summary>
        /// holder variable to show or hide property in property grid.
        /// </summary>
        private bool bVisible;

        /// <summary>
        /// holder variable to get property value.
        /// </summary>
        private object objValue;

        /// <summary>
        /// holder variable to get property category.
        /// </summary>
        private string sCategory;

        /// <summary>
        /// holder variable to get property description.
        /// </summary>
        private string sDescription;
        #endregion

        #region Methods
        /// <summary>
        /// Constructor to initialize the customproperty field.
        /// </summary>
        /// <param name="sName">string sName</param>
        /// <param name="value">object value</param>
        /// <param name="bReadOnly">bool readonly</param>
        /// <param name="bVisible">bool visible</param>
        /// <param name="sCategory">string category</param>
        /// <param name="sdescription">string description</param>
        public CustomProperty(string sName, object value, bool bReadOnly, bool bVisible, string sCategory, string sdescription)
        {
            // These defaults are overwritten by the arguments just below. A null name, category or
            // description therefore stays null rather than empty.
            this.sName = string.Empty;
            this.bVisible = true;
            this.sCategory = string.Empty;
            sDescription = string.Empty;
            this.sName = sName;
            this.objValue = value;
            this.bReadOnly = bReadOnly;
            this.bVisible = bVisible;
            this.sCategory = sCategory;
            sDescription = sdescription;
        }

        /// <summary>
        /// CustomProperty method to get property ReadOnly.
        /// </summary>
        public bool ReadOnly
        {
            // Name, ReadOnly and Visible are fixed at construction, while Value, Category and
            // Description can be changed later.
            get { return bReadOnly; }
        }

        /// <summary>
        /// CustomProperty method to get property Name.
        /// </summary>
        public string Name
        {
            get { return sName; }
        }

        /// <summary>
        /// CustomProperty method to get property Visible.
        /// </summary>
        public bool Visible
        {
            get { return bVisible; }
        }

        /// <summary>
        /// CustomProperty method to get property Value.
        /// </summary>
        public object Value
        {
            get { return objValue; }
            set { objValue = value; }
        }

        /// <summary>
        /// CustomProperty method to get property Category.
        /// </summary>
        public string Category
        {
            get { return sCategory; }
            set { sCategory = value; }
        }

        /// <summary>
        /// CustomProperty method to get property Description.
        /// </summary>
        public string Description
        {
            get { return sDescription; }
            set { sDescription = value; }
        }
        #endregion
    }
}
