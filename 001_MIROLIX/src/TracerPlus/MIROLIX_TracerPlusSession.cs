/*
 * Defines validation operators and rule kinds, auto-find prompt choices, and a factory contract
 * for adding a session at an index.
 */
using MIROLIX.TracerPlus;
using MIROLIX.TracerPlus.Session;
using MIROLIX.TracerPlus.IO;
using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus
{
  public enum eMIROLIX_ValidationOperator
  {
    /// <summary>
    /// The explicit values 0 to 5 keep each operator's stored number fixed even if the members are
    /// reordered.
    /// </summary>
    Equal = 0, 
    NotEqual = 1,
    GreaterThan = 2,
    GreaterThanOrEqual = 3,
    LessThan = 4,
    LessThanOrEqual = 5     
  }


  public enum eMIROLIX_ValidationType
  {    
    MinValue, 
    MaxValue,
    MinLen,
    MaxLen,
    MustMatchField,
    BarcodeType,
    UniqueInTable,
    UniqueInRecord,
    Custom
  }
}

namespace MIROLIX.TracerPlus.Session
{
  public enum eMIROLIX_AutoFindMsgType
  {
    PromptUser, 
    NoPrompt_Add,   
    NoPrompt_Discard    
  }
  
  public interface IPTS_LookupOptions_SessionFactory
  {
    MIROLIX_Session_TP addSession(int nSessionIndex, bool bAutoCreateFields);
  }
}
