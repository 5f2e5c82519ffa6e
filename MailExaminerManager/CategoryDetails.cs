using System;
using System.Collections;

namespace MailExaminerManager
{
    /// <summary>
    /// Contains the details of the category
    /// </summary>
    internal class CategoryDetails
    {
        internal String Name;
        internal String ParentCategoryName;
        /// <summary>
        /// Has no initializer, so it is null until a caller assigns a list.
        /// </summary>
        internal ArrayList Extension;
    }
}
