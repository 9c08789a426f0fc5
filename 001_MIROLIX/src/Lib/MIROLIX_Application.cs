/*
 * Base application object that hooks Windows Forms shutdown when constructed, exposes the startup
 * directory and raises property-change notifications; subclasses must supply the exit handling.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MIROLIX.Lib {
    public class MIROLIX_Application : INotifyPropertyChanged {
        /// <summary>
        /// Raises the event only when a handler is attached, so it never invokes a null delegate.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged; protected void FirePropertyChanged(string sPropertyName) {if( PropertyChanged != null ) {PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));}}
        #region property changed event handler
        public void HandleProjectPropertyChanged(object sender, PropertyChangedEventArgs e) {
        }
        #endregion
        #region Constructor
        public MIROLIX_Application() {
            Application.ApplicationExit += new EventHandler(OnAppExit);
        }
        #endregion
        #region properties
        public string ApplicationDirectory { get { return Application.StartupPath; } }
        #endregion
        #region Methods
        /// <summary>
        /// Runs at application exit for every constructed instance; the base version throws, so
        /// subclasses override it.
        /// </summary>
        protected virtual void OnAppExit(object sender, EventArgs e) {
            throw new Exception("This method must be overriden");
        }
        #endregion
    }
}
