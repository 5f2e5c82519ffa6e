using System;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// This is a helper class to the class EdbStoreTable class. It represents all columns
    /// which is held by table or columns family space.
    /// </summary>
    [Serializable()]
    internal class EdbColumn
    {
        /// <summary>Name of the column</summary>
        internal string m_strColName;

        /// <summary>Column type(Shows as a string)</summary>
        internal string m_strColType;

        /// <summary>Any default value that this column type uses</summary>
        internal string m_strDefualt;

        /// <summary>Ordinal position of the column in the table</summary>
        internal Int32 m_i32ColOrder;

        /// <summary>Column record offset</summary>
        internal Int32 m_i32RecordOffset;

        /// <summary>Column length</summary>
        internal Int32 m_i32Length;

        /// <summary>Attribures flags assosiated with the column</summary>
        internal Int32 m_i32Flag;

        /// <summary>True if column is of tagged type</summary>
        internal bool m_blIsTagged;

        /// <summary>True if column is of variable type</summary>
        internal bool m_blIsVariable;

        /// <summary>Represents his column data type id</summary>
        internal int m_intTypeId;

        /// <summary>Represnets the language id</summary>
        internal int m_intLocale;

        /// <summary>This is the constructor function of the class.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal EdbColumn()
        {
            // Numeric and flag fields start at zero and the type flags start false. The string
            // fields are left null until the column definition is read.
            m_i32ColOrder = 0;
            m_i32RecordOffset = 0;
            m_i32Length = 0;
            m_i32Flag = 0;
            m_intLocale = 0;
            m_blIsTagged = false;
            m_blIsVariable = false;
        }
    }// ends class EdbColumn
}
