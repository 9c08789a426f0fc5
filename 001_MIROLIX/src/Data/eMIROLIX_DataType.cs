namespace MIROLIX.Data
{
    /// <summary>
    /// Kind of data a field holds. Written to XML by member name.
    /// </summary>
    public enum eMIROLIX_DataType
    {
        Alpha,
        Numeric,
        Date
    }
}
