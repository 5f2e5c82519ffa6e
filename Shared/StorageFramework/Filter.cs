namespace TORTEZA.PrinoVex.MailExaminer.StorageFramework
{
    /// <summary>
    /// One condition of a WHERE clause: column, comparison and value (always sent as a parameter).
    /// </summary>
    [System.Serializable]
    public class Filter
    {
        public string FieldName;
        public Operator Operator;
        public object Value;

        public Filter()
        {
        }

        /// <summary>
        /// An equality condition.
        /// </summary>
        public Filter(string p_FieldName, object p_Value)
            : this(p_FieldName, Operator.Equals, p_Value)
        {
        }

        public Filter(string p_FieldName, Operator p_Operator, object p_Value)
        {
            FieldName = p_FieldName;
            Operator = p_Operator;
            Value = p_Value;
        }
    }
}
