namespace MIROLIX.Data
{
    /// <summary>
    /// Kind of input a field uses. Written to XML by member name. ComboBox and Both are legacy
    /// values that a field maps to Alpha and Calculated when it is read.
    /// </summary>
    public enum eMIROLIX_FieldType
    {
        Alpha,
        ComboBox,
        DropDownList,
        RadioButton,
        Calculated,
        Both,
        Variable,
        DigitalSignature
    }
}
