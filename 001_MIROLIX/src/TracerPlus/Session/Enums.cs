/*
 * Declares enumerations for session settings: start screen, variable kinds, update and export
 * modes, calculation operations, filter joins and operators, barcode symbologies and parse
 * delimiter types. Two of the enums attach a string attribute to each member alongside its name.
 */
using System.ComponentModel;

namespace MIROLIX.TracerPlus.Session
{
    public enum eMIROLIX_StartOnScreen { DataGrid, Entry, Launcher };
    public enum eMIROLIX_VariableType { User, Device, Increment, AutoNumber, InputType, Counter, SQL }
    public enum eMIROLIX_UpdateType { AppendToExisting, UpdateExisting, UpdateExistingAppendIfNotFound }
    public enum eMIROLIX_TextExportFormat { Tab, Comma, FixedWidth, XML, HTML, CommaNoQuotes }
    public enum eMIROLIX_CalcOperation { Add, Subtract, Multiply, Divide, Modulus, MIN, MAX , LEFT, MID, RIGHT, GPS_LATITUDE, GPS_LONGITUDE, GPS_ALTITUDE}
    public enum eMIROLIX_JoinFilterType { ftAnd, ftOr }
    /// <summary>
    /// Each member's Description holds the comparison operator text, such as "&lt;&gt;" for
    /// Not_Equal, so the symbol can be read from the attribute instead of the member name.
    /// </summary>
    public enum eMIROLIX_ExportFilterOperator
    {
        [Description("=")]
        Equal,
        [Description("<>")]
        Not_Equal,
        [Description("LIKE")]
        LIKE,
        [Description(">")]
        Greater_Than,
        [Description(">=")]
        Greater_Than_Equal,
        [Description("<")]
        Less_Than,
        [Description("<=")]
        Less_Than_Equal
    };
    /// <summary>
    /// Each member carries an Html5Value string, and several distinct members (D2Of5, TriOptic39,
    /// UCC128 and others) share the same "NA" value, so that string alone does not identify a
    /// member.
    /// </summary>
    public enum eMIROLIX_BarcodeType
    {
        [Html5Value("AllCodes")]
        AllCodes,
        [Html5Value("CODE_39")]
        Code39,
        [Html5Value("UPC_A")]
        UPCA,
        [Html5Value("UPC_E")]
        UPCE,
        [Html5Value("EAN_13")]
        EAN13,
        [Html5Value("EAN_8")]
        EAN8,
        [Html5Value("NA")]
        D2Of5,
        [Html5Value("ITF")]
        I2Of5,
        [Html5Value("CODABAR")]
        Codabar,
        [Html5Value("CODE_128")]
        Code128,
        [Html5Value("CODE_93")]
        Code93,
        [Html5Value("NA")]
        TriOptic39,
        [Html5Value("NA")]
        UCC128,
        [Html5Value("NA")]
        MSIPlessy,
        [Html5Value("NA")]
        UPCE1,
        [Html5Value("NA")]
        BooklandEAN,
        [Html5Value("NA")]
        ISBT128,
        [Html5Value("NA")]
        Coupon,
        [Html5Value("PDF417")]
        PDF417,
        [Html5Value("DATA_MATRIX")]
        DataMatrix
    };
    public enum eMIROLIX_ParseDelimiterTypes { INDEX, CHAR };
}
