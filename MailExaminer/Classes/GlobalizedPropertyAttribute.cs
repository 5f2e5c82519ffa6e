/*
 * Defines an attribute that tags a property with a resource name plus optional description and
 * table strings; it only stores these values and performs no lookup itself.
 */
namespace MailExaminer.Classes
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// It may appear at most once per property, and Inherited=true marks it as passing to derived
    /// members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited=true, AllowMultiple=false)]
    public class GlobalizedPropertyAttribute : Attribute
    {
        /// <summary>
        /// Description and Table start as empty strings, not null, and keep that value unless a
        /// named argument in the attribute usage sets them.
        /// </summary>
        private string resourceDescription = "";
        private string resourceName;
        private string resourceTable = "";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GlobalizedPropertyAttribute(string name)
        {
            // The empty default is overwritten immediately, so passing a null name leaves Name
            // null.
            this.resourceName = "";
            this.resourceName = name;
        }

        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.resourceDescription;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.resourceDescription = value;
            }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.resourceName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.resourceName = value;
            }
        }

        public string Table
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.resourceTable;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.resourceTable = value;
            }
        }
    }
}
