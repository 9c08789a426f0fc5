/*
 * Holds the settings of one field in a session and keeps them in step with an editing interface,
 * an XML session file and an HTML5 input. Most setters store a value only when it differs and then
 * raise a property-change notification by name. The list, calculation and lookup sub-objects are
 * created on first read, and the binding lists, calculation options and lookup options pass their
 * own change events on through the same notification. Validation settings are not held in fields
 * of their own: the Validation_ properties find, add, edit or remove entries of a given type in
 * the validator list. readXML rebuilds the field from the element toXML writes, turning stored
 * field indexes back into field references through the session, and getHtml5FieldSettings flattens
 * the same settings into data- attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MIROLIX.Helpers;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using MIROLIX.Data;
using System.Globalization;
using MIROLIX.Device.Rfid;

namespace MIROLIX.TracerPlus.Session
{
    /// <summary> 
    /// An object to represent a single field of an individual session.
    /// </summary>
    public class MIROLIX_Field_TP : MIROLIX_Field, INotifyPropertyChanged
    {
        #region Constants
        // xml element and attribute names
        private const string XML_ELE_GENERAL = "general";
        /// <summary>
        /// Each element and attribute name here is used both by the _xmlWrite methods and by the
        /// _readNode methods, so renaming one changes the session file format and stops existing
        /// files from loading that setting.
        /// </summary>
        private const string XML_ELE_AFTERSCAN = "afterscan";
        private const string XML_ELE_TYPEOPTIONS = "typeoptions";
        private const string XML_ELE_DROPDOWN = "dropdown";
        private const string XML_ELE_RADIOBUTTON = "radiobutton";
        private const string XML_ELE_VARIABLE = "variable";
        /// <summary>
        /// The calculation and lookup names are protected, unlike the rest, which lets derived
        /// field classes write or match those elements too.
        /// </summary>
        protected const string XML_ELE_CALCULATION = "calculation";
        protected const string XML_ELE_LOOKUP = "lookup";
        private const string XML_ELE_VALIDATIONS = "validations";
        private const string XML_ELE_BLOB = "blob";
        /// <summary>
        /// Despite its ATTRIB prefix, this name is used for a child element: _xmlWriteHeader writes
        /// it with WriteElementString and _readXML matches it against child node names.
        /// </summary>
        private const string XML_ATTRIB_COMMENT = "comment";
        private const string XML_ATTRIB_INDEX = "index";
        private const string XML_ATTRIB_NAME = "name";
        private const string XML_ATTRIB_DATATYPE = "datatype";
        private const string XML_ATTRIB_DEFAULTVALUE = "defaultvalue";
        private const string XML_ATTRIB_VISIBLE = "visible";
        private const string XML_ATTRIB_READONLY = "readonly";
        private const string XML_ATTRIB_USEPOPUP = "usepopup";
        private const string XML_ATTRIB_GRIDCOLWIDTH = "colwidth";
        private const string XML_ATTRIB_INCLUDEINDATAEXPORT = "includeinexport";
        /// <summary>
        /// The goto, filter, input-source and error-field settings hold references to other fields
        /// in memory, but the file stores only the target's FieldIndex, which the readers turn back
        /// into a field through the session.
        /// </summary>
        private const string XML_ATTRIB_GOTOFIELD = "gotofieldindex";
        private const string XML_ATTRIB_AUTOSUBMIT = "autosubmit";
        private const string XML_ATTRIB_CLEARONSUBMIT = "clearonsubmit";
        private const string XML_ATTRIB_AUTOFINDONSCAN = "autofindonscan";
        private const string XML_ATTRIB_UPDATEVALUE = "updatevalue";
        private const string XML_ATTRIB_PRINTONSUBMIT = "printonsubmit";
        private const string XML_ATTRIB_AUTOFINDMSGTYPE = "autofind_msgtype";
        private const string XML_ATTRIB_DISABLEDATACHANGEDONBLANK = "disabledatachangedonblankdata";
        private const string XML_ATTRIB_SOUNDONDATACHANGED = "soundondatachanged";
        private const string XML_ATTRIB_DATACHANGEDSOUNDFILENAME = "datachangedsoundfilename";
        private const string XML_ATTRIB_DATACHANGEDGOTOCTRLID = "datachangedgotoctrlid";
        private const string XML_ATTRIB_RESTRICTTOLISTITEM = "restricttolistitems";
        private const string XML_ATTRIB_ALLOWPCUPDATE = "allowpcupdate";
        private const string XML_ATTRIB_FILTERONFIELD = "filteronfield";
        private const string XML_ATTRIB_SORTLIST = "sortlist";
        private const string XML_ATTRIB_VARTYPE = "variabletype";
        private const string XML_ATTRIB_VARSTARTVAL = "startvalue";
        private const string XML_ATTRIB_VARINCVAL = "incrementvalue";
        private const string XML_ATTRIB_VARSQLVAL = "sqlvalue";
        private const string XML_ATTRIB_VARINPUTSOURCE = "inputsource";
        private const string XML_ATTRIB_SIGPAD_WIDTH = "sig_width";
        private const string XML_ATTRIB_SIGPAD_HEIGHT = "sig_height";
        
        // value used for width of the grid column for this field
        public const int DEFAULT_GRIDCOL_WIDTH = 50;    // width in "pixels"
        // property names for FirePropertyChanged events. Also useful to get field values
        // without knowing the names of properties or methods that return the data.
        public const string STR_PROP_FIELDNAME = "Name";
        /// <summary>
        /// These names match the strings passed to FirePropertyChanged, so a listener can compare
        /// an event's PropertyName against them.
        /// </summary>
        public const string STR_PROP_FIELDTYPE = "FieldType";
        public const string STR_PROP_FIELDINDEX_DISPLAY = "FieldIndex_Display";
        // format to use when assigning names to session fields
        public const string STR_FORMATTER_FIELDNAME = "Field {0:0}";
        // special value used to tell system that index will be automatically assigned
        public const int INT_FLAG_AUTOASSIGN_FIELDINDEX = -1;
        // maximum text length allowed for any field
        public const int INT_MAX_FIELDSIZE = 64;
        // default signature pad resolution
        public const int INT_DEFAULT_SIG_WIDTH_WM = 209;
        public const int INT_DEFAULT_SIG_HEIGHT_WM = 79;
        /// <summary>
        /// The Android pair is the one the signature resolution fields start with and the one
        /// _readNode_BlobOptions falls back to when the sig_height or sig_width attribute is
        /// missing.
        /// </summary>
        public const int INT_DEFAULT_SIG_WIDTH_ANDROID = 380;
        public const int INT_DEFAULT_SIG_HEIGHT_ANDROID = 130;
        #endregion // constants

        #region Subclasses
        #endregion // subclasses

        #region Member Variables
        // general
        private string m_sComment = "";
        private bool m_bVisible = true;
        /// <summary>
        /// Starts as null rather than empty; getHtml5FieldSettings tests for both null and zero
        /// length before emitting a default, and reading a general element sets it to an empty
        /// string when the attribute is absent.
        /// </summary>
        private string m_sDefaultValue;
        private bool m_bReadOnly = false;
        private bool m_bUsePopup = false;
        private int m_nGridColWidth = DEFAULT_GRIDCOL_WIDTH;

        // after scan options
        private bool m_bLookupEnabled = false;
        private bool m_bAutoSubmit = false;
        /// <summary>
        /// Defaults to true here and in _readNode_AfterScan, and getHtml5FieldSettings emits
        /// data-cos only in the false case, so the HTML side treats clearing as the norm.
        /// </summary>
        private bool m_bClearOnSubmit = true;
        private bool m_bAutoFindOnScan = false;
        /// <summary>
        /// Set to this field by the constructor; the GotoField setter ignores null, so once
        /// constructed this reference stays non-null and callers read its FieldIndex without a
        /// check.
        /// </summary>
        private MIROLIX_Field_TP m_pGotoField = null;
        private bool m_bUpdateOnSubmit = false;
        private bool m_bPrintOnSubmit = false;
        private eMIROLIX_AutoFindMsgType m_eAutoFindMsgType = eMIROLIX_AutoFindMsgType.PromptUser;
        private bool m_bDisableDataChangedOnBlank = false;
        private bool m_bSoundOnDataChanged = false;
        private string m_sDataChangedSoundFileName = "";
        /// <summary>
        /// getHtml5FieldSettings emits the control id only when this is zero or more.
        /// </summary>
        private int m_nOnDataChangedGotoControlId = -1; // -1 means disabled

        // Type options
        // dropdown
        private bool m_bRestrictListItems = false;
        private bool m_bSortListItems = false;
        /// <summary>
        /// Also serves as the on/off flag for list filtering: FilterListData reports true exactly
        /// when this reference is non-null, so clearing the flag also drops the chosen field.
        /// </summary>
        private MIROLIX_Field_TP m_pFilterListOnField = null;
        /// <summary>
        /// Stays null until DropDownListItems is first read, which creates the list and hooks its
        /// change event once; RadioButtonItems works the same way for the next field.
        /// </summary>
        private BindingList<MIROLIX_ListData_TP> m_aDropDownListItems = null;
        private BindingList<MIROLIX_ListData_TP> m_aRadioButtonItems = null;
        
        // blob
        private int m_nSignatureResolution_Height = INT_DEFAULT_SIG_HEIGHT_ANDROID;
        private int m_nSignatureResolution_Width = INT_DEFAULT_SIG_WIDTH_ANDROID;

        // variable
        eMIROLIX_VariableType m_eVariableType = eMIROLIX_VariableType.User;
        /// <summary>
        /// Starts at 0 for a new field, while _readNode_VariableOptions falls back to 1 when the
        /// startvalue attribute is missing.
        /// </summary>
        private int m_nVariableStartValue = 0;        
        private MIROLIX_Field_TP m_pVariableFieldSource = null;
        private bool m_bAutoNumber = false;
        private bool m_bAllowPCListUpdate = true; // allow pc update by default
        private int m_nVariableIncrementValue = 1;
        private string m_sVariableCustomSqlValue = "";

        // validators
        private string m_sValidationCustomErrorMsg = "";
        /// <summary>
        /// Created on first read of Validators. Only one validator per type is kept by addValidator
        /// and the Validation_ setters, which look entries up by their ValidationType.
        /// </summary>
        private List<MIROLIX_FieldValidator_TP> m_aValidators = null;
        private bool m_bValidation_GotoFieldOnErrorEnabled = true;
        /// <summary>
        /// A null here means "this field": Validation_GotoFieldOnError returns the field itself
        /// instead of null; the save-error target below works the same way.
        /// </summary>
        private MIROLIX_Field_TP m_pValidation_GotoFieldOnError = null;
        private bool m_bValidation_SaveErrorToFieldEnabled = false;
        private MIROLIX_Field_TP m_pValidation_SaveErrorToField = null;
        private string m_sValidationSoundFilename = "";
        /// <summary>
        /// Filled either by reading the file named through ValidationSoundFilenameWithPath or from
        /// the base64 validsound element in the session file; _xmlWriteValidSoundBytes writes it
        /// back as base64 so the sound travels inside the session file.
        /// </summary>
        private byte[] m_baSoundBytes = null;

        // calculated fields
        private MIROLIX_Field_TP_CalcOptions m_pCalcFieldOptions = null;

        // lookups
        protected MIROLIX_Field_TP_LookupOptions m_pLookupOptions = null;

        #endregion // member variables

        #region Events and Delegates
        /// <summary>
        /// Subscribed to this field's own PropertyChanged in the constructor. When DataType becomes
        /// Alpha or Date on a Calculated field whose operation is Divide, Multiply, Subtract or
        /// Modulus, it shows a message and sets the type back to Numeric. If that assignment raises
        /// the DataType notification again, Numeric fails the first test, so the handler does not
        /// repeat. Operations outside those four are left alone.
        /// </summary>
        private void _handlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("DataType", StringComparison.InvariantCultureIgnoreCase))
            {
                if (DataType == eMIROLIX_DataType.Alpha || DataType == eMIROLIX_DataType.Date)
                {
                    // Reading CalcFieldOptions here creates the calculation options on demand, so
                    // this check works even before any calculation settings have been loaded.
                    if (
                        CalcFieldOptions.Formula.Operation == eMIROLIX_CalcOperation.Divide
                     || CalcFieldOptions.Formula.Operation == eMIROLIX_CalcOperation.Multiply
                     || CalcFieldOptions.Formula.Operation == eMIROLIX_CalcOperation.Subtract
                     || CalcFieldOptions.Formula.Operation == eMIROLIX_CalcOperation.Modulus)
                    {
                        if (FieldType == eMIROLIX_FieldType.Calculated)
                        {
                            MessageBox.Show("The selected Calculated operation for this field must be a NUMERIC data type.");
                            DataType = eMIROLIX_DataType.Numeric;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hooked to the calculation options by the CalcFieldOptions getter. It applies the same
        /// arithmetic-needs-Numeric rule as _handlePropertyChanged when the operation changes, but
        /// silently and without checking the field type. Example: an Alpha field whose operation is
        /// switched to Multiply becomes Numeric.
        /// </summary>
        private void _handleCalcOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Operation", StringComparison.InvariantCultureIgnoreCase))
            {
                if (DataType == eMIROLIX_DataType.Alpha || DataType == eMIROLIX_DataType.Date)
                {
                    if (
                        CalcFieldOptions.Formula.Operation == eMIROLIX_CalcOperation.Divide
                     || CalcFieldOptions.Formula.Operation == eMIROLIX_CalcOperation.Multiply
                     || CalcFieldOptions.Formula.Operation == eMIROLIX_CalcOperation.Subtract
                     || CalcFieldOptions.Formula.Operation == eMIROLIX_CalcOperation.Modulus)
                    {
                        DataType = eMIROLIX_DataType.Numeric;
                    }
                }
            }
            // Every calculation-option change, not only Operation, is re-raised under the option's
            // own property name as if it were a property of this field, so bindings on the field
            // see it.
            FirePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Any add, remove or item change in the drop-down list is reported as a change of the
        /// DropDownListItems property; the radio-button handler below does the same for
        /// RadioButtonItems.
        /// </summary>
        protected void _handleListItemsChanged(object sender, ListChangedEventArgs e)
        {
            FirePropertyChanged("DropDownListItems");
        }

        protected void _handleRadioButtonListItemsChanged(object sender, ListChangedEventArgs e)
        {
            FirePropertyChanged("RadioButtonItems");
        }

        #endregion // events and delegates

        #region Constructors and Finalizers
        /// <summary>
        /// Event hookups happen here so every other constructor, which chains to this one, gets
        /// them. The goto field starts as the field itself and list filtering starts off.
        /// </summary>
        public MIROLIX_Field_TP()
        {
            // Setting the goto field to this field before anything else means GotoField is never
            // null afterwards; getHtml5FieldSettings reads GotoField.FieldIndex with no null
            // check.
            GotoField = this;
            FilterListOnField = this;
            FilterListData = false;

            // event handler for handling change of field type
            FieldTypeChanged += new FieldTypeChangedEventHandler(_handleFieldTypeChanged);
            // event handler to inform session container of field changes
            PropertyChanged += new PropertyChangedEventHandler(_handlePropertyChanged);

            return;
        }
        public MIROLIX_Field_TP(MIROLIX_Session_TP owner)
            : this()
        {
            // Session must be set before any XML is read, because the readers look up and create
            // other fields through it.
            Session = owner;
            return;
        }
        /// <summary>
        /// A negative index with an owner is replaced by the owner's current field count, placing
        /// the field after the existing ones; the name is one-based. Example: a session holding 3
        /// fields and nFieldIndex -1 gives FieldIndex 3 and Name "Field 4". Without an owner a
        /// negative index is kept, giving "Field 0" for -1.
        /// </summary>
        public MIROLIX_Field_TP(MIROLIX_Session_TP owner, int nFieldIndex)
            : this(owner)
        {
            FieldIndex = nFieldIndex;
            // see if we have parent object
            // if so, assign small index of none already specified
            if (nFieldIndex < 0 && owner != null)
                FieldIndex = owner.Fields.Count;
            // assign field name
            Name = String.Format(STR_FORMATTER_FIELDNAME, FieldIndex + 1);
        }
        /// <summary>
        /// Chaining to this(owner) sets Session and the event hookups before readXML runs, since
        /// reading the after-scan, drop-down and validation elements resolves other fields through
        /// the session.
        /// </summary>
        public MIROLIX_Field_TP(MIROLIX_Session_TP owner, XmlElement xmlNewField)
            : this(owner)
        {
            readXML(xmlNewField);
        }
        #endregion // Constructors and Finalizers

        #region Properties
        /// <summary>
        /// Display name to differentiate separate fields in the app interface.
        /// </summary>
        public string Comment
        {
            get { return m_sComment; }
            // Like most setters in this class, an equal value is ignored and raises no
            // notification, so bound controls and the session hear only about real changes.
            set
            {
                if (value != m_sComment)
                {
                    m_sComment = value;
                    FirePropertyChanged("Comment");
                }
            }
        }
        public eMIROLIX_VariableType VariableType
        {
            get { return m_eVariableType; }
            set
            {
                if (value != m_eVariableType)
                {
                    m_eVariableType = value;
                    FirePropertyChanged("VariableType");
                }
            }
        }
        public eMIROLIX_AutoFindMsgType AutoFindMsgType
        {
            get { return m_eAutoFindMsgType; }
            set
            {
                if (value != m_eAutoFindMsgType)
                {
                    m_eAutoFindMsgType = value;
                    FirePropertyChanged("AutoFindMsgType");
                }
            }
        }
        #region Type Bools
        /// <summary>
        /// Checks the stored FieldType; Both counts as calculated in IsCalculated, although
        /// _readXML turns a loaded Both into Calculated.
        /// </summary>
        public bool IsDropDown
        {
            get { return (FieldType == eMIROLIX_FieldType.DropDownList); }
        }
        public bool IsCalculated
        {
            get { return FieldType == eMIROLIX_FieldType.Calculated || FieldType == eMIROLIX_FieldType.Both; }
        }
        /// <summary>
        /// A lookup is not a field type: any field whose lookup options are enabled looks up.
        /// </summary>
        public bool IsLookup
        {
            get { return LookupEnabled; }
        }
        #endregion // type bools

        #region General properties ---------------
        /// <summary>
        /// If true, the field data cannot change from its default value and cannot be updated 
        /// by a scan.
        /// </summary>
        public bool ReadOnly
        {
            // getHtml5FieldSettings turns this into the HTML disabled attribute for radio buttons
            // and into data-readonly plus readonly for other field types.
            get { return m_bReadOnly; }
            set
            {
                if (value != m_bReadOnly)
                {
                    m_bReadOnly = value;
                    FirePropertyChanged("ReadOnly");
                }
            }
        }
        /// <summary>
        /// If false, this field will not appear on the data screen.
        /// </summary>
        public bool Visible
        {
            get { return m_bVisible; }
            set
            {
                if (value != m_bVisible)
                {
                    m_bVisible = value;
                    FirePropertyChanged("Visible");
                }
            }
        }
        /// <summary>
        /// Default value of field.
        /// </summary>
        public string DefaultValue
        {
            // Written as an attribute of the general element. For Date fields
            // getHtml5FieldSettings rewrites parts of it before emitting data-defaultvalue.
            get { return m_sDefaultValue; }
            set
            {
                if (value != m_sDefaultValue)
                {
                    m_sDefaultValue = value;
                    FirePropertyChanged("DefaultValue");
                }
            }
        }
        /// <summary>
        /// If true, a popup window will appear to allow the user to edit this field.
        /// </summary>
        public bool UsePopup
        {
            // Also forced to true by _handleFieldTypeChanged when the field becomes a digital
            // signature. For Date fields it makes the HTML input read-only and supplies a date
            // pattern when there is no default value.
            get { return m_bUsePopup; }
            set
            {
                if (value != m_bUsePopup)
                {
                    m_bUsePopup = value;
                    FirePropertyChanged("UsePopup");
                }
            }
        }
        /// <summary>
        /// Set to true by _readNode_LookupOptions when a lookup element with content is read, and
        /// checked by _writeLookupTypeOptions, which writes the lookup element only while this is
        /// true.
        /// </summary>
        public bool LookupEnabled
        {
            get { return m_bLookupEnabled; }
            set
            {
                if (value != m_bLookupEnabled)
                {
                    m_bLookupEnabled = value;
                    FirePropertyChanged("LookupEnabled");
                }
            }
        }
        #endregion // general

        #region After Scan Options ---------------
        /// <summary>
        /// If true, merely scanning the field will submit the data.
        /// </summary>
        public bool AutoSubmit
        {
            get { return m_bAutoSubmit; }
            set
            {
                if (value != m_bAutoSubmit)
                {
                    m_bAutoSubmit = value;
                    FirePropertyChanged("AutoSubmit");
                }
            }
        }
        /// <summary>
        /// If true, upon automatic submission of the data or a an "ENTER" keypress after data entry,
        /// the system will blank out the field and then advance to the next configured field.
        /// </summary>
        public bool ClearOnSubmit
        {
            get { return m_bClearOnSubmit; }
            set
            {
                if (value != m_bClearOnSubmit)
                {
                    m_bClearOnSubmit = value;
                    FirePropertyChanged("ClearOnSubmit");
                }
            }
        }
        /// <summary>
        /// Reflects whether the field shows up in the "flexi-grid" for all saved scans in the
        /// session.
        /// </summary>
        public bool ShowInGrid
        {
            // No value is stored for this property: it is derived from whether the session's grid
            // control holds a column for this FieldIndex, and is false when the field has no
            // session.
            get
            {
                bool bReturn = false;
                if (Session != null)
                    bReturn = (((MIROLIX_Session_TP)Session).GridControl.findColByFieldIndex(
                                    FieldIndex) != null);
                return bReturn;
            }
            // Unlike the getter, the setter expects Session to be set and to be a
            // MIROLIX_Session_TP. Because columns are found by FieldIndex, a field whose index
            // changes afterwards matches a different column.
            set
            {
                DataGridViewColumn col = ((MIROLIX_Session_TP)Session).GridControl.findColByFieldIndex(
                                    FieldIndex);

                // A notification is raised only when a column was actually added or removed, so
                // setting the current state again does nothing.
                if (value)
                {   // enable in grid
                    if (col == null)
                    {   // not in grid already
                        ((MIROLIX_Session_TP)Session).GridControl.addField(this);
                        FirePropertyChanged("ShowInGrid");
                    }
                }
                else
                {   // do not show in grid
                    if (col != null)
                    {   // remove from grid
                        ((MIROLIX_Session_TP)Session).GridControl.Columns_MIROLIX.Remove(col);
                        FirePropertyChanged("ShowInGrid");
                    }
                }
            }
        }
        /// <summary>
        /// A gridview column that represents this field contains a width property.  This property
        /// indicates what the width of this field will be if it appears in the grid.
        /// </summary>
        public int GridColumnWidth
        {
            // Saved as the colwidth attribute and read back with a fallback of
            // DEFAULT_GRIDCOL_WIDTH.
            get { return m_nGridColWidth; }
            set
            {
                if (value != m_nGridColWidth)
                {
                    m_nGridColWidth = value;
                    FirePropertyChanged("GridColumnWidth");
                }
            }
        }
        /// <summary>
        /// If true, the data in the field will always appear as read-only and any scanned
        /// tags will force the app to find a record in the session transaction table
        /// that has a value in this field that matches the incoming scan's data.
        /// </summary>
        public bool AutoFindOnScan
        {
            // When set, getHtml5FieldSettings emits data-autofind together with the numeric value
            // of AutoFindMsgType.
            get { return m_bAutoFindOnScan; }
            set
            {
                if (value != m_bAutoFindOnScan)
                {
                    m_bAutoFindOnScan = value;
                    FirePropertyChanged("AutoFindOnScan");
                }
            }
        }
        public bool AutoNumber
        {
            get { return m_bAutoNumber; }
            set
            {
                if (value != m_bAutoNumber)
                {
                    m_bAutoNumber = value;
                    FirePropertyChanged("AutoNumber");
                }
            }
        }
        /// <summary>
        /// Pointer to a field for which the cursor will move upon submission of data
        /// via a scan or keyboard 'ENT' key.
        /// </summary>
        public MIROLIX_Field_TP GotoField
        {
            // A null value is ignored, so the goto target can be changed but not cleared;
            // _xmlWriteAfterScan resets it to this field when the target is no longer part of the
            // session.
            get { return m_pGotoField; }
            set
            {
                if (value == null)
                    return;

                if (value != m_pGotoField)
                {
                    m_pGotoField = value;
                    FirePropertyChanged("GotoField");
                }
            }
        }
        /// <summary>
        /// Indicates whether the app software should execute an output instruction when
        /// submitting this field's data.
        /// </summary>
        public bool UpdateOnSubmit
        {
            get { return m_bUpdateOnSubmit; }
            set
            {
                if (value != m_bUpdateOnSubmit)
                {
                    m_bUpdateOnSubmit = value;
                    FirePropertyChanged("UpdateOnSubmit");
                }
            }
        }
        /// <summary>
        /// Indicates whether the app software should execute a "print label" instruction when
        /// submitting this field's data.
        /// </summary>
        public bool PrintOnSubmit
        {
            get { return m_bPrintOnSubmit; }
            set
            {
                if (value != m_bPrintOnSubmit)
                {
                    m_bPrintOnSubmit = value;
                    FirePropertyChanged("PrintOnSubmit");
                }
            }
        }
        /// <summary>
        /// If true, changes in this control will not cause the system to raise data changed events.
        /// </summary>
        public bool DisableDataChangedOnBlankData
        {
            // Emitted in the HTML as data-disableonchangewhenblank when true.
            get { return m_bDisableDataChangedOnBlank; }
            set
            {
                if (value != m_bDisableDataChangedOnBlank)
                {
                    m_bDisableDataChangedOnBlank = value;
                    FirePropertyChanged("DisableDataChangedOnBlankData");
                }
            }
        }
        /// <summary>
        /// Indicates whether a sound is played when the data in this field changes.
        /// </summary>
        public bool SoundOnDataChanged
        {
            get { return m_bSoundOnDataChanged; }
            set
            {
                if (value != m_bSoundOnDataChanged)
                {
                    m_bSoundOnDataChanged = value;
                    FirePropertyChanged("SoundOnDataChanged");
                }
            }
        }
        public string DataChangedSoundFileName
        {
            get { return m_sDataChangedSoundFileName; }
            set
            {
                if (value != m_sDataChangedSoundFileName)
                {
                    m_sDataChangedSoundFileName = value;
                    FirePropertyChanged("DataChangedSoundFileName");
                }
            }
        }
        /// <summary>
        /// A value of -1 disables the setting. getHtml5FieldSettings prefixes an enabled id with
        /// the session index, for example session 3 and control 12 give "03-12".
        /// </summary>
        public int OnDataChangedGotoControlId
        {
            get { return m_nOnDataChangedGotoControlId; }
            set
            {
                if (value != m_nOnDataChangedGotoControlId)
                {
                    m_nOnDataChangedGotoControlId = value;
                    FirePropertyChanged("OnDataChangedGotoControlId");
                }
            }
        }
        #endregion // after scan

        #region Type Options ----------------------

        #region DropDownList --------------------
        /// <summary>
        /// The list is created once on first read and never replaced, so its ListChanged
        /// subscription stays attached for the life of the field.
        /// </summary>
        public BindingList<MIROLIX_ListData_TP> DropDownListItems
        {
            get
            {
                if (m_aDropDownListItems == null)
                {
                    m_aDropDownListItems = new BindingList<MIROLIX_ListData_TP>();
                    m_aDropDownListItems.ListChanged += _handleListItemsChanged;
                }
                return m_aDropDownListItems;
            }
        }
        #endregion // dropdown

        #region RadioButton --------------------
        public BindingList<MIROLIX_ListData_TP> RadioButtonItems
        {
            get
            {
                if (m_aRadioButtonItems == null)
                {
                    m_aRadioButtonItems = new BindingList<MIROLIX_ListData_TP>();
                    m_aRadioButtonItems.ListChanged += _handleRadioButtonListItemsChanged;
                }
                return m_aRadioButtonItems;
            }
        }
        #endregion // radiobutton

        #region Blob ------------------------------
         /// <summary>
         /// Height of the signature/sketchpad control.  This property maps directly to the HTML "height" attribute for
         /// the sketchpad control and only affects the tablet's resolution for the sketchpad area.
         /// </summary>
        public int SignatureResolution_Height
        {
            // Saved as sig_height in the blob element and emitted as data-sig_height; the width
            // property works the same way with sig_width.
            get { return m_nSignatureResolution_Height; }
            set
            {
                if (value != m_nSignatureResolution_Height)
                {
                    m_nSignatureResolution_Height = value;
                    FirePropertyChanged("SignatureResolution_Height");
                }
            }
        }
        /// <summary>
        /// Width of the signature/sketchpad control.  This property maps directly to the HTML "width" attribute for
        /// the sketchpad control and only affects the tablet's resolution for the sketchpad area.
        /// </summary>
        public int SignatureResolution_Width
        {
            get { return m_nSignatureResolution_Width; }
            set
            {
                if (value != m_nSignatureResolution_Width)
                {
                    m_nSignatureResolution_Width = value;
                    FirePropertyChanged("SignatureResolution_Width");
                }
            }
        }
        #endregion // blob

        #region Dropdown ----------------------
        /// <summary>
        /// When the field is a drop-down list and not read-only, getHtml5FieldSettings marks the
        /// input read-only if this is true.
        /// </summary>
        public bool RestrictListItems
        {
            get { return m_bRestrictListItems; }
            set
            {
                if (value != m_bRestrictListItems)
                {
                    m_bRestrictListItems = value;
                    FirePropertyChanged("RestrictListItems");
                }
            }
        }
        public bool SortListItems
        {
            get { return m_bSortListItems; }
            set
            {
                if (value != m_bSortListItems)
                {
                    m_bSortListItems = value;
                    FirePropertyChanged("SortListItems");
                }
            }
        }
        public bool AllowPCListUpdate
        {
            get { return m_bAllowPCListUpdate; }
            set
            {
                m_bAllowPCListUpdate = true;   // always allow for now; not sure what use case would be to
                                          // not allow
            }
        }
        /// <summary>
        /// No separate flag is stored. Setting true when no filter field exists points the filter
        /// at this field; setting false drops the reference, so a previously chosen filter field is
        /// lost.
        /// </summary>
        public bool FilterListData
        {
            get { return m_pFilterListOnField != null; }
            set
            {
                if (value)
                {   // requesting true
                    if (m_pFilterListOnField == null)
                    {   // needs changed
                        m_pFilterListOnField = this;
                        FirePropertyChanged("FilterListData");
                    }
                }
                else
                {   // request false
                    if (m_pFilterListOnField != null)
                    {   // needs changed
                        m_pFilterListOnField = null;
                        FirePropertyChanged("FilterListData");
                    }
                }
            }
        }
        /// <summary>
        /// Ignored while FilterListData is false, so FilterListData must be turned on first, as
        /// _readNode_DropDownList does. Assigning null while filtering clears the shared reference
        /// and so turns FilterListData off, yet only the FilterListOnField notification is raised.
        /// </summary>
        public MIROLIX_Field_TP FilterListOnField
        {
            get { return m_pFilterListOnField; }
            set
            {
                if (FilterListData == false)
                    return;     // do not save filter field

                if (value != m_pFilterListOnField)
                {   // changed
                    m_pFilterListOnField = value;
                    FirePropertyChanged("FilterListOnField");
                }
            }
        }
        #endregion // dropdown

        #region Variables --------------
        /// <summary>
        /// Varibles starting value.
        /// </summary>
        public int VariableStartValue
        {
            // Written as startvalue and emitted as data-varstart.
            get { return m_nVariableStartValue; }
            set
            {
                if (value != m_nVariableStartValue)
                {
                    m_nVariableStartValue = value;
                    FirePropertyChanged("VariableStartValue");
                }
            }
        }
        /// <summary>
        /// Amount by which to increment or decrement a variable when incrementing/decrementing.
        /// </summary>
        public int VariableIncrementValue
        {
            get { return m_nVariableIncrementValue; }
            set
            {
                if (value != m_nVariableIncrementValue)
                {
                    m_nVariableIncrementValue = value;
                    FirePropertyChanged("VariableIncrementValue");
                }
            }
        }
        /// <summary>
        /// Sql to use as variable value.
        /// </summary>
        public string VariableCustomSqlValue
        {
            // Stored as plain text and written as is to both the sqlvalue attribute and
            // data-varsql.
            get { return m_sVariableCustomSqlValue; }
            set
            {
                if (value != m_sVariableCustomSqlValue)
                {
                    m_sVariableCustomSqlValue = value;
                    FirePropertyChanged("VariableCustomSqlValue");
                }
            }
        }
        /// <summary>
        /// Field used as the input source of the variable.
        /// </summary>
        public MIROLIX_Field_TP VariableFieldSource
        {
            // Written as inputsource only when set, and emitted as data-varsrc under the same
            // condition.
            get { return m_pVariableFieldSource; }
            set
            {
                if (value != m_pVariableFieldSource)
                {
                    m_pVariableFieldSource = value;
                    FirePropertyChanged("VariableFieldSource");
                }
            }
        }
        #endregion // variables

        #endregion // type options

        #region Validators ---------------------
        /// <summary>
        /// A plain List created on first read; adding or removing entries raises no notification,
        /// so the Validation_ setters fire their own after changing it.
        /// </summary>
        public List<MIROLIX_FieldValidator_TP> Validators
        {
            get
            {
                if (m_aValidators == null)
                    m_aValidators = new List<MIROLIX_FieldValidator_TP>();
                return m_aValidators;
            }
        }
        public bool ValidatorsExist
        {
            get { return Validators.Count > 0; }
        }
        /// <summary>
        /// The getter is true when at least one validator has the flag; the setter copies the value
        /// to all validators. With no validators the getter stays false, so setting true raises the
        /// notification but changes nothing.
        /// </summary>
        public bool Validation_ValidateImmediately
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidateImmediately)
                        return true;
                return false;
            }
            set
            {
                if (value != Validation_ValidateImmediately)
                {
                    foreach (MIROLIX_FieldValidator_TP val in Validators)
                        val.ValidateImmediately = value;
                    FirePropertyChanged("Validation_ValidateImmediately");
                }
            }
        }

        /// <summary>
        /// Reports true when any validator ignores blank data; the setter writes the value to every
        /// validator and always raises the notification, even if nothing changed.
        /// </summary>
        public bool Validation_IgnoreBlankData
        {
            get
            {
                bool bRet = false;
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.IgnoreBlankData)
                    {
                        bRet = true;
                        break;
                    }
                return bRet;
            }
            set
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    val.IgnoreBlankData = value;
                FirePropertyChanged("Validation_IgnoreBlankData");
            }
        }
        public bool Validation_DisplayError
        {
            get { return !Validation_SilentError; }
        }
        /// <summary>
        /// True if any validator is silent. Both this name and Validation_DisplayError are notified
        /// because the display flag is derived as its inverse.
        /// </summary>
        public bool Validation_SilentError
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.SilentError)
                        return true;
                return false;
            }
            set
            {
                if (value != Validation_SilentError)
                {
                    foreach (MIROLIX_FieldValidator_TP val in Validators)
                        val.SilentError = value;
                    FirePropertyChanged("Validation_SilentError");
                    FirePropertyChanged("Validation_DisplayError");
                }
            }
        }
        /// <summary>
        /// True if any validator submits on error; the setter copies the value to all validators
        /// and also notifies Validation_DisplayError.
        /// </summary>
        public bool Validation_SubmitOnError
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.SubmitOnError)
                        return true;
                return false;
            }
            set
            {
                if (value != Validation_SubmitOnError)
                {
                    foreach (MIROLIX_FieldValidator_TP val in Validators)
                        val.SubmitOnError = value;
                    FirePropertyChanged("Validation_SubmitOnError");
                    FirePropertyChanged("Validation_DisplayError");
                }
            }
        }
        public bool Validation_SoundOnError
        {
            get { return !Validation_NoSoundOnError; }
        }
        /// <summary>
        /// True if any validator suppresses the error sound; Validation_SoundOnError above is its
        /// inverse and is notified with it.
        /// </summary>
        public bool Validation_NoSoundOnError
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.NoSoundOnError)
                        return true;
                return false;
            }
            set
            {
                if (value != Validation_NoSoundOnError)
                {
                    foreach (MIROLIX_FieldValidator_TP val in Validators)
                        val.NoSoundOnError = value;
                    FirePropertyChanged("Validation_NoSoundOnError");
                    FirePropertyChanged("Validation_SoundOnError");
                }
            }
        }
        public byte[] SoundBytes
        {
            get { return m_baSoundBytes; }
        }
        /// <summary>
        /// Setting a new path loads the whole file into SoundBytes when it exists and clears
        /// SoundBytes otherwise. _readNode_ValidationList sets this first and then reads any
        /// embedded validsound element, so embedded bytes replace what was loaded from disk.
        /// </summary>
        public string ValidationSoundFilenameWithPath
        {
            get { return m_sValidationSoundFilename; }
            set
            {
                if (value != m_sValidationSoundFilename)
                {
                    m_sValidationSoundFilename = value;
                    if (File.Exists(m_sValidationSoundFilename))
                    {
                        // The buffer is sized from the file length and filled by one Read call;
                        // the finally block closes the stream even if reading throws.
                        FileStream fs = File.OpenRead(m_sValidationSoundFilename);
                        try
                        {
                            m_baSoundBytes = new byte[fs.Length];
                            fs.Read(m_baSoundBytes, 0, Convert.ToInt32(fs.Length));
                            fs.Close();
                        }
                        finally
                        {
                            if (fs != null)
                                fs.Close();
                        }
                    }
                    else
                        m_baSoundBytes = null;

                    // Both names are notified because the path-free name is derived from this
                    // value.
                    FirePropertyChanged("ValidationSoundFilenameWithPath");
                    FirePropertyChanged("ValidationSoundFilenameNoPath");
                }
            }
        }
        /// <summary>
        /// Path.GetFileName strips the folder. This name is what the validators element stores and
        /// what getHtml5FieldSettings emits; the reader adds the project files folder back in front
        /// of it.
        /// </summary>
        public string ValidationSoundFilenameNoPath
        {
            get { return Path.GetFileName(ValidationSoundFilenameWithPath); }
        }
        #region Validate is <blank>
        /// <summary>
        /// The getter reports whether a validator of this type exists. The setter removes it on
        /// false, leaves an existing one alone on true, and adds one on true when none exists.
        /// Removing inside the foreach is followed at once by return, so the loop never continues
        /// over the changed list.
        /// </summary>
        public bool Validation_UniqueInTable
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.UniqueInTable)
                        return true;
                return false;
            }
            set
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.UniqueInTable)
                    {
                        if (value == false)
                        {   // remove that guy as per user request
                            Validators.Remove(val);
                            FirePropertyChanged("Validation_UniqueInTable");
                        }
                        return; // all done
                    }
                if (value)
                {   // no validator of this type currently, so add it
                    Validators.Add(new MIROLIX_FieldValidator_TP(eMIROLIX_ValidationType.UniqueInTable, this));
                    FirePropertyChanged("Validation_UniqueInTable");
                }
            }
        }
        /// <summary>
        /// Same add-or-remove pattern as Validation_UniqueInTable, for the UniqueInRecord validator
        /// type.
        /// </summary>
        public bool Validation_UniqueInRecord
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.UniqueInRecord)
                        return true;
                return false;
            }
            set
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.UniqueInRecord)
                    {
                        if (value == false)
                        {   // remove that guy as per user request
                            Validators.Remove(val);
                            FirePropertyChanged("Validation_UniqueInRecord");
                        }
                        return; // all done
                    }
                if (value)
                {   // no validator of this type currently, so add it
                    Validators.Add(new MIROLIX_FieldValidator_TP(eMIROLIX_ValidationType.UniqueInRecord, this));
                    FirePropertyChanged("Validation_UniqueInRecord");
                }
            }
        }
        #endregion // validate unique
        #region Validate Length or Min/Max
        /// <summary>
        /// Returns the value of the first MinLen or MinValue validator, converted through its text
        /// to a double. A null value, a failed conversion or no such validator all give 0, so 0
        /// doubles as "no minimum".
        /// </summary>
        public double Validation_4x0_MinValueOrLen
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.MinLen
                    || val.ValidationType == eMIROLIX_ValidationType.MinValue)
                    {
                        try
                        {
                            double dRet = 0;
                            if (val.Value != null)
                                dRet = Convert.ToDouble(val.Value.ToString());
                            return dRet;
                        }
                        catch
                        {
                            return 0;
                        }
                    }
                return 0;
            }
            set
            {
                // Only the first matching validator is touched: a non-zero value overwrites it and
                // zero removes it, then the method returns. The per-validator try block skips a
                // validator whose check throws and moves to the next one.
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    try
                    {
                        if (val.ValidationType == eMIROLIX_ValidationType.MinLen
                        || val.ValidationType == eMIROLIX_ValidationType.MinValue)
                        {
                            if (value != 0)  // only allow non-zero values
                            {
                                val.Value = value; ;
                                FirePropertyChanged("Validation_4x0_MinValueOrLen");
                            }
                            else
                                // client is trying to delete validators, so remove it
                                if (val.ValidationType != eMIROLIX_ValidationType.Custom)
                                {
                                    Validators.Remove(val);
                                    FirePropertyChanged("Validation_4x0_MinValueOrLen");
                                }
                            return; // all done
                        }
                    }
                    catch { }
                {   // got here, so no validator exists
                    if (value != 0) // only allow non-zero values to create new validator
                    {
                        // The new validator's kind follows the current mode: MinValue if any
                        // MinValue or MaxValue validator exists, otherwise MinLen. Example: with a
                        // MaxValue of 100 present, setting 5 adds a MinValue of 5.
                        eMIROLIX_ValidationType eValType = eMIROLIX_ValidationType.MinLen;
                        if (Validation_4x0_UseMinMaxForValue)
                            eValType = eMIROLIX_ValidationType.MinValue;
                        MIROLIX_FieldValidator_TP validator = new MIROLIX_FieldValidator_TP(
                            eValType, this);
                        validator.Value = value;
                        Validators.Add(validator);
                        FirePropertyChanged("Validation_4x0_MinValueOrLen");
                    }
                }
            }
        }
        /// <summary>
        /// Values stored by the setter are boxed doubles, so the direct cast works. Any other boxed
        /// type, such as a string or an int, throws InvalidCastException and is converted through
        /// its text instead. No max validator gives 0.
        /// </summary>
        public double Validation_4x0_MaxValueOrLen
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.MaxLen
                    || val.ValidationType == eMIROLIX_ValidationType.MaxValue)
                    {
                        double dRet = 0;
                        try
                        {
                            if (val.Value != null)
                                dRet = (double)val.Value;
                        }
                        catch
                        {
                            if (val.Value != null)
                                dRet = Convert.ToDouble(val.Value.ToString());
                        }
                        return dRet;
                    }
                return 0;
            }
            // Mirrors the minimum setter: update or remove the first MaxLen or MaxValue validator,
            // or create one of the kind matching the current mode when the value is non-zero.
            set
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    try
                    {
                        if (val.ValidationType == eMIROLIX_ValidationType.MaxLen
                        || val.ValidationType == eMIROLIX_ValidationType.MaxValue)
                        {
                            if (value != 0)  // only allow non-zero values
                            {
                                val.Value = value; ;
                                FirePropertyChanged("Validation_4x0_MaxValueOrLen");
                            }
                            else
                                // client is trying to delete validators, so remove it
                                if (val.ValidationType != eMIROLIX_ValidationType.Custom)
                                {
                                    Validators.Remove(val);
                                    FirePropertyChanged("Validation_4x0_MaxValueOrLen");
                                }
                            return; // all done
                        }
                    }
                    catch { }
                {   // got here, so no validator exists
                    if (value != 0) // only allow non-zero values to create new validator
                    {
                        eMIROLIX_ValidationType eValType = eMIROLIX_ValidationType.MaxLen;
                        if (Validation_4x0_UseMinMaxForValue)
                            eValType = eMIROLIX_ValidationType.MaxValue;
                        MIROLIX_FieldValidator_TP validator = new MIROLIX_FieldValidator_TP(
                            eValType, this);
                        validator.Value = value;
                        Validators.Add(validator);
                        FirePropertyChanged("Validation_4x0_MaxValueOrLen");
                    }
                }
            }
        }
        /// <summary>
        /// Gives the number of decimals for the min/max editors: 2 when the limits are values, 0
        /// when they are lengths. It has no backing field and is notified by the
        /// Validation_4x0_UseMinMaxForValue setter.
        /// </summary>
        public int LengthValidationDecimalPlaces
        {
            get
            {
                if (Validation_4x0_UseMinMaxForValue)
                    return 2;
                return 0;
            }
        }
        /// <summary>
        /// The mode is not stored separately: it is true when any MinValue or MaxValue validator
        /// exists, so the types of the validators themselves carry the mode.
        /// </summary>
        public bool Validation_4x0_UseMinMaxForValue
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.MinValue
                    || val.ValidationType == eMIROLIX_ValidationType.MaxValue)
                        return true;
                return false;
            }
            // Switching modes retypes the existing min/max validators and keeps their numbers.
            // Example: MinLen 3 and MaxLen 10 with value true become MinValue 3 and MaxValue 10,
            // and switching back restores the length types.
            set
            {
                bool bFound = false;
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    switch (val.ValidationType)
                    {
                        case eMIROLIX_ValidationType.MinLen:
                            if (value == true)
                                val.ValidationType = eMIROLIX_ValidationType.MinValue;
                            bFound = true;
                            break;
                        case eMIROLIX_ValidationType.MaxLen:
                            if (value == true)
                                val.ValidationType = eMIROLIX_ValidationType.MaxValue;
                            bFound = true;
                            break;
                        case eMIROLIX_ValidationType.MinValue:
                            if (value == false)
                                val.ValidationType = eMIROLIX_ValidationType.MinLen;
                            bFound = true;
                            break;
                        case eMIROLIX_ValidationType.MaxValue:
                            if (value == false)
                                val.ValidationType = eMIROLIX_ValidationType.MaxLen;
                            bFound = true;
                            break;
                    }
                // With no min/max validator the mode could not be recorded, so a MinValue
                // validator with value 0 is added as a marker; its zero reads as no minimum and is
                // left out of the HTML.
                if (value == true && bFound == false)
                {   // looking for TRUE and no validator type found, so create one min/max type
                    MIROLIX_FieldValidator_TP validator = new MIROLIX_FieldValidator_TP(
                        eMIROLIX_ValidationType.MinValue, this);
                    validator.Value = 0;
                    Validators.Add(validator);
                }
                FirePropertyChanged("Validation_4x0_UseMinMaxForValue");
                FirePropertyChanged("LengthValidationDecimalPlaces");
            }
        }
        /// <summary>
        /// With no min/max validators this is true, so length limits are the default mode.
        /// </summary>
        public bool Validation_4x0_UseMinMaxForLength
        {
            get { return !Validation_4x0_UseMinMaxForValue; }
        }
        #endregion // 4.x validate length or min/max
        #region Validate is Barcode Type
        public bool Validation_UseBarcodeType
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.BarcodeType)
                        return true;
                return false;
            }
            // Same add-or-remove pattern as the other presence flags; a newly added barcode
            // validator starts with AllCodes as its value.
            set
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.BarcodeType)
                    {
                        if (value == false)
                        {   // remove that guy as per user request
                            Validators.Remove(val);
                            FirePropertyChanged("Validation_UseBarcodeType");
                        }
                        return; // all done
                    }
                if (value)
                {   // no validator of this type currently, so add it
                    MIROLIX_FieldValidator_TP val = new MIROLIX_FieldValidator_TP(
                        eMIROLIX_ValidationType.BarcodeType, this);
                    val.Value = (eMIROLIX_BarcodeType.AllCodes);
                    Validators.Add(val);
                    FirePropertyChanged("Validation_UseBarcodeType");
                }
            }
        }
        /// <summary>
        /// Casts the barcode validator's value to the enum, falling back to AllCodes when there is
        /// no barcode validator.
        /// </summary>
        public eMIROLIX_BarcodeType Validation_BarcodeType
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.BarcodeType)
                        return (eMIROLIX_BarcodeType)val.Value;
                return eMIROLIX_BarcodeType.AllCodes;
            }
            set
            {
                // Only an existing barcode validator receives the value; when no barcode validator
                // exists the value is not stored.
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.BarcodeType)
                    {
                        val.Value = value;
                        FirePropertyChanged("Validation_BarcodeType");
                        return;
                    }
                if (Validation_UseBarcodeType == false)
                    return; // only overwrite an existing validator, so don't create one
                MIROLIX_FieldValidator_TP newVal = new MIROLIX_FieldValidator_TP(
                    eMIROLIX_ValidationType.BarcodeType, this);
                newVal.Value = value;
                Validators.Add(newVal);
                FirePropertyChanged("Validation_BarcodeType");
            }
        }
        #endregion // barcode
        #region Validate Must Match Field in Session
        public bool Validation_UseMustMatch
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.MustMatchField)
                        return true;
                return false;
            }
            set
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.MustMatchField)
                    {
                        if (value == false)
                        {   // remove that guy as per user request
                            Validators.Remove(val);
                            FirePropertyChanged("Validation_UseMustMatch");
                        }
                        return; // all done
                    }
                // The new validator has no value, so Validation_MustMatchField returns null and
                // getHtml5FieldSettings emits field 0 until a field is chosen.
                if (value)
                {   // no validator of this type currently, so add it
                    Validators.Add(new MIROLIX_FieldValidator_TP(
                        eMIROLIX_ValidationType.MustMatchField, this));
                    FirePropertyChanged("Validation_UseMustMatch");
                }
            }
        }
        /// <summary>
        /// Returns the field held as the must-match validator's value, or null when there is no
        /// such validator or no field chosen yet.
        /// </summary>
        public MIROLIX_Field_TP Validation_MustMatchField
        {
            get
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.MustMatchField)
                        return (MIROLIX_Field_TP)val.Value;
                return null;
            }
            set
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.MustMatchField)
                    {
                        // Assigning null removes the must-match validator entirely, which also
                        // turns Validation_UseMustMatch off. Only an existing validator receives a
                        // new field; without one the value is not stored.
                        if (value == null)
                        {   // remove that guy as per user request
                            Validators.Remove(val);
                            FirePropertyChanged("Validation_MustMatchField");
                        }
                        else
                        {
                            if (value != val.Value as MIROLIX_Field_TP)
                            {
                                val.Value = value;
                                FirePropertyChanged("Validation_MustMatchField");
                            }
                        }
                        return; // all done
                    }
                if (Validation_UseMustMatch == false)
                    return; // only overwrite an existing validator, so don't create one
                if (value != null)
                {
                    MIROLIX_FieldValidator_TP newVal = new MIROLIX_FieldValidator_TP(
                        eMIROLIX_ValidationType.MustMatchField, this);
                    newVal.Value = value;
                    Validators.Add(newVal);
                    FirePropertyChanged("Validation_MustMatchField");
                }
            }
        }
        /// <summary>
        /// Defaults to Equal when there is no must-match validator. The setter has no break, so it
        /// updates every must-match validator and raises one notification per match, and none when
        /// there is none.
        /// </summary>
        public eMIROLIX_ValidationOperator Validation_MustMatchOperator
        {
            get
            {
                eMIROLIX_ValidationOperator eRet = eMIROLIX_ValidationOperator.Equal;
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.MustMatchField)
                    {
                        eRet = val.ValidationOperator;
                        break;
                    }
                return eRet;
            }
            set
            {
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == eMIROLIX_ValidationType.MustMatchField)
                    {
                        val.ValidationOperator = value ;
                        FirePropertyChanged("Validation_MustMatchOperator");
                     }
                return ;
            }
        }
        #endregion // validate must match
        #region Validation custom message
        /// <summary>
        /// Saved as validation_custommsg and emitted as data-valid-msg when not empty.
        /// </summary>
        public string Validation_CustomErrorMessage
        {
            get { return m_sValidationCustomErrorMsg; }
            set
            {
                if (value != m_sValidationCustomErrorMsg)
                {
                    m_sValidationCustomErrorMsg = value;
                    FirePropertyChanged("Validation_CustomErrorMessage");
                }
            }
        }
        #endregion // validation custom msg
        #region Validation move cursor on error
        /// <summary>
        /// Defaults to true. When false, getHtml5FieldSettings still emits data-valid-goto but with
        /// -1 in place of a field index.
        /// </summary>
        public bool Validation_UseGotoFieldOnError
        {
            get { return m_bValidation_GotoFieldOnErrorEnabled; }
            set
            {
                if (value != m_bValidation_GotoFieldOnErrorEnabled)
                {
                    m_bValidation_GotoFieldOnErrorEnabled = value;
                    FirePropertyChanged("Validation_UseGotoFieldOnError");
                }
            }
        }
        /// <summary>
        /// The setter accepts null, which puts the getter back to returning this field, so the
        /// getter never returns null and _xmlWriteValidators can read its FieldIndex directly.
        /// </summary>
        public MIROLIX_Field_TP Validation_GotoFieldOnError
        {
            get
            {
                MIROLIX_Field_TP vRet = this; // default to self whenever quote is not populated
                if (m_pValidation_GotoFieldOnError != null)
                    vRet = m_pValidation_GotoFieldOnError;
                return vRet;
            }
            set
            {
                if (value != m_pValidation_GotoFieldOnError)
                {
                    m_pValidation_GotoFieldOnError = value;
                    FirePropertyChanged("Validation_GotoFieldOnError");
                }
            }
        }
        #endregion // validation move cursor on error
        #region Validation save error message to field
        /// <summary>
        /// Written as validation_saveerrortofield_enabled; getHtml5FieldSettings emits
        /// data-valid-savetofield with the target's index only while this is true.
        /// </summary>
        public bool Validation_SaveErrorToFieldEnabled
        {
            get { return m_bValidation_SaveErrorToFieldEnabled; }
            set
            {
                if (value != m_bValidation_SaveErrorToFieldEnabled)
                {
                    m_bValidation_SaveErrorToFieldEnabled = value;
                    FirePropertyChanged("Validation_SaveErrorToFieldEnabled");
                }
            }
        }
        /// <summary>
        /// Same default-to-self rule as Validation_GotoFieldOnError: a null target reads back as
        /// this field.
        /// </summary>
        public MIROLIX_Field_TP Validation_SaveErrorToField
        {
            get
            {
                MIROLIX_Field_TP vRet = this; // default to self whenever quote is not populated
                if (m_pValidation_SaveErrorToField != null)
                    vRet = m_pValidation_SaveErrorToField;
                return vRet;
            }
            set
            {
                if (value != m_pValidation_SaveErrorToField)
                {
                    m_pValidation_SaveErrorToField = value;
                    FirePropertyChanged("Validation_SaveErrorToField");
                }
            }
        }
        #endregion // validation save error msg to field
        #endregion // validators

        #region Calc Options ---------------
        /// <summary>
        /// The getter builds missing options through the setter, which sets ParentField and raises
        /// the CalcFieldOptions notification, then the remove-then-add pair attaches
        /// _handleCalcOptionsChanged exactly once. Options assigned from outside through the setter
        /// are not subscribed by this class.
        /// </summary>
        public MIROLIX_Field_TP_CalcOptions CalcFieldOptions
        {
            get
            {
                if (m_pCalcFieldOptions == null)
                {
                    CalcFieldOptions = new MIROLIX_Field_TP_CalcOptions();
                    CalcFieldOptions.PropertyChanged -= _handleCalcOptionsChanged;
                    CalcFieldOptions.PropertyChanged += _handleCalcOptionsChanged;
                }
                return m_pCalcFieldOptions;
            }
            set
            {
                if (value != m_pCalcFieldOptions)
                {
                    m_pCalcFieldOptions = value;
                    m_pCalcFieldOptions.ParentField = this;
                    FirePropertyChanged("CalcFieldOptions");
                }
            }
        }
        /// <summary>
        /// Reads and writes the operation held in the options' formula; reading it creates the
        /// options if needed.
        /// </summary>
        public eMIROLIX_CalcOperation CalcFieldOperation
        {
            get { return CalcFieldOptions.Formula.Operation; }
            set
            {
                if (value != CalcFieldOptions.Formula.Operation)
                {
                    CalcFieldOptions.Formula.Operation = value;
                    FirePropertyChanged("CalcFieldOperation");
                }
            }
        }
        /// <summary>
        /// Emitted as data-deccount for calculated fields; CalcOptionFormatAsCurrency below
        /// controls whether data-currency is added.
        /// </summary>
        public int CalcOptionDecimalPlaces
        {
            get { return CalcFieldOptions.DecimalPlaceCount; }
            set
            {
                if (value != CalcFieldOptions.DecimalPlaceCount)
                {
                    CalcFieldOptions.DecimalPlaceCount = value;
                    FirePropertyChanged("CalcOptionDecimalPlaces");
                }
            }
        }
        public bool CalcOptionFormatAsCurrency
        {
            get { return CalcFieldOptions.DisplayCurrencySymbol; }
            set
            {
                if (value != CalcFieldOptions.DisplayCurrencySymbol)
                {
                    CalcFieldOptions.DisplayCurrencySymbol = value;
                    FirePropertyChanged("CalcOptionFormatAsCurrency");
                }
            }
        }
        #endregion // calc options

        #region Lookup Options -------------
        /// <summary>
        /// Virtual so derived fields can supply their own lookup options. The getter creates
        /// missing options with this field as parent and re-raises their changes under their own
        /// names through _handleLookupOptionsChanged.
        /// </summary>
        public virtual MIROLIX_Field_TP_LookupOptions LookupOptions
        {
            get
            {
                if (m_pLookupOptions == null)
                {
                    m_pLookupOptions = new MIROLIX_Field_TP_LookupOptions(this);
                    m_pLookupOptions.ParentField = this;
                    m_pLookupOptions.PropertyChanged -= _handleLookupOptionsChanged;
                    m_pLookupOptions.PropertyChanged += _handleLookupOptionsChanged;
                }
                return m_pLookupOptions;
            }
           set
            {
                if (value != m_pLookupOptions)
                {
                    m_pLookupOptions = value;
                    m_pLookupOptions.ParentField = this;
                    FirePropertyChanged("LookupOptions");
                }
            }
        }

        #endregion // lookup options

        #endregion // Properties

        #region Event Methods
        /// <summary>
        /// Subscribed in the constructor. It acts only when the sender is this field and the new
        /// type is DigitalSignature, turning on the popup editor; changing away from a signature
        /// leaves UsePopup as it is.
        /// </summary>
        private void _handleFieldTypeChanged(object pField, MIROLIX_Field_TP_EventArgs e)
        {
            if (pField as MIROLIX_Field_TP == this)
                if (e.Field.FieldType == eMIROLIX_FieldType.DigitalSignature)
                {
                    UsePopup = true;
                }

            return;
        }
        /// <summary>
        /// Lookup option changes reach listeners as changes of this field under the option's
        /// property name.
        /// </summary>
        private void _handleLookupOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            FirePropertyChanged(e.PropertyName);
        }
        #endregion // events

        #region Public Methods
        private void _setFieldDefaults()
        {
            Validation_4x0_UseMinMaxForValue = false;
        }
        /// <summary>
        /// Goes through DropDownListItems, so the list is created if needed and its ListChanged
        /// event raises the DropDownListItems notification.
        /// </summary>
        public void addListItem(MIROLIX_ListData_TP newListItem)
        {
            DropDownListItems.Add(newListItem);
            return;
        }
        public void addRadioButtonItem(MIROLIX_ListData_TP newListItem)
        {
            RadioButtonItems.Add(newListItem);
        }
        /// <summary>
        /// Replaces the first existing validator of the same type rather than adding a duplicate.
        /// Example: adding a MinLen when one exists removes the old MinLen first. The break is
        /// needed because the list is modified inside the foreach.
        /// </summary>
        public void addValidator(MIROLIX_FieldValidator_TP newValidator)
        {
            if (Validators.Count > 0)
                foreach (MIROLIX_FieldValidator_TP val in Validators)
                    if (val.ValidationType == newValidator.ValidationType)
                    {   // remove this one, since user wants to replace it
                        Validators.Remove(val);
                        break;
                    }
            Validators.Add(newValidator);
            return;
        }
        /// <summary>
        /// List.IndexOf gives -1 when the item is not in the radio-button list.
        /// </summary>
        public int getRadioButtonItemIndex(MIROLIX_ListData_TP pListItem)
        {
            int nIndex = 0;
            nIndex = RadioButtonItems.IndexOf(pListItem);
            return nIndex;
        }
        /// <summary>
        /// Compares display values case-insensitively with the invariant culture, skips null
        /// entries and returns the first match, or null when nothing matches.
        /// </summary>
        public MIROLIX_ListData_TP getRadioButtonItemByName(string sRadioItemDisplayName)
        {
            MIROLIX_ListData_TP bReturn = null;
            if (RadioButtonItems != null)
                foreach (MIROLIX_ListData_TP pListItem in RadioButtonItems)
                    if (pListItem != null)
                        if (pListItem.DisplayValue.Equals(sRadioItemDisplayName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            bReturn = pListItem;
                            break;
                        }
            return bReturn;
        }
        #endregion // public methods

        #region Protected/Virtual Methods
        /// <summary>
        /// ComboBox becomes Alpha and Both becomes Calculated; other types are left as they are.
        /// _readXML calls this right after reading the type, so loaded fields never keep those two
        /// types.
        /// </summary>
        private void _updateFieldType(eMIROLIX_FieldType eType)
        {
            switch (eType)
            {
                case eMIROLIX_FieldType.ComboBox:
                    FieldType = eMIROLIX_FieldType.Alpha;
                    break;
                case eMIROLIX_FieldType.Both:
                    FieldType = eMIROLIX_FieldType.Calculated;
                    break;
            }
        }
        /// <summary>
        /// Virtual wrappers let derived fields add their own content while reusing the protected
        /// _toXML and _readXML.
        /// </summary>
        public virtual void toXML(XmlWriter xmlDest)
        {
            _toXML(xmlDest);
        }
        public virtual void readXML(XmlNode xmlNode)
        {
            _readXML(xmlNode);
        }
        /// <summary>
        /// this method is for tracerPlus 4.0 reading of the XML session file
        /// </summary>
        /// <param name="xmlNode"></param>
        private void _readXML_v40(XmlNode xmlNode)
        {

        }

        /// <summary>
        /// Reads the attributes first, then dispatches child elements by name and ignores unknown
        /// ones. A missing name falls back to "Field" plus the one-based index without a space, for
        /// example index 4 gives "Field5", unlike the constructor's "Field 5". A lookup element is
        /// accepted here at field level, which is where _writeLookupTypeOptions writes it.
        /// </summary>
        protected void _readXML(XmlNode xmlFieldNode)
        {
            // get main attributes
            FieldIndex = MIROLIX_XmlHelper.AttributeAsInt(xmlFieldNode, XML_ATTRIB_INDEX, -1);
            Name = MIROLIX_XmlHelper.AttributeAsString(xmlFieldNode, XML_ATTRIB_NAME, String.Format("Field{0}", FieldIndex + 1));
            FieldType = (eMIROLIX_FieldType)MIROLIX_XmlHelper.AttributeAsEnum(xmlFieldNode, XML_ATTRIB_FIELDTYPE, typeof(eMIROLIX_FieldType),
                eMIROLIX_FieldType.Alpha);

            // If setting FieldType raised FieldTypeChanged and turned on UsePopup for a signature,
            // the usepopup attribute read later from the general element still decides the stored
            // value.
            _updateFieldType(FieldType);

            // iterate all values of the parent node
            foreach (XmlNode node in xmlFieldNode.ChildNodes)
            {
                if (node.Name.Equals(XML_ATTRIB_COMMENT))
                {
                    // The comment text is the element's first child node; an empty comment element
                    // leaves Comment unchanged.
                    if (node.FirstChild != null)
                        Comment = node.FirstChild.Value;
                }
                else if (node.Name.Equals(XML_ELE_GENERAL))
                    _readNode_General(node);
                else if (node.Name.Equals(XML_ELE_AFTERSCAN))
                    _readNode_AfterScan(node);
                else if (node.Name.Equals(XML_ELE_TYPEOPTIONS))
                    _readNode_TypeOptions(node);
                else if (node.Name.Equals(XML_ELE_VALIDATIONS))
                    _readNode_ValidationList(node);
                else if (node.Name.Equals(XML_ELE_LOOKUP))
                    _readNode_LookupOptions(node);
            }
        }
        private void _readNode_General(XmlNode node)
        {
            // DataType is read first. Because the general element is written before typeoptions,
            // the DataType check in _handlePropertyChanged runs against calculation options not
            // yet loaded from this field.
            DataType = (eMIROLIX_DataType)MIROLIX_XmlHelper.AttributeAsEnum(node, XML_ATTRIB_DATATYPE, typeof(eMIROLIX_DataType),
                            eMIROLIX_DataType.Alpha); 
            DefaultValue = MIROLIX_XmlHelper.AttributeAsString(node, XML_ATTRIB_DEFAULTVALUE, "");
            Visible = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_VISIBLE, true);
            ReadOnly = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_READONLY, false);
            UsePopup = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_USEPOPUP, false);
            IncludeInDataExport = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_INCLUDEINDATAEXPORT, true);
            GridColumnWidth = MIROLIX_XmlHelper.AttributeAsInt(node, XML_ATTRIB_GRIDCOLWIDTH, DEFAULT_GRIDCOL_WIDTH);
        }
        private void _readNode_AfterScan(XmlNode node)
        {
            // A goto index that points past the fields read so far gets a placeholder field from
            // Session.addField, so forward references resolve. A missing attribute gives -1, which
            // leaves the goto field as it is (null is ignored by the setter).
            int nIndex = MIROLIX_XmlHelper.AttributeAsInt(node, XML_ATTRIB_GOTOFIELD, -1);
            MIROLIX_Field_TP pF = null;
            // Unlike _readNode_ValidationList, this lookup expects Session to be set whenever a
            // goto index is present.
            if (nIndex >= 0)
            {
                pF = (MIROLIX_Field_TP)Session.getFieldByFieldIndex(nIndex);
                if (pF == null)
                    pF = (MIROLIX_Field_TP)Session.addField(nIndex);
            }
            GotoField = pF;
            // Fallback values match the field initializers, so a missing attribute gives the same
            // result as a new field.
            AutoSubmit = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_AUTOSUBMIT, false);
            ClearOnSubmit = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_CLEARONSUBMIT, true);
            AutoFindOnScan = (MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_AUTOFINDONSCAN, false));
            UpdateOnSubmit = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_UPDATEVALUE, false);
            PrintOnSubmit = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_PRINTONSUBMIT, false);
            AutoFindMsgType = (eMIROLIX_AutoFindMsgType)MIROLIX_XmlHelper.AttributeAsEnum(node, XML_ATTRIB_AUTOFINDMSGTYPE,
                                typeof(eMIROLIX_AutoFindMsgType), eMIROLIX_AutoFindMsgType.PromptUser);
            DisableDataChangedOnBlankData = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_DISABLEDATACHANGEDONBLANK, false);
            SoundOnDataChanged = MIROLIX_XmlHelper.AttributeAsBool(node, XML_ATTRIB_SOUNDONDATACHANGED, false);
            DataChangedSoundFileName = MIROLIX_XmlHelper.AttributeAsString(node, XML_ATTRIB_DATACHANGEDSOUNDFILENAME, "");
            OnDataChangedGotoControlId = MIROLIX_XmlHelper.AttributeAsInt(node, XML_ATTRIB_DATACHANGEDGOTOCTRLID, -1);
        }
        private void _readNode_TypeOptions(XmlNode node)
        {
            // The writer emits at most one child here, chosen by the field type; the reader
            // accepts any of them in any order.
            foreach (XmlNode nodeTypeOpts in node.ChildNodes)
            {
                if (nodeTypeOpts.Name.Equals(XML_ELE_DROPDOWN))
                    _readNode_DropDownList(nodeTypeOpts);
                else if (nodeTypeOpts.Name.Equals(XML_ELE_RADIOBUTTON))
                    _readNode_RadioButtonList(nodeTypeOpts);
                else if (nodeTypeOpts.Name.Equals(XML_ELE_VARIABLE))
                    _readNode_VariableOptions(nodeTypeOpts);
                else if (nodeTypeOpts.Name.Equals(XML_ELE_CALCULATION))
                    _readNode_Calculation(nodeTypeOpts);
                else if (nodeTypeOpts.Name.Equals(XML_ELE_LOOKUP))
                    _readNode_LookupOptions(nodeTypeOpts);
                else if (nodeTypeOpts.Name.Equals(XML_ELE_BLOB))
                    _readNode_BlobOptions(node);
            }
        }
        private void _readNode_ValidationList(XmlNode nodeValidators)
        {
            if (nodeValidators == null)
                return;

            // The sound file name is stored without a folder, so the project files folder is put
            // in front before loading; the file is read only if it exists there.
            Validation_CustomErrorMessage = MIROLIX_XmlHelper.AttributeAsString(nodeValidators,
                "validation_custommsg", "");
            string sFileName = MIROLIX_XmlHelper.AttributeAsString(nodeValidators,
                "validsoundfilename", "");
            string sCompleteFileName = MIROLIX_GenHelper.MakeDirEndInSlash(Session.Project.getPath_ProjectFilesSystem()) + sFileName;
            ValidationSoundFilenameWithPath = sCompleteFileName;
            Validation_UseGotoFieldOnError = MIROLIX_XmlHelper.AttributeAsBool(nodeValidators,
                "useerrorgoto", true);
            int nGotoFldIndex = MIROLIX_XmlHelper.AttributeAsInt(nodeValidators, "validation_onerrorgoto", -1);
            MIROLIX_Field_TP pFldGotoOnError = null;
            // A missing index leaves null, which the getter turns into this field; a forward
            // reference gets a field created through Session.addField, as for the goto field.
            if (Session != null && nGotoFldIndex >= 0)
            {
                pFldGotoOnError = (MIROLIX_Field_TP)Session.getFieldByFieldIndex(nGotoFldIndex);
                if (pFldGotoOnError == null)
                    pFldGotoOnError = (MIROLIX_Field_TP)Session.addField(nGotoFldIndex);
            }
            Validation_GotoFieldOnError = pFldGotoOnError;
            Validation_SaveErrorToFieldEnabled = MIROLIX_XmlHelper.AttributeAsBool(nodeValidators,
                "validation_saveerrortofield_enabled", false);
            int nSaveErrToFldIndex = MIROLIX_XmlHelper.AttributeAsInt(nodeValidators, "validation_saveerrortofieldindex", -1);
            MIROLIX_Field_TP pFldSaveErrToFld = null;
            if (Session != null && nSaveErrToFldIndex >= 0)
            {
                pFldSaveErrToFld = (MIROLIX_Field_TP)Session.getFieldByFieldIndex(nSaveErrToFldIndex);
                if (pFldSaveErrToFld == null)
                    pFldSaveErrToFld = (MIROLIX_Field_TP)Session.addField(nSaveErrToFldIndex);
            }
            Validation_SaveErrorToField = pFldSaveErrToFld;

            // A validsound child replaces the bytes just loaded from disk. Every other child
            // becomes a validator whose type attribute defaults to Custom; since addValidator
            // replaces same-type entries, two children of one type leave only the later one.
            foreach (XmlNode xmlNode in nodeValidators.ChildNodes)
                if (xmlNode.Name.Equals("validsound"))
                    _readValidSoundBytes(xmlNode);
                else
                {
                    eMIROLIX_ValidationType vt = (eMIROLIX_ValidationType)MIROLIX_XmlHelper.AttributeAsEnum(
                        xmlNode, "type", typeof(eMIROLIX_ValidationType),
                        eMIROLIX_ValidationType.Custom);
                    MIROLIX_FieldValidator_TP fv = new MIROLIX_FieldValidator_TP(vt, this);
                    addValidator(fv);   // must come first so that the field is identified
                    fv.readXML(xmlNode);
                }
        }
        /// <summary>
        /// Expects validsound, then a soundbytes element, then its text, the shape
        /// _xmlWriteValidSoundBytes writes, and decodes that base64 text into the sound bytes.
        /// </summary>
        protected void _readValidSoundBytes(XmlNode nodeSound)
        {
            if (nodeSound == null)
                return;
            if (nodeSound.Name.Equals("validsound"))
            {
                XmlNode firstChild = nodeSound.FirstChild; // skip comment if any
                if (firstChild == null)
                    return;
                string s = firstChild.FirstChild.Value;
                if (s != null)
                {
                    m_baSoundBytes = Convert.FromBase64String(s);
                }
            }
            return;
        }
        /// <summary>
        /// RestrictListItems and SortListItems fall back to false when absent; AllowPCListUpdate is
        /// set to true whatever the file says.
        /// </summary>
        private void _readNode_DropDownList(XmlNode nodeDropList)
        {
            if (nodeDropList == null)
                return;
            RestrictListItems = MIROLIX_XmlHelper.AttributeAsBool(nodeDropList,
                XML_ATTRIB_RESTRICTTOLISTITEM, false);
            AllowPCListUpdate = true;
            SortListItems = MIROLIX_XmlHelper.AttributeAsBool(nodeDropList,
                XML_ATTRIB_SORTLIST, false);
            int nFilterFldIndex = MIROLIX_XmlHelper.AttributeAsInt(nodeDropList, XML_ATTRIB_FILTERONFIELD, -1);
            MIROLIX_Field_TP pFldFilter;
            if (nFilterFldIndex >= 0)
            {
                pFldFilter = (MIROLIX_Field_TP)Session.getFieldByFieldIndex(nFilterFldIndex);
                if (pFldFilter == null)
                    pFldFilter = (MIROLIX_Field_TP)Session.addField(nFilterFldIndex);
                // FilterListData must be turned on before FilterListOnField is assigned, because
                // that setter ignores values while filtering is off.
                FilterListData = true;
                FilterListOnField = pFldFilter;
            }
            // now read the items
            XmlNode nodeItems = nodeDropList.FirstChild;
            if (nodeItems == null)
                return; // no item children exit
            // Items are read from the first child, the items element the writer puts there. Each
            // item is added before it reads its own XML, so the ListChanged notification fires for
            // every item.
            foreach (XmlNode nodeItem in nodeItems.ChildNodes)
            {
                MIROLIX_ListData_TP pItem = new MIROLIX_ListData_TP();
                addListItem(pItem);
                pItem.readXML(nodeItem);
            }
        }
        private void _readNode_RadioButtonList(XmlNode nodeRadioButtonList)
        {
            if (nodeRadioButtonList == null)
                return;
            // now read the items
            XmlNode nodeItems = nodeRadioButtonList.FirstChild;
            if (nodeItems == null)
                return; // no item children exit
            // Same items layout as the drop-down list, added to the radio-button list instead.
            foreach (XmlNode nodeItem in nodeItems.ChildNodes)
            {
                MIROLIX_ListData_TP pItem = new MIROLIX_ListData_TP();
                addRadioButtonItem(pItem);
                pItem.readXML(nodeItem);
            }
        }
        private void _readNode_VariableOptions(XmlNode nodeVar)
        {
            if (nodeVar == null)
                return;
            VariableType = (eMIROLIX_VariableType)MIROLIX_XmlHelper.AttributeAsEnum(
                    nodeVar, XML_ATTRIB_VARTYPE,
                    typeof(eMIROLIX_VariableType), eMIROLIX_VariableType.User);
            // A missing start value falls back to 1 here, while a new field starts at 0.
            VariableStartValue = MIROLIX_XmlHelper.AttributeAsInt(nodeVar, XML_ATTRIB_VARSTARTVAL, 1);
            VariableIncrementValue = MIROLIX_XmlHelper.AttributeAsInt(nodeVar, XML_ATTRIB_VARINCVAL, 1);
            VariableCustomSqlValue = MIROLIX_XmlHelper.AttributeAsString(nodeVar, XML_ATTRIB_VARSQLVAL, "");
            // The source is written only when one is set, so a missing attribute leaves it unset.
            int nVarSrcFldIndex = MIROLIX_XmlHelper.AttributeAsInt(nodeVar, XML_ATTRIB_VARINPUTSOURCE, -1);
            if (nVarSrcFldIndex >= 0)
                VariableFieldSource = (MIROLIX_Field_TP)Session.addField(nVarSrcFldIndex);

        }
        /// <summary>
        /// Reads the first child when it is a blob element, falling back to the Android defaults
        /// for missing attributes.
        /// </summary>
        private void _readNode_BlobOptions(XmlNode node)
        {
            if (node == null)
                return;

            if (node.FirstChild != null)
            {
                if (node.FirstChild.Name.Equals(XML_ELE_BLOB))
                {
                    SignatureResolution_Height = MIROLIX_XmlHelper.AttributeAsInt(node.FirstChild,
                            XML_ATTRIB_SIGPAD_HEIGHT, INT_DEFAULT_SIG_HEIGHT_ANDROID);
                    SignatureResolution_Width = MIROLIX_XmlHelper.AttributeAsInt(node.FirstChild,
                            XML_ATTRIB_SIGPAD_WIDTH, INT_DEFAULT_SIG_WIDTH_ANDROID);
                }
            }
        }
        private void _readNode_Calculation(XmlNode typeNode)
        {
            if (typeNode == null)
                return;

            // Reading CalcFieldOptions creates the options, with the change handler attached,
            // before they load their own settings.
            CalcFieldOptions.fromXML(typeNode);
        }
        protected void _readNode_LookupOptions(XmlNode typeNode)
        {
            if (typeNode == null)
                return;

            // Lookup is enabled only after options were read from a first child, so an empty
            // lookup element leaves the field without a lookup.
            XmlNode luNode = typeNode.FirstChild;
            if (luNode == null)
                return;

            LookupOptions.fromXML(luNode);
            LookupEnabled = true;
        }
        /// <summary>
        /// Writes the header, then the general, after-scan, type-option, validator and lookup
        /// sections, and closes the field element opened by _xmlWriteHeader. The raw line breaks
        /// only lay out the text. The section names match what _readXML dispatches on.
        /// </summary>
        protected void _toXML(XmlWriter xmlDest)
        {
            _xmlWriteHeader(xmlDest);
            xmlDest.WriteRaw("\r\n");

            _xmlWriteGeneral(xmlDest);
            xmlDest.WriteRaw("\r\n");
            _xmlWriteAfterScan(xmlDest);
            xmlDest.WriteRaw("\r\n");
            _xmlWriteTypeOptions(xmlDest);
            xmlDest.WriteRaw("\r\n");
            _xmlWriteValidators(xmlDest);
            xmlDest.WriteRaw("\r\n");
            _writeLookupTypeOptions(xmlDest);
            xmlDest.WriteRaw("\r\n");

            xmlDest.WriteEndElement();      // terminate the field element
        }
        /// <summary>
        /// Opens the field element and leaves it open for the sections that follow; the name is
        /// trimmed before writing.
        /// </summary>
        private void _xmlWriteHeader(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_ELE_FIELD);
            xmlDest.WriteAttributeString(XML_ATTRIB_INDEX, FieldIndex.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_NAME, Name.Trim());
            xmlDest.WriteAttributeString(XML_ATTRIB_FIELDTYPE, FieldType.ToString());
            xmlDest.WriteRaw("\r\n");
            xmlDest.WriteElementString(XML_ATTRIB_COMMENT, Comment);
        }
        /// <summary>
        /// Booleans are written through ToString as True or False. XmlWriter writes a null
        /// DefaultValue as an empty attribute value.
        /// </summary>
        private void _xmlWriteGeneral(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_ELE_GENERAL);
            xmlDest.WriteAttributeString(XML_ATTRIB_DATATYPE, DataType.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_DEFAULTVALUE, DefaultValue);
            xmlDest.WriteAttributeString(XML_ATTRIB_VISIBLE, Visible.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_READONLY, ReadOnly.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_USEPOPUP, UsePopup.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_INCLUDEINDATAEXPORT,
                                         IncludeInDataExport.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_GRIDCOLWIDTH, GridColumnWidth.ToString());
            xmlDest.WriteEndElement();
        }
        /// <summary>
        /// Saving can change the field: if the goto target is no longer in the session, or the
        /// check throws, GotoField is reset to this field and this field's own index is written.
        /// </summary>
        private void _xmlWriteAfterScan(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_ELE_AFTERSCAN);
            try
            {
                if (Session.doesFieldExistInSession(GotoField))
                    xmlDest.WriteAttributeString(XML_ATTRIB_GOTOFIELD, GotoField.FieldIndex.ToString());
                else
                {
                    GotoField = this;   // set it to self, because it doesn't exist in session
                    xmlDest.WriteAttributeString(XML_ATTRIB_GOTOFIELD, FieldIndex.ToString());
                }
            }
            catch
            {   // because it might not exist, no error on others
                GotoField = this;   // set it to self, because it doesn't exist in session
                xmlDest.WriteAttributeString(XML_ATTRIB_GOTOFIELD, FieldIndex.ToString());
            }
            xmlDest.WriteAttributeString(XML_ATTRIB_AUTOSUBMIT, AutoSubmit.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_CLEARONSUBMIT, ClearOnSubmit.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_AUTOFINDONSCAN, AutoFindOnScan.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_UPDATEVALUE, UpdateOnSubmit.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_PRINTONSUBMIT, PrintOnSubmit.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_AUTOFINDMSGTYPE,
                (AutoFindMsgType).ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_DISABLEDATACHANGEDONBLANK,
                DisableDataChangedOnBlankData.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_SOUNDONDATACHANGED,
                SoundOnDataChanged.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_DATACHANGEDSOUNDFILENAME, DataChangedSoundFileName);
            xmlDest.WriteAttributeString(XML_ATTRIB_DATACHANGEDGOTOCTRLID,
                OnDataChangedGotoControlId.ToString());
            xmlDest.WriteEndElement();

        }
        /// <summary>
        /// Only drop-down, radio-button, variable, calculated and signature fields write content;
        /// other types produce an empty typeoptions element. Lookup settings are written
        /// separately, at field level.
        /// </summary>
        private void _xmlWriteTypeOptions(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_ELE_TYPEOPTIONS);

            switch (m_eFieldType)
            {
                case eMIROLIX_FieldType.DropDownList:
                    _xmlWriteDropListTypeOptions(xmlDest);
                    break;
                case eMIROLIX_FieldType.RadioButton:
                    _xmlWriteRadioButtonTypeOptions(xmlDest);
                    break;
                case eMIROLIX_FieldType.Variable:
                    _xmlWriteVariableTypeOptions(xmlDest);
                    break;
                case eMIROLIX_FieldType.Calculated:
                    _writeCalculationTypeOptions(xmlDest);
                    break;
                case eMIROLIX_FieldType.DigitalSignature:
                    {
                        _xmlWriteBlobTypeOptions(xmlDest);
                        break;
                    }
                default:
                    break;
            }

            xmlDest.WriteEndElement();
        }
        /// <summary>
        /// The goto-on-error and save-error targets read back as this field when unset, so their
        /// indexes are written as this field's own index and the setting reloads as an explicit
        /// self reference.
        /// </summary>
        private void _xmlWriteValidators(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_ELE_VALIDATIONS);  // start validators node

            xmlDest.WriteAttributeString("validation_custommsg",
                                         Validation_CustomErrorMessage);
            xmlDest.WriteAttributeString("useerrorgoto",
                                         Validation_UseGotoFieldOnError.ToString());
            xmlDest.WriteAttributeString("validation_onerrorgoto",
                                         Validation_GotoFieldOnError.FieldIndex.ToString());
            xmlDest.WriteAttributeString("validsoundfilename",
                                         ValidationSoundFilenameNoPath);
            xmlDest.WriteAttributeString("validation_saveerrortofield_enabled",
                                         Validation_SaveErrorToFieldEnabled.ToString());
            int nFldIndex = -1;
            if (Validation_SaveErrorToField != null)
                nFldIndex = Validation_SaveErrorToField.FieldIndex;
            xmlDest.WriteAttributeString("validation_saveerrortofieldindex",
                                         nFldIndex.ToString());

            // The sound is embedded here as well as referred to by file name, so the bytes come
            // back even when the file is missing from the project folder.
            _xmlWriteValidSoundBytes(xmlDest);
            xmlDest.WriteRaw("\r\n");

            xmlDest.WriteRaw("\r\n");

            foreach (MIROLIX_FieldValidator_TP validator in Validators)
            {
                validator.toXML(xmlDest);
                xmlDest.WriteRaw("\r\n");
            }

            xmlDest.WriteEndElement();                      // end validators node
        }
        /// <summary>
        /// Writes nothing when there are no sound bytes or the array is empty.
        /// </summary>
        private void _xmlWriteValidSoundBytes(XmlWriter xmlDest)
        {
            if (m_baSoundBytes != null && m_baSoundBytes.Length > 0)
            {
                xmlDest.WriteRaw("\r\n");
                xmlDest.WriteStartElement("validsound");
                string s = Convert.ToBase64String(m_baSoundBytes);
                xmlDest.WriteElementString("soundbytes", s);
                xmlDest.WriteRaw("\r\n");
                xmlDest.WriteEndElement();
            }
            return;
        }
        /// <summary>
        /// Writes the sound bytes into the project files folder under the stored file name, without
        /// its path. It returns quietly when there are no bytes, no session or no project;
        /// File.Create overwrites an existing file of that name.
        /// </summary>
        private void _writeCustomSoundFileToPath()
        {
            if (m_baSoundBytes == null)
                return;
            if (m_baSoundBytes.Length <= 0)
                return;
            if (Session == null)
                return;
            if (Session.Project == null)
                return;

            FileStream fs = null;
            try
            {
                string sTargetFileName = MIROLIX_GenHelper.MakeDirEndInSlash(Session.Project.getPath_ProjectFilesSystem()) + ValidationSoundFilenameNoPath;
                fs = File.Create(sTargetFileName, m_baSoundBytes.Length);
                fs.Write(m_baSoundBytes, 0, m_baSoundBytes.Length);
                fs.Close();
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return;
        }
        private void _xmlWriteDropListTypeOptions(XmlWriter xmlDest)
        {
            xmlDest.WriteRaw("\r\n");
            xmlDest.WriteStartElement(XML_ELE_DROPDOWN);
            xmlDest.WriteAttributeString(XML_ATTRIB_RESTRICTTOLISTITEM,
                RestrictListItems.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_ALLOWPCUPDATE,
                AllowPCListUpdate.ToString());
            // The filteronfield attribute is written only while filtering is on. The reader treats
            // its presence as turning filtering on.
            if (FilterListData)
            {
                try
                {
                    xmlDest.WriteAttributeString(XML_ATTRIB_FILTERONFIELD,
                        FilterListOnField.FieldIndex.ToString());
                }
                catch
                {   // because it might not be there
                    xmlDest.WriteAttributeString(XML_ATTRIB_FILTERONFIELD,
                        FieldIndex.ToString());
                }
            }
            xmlDest.WriteAttributeString(XML_ATTRIB_SORTLIST,
                SortListItems.ToString());
            // The items element has to be the first child of the dropdown element, because
            // _readNode_DropDownList reads items from FirstChild.
            _writeDropDownListItemsToXML(xmlDest);
            xmlDest.WriteEndElement();
        }
        private void _writeDropDownListItemsToXML(XmlWriter xmlDest)
        {
            xmlDest.WriteRaw("\r\n");
            xmlDest.WriteStartElement("items");
            xmlDest.WriteRaw("\r\n");
            foreach (MIROLIX_ListData_TP listitem in DropDownListItems)
            {
                listitem.toXML(xmlDest);
                xmlDest.WriteRaw("\r\n");
            }
            xmlDest.WriteEndElement();
        }
        private void _xmlWriteRadioButtonTypeOptions(XmlWriter xmlDest)
        {
            xmlDest.WriteRaw("\r\n");
            xmlDest.WriteStartElement(XML_ELE_RADIOBUTTON);
            // Radio-button items use the same items layout as the drop-down list.
            _writeRadioButtonItemsToXML(xmlDest);
            xmlDest.WriteEndElement();
        }
        private void _writeRadioButtonItemsToXML(XmlWriter xmlDest)
        {
            xmlDest.WriteRaw("\r\n");
            xmlDest.WriteStartElement("items");
            xmlDest.WriteRaw("\r\n");
            foreach (MIROLIX_ListData_TP listitem in RadioButtonItems)
            {
                listitem.toXML(xmlDest);
                xmlDest.WriteRaw("\r\n");
            }
            xmlDest.WriteEndElement();
        }
        private void _xmlWriteVariableTypeOptions(XmlWriter xmlDest)
        {
            xmlDest.WriteRaw("\r\n");
            xmlDest.WriteStartElement(XML_ELE_VARIABLE);
            xmlDest.WriteAttributeString(XML_ATTRIB_VARTYPE,
                                         VariableType.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_VARSTARTVAL,
                                         VariableStartValue.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_VARINCVAL,
                                         VariableIncrementValue.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_VARSQLVAL,
                                         VariableCustomSqlValue);
            // The input-source index is written only when a source field is set; the reader leaves
            // the source unset when the attribute is missing.
            if (VariableFieldSource != null)
            xmlDest.WriteAttributeString(XML_ATTRIB_VARINPUTSOURCE,
                                         VariableFieldSource.FieldIndex.ToString());
            xmlDest.WriteEndElement();
        }
        private void _xmlWriteBlobTypeOptions(XmlWriter xmlDest)
        {
            xmlDest.WriteRaw("\r\n");
            xmlDest.WriteStartElement(XML_ELE_BLOB);
            xmlDest.WriteAttributeString(XML_ATTRIB_SIGPAD_HEIGHT,
                                         SignatureResolution_Height.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_SIGPAD_WIDTH,
                                         SignatureResolution_Width.ToString());
            xmlDest.WriteEndElement();
        }
        private void _writeCalculationTypeOptions(XmlWriter xmlDest)
        {
            // The calculation options write their own content inside this element, and
            // _readNode_Calculation passes the element to fromXML.
            xmlDest.WriteStartElement(XML_ELE_CALCULATION);
            CalcFieldOptions.toXML(xmlDest);
            xmlDest.WriteEndElement();
        }
        protected void _writeLookupTypeOptions(XmlWriter xmlDest)
        {
            // The lookup element is written at field level, not inside typeoptions; _readXML
            // accepts it in either place.
            if (LookupEnabled == false)
                return;

            xmlDest.WriteStartElement(XML_ELE_LOOKUP);
            LookupOptions.toXML(xmlDest);
            xmlDest.WriteEndElement();
        }
        #endregion // Protected?Virtual Methods

        #region Javascript Methods
        /// <summary>
        /// Builds a string of HTML attributes for one input. Every piece starts with a space or is
        /// empty, and the pieces are joined in a fixed order at the end. Most flags appear only
        /// when set, as value 1. Bool GetHashCode gives 1 for true and 0 for false, and on an
        /// int-backed enum it gives its numeric value, which is how some flags and enums become
        /// numbers.
        /// </summary>
        public string getHtml5FieldSettings(string sHtmlId)
        {
            string sInput = "";
            string sAttDefVal = "";
            string sDefVal;
            // For Date fields the literal sequences '''M''' and '''m''' in the default value are
            // replaced by t before it is emitted; other data types emit the default value
            // unchanged.
            if (DefaultValue != null && DefaultValue.Length>0)
            {
                sAttDefVal = " data-defaultvalue=\"" + DefaultValue + "\"";
                if (DataType == eMIROLIX_DataType.Date)
                {
                    sDefVal = DefaultValue;
                    sDefVal = DefaultValue.Replace("'''M'''", "t");
                    sDefVal = sDefVal.Replace("'''m'''", "t");
                    sAttDefVal = " data-defaultvalue=\"" + sDefVal + "\"";
                }
            }
            else if (DefaultValue == null || DefaultValue.Length == 0)
                if (DataType == eMIROLIX_DataType.Date)
                    if (UsePopup)
                    {
                        // A Date field with a popup and no default value gets the .NET pattern
                        // M/d/yyyy h:mm:ss tt as its default.
                        sAttDefVal = " data-defaultvalue=\"M/d/yyyy h:mm:ss tt\"";
                    }
            string sDisplayName = " data-displayname=\"" + Name + "\"";
            string sFieldIndex = " data-fieldindex=\"" + (int)FieldIndex + "\"";
            string sFieldType = " data-fieldtype=\"" + FieldType.ToString() + "\"";
            string sDataType = " data-datatype=\"" + DataType.ToString() + "\"";
            // Relies on GotoField being non-null, which the constructor and the null-ignoring
            // setter ensure.
            string sGotoField = " data-gotofield=\"" + (int)GotoField.FieldIndex + "\"";
            string sFldDispGrid = "";
            // Queries the session grid through the ShowInGrid getter, so the attribute reflects
            // whether a grid column exists right now.
            if (ShowInGrid)
                sFldDispGrid = " data-showingrid=\"1\"";
            string sUsePopup = "";
            if (DataType == eMIROLIX_DataType.Date)
                sUsePopup = " data-usepopup=\"" + UsePopup.GetHashCode() + "\"";
            string sClearOnSub = "";
            if (ClearOnSubmit == false)
                sClearOnSub = " data-cos=\"0\"";
            string sAutoSub = "";
            if (AutoSubmit)
                sAutoSub = " data-autosubmit=\"1\"";
            string sReadOnly = "";
            // The Date-with-popup readonly is replaced, not extended, by the ReadOnly or
            // restricted-list branches, and a signature field later overwrites it with plain
            // readonly. Example: a read-only Date popup field gives data-readonly="1" readonly.
            if (DataType == eMIROLIX_DataType.Date && UsePopup)
                sReadOnly += " readonly";
            if (ReadOnly)
            {
                if (FieldType != eMIROLIX_FieldType.RadioButton)
                {
                    sReadOnly = " data-readonly=\"1\"";
                    sReadOnly += " readonly";
                }
                else
                {
                    sReadOnly = " disabled";
                }
            }
            else if (RestrictListItems && FieldType == eMIROLIX_FieldType.DropDownList)
            {
                sReadOnly = " data-readonly=\"1\"";
                sReadOnly += " readonly";
            }
            string sAutoFind = "";
            if (AutoFindOnScan)
            {
                sAutoFind = " data-autofind=\"1\"";
                sAutoFind += " data-autofindmsg=\"" +
                    ((int)AutoFindMsgType).GetHashCode() + "\"";
            }
            string sUpdateField = "";
            if (UpdateOnSubmit)
            {
                sUpdateField = " data-updatevalue=\"1\"";
            }
            string scmdLU = "";
            // Lookup attributes are emitted only when a trigger field and a source session are set
            // as well as LookupEnabled. Relations are numbered from 0 as local,remote index pairs;
            // for example two relations 2 to 5 and 3 to 7 give data-lurel-0="2,5" and
            // data-lurel-1="3,7".
            if (LookupEnabled && LookupOptions != null && LookupOptions.TriggerField != null && LookupOptions.SourceSession != null)
            {
                scmdLU = " data-luenabled=\"1\"";
                scmdLU += " data-lutrigger=\"" + LookupOptions.TriggerField.FieldIndex + "\"";
                scmdLU += " data-lusessionindex=\"" + LookupOptions.SourceSession.SessionIndex + "\"";
                if (LookupOptions.SourceField != null)
                    scmdLU += " data-lufieldindex=\"" + LookupOptions.SourceField.FieldIndex + "\"";
                scmdLU += " data-lunotfound=\"" + LookupOptions.NotFoundMessage + "\"";
                scmdLU += " data-lustaticfound=\"" + LookupOptions.StaticFoundString + "\"";
                scmdLU += " data-luupdatesrc=\"" + LookupOptions.UpdateSource.GetHashCode() + "\"";
                scmdLU += " data-luappndifnotfound=\"" + LookupOptions.AppendIfNotFound.GetHashCode() + "\"";
                scmdLU += " data-type=\"" + LookupOptions.JoinFilterType.GetHashCode() + "\"";
                // iterate joins
                int i = 0;
                foreach (MIROLIX_Field_TP_LookupRelation rel in LookupOptions.Relations)
                {
                    scmdLU += " data-lurel-" + i + "=\""
                        + rel.LocalField.FieldIndex + ","
                        + rel.RemoteField.FieldIndex + "\"";
                    i++;
                }
            }
            string sCalcOptions = "";
            int nOpParamIndex = 1;
            if (FieldType == eMIROLIX_FieldType.Calculated)
            {
                // The operation name is upper-cased. LEFT, MID and RIGHT emit their parse start
                // and stop settings with delimiter types as numbers, plus the source field as
                // f(index).
                sCalcOptions = " data-operation=\"" + CalcFieldOperation.ToString().ToUpper() + "\"";
                // handle parse data
                if (CalcFieldOperation == eMIROLIX_CalcOperation.LEFT
                    || CalcFieldOperation == eMIROLIX_CalcOperation.MID
                    || CalcFieldOperation == eMIROLIX_CalcOperation.RIGHT)
                {
                    sCalcOptions += " data-startoccurence=\""
                        + CalcFieldOptions.Formula.ParseStart.Occurence + "\"";
                    sCalcOptions += " data-stopoccurence=\"" + CalcFieldOptions.Formula.ParseStop.Occurence + "\"";
                    sCalcOptions += " data-param_stop=\"" + CalcFieldOptions.Formula.ParseStop.ParamValue + "\"";
                    sCalcOptions += " data-param_start=\"" + CalcFieldOptions.Formula.ParseStart.ParamValue + "\"";
                    sCalcOptions += " data-param_stoptype=\"" + (CalcFieldOptions.Formula.ParseStop.DelimiterType).GetHashCode() + "\"";
                    sCalcOptions += " data-param_starttype=\"" + (CalcFieldOptions.Formula.ParseStart.DelimiterType).GetHashCode() + "\"";
                    sCalcOptions += " data-op1=\"f(" + CalcFieldOptions.Formula.StringCalcSourceField.FieldIndex + ")\"";
                }
                // handlearitmetic operands; LEFT, MID and RIGHT have only the source operand
                // written above
                else
                foreach (MIROLIX_CalcOperand aOp in CalcFieldOptions.Formula.MathCalcsOperands)
                {
                    // Operands are numbered from 1: a constant becomes c(value) and a field
                    // becomes f(index). Example: field 2 and constant 1.5 give data-op1="f(2)" and
                    // data-op2="c(1.5)".
                    sCalcOptions += " data-op" + nOpParamIndex + "=\"";
                    if (aOp.IsConstant)
                    {
                        sCalcOptions += "c(" + aOp.ConstantValue + ")";
                    }
                    else
                        sCalcOptions += "f(" + aOp.TPField.FieldIndex + ")";
                    sCalcOptions += "\"";
                    nOpParamIndex++;
                }
                // The currency symbol comes from the culture of the machine that builds the page,
                // not from the device; a neutral or the invariant culture has one too.
                sCalcOptions += " data-deccount=\"" + CalcFieldOptions.DecimalPlaceCount + "\"";
                if (CalcFieldOptions.DisplayCurrencySymbol)
                    sCalcOptions += " data-currency=\"" + CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol + "\"";
            }
            else if (FieldType == eMIROLIX_FieldType.Variable)
            {
                // The variable type is emitted by its enum name, and the start, increment and SQL
                // values are emitted whatever their values.
                sCalcOptions = " data-varfunc=\"" + VariableType+"\"";
                if (VariableFieldSource != null)
                    sCalcOptions += " data-varsrc=\"" + VariableFieldSource.FieldIndex + "\"";
                sCalcOptions += " data-varstart=\"" + VariableStartValue + "\"";
                sCalcOptions += " data-varinc=\"" + VariableIncrementValue + "\"";
                sCalcOptions += " data-varsql=\"" + VariableCustomSqlValue + "\"";
            }
            else if (FieldType == eMIROLIX_FieldType.DropDownList)
            {
                // Drop-down fields emit the filter field's index only while filtering is on, and
                // data-ddsort only when sorting.
                if (FilterListData)
                    sCalcOptions = " data-ddfilter=\"" + FilterListOnField.FieldIndex + "\"";
                if (SortListItems)
                    sCalcOptions += " data-ddsort=\"1\"";
            }
            else if (FieldType == eMIROLIX_FieldType.DigitalSignature)
            {
                // Signature fields emit their pad size and always become read-only, overriding any
                // earlier readonly text.
                sCalcOptions += " data-sig_height=\"" +  SignatureResolution_Height + "\"";
                sCalcOptions += " data-sig_width=\"" + SignatureResolution_Width + "\"";
                sReadOnly = " readonly";
            }
            string sValidators = "";
            if (Validation_ValidateImmediately)
                sValidators += " data-valid-immediate=\"1\"";
            if (Validation_CustomErrorMessage != null && Validation_CustomErrorMessage.Length > 0)
                sValidators += " data-valid-msg=\"" + Validation_CustomErrorMessage + "\"";
            // validate type must match
            if (Validation_UniqueInRecord)
                sValidators += " data-valid-uir=\"1\"";
            if (Validation_UniqueInTable)
                sValidators += " data-valid-uit=\"1\"";
            // vaidate min/max and/or length attributes
            if (Validation_4x0_MinValueOrLen != 0)
                if (Validation_4x0_UseMinMaxForLength)
                    sValidators += " data-valid-minlength=\"" + Validation_4x0_MinValueOrLen + "\"";
                else
                    sValidators += " data-valid-minvalue=\"" + Validation_4x0_MinValueOrLen + "\"";
            if (Validation_4x0_MaxValueOrLen != 0)
                if (Validation_4x0_UseMinMaxForLength)
                    sValidators += " data-valid-maxlength=\"" + Validation_4x0_MaxValueOrLen + "\"";
                else
                    sValidators += " data-valid-maxvalue=\"" + Validation_4x0_MaxValueOrLen + "\"";
            // The barcode type is mapped through the Html5Value attribute on its enum member, so
            // every barcode enum member needs that attribute, or the index into the attribute
            // array throws.
            if (Validation_UseBarcodeType)
            {
                Type enumType = typeof(eMIROLIX_BarcodeType);
                var memInfo = enumType.GetMember(Validation_BarcodeType.ToString());
                var attributes = memInfo[0].GetCustomAttributes(typeof(Html5Value), false);
                string codeType = ((Html5Value)attributes[0]).Html5Attribute;
                sValidators += " data-valid-barcodetype=\"" + codeType + "\"";
            }
            // Index 0 is emitted when the must-match validator has no field chosen yet.
            if (Validation_UseMustMatch)
            {
                int nFieldIndex = 0;
                if (Validation_MustMatchField != null)
                    nFieldIndex = Validation_MustMatchField.FieldIndex;
                sValidators += " data-valid-mustmatch=\"" + nFieldIndex + "\"";
                sValidators += " data-valid-mustmatchop=\"" + Validation_MustMatchOperator.ToString() + "\"";
            }
            if (Validation_IgnoreBlankData)
                sValidators += " data-valid-ignoreblank=\"1\"";
            if (Validation_SilentError)
                sValidators += " data-valid-nomsg=\"1\"";
            if (Validation_SubmitOnError)
                sValidators += " data-valid-submitonerror=\"1\"";
            if (Validation_NoSoundOnError == true)
                sValidators += " data-valid-nosound=\"1\"";
            // The save-error target reads back as this field when unset, so its index is always
            // available here.
            if (Validation_SaveErrorToFieldEnabled)
                sValidators += " data-valid-savetofield=\"" +
                    Validation_SaveErrorToField.FieldIndex + "\"";
            // When the goto-on-error option is off, -1 is emitted in place of the target index.
            if (Validation_GotoFieldOnError != null)
            {
                int nFldIndex = -1;
                // in case we need to disable returning a field index
                if (Validation_UseGotoFieldOnError)
                    nFldIndex = Validation_GotoFieldOnError.FieldIndex;
                sValidators += " data-valid-goto=\"" + nFldIndex + "\"";
            }
            if (ValidationSoundFilenameNoPath != null)
                sValidators += " data-valid-soundfile=\"" + ValidationSoundFilenameNoPath + "\"";
            string sIncludeInExport = "";
            if (IncludeInDataExport)
                sIncludeInExport = " data-includeinexport=\"1\"";
            string sDisableInputOnEmptyChange = "";
            if (DisableDataChangedOnBlankData)
                sDisableInputOnEmptyChange = " data-disableonchangewhenblank=\"1\"";
            string sSoundOnDataChanged = "";
            if (SoundOnDataChanged)
                sSoundOnDataChanged = " data-soundondatachanged=\"1\" data-datachangedsoundfilename=\""
                    + DataChangedSoundFileName + "\"";
            string sOnDataChangedGotoCtrlId = "";
            // The control id is joined with the two-digit session index, so session 3 and control
            // 12 give "03-12".
            if (OnDataChangedGotoControlId >= 0)
            {
                string sFormattedCtrlId = String.Format("{0:00}-{1:0}", Session.SessionIndex, OnDataChangedGotoControlId);
                sOnDataChangedGotoCtrlId = " data-ondatachangedctrlid=\"" + sFormattedCtrlId
                    + "\"";
            }
            // The pieces are joined in this fixed order, and empty pieces add nothing.
            sInput = sDisplayName + sAttDefVal +
                sFieldIndex + sFieldType + sDataType + sFldDispGrid +
                sClearOnSub + sUpdateField + sGotoField + sUsePopup + sAutoSub +
                sReadOnly + sAutoFind + scmdLU + sCalcOptions + sValidators +
                sSoundOnDataChanged + sOnDataChangedGotoCtrlId + sDisableInputOnEmptyChange
                + sIncludeInExport;
            return sInput;
        }
        #endregion // javascript methods
    }
}
