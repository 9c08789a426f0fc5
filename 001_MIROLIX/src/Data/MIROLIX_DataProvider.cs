namespace MIROLIX.Data
{
    /// <summary>
    /// A data provider. Only named by MIROLIX_Application_TPC's list of providers, which nothing fills.
    /// </summary>
    public class MIROLIX_DataProvider
    {
    }
}
