/*
 * Holds one session's configuration: an ordered list of fields plus import, export, export-filter,
 * update, submit and wireless settings, and reads and writes it all as XML. Each setting setter
 * stores and raises PropertyChanged only when the value really changes, and FirePropertyChanged
 * sets DataChanged once a listener has been told. Fields are kept in the inherited Fields list.
 * The add, insert, remove and move methods keep FieldIndex values ordered or renumbered, and
 * subscribe the session to each field so field changes are re-raised as session changes. Loading
 * reads the "fields" element before any other element, so start-on, export-filter and update
 * settings can find fields by their index. Writing emits a "session" element whose child order
 * matches what the reader expects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;

using MIROLIX.Data;
using MIROLIX.Helpers;
using MIROLIX.TracerPlus.Controls;

namespace MIROLIX.TracerPlus.Session
{
    /// <summary>
    /// Fields, SessionIndex, Name, Enabled, ReadOnly, XMLFilename and OnCollectionChanged are
    /// inherited from MIROLIX_Session. This class adds change notification for its own settings and
    /// for the fields it holds.
    /// </summary>
    public class MIROLIX_Session_TP : MIROLIX_Session, INotifyPropertyChanged
    {
        /// <summary>
        /// Inclusive lower bound that the MaxFields setter accepts. A value below it is ignored,
        /// not clamped.
        /// </summary>
        private const int INT_ABS_MIN_FIELDS = 0;
        /// <summary>
        /// Inclusive upper bound that the MaxFields setter accepts. For example, 999 is stored and
        /// 1000 is silently ignored.
        /// </summary>
        private const int INT_ABS_MAX_FIELDS = 999;
        /// <summary>
        /// Starting capacity, used until MaxFields is set or overridden.
        /// </summary>
        private const int INT_DEFAULT_MAX_FIELDS = 10;
        /// <summary>
        /// Value passed as the default when an index attribute is missing from the XML. Given to
        /// addField(int), a negative index becomes Fields.Count, so a new field is appended after
        /// the existing ones.
        /// </summary>
        private const int INT_FLAG_AUTOASSIGN_SESSIONINDEX = -1;

        /// <summary>
        /// Capacity limit. addField(MIROLIX_Field_TP) rejects a FieldIndex at or above it, and both
        /// insertField overloads that take an existing field do nothing once Fields.Count reaches
        /// it.
        /// </summary>
        protected int m_nMaxFields = INT_DEFAULT_MAX_FIELDS;

        /// <summary>
        /// Set only by FirePropertyChanged, and only when a handler is attached. Nothing in this
        /// class resets it to false.
        /// </summary>
        private bool m_bDataChanged;

        // Fields
        private string m_sComment = "";

        // Fields on the "Settings" tab
        protected MIROLIX_Field_TP m_pStartOnField;

        // Fields on scan screen
        protected MIROLIX_Field_TP m_pKeyField;

        private eMIROLIX_TextExportFormat m_eTextExportFormat;
        private string m_sTextExportFilename;
        protected bool m_bIncludeNonVisible;
        private bool m_bIncludeFieldNames;
        /// <summary>
        /// Launcher matches the default used when "startonscreen" is missing from the XML.
        /// </summary>
        private eMIROLIX_StartOnScreen m_eStartOnScreen = eMIROLIX_StartOnScreen.Launcher;
        /// <summary>
        /// Defaults of true here match the defaults the export reader uses for "enabled" and
        /// "appendtoexisting".
        /// </summary>
        private bool m_bExportEnabled = true;
        private bool m_bAppendToExisting = true;
        private bool m_bDeleteAfterExport;
        private bool m_bPromptForImportFile;
        //// Filters
        ///// Export filters
        private bool m_bExportFilterEnabled;
        /// <summary>
        /// Created on first read by the ExportFilterField getter. That field is not added to
        /// Fields.
        /// </summary>
        private MIROLIX_Field_TP m_pExportFilterField;
        private eMIROLIX_ExportFilterOperator m_eExportFilterOperator;
        private string m_sExportFilterValue = "";
        private bool m_bRetainFilter;
        private bool m_bUpdateRecordsOnSubmit;
        private bool m_bAppendIfNotFound = true;
        /// <summary>
        /// Created on first read by UpdateFields. It holds the same field objects that are in
        /// Fields, found by FieldIndex when loading.
        /// </summary>
        protected BindingList<MIROLIX_Field_TP> m_aUpdateFieldList;

        private bool m_bRespectExportFilterForDelete = true;
        private bool m_bArchiveAfterImport = true;
        private bool m_bUseCustomExportFolder;

        // local i/o attributes
        private bool m_bSubmitOnError;
        /// <summary>
        /// Kept as a string and written to the XML exactly as stored, with no parsing.
        /// </summary>
        private string m_sOnSubmitGotoControlIndex = "-1";
        /// <summary>
        /// Created on first read by GridControl, which also subscribes the session to its
        /// PropertyChanged.
        /// </summary>
        private MIROLIX_Grid m_pDataGrid;

        // wireless settings
        private bool m_bWirelessEnabled;
        private string m_sWirelessHostAddress = "";
        /// <summary>
        /// Port used for a new session. When XML is loaded without a "hostport" attribute, the
        /// reader replaces it with an empty string instead.
        /// </summary>
        private string m_sWirelessHostPort = "4402";
        private string m_sWirelessClientNickname = "";
        private bool m_bWirelessKeepalive;

        // constructor
        public MIROLIX_Session_TP()
        {
        }

        /// <summary>
        /// Puts the NonSerialized attribute on the event's backing delegate field, so subscribers
        /// are not carried along when the session is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Read-only flag. It turns true the first time any change notification reaches a listener,
        /// including field and grid changes forwarded through this session.
        /// </summary>
        public bool DataChanged
        {
            get { return m_bDataChanged; }
        }

        public string Comment
        {
            get { return m_sComment; }
            set
            {
                // Every setter in this class follows this pattern: assigning the current value
                // again neither notifies nor marks DataChanged.
                if (value != m_sComment)
                {
                    m_sComment = value;
                    FirePropertyChanged("Comment");
                }
            }
        }

        /// <summary>
        /// Never returns null, because the list is created on first access.
        /// </summary>
        public BindingList<MIROLIX_Field_TP> UpdateFields
        {
            get
            {
                if (m_aUpdateFieldList == null)
                    m_aUpdateFieldList = new BindingList<MIROLIX_Field_TP>();
                return m_aUpdateFieldList;
            }
        }

        public bool UpdateRecordsOnSubmit
        {
            get { return m_bUpdateRecordsOnSubmit; }
            set
            {
                if (value != m_bUpdateRecordsOnSubmit)
                {
                    m_bUpdateRecordsOnSubmit = value;
                    FirePropertyChanged("UpdateRecordsOnSubmit");
                }
            }
        }

        /// <summary>
        /// Inverse view over the same flag as UpdateRecordsOnSubmit; there is no separate append
        /// field.
        /// </summary>
        public bool AppendRecordsOnSubmit
        {
            get { return !m_bUpdateRecordsOnSubmit; }
            set
            {
                // Equality here means the append state is really changing. For example, with
                // update true, setting Append to true passes the test and stores false in the
                // update flag. Only the "AppendRecordsOnSubmit" name is raised.
                if (value == m_bUpdateRecordsOnSubmit) // <-- "Append" is "not updated"
                {
                    m_bUpdateRecordsOnSubmit = !value;
                    FirePropertyChanged("AppendRecordsOnSubmit");
                }
            }
        }

        public bool AppendIfNotFound
        {
            get { return m_bAppendIfNotFound; }
            set
            {
                if (value != m_bAppendIfNotFound)
                {
                    m_bAppendIfNotFound = value;
                    FirePropertyChanged("AppendIfNotFound");
                }
            }
        }

        ////////////////////////////////////////////////
        #region Local/remote body form and submission

        public bool SubmitOnError
        {
            get { return m_bSubmitOnError; }
            set
            {
                if (value != m_bSubmitOnError)
                {
                    m_bSubmitOnError = value;
                    FirePropertyChanged("SubmitOnError");
                }
            }
        } // end property SubmitOnError

        /// <summary>
        /// Default "-1". The value is kept as text and written back to "onsubmitgotoindex"
        /// unchanged.
        /// </summary>
        public string OnSubmitGotoControlIndex
        {
            get { return m_sOnSubmitGotoControlIndex; }
            set
            {
                if (m_sOnSubmitGotoControlIndex != value)
                {
                    m_sOnSubmitGotoControlIndex = value;
                    FirePropertyChanged("OnSubmitGotoControlIndex");
                }
            }
        }

        #endregion

        // public methods
        public virtual int MaxFields
        {
            get { return m_nMaxFields; }
            set
            {
                // Three nested checks: the value must differ and lie between 0 and 999. Any other
                // value is dropped without notice. Lowering the limit does not remove fields
                // already above it.
                if (value != m_nMaxFields)
                    if (value >= INT_ABS_MIN_FIELDS)
                        if (value <= INT_ABS_MAX_FIELDS)
                        {
                            m_nMaxFields = value;
                            FirePropertyChanged("MaxFields");
                        }
            }
        }

        /// <summary>
        /// TRUE if the session holds at least one field
        /// </summary>
        public bool HasFields
        {
            // Kept current for bindings, because FireCollectionChanged raises "HasFields" after
            // each add, insert, remove or move.
            get { return (Fields.Count > 0); }
        }

        /// <summary>
        /// Screen shown when the session starts
        /// </summary>
        public eMIROLIX_StartOnScreen StartOnScreen
        {
            get { return m_eStartOnScreen; }
            set
            {
                if (value != m_eStartOnScreen)
                {
                    m_eStartOnScreen = value;
                    FirePropertyChanged("StartOnScreen");
                }
            }
        }

        /// <summary>
        /// field that will have the focus when the datacapture form is first shown;
        /// also used by the dependency code in the designer to initialize things
        /// </summary>
        public MIROLIX_Field_TP StartOnField
        {
            get
            {
                // Reading while unset creates a field with a null parent through the setter. So a
                // plain read can raise StartOnField and set DataChanged, unlike the KeyField
                // getter.
                if (m_pStartOnField == null)
                    StartOnField = new MIROLIX_Field_TP(null);
                return m_pStartOnField;
            }
            set
            {
                if (value != m_pStartOnField)
                {
                    m_pStartOnField = value;
                    FirePropertyChanged("StartOnField");
                }
            }
        }

        /// <summary>
        /// field on Datacapture form used to determine the insert vs. update action when user
        /// inputs or scans data in this field; and the field used to determine uniqueness of
        /// each record
        /// </summary>
        public MIROLIX_Field_TP KeyField
        {
            get
            {
                // Unlike StartOnField, the placeholder is assigned to the backing field directly,
                // so reading KeyField never raises an event.
                if (m_pKeyField == null)
                    m_pKeyField = new MIROLIX_Field_TP(null);
                return m_pKeyField;
            }
            set
            {
                if (value != m_pKeyField)
                {
                    m_pKeyField = value;
                    FirePropertyChanged("KeyField");
                }
            }
        }

        public eMIROLIX_TextExportFormat TextExportFormat
        {
            get { return m_eTextExportFormat; }
            set
            {
                if (value != m_eTextExportFormat)
                {
                    m_eTextExportFormat = value;
                    FirePropertyChanged("TextExportFormat");
                }
            }
        } // end property ExportAsText

        public bool ExportEnabled
        {
            get { return m_bExportEnabled; }
            set
            {
                if (value != m_bExportEnabled)
                {
                    m_bExportEnabled = value;
                    FirePropertyChanged("ExportEnabled");
                }
            }
        } // end property ExportEnabled

        /// <summary>
        /// Name of the export file; names containing path or invalid file name characters are ignored
        /// </summary>
        public string TextExportFilename
        {
            get { return m_sTextExportFilename; }
            set
            {
                if (value != m_sTextExportFilename)
                {
                    // reject the file name if it isn't legal
                    var badCharArray = new[] { ':', '\\', '/' };
                    // Rejects colon, backslash, slash and any character the platform forbids in
                    // file names. "out.txt" is stored, while "C:\out.txt" is ignored with no
                    // event. The value must not be null once a name is stored, since IndexOfAny is
                    // called on it.
                    if ((value.IndexOfAny(badCharArray) > -1) || (value.IndexOfAny(Path.GetInvalidFileNameChars()) > -1))
                        return;
                    m_sTextExportFilename = value;
                    FirePropertyChanged("TextExportFilename");
                }
            }
        } // end property TextExportFilename

        /// <summary>
        /// When TRUE, allow appending to an existing export file of the same name, otherwise
        /// we'll delete the existing file and start fresh. MIROLIX2004-01-22
        /// </summary>
        public bool AppendToExisting
        {
            get { return m_bAppendToExisting; }
            set
            {
                if (value != m_bAppendToExisting)
                {
                    m_bAppendToExisting = value;
                    FirePropertyChanged("AppendToExisting");
                }
            }
        } // end property AppendToExisting

        /// <summary>
        /// If this value is TRUE, the fields will be exported whether or not they are visible that
        /// are designated in collsFields
        /// </summary>
        public virtual bool IncludeNonVisibleFields
        {
            get { return m_bIncludeNonVisible; }
            set
            {
                if (value != m_bIncludeNonVisible)
                {
                    m_bIncludeNonVisible = value;
                    FirePropertyChanged("IncludeNonVisibleFields");
                }
            }
        } // end property IncludeNonVisible

        /// <summary>
        /// If set to TRUE, then we will include the column names in the export file's first
        /// row
        /// </summary>
        public bool IncludeFieldNamesInHeader
        {
            get { return m_bIncludeFieldNames; }
            set
            {
                if (value != m_bIncludeFieldNames)
                {
                    m_bIncludeFieldNames = value;
                    FirePropertyChanged("IncludeFieldNamesInHeader");
                }
            }
        } // end property IncludeFieldNames

        public bool DeleteDataAfterExport
        {
            get { return m_bDeleteAfterExport; }
            set
            {
                if (value != m_bDeleteAfterExport)
                {
                    m_bDeleteAfterExport = value;
                    FirePropertyChanged("DeleteDataAfterExport");
                }
            }
        } // end property DeleteDataAfterExport

        public bool RespectExportFilterForDelete
        {
            get { return m_bRespectExportFilterForDelete; }
            set
            {
                if (value != m_bRespectExportFilterForDelete)
                {
                    m_bRespectExportFilterForDelete = value;
                    FirePropertyChanged("RespectExportFilterForDelete");
                }
            }
        } // end property RespectExportFilterForDelete

        public bool ArchiveAfterImport
        {
            get { return m_bArchiveAfterImport; }
            set
            {
                if (value != m_bArchiveAfterImport)
                {
                    m_bArchiveAfterImport = value;
                    FirePropertyChanged("ArchiveAfterImport");
                }
            }
        } // end property ArchiveAfterImport

        /// <summary>
        /// If flag is TRUE, prompts the user for importfile name, else uses a system
        /// default name.
        /// </summary>
        public bool PromptForImportFile
        {
            get { return m_bPromptForImportFile; }
            set
            {
                if (value != m_bPromptForImportFile)
                {
                    m_bPromptForImportFile = value;
                    FirePropertyChanged("PromptForImportFile");
                }
            }
        } // end property PromptForImportFile

        public bool UseCustomExportFolder
        {
            get { return m_bUseCustomExportFolder; }
            set
            {
                if (value != m_bUseCustomExportFolder)
                {
                    m_bUseCustomExportFolder = value;
                    FirePropertyChanged("UseCustomExportFolder");
                }
            }
        } // end property UseCustomExportFolder

        public bool ExportFilterEnabled
        {
            get { return m_bExportFilterEnabled; }
            set
            {
                if (value != m_bExportFilterEnabled)
                {
                    m_bExportFilterEnabled = value;
                    FirePropertyChanged("ExportFilterEnabled");
                }
            }
        } // end property ExportFilterEnabled

        /// <summary>
        /// Field on which to apply the filter when exporting
        /// </summary>
        public MIROLIX_Field_TP ExportFilterField
        {
            get
            {
                if (m_pExportFilterField == null)
                {
                    // A field built for this session with index 0 is assigned through the setter,
                    // so the first read notifies listeners. It is not inserted into Fields.
                    ExportFilterField = new MIROLIX_Field_TP(this, 0);
                }
                return m_pExportFilterField;
            }
            set
            {
                if (value != m_pExportFilterField)
                {
                    m_pExportFilterField = value;
                    FirePropertyChanged("ExportFilterField");
                }
            }
        } // end property ExportFilterField

        public eMIROLIX_ExportFilterOperator ExportFilterOperator
        {
            get { return m_eExportFilterOperator; }
            set
            {
                if (value != m_eExportFilterOperator)
                {
                    m_eExportFilterOperator = value;
                    FirePropertyChanged("ExportFilterOperator");
                }
            }
        } // end ExportFilterOperator

        public string ExportFilterValue
        {
            get { return m_sExportFilterValue; }
            set
            {
                if (value != m_sExportFilterValue)
                {
                    m_sExportFilterValue = value;
                    FirePropertyChanged("ExportFilterValue");
                }
            }
        } // end property ExportFilterValue

        /// <summary>
        /// Property GridControl
        /// </summary>
        [Category("General")]
        public MIROLIX_Grid GridControl
        {
            get
            {
                if (m_pDataGrid == null)
                {
                    m_pDataGrid = new MIROLIX_Grid(this);
                    // Removing before adding keeps exactly one subscription, even if this code
                    // ever ran again for the same grid.
                    m_pDataGrid.PropertyChanged -= _handleFieldPropertyChanged;
                    m_pDataGrid.PropertyChanged += _handleFieldPropertyChanged;
                }
                return m_pDataGrid;
            }
        }

        /// <summary>
        /// Indicates whether the filter criteria applied on a specific field should be retained from one record to the next.
        /// </summary>
        public bool RetainMainGridFilter
        {
            get { return m_bRetainFilter; }
            set
            {
                if (value != m_bRetainFilter)
                {
                    m_bRetainFilter = value;
                    FirePropertyChanged("RetainMainGridFilter");
                }
            }
        }

        public bool WirelessEnabled
        {
            get { return m_bWirelessEnabled; }
            set
            {
                if (value != m_bWirelessEnabled)
                {
                    m_bWirelessEnabled = value;
                    FirePropertyChanged("WirelessEnabled");
                }
            }
        }

        public bool WirelessKeepalive
        {
            get { return m_bWirelessKeepalive; }
            set
            {
                if (value != m_bWirelessKeepalive)
                {
                    m_bWirelessKeepalive = value;
                    FirePropertyChanged("WirelessKeepalive");
                }
            }
        }

        /// <summary>
        /// Field WirelessHostAddress
        /// </summary>
        public string WirelessHostAddress
        {
            get { return m_sWirelessHostAddress; }
            set
            {
                if (value != m_sWirelessHostAddress)
                {
                    m_sWirelessHostAddress = value;
                    FirePropertyChanged("WirelessHostAddress");
                }
            }
        }

        /// <summary>
        /// Field WirelessHostPort
        /// </summary>
        public string WirelessHostPort
        {
            get { return m_sWirelessHostPort; }
            set
            {
                if (value != m_sWirelessHostPort)
                {
                    m_sWirelessHostPort = value;
                    FirePropertyChanged("WirelessHostPort");
                }
            }
        }

        public string WirelessClientNickname
        {
            get { return m_sWirelessClientNickname; }
            set
            {
                if (value != m_sWirelessClientNickname)
                {
                    m_sWirelessClientNickname = value;
                    FirePropertyChanged("WirelessClientNickname");
                }
            }
        }

        #region Field (Add/Insert/Remove/Move)

        /// <summary>
        /// Turns a field index into a new field and hands it to addField(MIROLIX_Field_TP). The
        /// result is the new field, an existing field with the same index, or null when the index
        /// is at or above MaxFields. For example, with 3 fields and index -1, the new field gets
        /// index 3.
        /// </summary>
        public override MIROLIX_Field addField(int nFieldIndex)
        {
            // Any negative index means "next free position", so -1 with 5 fields becomes 5.
            if (nFieldIndex < 0)
                nFieldIndex = Fields.Count;

            var fieldNew = new MIROLIX_Field_TP(this, nFieldIndex);

            return addField(fieldNew);
        }

        /// <summary>
        /// add Field at a specified Ordinal Position
        /// </summary>
        public MIROLIX_Field_TP addField(MIROLIX_Field_TP pFieldToAdd)
        {
            // The capacity test uses the field's FieldIndex, not Fields.Count. With MaxFields 10,
            // index 10 is rejected even if the list is nearly empty.
            if (pFieldToAdd.FieldIndex >= MaxFields)
                return null;

            // bail if a Field with this index is already in
            foreach (MIROLIX_Field_TP fieldCur in Fields)
            {
                // An existing field with the same index wins and the passed field is discarded.
                // This is how the readers reuse a field that an earlier index reference already
                // created.
                if (pFieldToAdd.FieldIndex == fieldCur.FieldIndex) // MIROLIX2004-0712
                    return fieldCur; // MIROLIX2004-0712
            }

            // The very first field added becomes both key field and start field, through the
            // setters, so both changes are raised.
            if (Fields.Count == 0)
            {
                KeyField = pFieldToAdd;  // directly addresses field
                StartOnField = pFieldToAdd; // directly addresses field
            }

            bool bAdded = false;
            // Keeps Fields sorted by FieldIndex by inserting before the first larger index. With
            // indexes 0, 2, 5, adding 3 lands at position 2, giving 0, 2, 3, 5. Indexes are not
            // renumbered here, so gaps stay.
            for (int nIndex = 0; nIndex < Fields.Count; nIndex++)
            {
                if (pFieldToAdd.FieldIndex < Fields[nIndex].FieldIndex)
                {
                    Fields.Insert(nIndex, pFieldToAdd);
                    bAdded = true;
                    break;
                }
            }

            // No larger index was found, so the field belongs at the end. This includes the
            // empty-list case.
            if (!bAdded)
                Fields.Add(pFieldToAdd);

            // of the new field changes, we need to pass the event on.
            pFieldToAdd.PropertyChanged -= _handleFieldPropertyChanged;
            pFieldToAdd.PropertyChanged += _handleFieldPropertyChanged;

            FireCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, pFieldToAdd));

            return pFieldToAdd;
        }

        /// <summary>
        /// remove a field by its index
        /// </summary>
        public void removeField(int nFieldIndex)
        {
            // The argument is a list position, not a FieldIndex. The element is cast to the
            // session's field type.
            MIROLIX_Field_TP fieldToRemove = (MIROLIX_Field_TP)Fields[nFieldIndex];

            removeField(fieldToRemove);
        }

        /// <summary>
        /// Removes, unsubscribes and announces the removal, then renumbers the rest by position.
        /// For example, removing index 1 from 0, 1, 2 leaves two fields numbered 0 and 1.
        /// </summary>
        public void removeField(MIROLIX_Field_TP pFieldToRemove)
        {
            // A null argument returns without raising anything.
            if (pFieldToRemove == null)
                return;

            Fields.Remove(pFieldToRemove);
            pFieldToRemove.PropertyChanged -= _handleFieldPropertyChanged;
            FireCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, pFieldToRemove));

            _refreshFieldIndexes();
        }

        /// <summary>
        /// This is a hack to get around older ways of removing fields.  Use this instead.
        /// </summary>
        public void OnUserRemovedField()
        {
            // Only renumbers FieldIndex from list positions. Use it when a field was taken out of
            // Fields by other code, so indexes become contiguous again.
            _refreshFieldIndexes();
        } // end method OnUserRemovedField

        /// <summary>
        /// Move the indicated field Up one ordinal
        /// </summary>
        // MIROLIX2004-01-15
        public void moveFieldUp(MIROLIX_Field_TP pFieldToMove)
        {
            // Moving a field up is done by moving the field before it down. For [A, B, C], moving
            // C up moves B down and gives [A, C, B]. The first field, or one not in the list,
            // gives a negative position and nothing happens.
            int nPosMover = (Fields.IndexOf(pFieldToMove) - 1);
            if (nPosMover < 0)
                return;
            var pFieldMover = (MIROLIX_Field_TP)Fields[nPosMover];
            // The element is cast to the session's field type before the call.
            if (pFieldMover != null)
            {
                moveFieldDown(pFieldMover);
            }
        }

        /// <summary>
        /// Move the indicated field Down one ordinal
        /// </summary>
        // MIROLIX2004-01-15
        public void moveFieldDown(MIROLIX_Field_TP pFieldToMove)
        {
            // Expects the field to be in the list. The last field has nowhere to go, so the guard
            // returns.
            int nPosMover = Fields.IndexOf(pFieldToMove);

            if (nPosMover >= Fields.Count - 1)
                return;

            // Inserting two places ahead first keeps the original position valid for the removal,
            // because the insertion lies after it. For [A, B, C], moving A down becomes [A, B, A,
            // C], then [B, A, C].
            Fields.Insert(nPosMover + 2, pFieldToMove);
            Fields.RemoveAt(nPosMover);

            // Positions changed, so FieldIndex values are rewritten to match before listeners are
            // told.
            _refreshFieldIndexes();

            // A Refresh action is raised for the moved field, not an Add or Remove.
            FireCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, pFieldToMove));
        }

        /// <summary>
        /// insert a Field before a specified Ordinal Position
        /// </summary>
        public void insertField(MIROLIX_Field_TP pFieldToInsert, int nIndex)
        {
            // The capacity test here counts fields instead of checking indexes. Once Count reaches
            // MaxFields the call does nothing.
            if (Fields != null)
                if (Fields.Count >= m_nMaxFields)
                    return;

            int nPosCur = nIndex;
            int nPosAt = nIndex;

            int nFieldIndexToAssign = nPosCur;
            if (nFieldIndexToAssign < 0) nFieldIndexToAssign = 0;

            // A negative position is clamped to the top of the list.
            int nInsertPos = nPosAt;
            if (nInsertPos < 0) nInsertPos = 0;

            // MIROLIX2004-0713
            Fields.Insert(nInsertPos, pFieldToInsert);
            // Same guard against double subscription as in addField.
            pFieldToInsert.PropertyChanged -= _handleFieldPropertyChanged;
            pFieldToInsert.PropertyChanged += _handleFieldPropertyChanged;

            // Renumbering gives the inserted field its list position as FieldIndex and shifts
            // every later field up by one.
            _refreshFieldIndexes();

            FireCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, pFieldToInsert));

            return;
        } // end method insertField

        /// <summary>
        /// insert above specified field
        /// </summary>
        public virtual void insertField(MIROLIX_Field_TP pInsertAbove)
        {
            // Builds a new field for this session and places it directly above the given field,
            // using the overload below.
            var pNewField = new MIROLIX_Field_TP(this);
            insertField(pInsertAbove, pNewField);
            return;
        } // end insertField

        /// <summary>
        /// Inserts the new field above the specified field
        /// </summary>
        public void insertField(MIROLIX_Field_TP pInsertAbove, MIROLIX_Field_TP pNewField)
        {
            if (Fields != null)
                if (Fields.Count >= m_nMaxFields)
                    return;

            // The target's FieldIndex and its list position are both read before inserting. The
            // position decides where the new field goes.
            int nPosCur = pInsertAbove.FieldIndex;
            int nPosAt = Fields.IndexOf(pInsertAbove);

            // MIROLIX2004-0713
            int nFieldIndexToAssign = nPosCur;
            if (nFieldIndexToAssign < 0) nFieldIndexToAssign = 0;
            // A provisional index; _refreshFieldIndexes below overwrites it from the final
            // position.
            pNewField.FieldIndex = nFieldIndexToAssign;

            int nInsertPos = nPosAt;
            // A target that isn't in Fields gives IndexOf -1, so the new field goes to the top.
            if (nInsertPos < 0) nInsertPos = 0;
            Fields.Insert(nInsertPos, pNewField);
            pNewField.PropertyChanged -= _handleFieldPropertyChanged;
            pNewField.PropertyChanged += _handleFieldPropertyChanged;

            // For [A, B, C], inserting above B gives [A, N, B, C], numbered 0 to 3.
            _refreshFieldIndexes();

            FireCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, pNewField));

            return;
        } // end method insertField

        #endregion

        /// <summary>
        /// Returns false for null, otherwise whether the list holds this field.
        /// </summary>
        public bool doesFieldExistInSession(MIROLIX_Field_TP pFieldToCheck)
        {
            bool bFoundIt = false;

            if (pFieldToCheck == null)
                return bFoundIt;
            return (Fields.Contains(pFieldToCheck));

        } // end method doesFieldExistInSession

        /// <summary>
        /// Finds the first field whose Name equals the argument exactly, which is case-sensitive.
        /// Returns null when none matches.
        /// </summary>
        public MIROLIX_Field_TP getFieldByName(string sFieldName)
        {
            MIROLIX_Field_TP result = null;
            int nCount = Fields.Count;
            for (int index = 0; index < nCount; index++)
            {
                if (sFieldName == Fields[index].Name)
                {
                    result = (MIROLIX_Field_TP)Fields[index];
                    break;

                } // end if got field

            } // end for each field

            return result;

        } // end method getFieldByName

        /// <summary>
        ///  get a Field by its unique FieldIndex value; this is used later to replace fields on a form, so it's a hard value that 
        ///  shouldn't change from one run-time instance to another; in the designer we still have problems with this, so we also
        ///  search by actual index if we don't find it to make sure it's safe
        /// </summary>
        public MIROLIX_Field_TP getFieldByFieldIndex(int nFieldIndex)
        {
            // Tries the list position equal to the requested index, then falls back to a full
            // scan. With indexes [0, 2, 5] and a request for 2, position 2 holds index 5, so the
            // scan finds the field at position 1.
            MIROLIX_Field_TP fieldRetVal = null;
            int nCount = Fields.Count;

            // first, try the quickest way. in run-mode, this will *always* be right. In designer mode, not so much...
            if ((nFieldIndex >= 0) && (nFieldIndex < nCount))
                if (Fields[nFieldIndex].FieldIndex == nFieldIndex)
                    fieldRetVal = (MIROLIX_Field_TP)Fields[nFieldIndex];

            if (fieldRetVal == null)
            {
                // time to do it the hard way....
                for (int index = 0; index < nCount; index++)
                {
                    if (nFieldIndex == Fields[index].FieldIndex)
                    {
                        fieldRetVal = (MIROLIX_Field_TP)Fields[index];
                        break;
                    }
                }
            }

            return fieldRetVal;

        } // end method getFieldByFieldIndex

        /// <summary>
        /// This method sets the default properties for fields including the default domain type and the goto fields --
        ///   If you override this method to set your own domain type, you MUST call this base version to get the GoTo fields set up;
        ///   otherwise things like the Down Arrow key will stop working, since it uses the GoTo fields
        /// </summary>
        protected virtual void _setDefaultFieldProps()
        {
            // Chains each field to the next through GotoField, and the last field wraps to the
            // first with AutoSubmit on. With 3 fields: 0 goes to 1, 1 goes to 2, 2 goes to 0. A
            // single field goes to itself.
            if (Fields == null)
                return;

            int nCount = Fields.Count;
            if (nCount > 0)
            {
                // Key and start field are reset to the first field through the setters, so
                // listeners hear both changes.
                KeyField = (MIROLIX_Field_TP)Fields[0];
                StartOnField = (MIROLIX_Field_TP)Fields[0];
            }
            for (int nCurField = 0; nCurField < nCount; nCurField++)
            {
                var fieldCur = (MIROLIX_Field_TP)Fields[nCurField];
                if (nCurField == (nCount - 1))
                {   // last field set to GoTo the first field
                    fieldCur.GotoField = (MIROLIX_Field_TP)Fields[0];
                    fieldCur.AutoSubmit = true;
                }
                else
                    // all other fields will GoTo the 'next' field
                    fieldCur.GotoField = (MIROLIX_Field_TP)Fields[nCurField + 1];
            } // end for each existing field

        } // end _setDefaultFieldProps

        #region Update Fields

        /// <summary>
        /// Adds a field to the update list by reference. If the field is already there, the
        /// existing entry is returned and nothing is added. Null returns null.
        /// </summary>
        public MIROLIX_Field_TP addUpdateField(MIROLIX_Field_TP pFieldToAdd)
        {
            if (pFieldToAdd == null)
                return null;

            // bail if this Field is already in...
            foreach (MIROLIX_Field_TP fieldCur in UpdateFields)
            {
                if (pFieldToAdd == fieldCur)
                    return fieldCur;

            } // end for each field in list


            UpdateFields.Add(pFieldToAdd);

            return pFieldToAdd;
        }

        /// <summary>
        /// Ignores null. A field that isn't in the list is simply not found by Remove.
        /// </summary>
        public void removeUpdateField(MIROLIX_Field_TP pFieldToRemove)
        {
            if (pFieldToRemove == null) return;

            UpdateFields.Remove(pFieldToRemove);
        }

        #endregion

        /// <summary>
        /// Sets each field's FieldIndex to its position in the list
        /// </summary>
        private void _refreshFieldIndexes()
        {
            // Writes each field's list position into its FieldIndex, so after this call
            // getFieldByFieldIndex hits on its fast path.
            int nCount = Fields.Count;
            for (int index = 0; index < nCount; index++)
            {
                var field = (MIROLIX_Field_TP)Fields[index];
                if (field != null)
                {
                    field.FieldIndex = index;
                }
            }
        } // end method _refreshFieldIndexes


        /// <summary>  loads This Session object from the XMLFilename property</summary>
        public void loadSessionFromFile()
        {
            // Uses the XMLFilename value inherited from the base session.
            loadSessionFromFile(XMLFilename);
            return;
        }

        public void loadSessionFromFile(string sFromFile)
        {
            var xmlDoc = new XmlDocument();
            // With no resolver, external resources such as DTDs or entities named in the file are
            // not fetched while it loads.
            xmlDoc.XmlResolver = null;
            // A missing file or malformed XML throws from Load, and nothing here catches it, so
            // the session is left untouched.
            xmlDoc.Load(sFromFile);

            _loadXMLDocument(xmlDoc);

            // Raised after every setter has already notified during reading, as a single sign that
            // loading finished.
            FirePropertyChanged("Session_Loaded");

        } // end method loadSessionFromFile

        private void _loadXMLDocument(XmlDocument xmlSource)
        {
            XmlElement docElement = xmlSource.DocumentElement;
            _readXML(docElement);

        } // end method loadFromXML

        /// <summary>
        /// Reads This Object from information in sXml
        /// </summary>
        protected virtual void _readXML(XmlNode xmlSource)
        {
            // The root element itself may be "session", in which case its index attribute is read
            // before any children.
            if (xmlSource.Name.Equals("session"))
            {
                _readElement_Session(xmlSource);
            }

            // ensure that ALL fields are read in BEFORE trying to assign to properties that
            // may reference those fields
            foreach (XmlNode node in xmlSource.ChildNodes)
            {
                // First pass: fields must exist before general, export-filter and update settings
                // look them up by index.
                if (node.Name.Equals("fields"))
                {
                    _readElement_Fields(node);
                }
            }

            // Second pass over the same children. The "fields" element matches no branch here, so
            // it is not read twice, and unknown element names are ignored.
            foreach (XmlNode node in xmlSource.ChildNodes)
            {
                if (node.Name.Equals("comment"))
                {
                    // An empty comment element has no child, so the current Comment is kept.
                    if (node.FirstChild != null)
                    {
                        Comment = node.FirstChild.Value;
                    }
                    continue;
                }
                else if (node.Name.Equals("session"))
                {
                    _readElement_Session(node);
                }
                else if (node.Name.Equals("general"))
                {
                    _readElement_General(node);
                }
                else if (node.Name.Equals("localio"))
                {
                    _readElement_LocalIO(node);
                }
                else if (node.Name.Equals("wireless"))
                {
                    _readElement_Wireless(node);
                }
                else if (node.Name.Equals("print"))
                {
                    _readElement_Print(node);
                }
                else if (node.Name.Equals("message"))
                {
                    _readElement_Message(node);
                }
                else if (node.Name.Equals("datacapture"))
                {
                    _readElement_DataCapture(node);
                }
                else if (node.Name.Equals("smartform"))
                {
                    _readElement_SmartForm(node);
                }
                else if (node.Name.Equals("filters"))
                {
                    _readElement_Filters(node);
                }
                else if (node.Name.Equals("updateoptions"))
                {
                    _readElement_UpdateOptions(node);
                }
            }
        }

        protected virtual void _readElement_Session(XmlNode xmlSource)
        {
            // A missing or unreadable "index" attribute gives 0.
            SessionIndex = xmlSource.AttributeAsInt("index", 0);
        }

        protected virtual void _readElement_General(XmlNode xmlSource)
        {
            Name = xmlSource.AttributeAsString("name");
            Enabled = xmlSource.AttributeAsBool("enabled", false);
            ReadOnly = xmlSource.AttributeAsBool("readonly", false);
            SubmitOnError = xmlSource.AttributeAsBool("submitonerror", false);
            OnSubmitGotoControlIndex = xmlSource.AttributeAsString("onsubmitgotoindex", "-1");

            StartOnScreen = (eMIROLIX_StartOnScreen)xmlSource.AttributeAsEnum("startonscreen", typeof(eMIROLIX_StartOnScreen), eMIROLIX_StartOnScreen.Launcher);

            // If fields were already read, a stored index returns that existing field. If the
            // attribute is missing, -1 becomes Fields.Count. With 4 fields loaded, a new field
            // with index 4 is added and made the start field.
            int nFieldIndex = xmlSource.AttributeAsInt("startonfield", INT_FLAG_AUTOASSIGN_SESSIONINDEX /* -1*/);

            // When addField rejects the index because it is at or above MaxFields, null is stored.
            // The StartOnField getter later creates a detached placeholder.
            StartOnField = (MIROLIX_Field_TP)addField(nFieldIndex);

        } // end method _readElement_General

        protected virtual void _readElement_LocalIO(XmlNode xmlSource)
        {
            foreach (XmlNode node in xmlSource.ChildNodes)
            {
                if (node.Name.Equals("import"))
                {
                    // No default is passed, so a missing attribute gets whatever default the
                    // AttributeAsBool helper uses.
                    ArchiveAfterImport = node.AttributeAsBool("archiveafterimport");


                }
                else if (node.Name.Equals("export"))
                {
                    ExportEnabled = node.AttributeAsBool("enabled", true);
                    TextExportFormat = (eMIROLIX_TextExportFormat)node.AttributeAsEnum("exportas", typeof(eMIROLIX_TextExportFormat), eMIROLIX_TextExportFormat.Tab);
                    AppendToExisting = node.AttributeAsBool("appendtoexisting", true);
                    IncludeFieldNamesInHeader = node.AttributeAsBool("includefieldnames", false);
                    IncludeNonVisibleFields = node.AttributeAsBool("includenonvisiblefields", true);
                    DeleteDataAfterExport = node.AttributeAsBool("deleteafterdbexport", false);
                    RespectExportFilterForDelete = node.AttributeAsBool("respectfilter", true);
                    // A stored name with a drive, path or invalid characters is rejected by the
                    // setter, so the previous name stays.
                    TextExportFilename = node.AttributeAsString("exportfilename", "");
                    PromptForImportFile = node.AttributeAsBool("promptforimportfile", false);

                    foreach (XmlNode filterNodeCur in node.ChildNodes)
                    {
                        if (filterNodeCur == null) continue; // protect against null
                        // Unlike the other element names in this reader, this match ignores case.
                        if ((filterNodeCur.Name).Equals("exportfilters", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ExportFilterEnabled = filterNodeCur.AttributeAsBool("enabled", false);
                            // Only the first child is read as the filter, whatever its name. The
                            // writer always puts a single "filter" element there.
                            XmlNode filterFieldNode = filterNodeCur.FirstChild;
                            if (filterFieldNode != null)
                            {
                                int nIndex = filterFieldNode.AttributeAsInt("f_idx", INT_FLAG_AUTOASSIGN_SESSIONINDEX /* -1*/);
                                // A missing or negative "f_idx" leaves the current filter field. A
                                // valid index returns the loaded field, or adds one with that
                                // index.
                                if (nIndex >= 0)
                                {
                                    ExportFilterField = (MIROLIX_Field_TP)addField(nIndex);
                                }
                                ExportFilterOperator = (eMIROLIX_ExportFilterOperator)filterFieldNode.AttributeAsEnum("compareoperator", typeof(eMIROLIX_ExportFilterOperator), eMIROLIX_ExportFilterOperator.Equal);
                                ExportFilterValue = filterFieldNode.AttributeAsString("filtervalue", "");
                            }
                        }
                    }
                }
            }
        } // end method _readElement_LocalIO

        protected virtual void _readElement_Wireless(XmlNode xmlSource)
        {
            WirelessEnabled = xmlSource.AttributeAsBool("enabled", false);
            WirelessHostAddress = xmlSource.AttributeAsString("hostaddress", "");
            // A missing "hostport" gives an empty string here, not the "4402" a new session starts
            // with.
            WirelessHostPort = xmlSource.AttributeAsString("hostport", "");
            WirelessClientNickname = xmlSource.AttributeAsString("nickname", "");
            WirelessKeepalive = xmlSource.AttributeAsBool("keepalive", false);

        } // end method _readElement_Wireless

        /// <summary>
        /// Empty hook; subclasses override it to read their own "smartform" element.
        /// </summary>
        protected virtual void _readElement_SmartForm(XmlNode xmlSource)
        {
        }

        /// <summary>
        /// Empty hook for the "print" element.
        /// </summary>
        protected virtual void _readElement_Print(XmlNode xmlSource)
        {
        }

        /// <summary>
        /// Empty hook for the "message" element.
        /// </summary>
        protected virtual void _readElement_Message(XmlNode xmlSource)
        {
        }

        /// <summary>
        /// Empty hook for the "datacapture" element.
        /// </summary>
        protected virtual void _readElement_DataCapture(XmlNode xmlSource)
        {
        }

        protected void _readElement_UpdateOptions(XmlNode xmlSource)
        {
            // No default is passed, so a missing "updateonpost" gets the helper's default.
            UpdateRecordsOnSubmit = xmlSource.AttributeAsBool("updateonpost");
            AppendIfNotFound = xmlSource.AttributeAsBool("appendifnotfound", true);
            foreach (XmlNode node in xmlSource.ChildNodes)
            {
                if (node.Name.Equals("updatefields"))
                {
                    foreach (XmlNode fieldNode in node.ChildNodes)
                    {
                        if (fieldNode.Name.Equals(MIROLIX_Field.XML_ELE_FIELD))
                        {
                            int nFieldIndex = fieldNode.AttributeAsInt("index", INT_FLAG_AUTOASSIGN_SESSIONINDEX /* -1*/);
                            // Indexes are matched against fields read in the first pass. An index
                            // with no field is skipped, and a repeated index is ignored by
                            // addUpdateField.
                            var updateField = getFieldByFieldIndex(nFieldIndex);
                            if (updateField != null)
                                addUpdateField(updateField);
                        }
                    }
                }
            }
        } // end method _readElement_UpdateOptions

        /// <summary>
        /// Empty hook, matching the empty "filters" element that _xmlWriteFiltersInfo writes.
        /// </summary>
        protected virtual void _readElement_Filters(XmlNode xmlSource)
        {
        }

        protected virtual void _readElement_Fields(XmlNode xmlSource)
        {
            // The key field is resolved before the field elements. A stored index creates a
            // placeholder with that index, which the loop then finds and fills instead of adding a
            // second field.
            int nFieldIndex = xmlSource.AttributeAsInt("keyfield", INT_FLAG_AUTOASSIGN_SESSIONINDEX /* -1*/);
            KeyField = (MIROLIX_Field_TP)addField(nFieldIndex);

            foreach (XmlNode node in xmlSource.ChildNodes)
            {
                // A child with no index gets -1. getFieldByFieldIndex then returns null, and the
                // new field with FieldIndex -1 sorts before all others in addField.
                int nIndex = node.AttributeAsInt("index", INT_FLAG_AUTOASSIGN_SESSIONINDEX /* -1*/);
                var fieldCur = getFieldByFieldIndex(nIndex);

                if (fieldCur == null)
                {
                    // A new field keeps its XML index, so addField sorts it into place. An index
                    // at or above MaxFields is rejected by addField, and that field is read but
                    // not kept.
                    fieldCur = new MIROLIX_Field_TP(this) { FieldIndex = nIndex };
                    addField(fieldCur);
                }
                // The field reads its own attributes and children from the element.
                fieldCur.readXML(node);
            }

        } // end method _readElement_Fields

        #region MemberFunctions -- Write To XML

        /// <summary>
        /// Assumes 'xmlDest' has been opened to an element that this object can put info into via Attributes and ChildNodes
        ///   Ensure element node is closed ( EndElement() )
        /// </summary>
        protected virtual void _writeToXML(XmlWriter pXMLDest, bool bAsExport)
        {
            // Writes one "session" element. Its children come in this order: comment, general,
            // localio, wireless, filters, updateoptions, fields. The raw line breaks only make the
            // file readable. The reader handles "fields" first whatever its position, so writing
            // it last is harmless.
            pXMLDest.WriteStartElement("session");
            pXMLDest.WriteAttributeString("index", SessionIndex.ToString());
            pXMLDest.WriteRaw("\r\n");
            pXMLDest.WriteElementString("comment", Comment);
            pXMLDest.WriteRaw("\r\n");
            _xmlWriteGeneralInfo(pXMLDest);
            pXMLDest.WriteRaw("\r\n");
            _xmlWriteLocalIO(pXMLDest);
            pXMLDest.WriteRaw("\r\n");
            _xmlWriteWirelessInfo(pXMLDest);
            pXMLDest.WriteRaw("\r\n");
            _xmlWriteFiltersInfo(pXMLDest);
            pXMLDest.WriteRaw("\r\n");
            _xmlWriteUpdateOptions(pXMLDest);
            pXMLDest.WriteRaw("\r\n");
            _xmlWriteFieldsInfo(pXMLDest);
            pXMLDest.WriteRaw("\r\n");
            pXMLDest.WriteEndElement();
            pXMLDest.WriteRaw("\r\n");
        } // end method _writeToXML

        protected virtual void _xmlWriteGeneralInfo(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement("general");
            xmlDest.WriteAttributeString("name", Name);
            xmlDest.WriteAttributeString("enabled", Enabled.ToString());
            xmlDest.WriteAttributeString("readonly", ReadOnly.ToString());
            xmlDest.WriteAttributeString("startonscreen", (StartOnScreen).ToString());
            xmlDest.WriteAttributeString("submitonerror", SubmitOnError.ToString());
            xmlDest.WriteAttributeString("onsubmitgotoindex", OnSubmitGotoControlIndex);
            // Any exception while reading the start field's index writes "0". The StartOnField
            // getter itself creates a placeholder when none is set, which raises a change.
            try
            {
                xmlDest.WriteAttributeString("startonfield", StartOnField.FieldIndex.ToString());
            }
            catch
            {
                xmlDest.WriteAttributeString("startonfield", "0");
            }
            xmlDest.WriteEndElement();

        } // end method _xmlWriteGeneralInfo

        protected virtual void _xmlWriteSmartForm(XmlWriter xmlDest)
        {
        }

        protected virtual void _xmlWriteLocalIO(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement("localio");
            xmlDest.WriteRaw("\r\n");

            //start import element
            xmlDest.WriteStartElement("import");


            // Boolean and enum values are written with ToString, so booleans appear as "True" or
            // "False" and enums by member name.
            xmlDest.WriteAttributeString("archiveafterimport", ArchiveAfterImport.ToString());

            xmlDest.WriteEndElement();
            xmlDest.WriteRaw("\r\n");
            //end import element

            //start export element
            xmlDest.WriteStartElement("export");
            xmlDest.WriteAttributeString("enabled", ExportEnabled.ToString());
            xmlDest.WriteAttributeString("exportas", (TextExportFormat).ToString());
            xmlDest.WriteAttributeString("appendtoexisting", AppendToExisting.ToString());
            xmlDest.WriteAttributeString("includefieldnames", IncludeFieldNamesInHeader.ToString());
            xmlDest.WriteAttributeString("includenonvisiblefields", IncludeNonVisibleFields.ToString());
            xmlDest.WriteAttributeString("deleteafterdbexport", DeleteDataAfterExport.ToString());
            xmlDest.WriteAttributeString("respectfilter", RespectExportFilterForDelete.ToString());
            // The name is written as stored. It stays at its initial null until a valid name has
            // been set.
            xmlDest.WriteAttributeString("exportfilename", TextExportFilename);
            xmlDest.WriteAttributeString("promptforimportfile", PromptForImportFile.ToString());
            xmlDest.WriteRaw("\r\n");

            //start exportfilters element
            xmlDest.WriteStartElement("exportfilters");
            xmlDest.WriteAttributeString("enabled", ExportFilterEnabled.ToString());
            xmlDest.WriteRaw("\r\n");

            //start filter element
            xmlDest.WriteStartElement("filter");
            // The ExportFilterField getter creates a field when none is set, so a filter element
            // is always written, even with filtering disabled.
            xmlDest.WriteAttributeString("f_idx", ExportFilterField.FieldIndex.ToString());
            xmlDest.WriteAttributeString("compareoperator", (ExportFilterOperator).ToString());
            xmlDest.WriteAttributeString("filtervalue", ExportFilterValue);

            // These WriteEndElement calls close filter, exportfilters, export and finally localio,
            // in that order. XmlWriter always closes the innermost open element, so dropping one
            // would nest the following sections inside the wrong parent.
            xmlDest.WriteEndElement();
            xmlDest.WriteRaw("\r\n");
            //end filter element

            xmlDest.WriteEndElement();
            xmlDest.WriteRaw("\r\n");
            //end exportfilters element

            xmlDest.WriteEndElement();
            xmlDest.WriteRaw("\r\n");
            //end export element

            xmlDest.WriteEndElement();

        } // end method _xmlWriteLocalIO

        protected virtual void _xmlWriteWirelessInfo(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement("wireless");
            xmlDest.WriteAttributeString("enabled", WirelessEnabled.ToString());
            xmlDest.WriteAttributeString("hostaddress", WirelessHostAddress);
            xmlDest.WriteAttributeString("hostport", WirelessHostPort);
            xmlDest.WriteAttributeString("nickname", WirelessClientNickname);
            xmlDest.WriteAttributeString("keepalive", WirelessKeepalive.ToString());
            xmlDest.WriteEndElement();
        } // end method _xmlWriteWirelessInfo


        protected void _xmlWriteUpdateOptions(XmlWriter xmlDest)
        {
            // Update fields are written by FieldIndex only, and the reader maps them back by
            // index. Indexes must therefore match the order the fields element writes.
            xmlDest.WriteStartElement("updateoptions");
            xmlDest.WriteAttributeString("updateonpost", UpdateRecordsOnSubmit.ToString());
            xmlDest.WriteAttributeString("appendifnotfound", AppendIfNotFound.ToString());
            xmlDest.WriteStartElement("updatefields");
            foreach (MIROLIX_Field_TP field in UpdateFields)
            {
                xmlDest.WriteStartElement(MIROLIX_Field.XML_ELE_FIELD);
                xmlDest.WriteAttributeString("index", field.FieldIndex.ToString());
                xmlDest.WriteEndElement();
            }
            xmlDest.WriteEndElement();
            xmlDest.WriteEndElement();
        }

        protected virtual void _xmlWriteFiltersInfo(XmlWriter xmlDest)
        {
            // Always writes an empty element. Subclasses can override this together with
            // _readElement_Filters.
            xmlDest.WriteStartElement("filters");
            xmlDest.WriteEndElement();
        } // end method _xmlWriteFiltersInfo

        protected virtual void _xmlWriteFieldsInfo(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement("fields");
            try
            {
                // Uses the backing field, not the KeyField getter. An unset key field throws here,
                // and the catch writes "0".
                xmlDest.WriteAttributeString("keyfield", m_pKeyField.FieldIndex.ToString());
            }
            catch
            {
                xmlDest.WriteAttributeString("keyfield", "0");
            }
            xmlDest.WriteRaw("\r\n");
            foreach (MIROLIX_Field_TP field in Fields)
            {
                // Each field writes its own element. Together they give the list order that the
                // index-based reader relies on.
                field.toXML(xmlDest);
                xmlDest.WriteRaw("\r\n");
            }
            xmlDest.WriteEndElement();

        } // end method _xmlWriteFieldsInfo

        #endregion

        public void FirePropertyChanged(string sPropertyName)
        {
            // Copying the delegate first means a handler removed by another thread between the
            // null check and the call cannot cause a null invocation.
            var propHandler = PropertyChanged;
            if (propHandler != null)
            {
                propHandler(this, new PropertyChangedEventArgs(sPropertyName));
                // Marked only after handlers ran without throwing, and only when at least one
                // listener existed. With no subscribers, changes leave DataChanged false.
                m_bDataChanged = true;
            }
        }

        /// <summary>
        /// Raises the base CollectionChanged event (which the formulas' operands listen to) with a
        /// new args object of the same action and element, then always reports "HasFields", since
        /// any add or remove can change it.
        /// </summary>
        protected void FireCollectionChanged(CollectionChangeEventArgs ccevent)
        {
            // The base notification gets a freshly built args object carrying the same action and
            // element.
            OnCollectionChanged(new CollectionChangeEventArgs(ccevent.Action, ccevent.Element));

            FirePropertyChanged("HasFields");
        }

        private void _handleFieldPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards a field's or the grid's property name unchanged, so a field's "Name" change
            // reaches session listeners as "Name" and also sets DataChanged.
            FirePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Handle the skin changed event by passing the property change on
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _handleSkinChanged(object sender, PropertyChangedEventArgs e)
        {
            FirePropertyChanged(e.PropertyName);
        }

    }
}
