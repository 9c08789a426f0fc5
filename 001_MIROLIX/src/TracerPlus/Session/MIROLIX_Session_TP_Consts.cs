/*
 * Holds string constants naming the XML elements and attributes of TracerPlus session settings.
 * They are grouped by feature: screen start and submit behavior, local import and export with
 * filters, wireless connection, printing, messaging, and data capture with update and display
 * options. The class has no state or methods, so callers use these constants instead of repeating
 * literal names. Because each member is const, C# copies its value into any code compiled against
 * it, so changing a value means recompiling that code too.
 */
namespace MIROLIX.TracerPlus.Session
{
     /// <summary>
     /// Contains an essential list of XML element and attribute names for TracerPlus devices
     /// </summary>
    public class MIROLIX_Session_TP_Consts
    {
        #region XML element and attribute names
		/// <summary>
		/// All values here are lowercase, and XML names are case-sensitive, so a value must match
		/// the spelling in the document exactly.
		/// </summary>
		public const string XML_ATTRIB_COMMENT = "comment";

        public const string XML_ATTRIB_STARTONSCREEN = "startonscreen";
        public const string XML_ATTRIB_STARTONFIELD = "startonfield";
        public const string XML_ATTRIB_KEYFIELD = "keyfield";
        public const string XML_ATTRIB_SUBMITONERROR = "submitonerror";

        //*-- These are specifically for TracerPRO
        public const string XML_ELE_LOCALIO = "localio";
        public const string XML_ELE_IMPORT = "import";
        public const string XML_ELE_EXPORT = "export";

        /// <summary>
        /// Import and export attributes are named as single lowercase words with no separators, so
        /// a new one should follow that form.
        /// </summary>
        public const string XML_ATTRIB_ARCHIVEAFTERIMPORT = "archiveafterimport";
        public const string XML_ATTRIB_EXPORTAS = "exportas";
        public const string XML_ATTRIB_APPENDTOEXISTING = "appendtoexisting";
        public const string XML_ATTRIB_INCLUDEFIELDNAMES = "includefieldnames";
        public const string XML_ATTRIB_INCLUDENONVISIBLEFIELDS = "includenonvisiblefields";
        public const string XML_ATTRIB_DELETEAFTERDBEXPORT = "deleteafterdbexport";
        public const string XML_ATTRIB_RESPECTFILTER = "respectfilter";
        public const string XML_ATTRIB_EXPORTFILENAME = "exportfilename";
        public const string XML_ATTRIB_PROMPTFORIMPORTFILE = "promptforimportfile";

        public const string XML_ELE_EXPORT_FILTERS = "exportfilters"; //old, new is filters; keep it here for legacy support DbExportDetail.loadFilters
        public const string XML_ELE_EXPORT_FILTER = "filter";

        //But they're used in extension PlusCommPoint.cs as default settings by the following child elements
        public const string XML_ATTRIB_EXPORTFILTERENABLED = "enabled";
        /// <summary>
        /// The value is the short form "f_idx" rather than a spelled-out word, so a text search of
        /// saved documents for "fieldindex" will not find it.
        /// </summary>
        public const string XML_ATTRIB_EXPORTFILTERFIELDINDEX = "f_idx";
        public const string XML_ATTRIB_EXPORTFILTEROPERATOR = "compareoperator";
        public const string XML_ATTRIB_EXPORTFILTERVALUE = "filtervalue";

        //* Wireless 2.3 has many changes in terms of element/attribute names
        //* First, add a wireless child to localio for connection settings
        public const string XML_ELE_WIRELESS = "wireless";
        //* Then the names need to be more human
        public const string XML_ATTRIB_HOSTADDRESS = "hostaddress";
        /// <summary>
        /// Host address and port are separate attributes, so the address value is stored without a
        /// port suffix.
        /// </summary>
        public const string XML_ATTRIB_HOSTPORT = "hostport";
        public const string XML_ATTRIB_NICKNAME = "nickname";

        public const string XML_ATTRIB_KEEPALIVE = "keepalive";

        public const string XML_ELE_PRINT = "print";

        /// <summary>
        /// The constant name ENABLEPRINT differs from its value "enableprinter"; only the value
        /// appears in the XML.
        /// </summary>
        public const string XML_ATTRIB_ENABLEPRINT = "enableprinter";
        public const string XML_ATTRIB_PRINTERNAME = "printername";
        public const string XML_ATTRIB_PRINTONSUBMIT = "printonsubmit";
        public const string XML_ATTRIB_PRINTAUTOSTART = "startprintautomatically";
        public const string XML_ATTRIB_PRINTWHAT = "printwhat";
        /// <summary>
        /// The value "formatfile" is the same as XML_ATTRIB_MESSAGEFORMATFILE, so the two
        /// attributes can only be told apart by their parent element, print or message.
        /// </summary>
        public const string XML_ATTRIB_PRINTFORMATFILE = "formatfile";
        /// <summary>
        /// The "pos_" prefix keeps this pair distinct from the message pair, which uses "mos_" for
        /// the same where-field index and value.
        /// </summary>
        public const string XML_ATTRIB_PRINTONSUBMIT_WHEREFIELD = "pos_wherefieldindex";
        public const string XML_ATTRIB_PRINTONSUBMIT_WHEREVALUE = "pos_wherefieldvalue";

        public const string XML_ELE_MESSAGE = "message";

        public const string XML_ATTRIB_ENABLEMESSAGE = "enablemessage";
        public const string XML_ATTRIB_MESSAGENAME = "messagename";
        public const string XML_ATTRIB_MESSAGEONSUBMIT = "messageonsubmit";
        public const string XML_ATTRIB_MESSAGEAUTOSTART = "startmessageautomatically";
        public const string XML_ATTRIB_MESSAGEWHAT = "messagewhat";
        /// <summary>
        /// If this value changes, the print attribute keeps "formatfile", and the two stop sharing
        /// a name.
        /// </summary>
        public const string XML_ATTRIB_MESSAGEFORMATFILE = "formatfile";
        public const string XML_ATTRIB_MSGONSUBMIT_WHEREFIELD = "mos_wherefieldindex";
        public const string XML_ATTRIB_MSGONSUBMIT_WHEREVALUE = "mos_wherefieldvalue";

        //*-- These are specifically for TracerMOBILE
        public const string XML_ELE_DATACAPTURE = "datacapture";

        public const string XML_ELE_BARCODE = "barcode";
        public const string XML_ELE_RFID = "rfid";

        public const string XML_ELE_UPDATEOPTIONS = "updateoptions";
        public const string XML_ELE_UPDATEFIELDS = "updatefields";

        public const string XML_ATTRIB_UPDATEONPOST = "updateonpost";
        public const string XML_ATTRIB_APPENDIFNOTFOUND = "appendifnotfound";
        public const string XML_ATTRIB_ONSUBMITGOTOCONTROLINDEX = "onsubmitgotoindex";

        /// <summary>
        /// This is a different string from XML_ELE_EXPORT_FILTERS, so code that accepts both
        /// spellings has to look for each name separately.
        /// </summary>
        public const string XML_ELE_FILTERS = "filters";

        public const string XML_ELE_GRID = "grid";
        public const string XML_ELE_SMARTFORM = "smartform";
        public const string XML_ELE_CUSTOM = "custom";
        #endregion
    }
}
