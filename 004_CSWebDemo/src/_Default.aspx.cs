/*
 * Connects to a server whose host and port come from the form on each postback, lists its devices
 * and lets the user pick one to see its details and start or stop it. Page_Load rebuilds every
 * dynamic control through _refreshDeviceList on each postback. ASP.NET raises postback events
 * after Load, so this rebuild must come first: only then do the Click handlers of the dynamic
 * device, START and STOP buttons exist to be raised. Those handlers share the lazily created
 * command object through CSCommand. They find the per-device panels by IDs built from the device
 * id, then report the result through handleDeviceRunning.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using CS_API;
using MIROLIX.IO;

namespace CSWebDemo
{
    /// <summary>
    /// The four texts handleDeviceRunning can show. Starting and Stopping appear only after a start
    /// or stop request succeeds, and each is replaced on the same request once polling settles on
    /// Running or Stopped.
    /// </summary>
    public enum ReaderState
    {
        Starting,
        Running,
        Stopping,
        Stopped
    } // end enum ReaderState

    public partial class _Default : System.Web.UI.Page
    {
        #region Members

        // **************************************************************************
        // private members

        private const string CS_WEBAPP_STARTDESC = "ClearStream Web Interface";

        // This is the main API object for communicating with ClearStream
        private MIROLIX_CS_Command m_pCSCommand = null;

        #endregion

        #region Function And Properties

        // **************************************************************************
        // public properties
        public MIROLIX_CS_Command CSCommand
        {
            // Lazily creates the command object on first access and reuses it for the rest of this
            // page instance. Since ASP.NET creates a new page object per request, each request
            // gets its own object.
            get
            {
                if( m_pCSCommand == null )
                {
                    m_pCSCommand = new MIROLIX_CS_Command();
                }
                return m_pCSCommand;
            } // end get
        } // end property CSCommand

        /// <summary>
        /// Builds the page for every request, but only contacts the server on a postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // initial build of the HTML
            string appVersion = "v "
                + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.appVersion.InnerHtml = appVersion;

            // Everything device-related starts hidden on every request; the click handlers, which
            // run after Load, reveal only what belongs to the selected device.
            this.connectionMessage.Visible = false;
            this.deviceInfoLabels.Visible = false;
            this.deviceStatusDiv.Visible = false;
            this.serverOutput.Visible = false;
            // With view state off for this panel, the visibility of its dynamically added children
            // is not carried between requests, so every rebuild starts from the hidden defaults
            // set in _refreshDeviceList.
            this.deviceControlPanel.EnableViewState = false;

            // A first GET only shows the connect form; any postback (connect, device, START or
            // STOP) reconnects and rebuilds the list.
            if( IsPostBack == true )
            {
                // get the information we need to connect to CS
                string host = this.hostInput.Value;
                string strPort = this.portInput.Value;
                int port = 0;
                // An empty port leaves 0; a non-numeric one such as "abc" also yields 0 because
                // TryParse writes 0 on failure, while "8080" gives 8080.
                if( strPort != string.Empty )
                {
                    System.Int32.TryParse( strPort, out port );
                }

                // create the communication with ClearStream
                CSCommand.Host = host;
                CSCommand.Port = port;

                // refresh the device list
                bool isConnected = _refreshDeviceList();
                // False means the device list request got no answer, so the page shows the
                // connection message and stops here.
                if( isConnected == false )
                {
                    this.connectionMessage.Visible = true;
                    this.serverOutput.Visible = false;
                    return;
                }

                // else
                this.serverOutput.Visible = true;
                this.connectionMessage.Visible = false;

                // save the version of the selected server
                appVersion = CSCommand.ServerVersion;
                // The server-supplied version is HTML-encoded before it is written as markup.
                this.serverVersion.InnerHtml = HttpUtility.HtmlEncode( appVersion );
            }

        } // end Page_Load

        /// <summary>
        /// This function updates the global device list
        /// </summary>
        /// <returns>True if the server answered the device list request (also with no devices)</returns>
        /// <returns>False if the server could not be reached</returns>
        private bool _refreshDeviceList()
        {
            // Stays false only when the device list comes back null; an empty list still counts as
            // success.
            bool wasSuccessful = false;

            // get the global device list
            MIROLIX_CS_Command.MIROLIX_DeviceList deviceStruct = CSCommand.getDeviceList();
            if( deviceStruct == null )
            {
                return wasSuccessful;
            }

            // get the details controls
            HtmlGenericControl deviceDetailsControl = this.deviceDetailsLabel;
            HtmlGenericControl deviceInfoControls = this.deviceInfoLabels;
            HtmlGenericControl deviceStatusControl = this.deviceStatusDiv;

            // Clearing removes the per-device panels added on earlier passes; the three static
            // children are put back first so they always precede the dynamic ones.
            this.deviceControlPanel.Controls.Clear();
            this.deviceControlPanel.Controls.Add( deviceDetailsControl );
            this.deviceControlPanel.Controls.Add( deviceInfoControls );
            this.deviceControlPanel.Controls.Add( deviceStatusControl );

            // get the new device list
            List<MIROLIX_Device_IP> localDeviceArray = deviceStruct.DeviceList;
// With zero devices the loop is skipped, nothing is added, and the method still returns true.
if( localDeviceArray.Count > 0 )
{
    for( int i = 0; i < localDeviceArray.Count; i++ )
    {
        // get reader object
        MIROLIX_Device_IP deviceObj = localDeviceArray[i];

        // get id of device
        string deviceId = deviceObj.DeviceId.ToString();

        // create button object
        Button deviceButton = new Button();
        // The list button's ID is just the device id, e.g. device 7 gives ID "7".
        // deviceButton_Click parses this ID back to an int, and the start and stop handlers find
        // this button by it.
        deviceButton.ID = deviceId;
        deviceButton.Text = deviceObj.Name;
        deviceButton.Attributes.Add( "onmouseover", "javascript:this.className='deviceHover';" );
        deviceButton.Attributes.Add( "onmouseout", "javascript:this.className='device';" );
        deviceButton.CssClass = "device";
        // Handlers are re-attached on every rebuild; this is what lets a click on a dynamically
        // created button reach its handler on the next postback.
        deviceButton.Click += new EventHandler( deviceButton_Click );

        // create the details panel
        string deviceInfoStart = "<span class='deviceInfo'>";
        string deviceInfoClose = "</span>";
        string deviceInfoBreak = "<br />";

        // Each value from the server is converted to a string and HTML-encoded before being
        // concatenated into InnerHtml, so markup in a device name is shown as text.
        string deviceInfoName = deviceInfoStart + HttpUtility.HtmlEncode( Convert.ToString( deviceObj.Name ) ) + deviceInfoClose + deviceInfoBreak;
        string deviceInfoType = deviceInfoStart + HttpUtility.HtmlEncode( Convert.ToString( deviceObj.DeviceType ) ) + deviceInfoClose + deviceInfoBreak;
        string deviceInfoHost = deviceInfoStart + HttpUtility.HtmlEncode( Convert.ToString( deviceObj.HostName ) ) + deviceInfoClose + deviceInfoBreak;
        string deviceInfoPort = deviceInfoStart + HttpUtility.HtmlEncode( deviceObj.Port.ToString() ) + deviceInfoClose + deviceInfoBreak;
        string deviceInfoComment = deviceInfoStart + HttpUtility.HtmlEncode( Convert.ToString( deviceObj.Comment ) ) + deviceInfoClose;

        // create control
        HtmlGenericControl deviceInfoControl = new HtmlGenericControl();
        // For device 7 this becomes "deviceinfo7", the ID the click handlers pass to FindControl
        // to show it.
        deviceInfoControl.ID = "deviceinfo" + deviceId;
        deviceInfoControl.Attributes.Add( "data-device-id", deviceId.ToString() );
        deviceInfoControl.Attributes.Add( "class", "deviceInfos" );
        deviceInfoControl.InnerHtml = deviceInfoName
            + deviceInfoType
            + deviceInfoHost
            + deviceInfoPort
            + deviceInfoComment;

        // create the device control buttons
        Button deviceStartButton = new Button();
        // START and STOP carry the id in data-device-id, which their handlers read instead of the
        // button ID because the ID is prefixed, e.g. "startReader7".
        deviceStartButton.ID = "startReader" + deviceId;
        deviceStartButton.Text = "START";
        deviceStartButton.Attributes.Add( "data-device-id", deviceId );
        deviceStartButton.CssClass = "deviceButton";
        deviceStartButton.Click += new EventHandler( deviceStartButton_Click );

        Button deviceStopButton = new Button();
        deviceStopButton.ID = "stopReader" + deviceId;
        deviceStopButton.Text = " STOP";
        deviceStopButton.Attributes.Add( "data-device-id", deviceId );
        deviceStopButton.CssClass = "deviceButton";
        deviceStopButton.Click += new EventHandler( deviceStopButton_Click );

        HtmlGenericControl deviceButtonsControl = new HtmlGenericControl();
        deviceButtonsControl.ID = "devicebuttons" + deviceId;
        deviceButtonsControl.Attributes.Add( "data-device-id", deviceId.ToString() );
        deviceButtonsControl.Attributes.Add( "class", "deviceButtons" );
        deviceButtonsControl.Controls.Add( deviceStartButton );
        deviceButtonsControl.Controls.Add( deviceStopButton );

        // add them to the controls collection
        this.panelDeviceList.Controls.Add( deviceButton );
        this.deviceControlPanel.Controls.Add( deviceInfoControl );
        this.deviceControlPanel.Controls.Add( deviceButtonsControl );

        // Each device's details and buttons are hidden until a handler makes the chosen device's
        // pair visible.
        deviceInfoControl.Visible = false;
        deviceButtonsControl.Visible = false;
    } // end for loop

    this.deviceInfoLabels.Visible = false;
    this.deviceStatusDiv.Visible = false;
}

// the server answered, with or without devices
wasSuccessful = true;
return wasSuccessful;

        } // _refreshDeviceList

        /// <summary>
        /// This function is called when a user clicks on a device button, this displays the device
        /// details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deviceButton_Click(object sender, System.EventArgs e)
        {
            // get the device id
            Button sendingButton = (Button)sender;
            // The ID is the bare device id, so it can be used directly to build the panel IDs
            // below.
            string deviceId = sendingButton.ID;

            this.deviceInfoLabels.Visible = true;
            this.deviceDetailsLabel.Visible = true;

            // Panels were added during this request's Load, so FindControl can find them by the
            // id-derived name.
            Control pDeviceInfo = deviceControlPanel.FindControl("deviceinfo" + deviceId);
            pDeviceInfo.Visible = true;

            Control deviceButtonInfo = deviceControlPanel.FindControl("devicebuttons" + deviceId);
            deviceButtonInfo.Visible = true;

            this.deviceStatusDiv.Visible = true;

            // make all other label buttons look unselected
            foreach( Control nextControl in panelDeviceList.Controls )
            {
                // Only Button children are reset; other controls in the list panel are skipped.
                if( nextControl is Button )
                {
                    Button nextDeviceButton = (Button)nextControl;
                    nextDeviceButton.CssClass = "device";
                    // Clearing first drops any earlier attributes, then the hover handlers are
                    // re-added so unselected buttons get their hover effect again.
                    nextDeviceButton.Attributes.Clear();
                    nextDeviceButton.Attributes.Add( "onmouseover", "javascript:this.className='deviceHover';" );
                    nextDeviceButton.Attributes.Add( "onmouseout", "javascript:this.className='device';" );
                } // end if
            } // end foreach

            // make this label button look selected
            sendingButton.CssClass = "deviceSelected";
            // Removing the hover handlers keeps mouse movement from overwriting the selected class
            // through className.
            sendingButton.Attributes.Clear();

            // get the device status
            int iDeviceId = System.Int32.Parse( sendingButton.ID );
            bool isRunning = CSCommand.getDeviceStatus( iDeviceId );
            // The server's status answer picks between the two settled states; Starting and
            // Stopping are never shown from here.
            if( isRunning == true )
            {
                handleDeviceRunning( ReaderState.Running );
            }
            else
            {
                handleDeviceRunning( ReaderState.Stopped );
            }

        } // end deviceButton_Click

        private void deviceStartButton_Click(object source, System.EventArgs e)
        {
            // The id string is used both as an int for the server calls and as the suffix for
            // FindControl.
            string deviceId = ( source as Button ).Attributes["data-device-id"];

            // start the device
            bool wasStarted = CSCommand.startDevice( System.Int32.Parse( deviceId ), CS_WEBAPP_STARTDESC );
            // Starting is shown only if the request was accepted; the polling below still runs
            // either way.
            if( wasStarted == true )
            {
                handleDeviceRunning( ReaderState.Starting );
            }

            // get the device status
            bool isRunning = CSCommand.getDeviceStatus( System.Int32.Parse( deviceId ) );

            // try again if not
            int tries = 0;
            // Polls until running, with up to 10 retries 500 ms apart. If the device never reports
            // running, tries reaches 10 after 10 sleeps: about 5 seconds and 11 status calls in
            // total.
            while( isRunning == false )
            {
                if( tries >= 10 )
                {
                    break;
                }
                System.Threading.Thread.Sleep( 500 );
                isRunning = CSCommand.getDeviceStatus( System.Int32.Parse( deviceId ) );
                tries++;
            } // end while
      

            // The last status read decides the final text, so a device that did not come up within
            // the retries is shown as Stopped.
            if( isRunning == true )
            {
                handleDeviceRunning( ReaderState.Running );
            }
            else
            {
                handleDeviceRunning( ReaderState.Stopped );
            }

            // update the display of values
            this.deviceInfoLabels.Visible = true;

            // The selected device's details and buttons are shown again because the rebuild in
            // Load hid them.
            Control pDeviceInfo = deviceControlPanel.FindControl("deviceinfo" + deviceId);
            pDeviceInfo.Visible = true;

            Control deviceButtonInfo = deviceControlPanel.FindControl("devicebuttons" + deviceId);
            deviceButtonInfo.Visible = true;

            this.deviceStatusDiv.Visible = true;

            // make this label button look selected
            Button device = (Button)this.Page.FindControl( deviceId );
            // Re-applies the selected look to the matching list button, which the rebuild reset to
            // the default class.
            device.CssClass = "deviceSelected";
            device.Attributes.Clear();


        } // end deviceStartButton_Click

        private void deviceStopButton_Click(object source, System.EventArgs e)
        {
            // Mirrors the start handler, but waits for the device to stop running.
            string deviceId = ( source as Button ).Attributes["data-device-id"];

            // stop the device
            bool wasStopped = CSCommand.stopDevice( System.Int32.Parse( deviceId ) );
            if( wasStopped == true )
            {
                // Stopping is shown only when the stop request was accepted.
                handleDeviceRunning( ReaderState.Stopping );
            }

            // get the device status
            bool isRunning = CSCommand.getDeviceStatus( System.Int32.Parse( deviceId ) );

            // try again if not
            int tries = 0;
            // Up to 10 retries 500 ms apart while the device still reports running, about 5
            // seconds at most.
            while( isRunning == true )
            {
                if( tries >= 10 )
                {
                    break;
                }
                System.Threading.Thread.Sleep( 500 );
                isRunning = CSCommand.getDeviceStatus( System.Int32.Parse( deviceId ) );
                tries++;
            } // end while
      

            // A device still running after the retries is shown as Running.
            if( isRunning == false )
            {
                handleDeviceRunning( ReaderState.Stopped );
            }
            else
            {
                handleDeviceRunning( ReaderState.Running );
            }

            // update the display of values
            this.deviceInfoLabels.Visible = true;

            // As in the start handler, the rebuild hid these panels, so they are found by their
            // id-based names and shown.
            Control pDeviceInfo = deviceControlPanel.FindControl( "deviceinfo" + deviceId );
            pDeviceInfo.Visible = true;

            Control deviceButtonInfo = deviceControlPanel.FindControl( "devicebuttons" + deviceId );
            deviceButtonInfo.Visible = true;
            
            this.deviceStatusDiv.Visible = true;

            // make this label button look selected
            Button device = (Button)this.Page.FindControl( deviceId );
            // Clearing the attributes removes the hover handlers so the selected class stays in
            // place.
            device.CssClass = "deviceSelected";
            device.Attributes.Clear();

        } // end deviceStopButton_Click

        /// <summary>
        /// Sets the single status label's colour and text for the given state and always makes it
        /// visible.
        /// </summary>
        private void handleDeviceRunning( ReaderState pState )
        {
            // Each of the four enum values has its own case; a value outside them would leave the
            // label unchanged.
            switch( pState )
            {
                case ReaderState.Starting:
                    this.deviceRunningStatus.ForeColor = System.Drawing.Color.YellowGreen;
                    this.deviceRunningStatus.Visible = true;
                    this.deviceRunningStatus.Text = "Starting";
                    break;

                case ReaderState.Running:
                    this.deviceRunningStatus.ForeColor = System.Drawing.Color.Green;
                    this.deviceRunningStatus.Visible = true;
                    this.deviceRunningStatus.Text = "Running";
                    break;

                case ReaderState.Stopping:
                    this.deviceRunningStatus.ForeColor = System.Drawing.Color.OrangeRed;
                    this.deviceRunningStatus.Visible = true;
                    this.deviceRunningStatus.Text = "Stopping";
                    break;

                case ReaderState.Stopped:
                    this.deviceRunningStatus.ForeColor = System.Drawing.Color.Red;
                    this.deviceRunningStatus.Visible = true;
                    this.deviceRunningStatus.Text = "Stopped";
                    break;

            } // end switch
        } // end handleDeviceRunning

        #endregion
    } // end partial class _Default
} // end namespace
