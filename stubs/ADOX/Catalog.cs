// Plain stand-in for the ADOX COM catalogue: the Jet OLE DB engine it drives exists only on Windows, so Create refuses and the catalogue has no tables.
using System;
using System.Collections.Generic;

namespace ADOX
{
    public class Table
    {
        public string Name { get; set; }
    }

    public class Tables
    {
        private readonly List<Table> m_lstTables = new List<Table>();

        public int Count { get { return m_lstTables.Count; } }

        public Table this[object p_objIndex] { get { return m_lstTables[Convert.ToInt32(p_objIndex)]; } }
    }

    public class CatalogClass
    {
        private readonly Tables m_objTables = new Tables();

        public Tables Tables { get { return m_objTables; } }

        public object Create(string p_strConnectString)
        {
            throw new NotSupportedException("The Jet OLE DB engine is not available on this system");
        }
    }
}
