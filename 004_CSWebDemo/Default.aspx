<%@ Page Language="C#" AutoEventWireup="true" Inherits="CSWebDemo._Default" %>
<!DOCTYPE html>
<html>
<head>
    <title>Web Interface</title>
    <style type="text/css">
        .device, .deviceHover, .deviceSelected { display: block; width: 12em; margin: 2px 0; }
        .deviceHover { background-color: #ddd; }
        .deviceSelected { font-weight: bold; }
        .deviceInfos { display: inline-block; vertical-align: top; margin-right: 1em; }
        .deviceInfo { }
        .deviceButtons { margin-top: 0.5em; }
        .deviceButton { margin-right: 0.5em; }
    </style>
</head>
<body>
    <form id="contentForm" runat="server">
        <h1>Web Interface <span id="appVersion" runat="server"></span></h1>
        <div>
            Host: <input type="text" id="hostInput" runat="server" value="localhost" />
            Port: <input type="text" id="portInput" runat="server" value="4403" />
            <asp:Button ID="connectButton" runat="server" Text="Connect" />
        </div>
        <div id="connectionMessage" runat="server">Cannot connect to the sync server at this host and port.</div>
        <div id="serverOutput" runat="server">
            <p>Server version: <span id="serverVersion" runat="server"></span></p>
            <div id="panelDeviceList" runat="server"></div>
            <div id="deviceControlPanel" runat="server">
                <h2 id="deviceDetailsLabel" runat="server">Device details</h2>
                <div id="deviceInfoLabels" runat="server" class="deviceInfos">
                    <span class="deviceInfo">Name:</span><br />
                    <span class="deviceInfo">Type:</span><br />
                    <span class="deviceInfo">Host:</span><br />
                    <span class="deviceInfo">Port:</span><br />
                    <span class="deviceInfo">Comment:</span>
                </div>
                <div id="deviceStatusDiv" runat="server">Status: <asp:Label ID="deviceRunningStatus" runat="server" /></div>
            </div>
        </div>
    </form>
</body>
</html>
