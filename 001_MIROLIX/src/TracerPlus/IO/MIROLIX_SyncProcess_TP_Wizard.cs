namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// The state of creating or editing a sync process, step by step
    /// (eMIROLIX_SyncProcess_TP_WizardStep).
    /// </summary>
    public class MIROLIX_SyncProcess_TP_Wizard
    {
        public MIROLIX_SyncProcess_TP_Wizard()
        {
        }
    }
}
