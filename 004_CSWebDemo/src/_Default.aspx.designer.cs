namespace CSWebDemo {
    
    
    public partial class _Default {
        
        /// <summary>
        /// contentForm control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm contentForm;
        
        /// <summary>
        /// appVersion control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl appVersion;
        
        /// <summary>
        /// hostInput control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputText hostInput;
        
        /// <summary>
        /// portInput control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputText portInput;
        
        /// <summary>
        /// connectButton control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button connectButton;
        
        /// <summary>
        /// connectionMessage control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl connectionMessage;
        
        /// <summary>
        /// panelDeviceList control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl panelDeviceList;
        
        /// <summary>
        /// serverOutput control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl serverOutput;
        
        /// <summary>
        /// serverVersion control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl serverVersion;
        
        /// <summary>
        /// deviceControlPanel control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl deviceControlPanel;
        
        /// <summary>
        /// deviceDetailsLabel control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl deviceDetailsLabel;
        
        /// <summary>
        /// deviceInfoLabels control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl deviceInfoLabels;
        
        /// <summary>
        /// deviceStatusDiv control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl deviceStatusDiv;
        
        /// <summary>
        /// deviceRunningStatus control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label deviceRunningStatus;
    }
}
