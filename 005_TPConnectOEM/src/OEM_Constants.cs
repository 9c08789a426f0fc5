using System;
using System.Text;
using System.Drawing;
using System.IO;
using System.Reflection;

using TP_Connect.OEM.Properties;

namespace CS.OEM
{
    public class OEM_Constants : IDisposable
    {
        #region Const/Static Fields
        /****
         * 
         * THESE DEFAULT VALUES ARE IN PLACE TO SUPPORT MEMORY-MAPPED PRODUCTS.
         * THEY ARE OVER-RIDDEN FROM RESOURCES WHERE NECESSARY (BY THE UI PROJECT).
         * 
         ***/
        
        /// <summary>
        /// Company - Short Name
        /// </summary>
        public const string STR_COMPANY_NAME_SHORT = "MIROLIX";
        
        /// <summary>
        /// Company - Full Name
        /// </summary>
        public const string STR_COMPANY_NAME_FULL = "RenleTix";
        
        /// <summary>
        /// Application - Name
        /// </summary>
        public const string STR_APPLICATION_NAME = "TracerPlus Connect";
        
        /// <summary>
        /// Application - Title
        /// </summary>
        public const string STR_APPLICATION_TITLE = "TracerPlus Connect";
        
        /// <summary>
        /// Application - Name Of TPDesktop (needed for license export)
        /// </summary>
        public const string STR_APPLICATION_NAME_TPDESKTOP = "TracerPlus Desktop";
        
        /// <summary>
        /// Application - Version
        /// </summary>
        public const string STR_APPLICATION_VERSION = "8.1.0";
        
        /// <summary>
        /// Application - Version (Major)
        /// </summary>
        public const string STR_APPLICATION_VERSION_MAJOR = "8";
        
        /// <summary>
        /// Application - Creator ID
        /// </summary>
        public const string STR_APPLICATION_CREATORID = "TPC8";        

        /// <summary>
        /// Application - Trial Length (Days)
        /// </summary>
        public const Int32 INT_TRIAL_DAYS_LENGTH = 14;

        /// <summary>
        /// PROJECT DRIVEN - Project Save Dialog File Filter
        /// </summary>
        /// 
        /// All Project Solution file extensions - see ProfileSolution::saveToXML()
        /// 
        public const string STR_PROJECT_SAVEDIALOG_FILTER = "TracerPlus Connect Project Files (*.tcproj)|*.tcproj";
        
        /// <summary>
        /// PROJECT DRIVEN - Project Export Dialog File Filter
        /// </summary>
        /// 
        /// All Project Solution file extensions - see ProfileSolution::fromXML()
        /// 
        public const string STR_PROJECT_EXPORTDIALOG_FILTER = "TracerPlus Connect Export Files (*.tce)|*.tce";
        
        /// <summary>
        /// PROJECT DRIVEN - License Export Dialog File Filter
        /// </summary>
        public const string STR_EXPORTLICENSEDIALOG_FILTER = "TracerPlus Connect License Files (*.tcl)|*.tcl";
        
        /// <summary>
        /// DEFAULT VALUE FOR Server.ServerPort
        /// </summary>
        public const Int32 INT_DEFAULT_SERVERPORT = 4403;
        
        /// <summary>
        /// DEFAULT VALUE FOR Server.ServicePort
        /// </summary>
        public const Int32 INT_DEFAULT_SERVICEPORT = 4404;
        
        /// <summary>
        /// NOTE - This value is what the product supports.
        /// In some cases, this will be restricted to some lower value (e.g Level FW = 4)
        /// See the Levels::FW (IsOK()) override, and SetFWCountValue()
        /// 
        /// NOTE - This default value is being used in the DataProvider files for Initial
        /// MemMap Library Download.
        /// </summary>
        public const Int32 INT_MAX_FIELDCOUNT = 100;

        /// <summary>
        /// STD ONLY - This Standard Field Count Properties value is used for things
        /// like: FWCFG Fields, Laser Startup Fields, and FW Fields in FW-Mode
        /// </summary>
        public const Int32 INT_MAX_FIELDCOUNT_STD = 10;

        /// <summary>
        /// PRO ONLY - This Pro Field Count Properties value is used for things
        /// like: FWCFG Fields
        /// </summary>
        public const Int32 INT_MAX_FIELDCOUNT_PRO = 100;
        
        /// <summary>
        /// NOTE - This value is pushed down into the ProfileSolution object during
        /// During the ProfileSolutionEntry (Pre-)initializeSolutionEntry() process.
        /// 
        /// DEVICE - Creator ID for Device Application
        /// </summary>
        public const string STR_DEVICE_CREATORID = "PPT8";

        /// <summary>
        /// DEVICE - Application Name
        /// </summary>
        public const string STR_DEVICE_APPNAME = "TracerPlus";
        
        /// <summary>
        /// DEVICE - Exe Name
        /// </summary>
        public const string STR_DEVICE_EXENAME = "TracerPlus.exe";

        /// <summary>
        /// DEVICE - Installer Filename
        /// </summary>
        public const string STR_DEVICE_INSTALLERFILENAME = "TracerPlus_ToPDA.exe";
        
        /// <summary>
        /// DEVICE - EXE Window Name
        /// </summary>
        public const string STR_DEVICE_EXEWINDOWNAME = "14MIROLIX TracerPlus";
        
        /// <summary>
        /// DEVICE - Default ProgramFiles Path
        /// </summary>
        public const string STR_DEVICE_PROGRAMFILES_PATH_FORMATTER = "\\Program Files\\TracerPlus{0}";
        
        /// <summary>
        /// DEVICE - Default MyDocuments Path
        /// </summary>
        public const string STR_DEVICE_MYDOCUMENTS_PATH_FORMATTER = "\\My Documents\\TracerPlus{0}";

        /// <summary>
        /// ABOUT - Contact URL as displayed to the user
        /// </summary>
        public const string STR_ABOUT_CONTACT_URL = "www.product-site.example";
        
        /// <summary>
        /// ABOUT - Copyright Block
        /// </summary>
        public const string STR_ABOUT_COPYRIGHT = "Copyright © 2008-2014 RenleTix";

        /// <summary>
        /// HELP - Product Website URL
        /// </summary>
        public const string STR_URL_PRODUCTWEBSITE = "http://www.product-site.example";

        /// <summary>
        /// HELP Menu - Show CHM help file option
        /// </summary>
        public const Boolean BOOL_HELPMENU_SHOW_CHMHELP = true;

        /// <summary>
        /// HELP Menu - Show PDF help file option
        /// </summary>
        public const Boolean BOOL_HELPMENU_SHOW_PDFHELP = true;

        /// <summary>
        /// HELP Menu - Show Feed Back option
        /// </summary>
        public const Boolean BOOL_HELPMENU_SHOW_FEEDBACK = true;

        /// <summary>
        /// HELP MENU - HTML Help File Name
        /// </summary>
        public const string STR_FILENAME_CHMHELPFILE = "TPConnect_UserGuide.chm";
        
        /// <summary>
        /// HELP MENU - Help Documentation URL For PDF
        /// </summary>
        public const string STR_URL_HELPDOC_ASPDF = "http://www.product-site.example/connect/redirects/redirect_helpdocaspdf.htm";

        /// <summary>
        /// HELP MENU - Website URL for Redirector
        /// </summary>
        public const string STR_URL_TRACERPLUSCOM_REDIRECTOR = "http://www.product-site.example/desktop/redirects/redirector.php?";
        
        /// <summary>
        /// DEVICE - Registry Path - From TP_REGISTRY_BRANCH_TPVERSIONS
        /// </summary>
        public const string STR_DEVICE_REGPATH_TP_VERSIONS_FORMATTER = @"Software\RenleTix\TracerPlus\Versions\{0}";
        
        /// <summary>
        /// DEVICE - Registry Key - Curr_Version
        /// </summary>
        public const string STR_DEVICE_REGKEY_CURRVERSION = @"Curr_Version";
        
        /// <summary>
        /// DEVICE - Registry Key - InstallPath
        /// </summary>
        public const string STR_DEVICE_REGKEY_INSTALLPATH = @"InstallPath";
        
        /// <summary>
        /// DEVICE - Android - Mydocuments Path
        /// </summary>
        public const string STR_DEVICE_ANDROID_MYDOCUMENTS_PATH_FORMATTER = "TracerPlus{0}";

        /// <summary>
        /// REMOTE DB DATA PROVIDERS - Availability - This value is used to hide/show
        /// Available Data Providers in the list box.
        /// 
        /// NOTE - The return values of this object apply to initial display only. Once
        /// profile items are loaded from profile solution xml file, the loaded values
        /// shall be persisted.
        /// </summary>
        public const Boolean BOOL_DATAPROVIDER_EXCEL = true;
        /// <summary>
        /// These share the availability note above: they set only the initial display, and values
        /// loaded from a profile solution take precedence.
        /// </summary>
        public const Boolean BOOL_DATAPROVIDER_ODBC = true;
        public const Boolean BOOL_DATAPROVIDER_SF = true;
        public const Boolean BOOL_DATAPROVIDER_TEXT = true;
        public const Boolean BOOL_DATAPROVIDER_TP = true;
        #endregion
        
        #region Const Fields
        /// Extension for ProfileSolution Files - Default Save Extension
        /// DataProvider Modes towards bottom.
        public const string STR_PROFILESOLUTION_FILE_EXT = ".tcproj";
        /// <summary>
        /// These must agree with the extensions written into the dialog filter strings above.
        /// </summary>
        public const string STR_PROFILESOLUTION_EXPORTFILE_EXT = ".tce";
        public const string STR_LICENSEEXPORTFILE_EXT = ".tcl";

        /// <summary>
        /// REGISTRATION - Creator Ids, for specific TP applications.
        /// </summary>
        public const string STR_DEVICE_CREATORID_VER4 = "PPT4";
        /// <summary>
        /// These follow the pattern "PPT" plus the major version; VER8 equals STR_DEVICE_CREATORID.
        /// </summary>
        public const string STR_DEVICE_CREATORID_VER5 = "PPT5";
        public const string STR_DEVICE_CREATORID_VER6 = "PPT6";
        public const string STR_DEVICE_CREATORID_VER7 = "PPT7";
        public const string STR_DEVICE_CREATORID_VER8 = "PPT8";

        /// <summary>
        /// REDIRECTER FIELD FORMATTER - FOR PHP REDIRECTER FORMATTING
        /// </summary>
        public const string STR_URL_REDIR_PARAMS_FORMATTER = "{0}&{1}&{2}&{3}";
   
        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - 'rp'
        /// </summary>
        public const string STR_URLPARAM_REDIRPAGE = "rp=";
        
        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - 'pi'
        /// </summary>
        public const string STR_URLPARAM_PCID = "pi=";
        
        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - 'v'
        /// </summary>
        public const string STR_URLPARAM_VERSION = "v=";

        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - 'pn'
        /// </summary>
        public const string STR_URLPARAM_PRODUCTNAME = "pn=";

        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - 'reg'
        /// </summary>
        public const string STR_URLPARAM_REG = "reg=";

        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - Redirect Tag - Website (product)
        /// </summary>
        public const string STR_REDIRTAG_URL_PARAM_WEBSITE_TP = "website_tp";
        
        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - Redirect Tag - Website (company)
        /// </summary>
        public const string STR_REDIRTAG_URL_PARAM_WEBSITE_MIROLIX = "website_mirolix";
        
        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - Redirect Tag - Register
        /// </summary>
        public const string STR_REDIRTAG_URL_PARAM_REGISTER = "register";
        
        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - Redirect Tag - Purchase
        /// </summary>
        public const string STR_REDIRTAG_URL_PARAM_PURCHASE = "purchase";
        
        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - Redirect Tag - Support
        /// </summary>
        public const string STR_REDIRTAG_URL_PARAM_SUPPORT = "support";
        
        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - Redirect Tag - Help
        /// </summary>
        public const string STR_REDIRTAG_URL_PARAM_HELP = "help";
        
        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - Redirect Tag - Feedback
        /// </summary>
        public const string STR_REDIRTAG_URL_PARAM_FEEDBACK = "feedback";

        /// <summary>
        /// REDIRECTER VALUE - FOR PHP REDIRECTER FORMATTING - Redirect Tag - ProdInfo
        /// </summary>
        public const string STR_REDIRTAG_URL_PARAM_PRODINFO = "prodinfo";
        
        /// BRANCH - HKEY_LOCAL_MACHINE\\Software
        /// STUB - Used only for determining remote device platform, until remote device
        /// platform is better understood.
        public const string STR_REGKEY_SOFTWARE = @"SOFTWARE";

        /// BRANCH - HKEY_LOCAL_MACHINE\\Software\\RenleTix
        public const string STR_REGKEY_MIROLIX = @"RenleTix";

        /// BRANCH - HKEY_LOCAL_MACHINE\\Software\\RenleTix\\TracerPlus Connect
        /// Key for the current running application - BRANCH . + ApplicationTitle + Version (Curr = 0)
        public const string STR_REGKEY_TPCONNECT = @"TracerPlus Connect";

        /// KEY - Version
        public const string STR_REGVALUE_VERSION = @"Version";

        /// FILENAME - Default solution filename - Used by ApplicationControl (m_sFilename_Last)
        public const string STR_FILENAME_EXT_DEFAULT = ".tcs";

        /// REGISTRATION FILENAME
        public const string STR_FILENAME_REGISTRATION = "registration_pc_8.tcs";
        #endregion

        #region Instance Properties
        /// <summary>
        /// Company Name - Short
        /// </summary>
        public string CompanyName_Short
        {
            get
            {
                return _getResourceString("STR_COMPANY_NAME_SHORT", STR_COMPANY_NAME_SHORT);
            }
        }
        
        /// <summary>
        /// Company Name - Full
        /// </summary>
        public string CompanyName_Full
        {
            get
            {
                return _getResourceString("STR_COMPANY_NAME_FULL", STR_COMPANY_NAME_FULL);
            }
        }
        
        /// <summary>
        /// Application Name
        /// </summary>
        public string Application_Name
        {
            get
            {
                return _getResourceString("STR_APPLICATION_NAME", STR_APPLICATION_NAME);
            }
        }
        
        /// <summary>
        /// Application Title
        /// </summary>
        public string Application_Title
        {
            get
            {
                return _getResourceString("STR_APPLICATION_TITLE", STR_APPLICATION_TITLE);
            }
        }
        
        /// <summary>
        /// Application Name for TracerPlus Desktop
        /// </summary>
        public string Application_Name_TPDesktop
        {
            get
            {
                return _getResourceString("STR_APPLICATION_NAME_TPDESKTOP", STR_APPLICATION_NAME_TPDESKTOP);
            }
        }
        
        /// <summary>
        /// Application Version
        /// </summary>
        public string Application_Version
        {
            get
            {
                string sValue = STR_APPLICATION_VERSION;

                // Passing null as the default lets a missing resource be told apart from a present
                // one. The constant in sValue is overwritten on both branches and is never
                // returned.
                string sTEMP = _getResourceString("STR_APPLICATION_VERSION", null);
                if (sTEMP != null)
                {
                    // Fetch from resources instead, if available.
                    sValue = sTEMP;
                }
                else
                {
                    // Fetch from assembly manifest (default project settings).
                    Version tpVersion = Assembly.GetExecutingAssembly().GetName().Version;
                    sValue = tpVersion.ToString();
                }

                return sValue;
            }
        }
        
        /// <summary>
        /// Application Version - Major
        /// </summary>
        public string Application_Version_Major
        {
            get
            {
                string sValue = STR_APPLICATION_VERSION_MAJOR;

                // The null default plays the same role here as in Application_Version; without a
                // resource, the major number comes from the assembly version.
                string sTEMP = _getResourceString("STR_APPLICATION_VERSION_MAJOR", null);
                if (sTEMP != null)
                {
                    // Fetch from resources instead, if available.
                    sValue = sTEMP;
                }
                else
                {
                    // Fetch from assembly manifest (default project settings).
                    sValue = (Assembly.GetExecutingAssembly().GetName().Version.Major).ToString();
                }

                return sValue;
            }
        }
        
        /// <summary>
        /// Application CreatorID
        /// </summary>
        public string Application_CreatorID
        {
            get
            {
                // This returns null, not STR_APPLICATION_CREATORID, when the resource is absent or
                // the lookup throws.
                return _getResourceString("STR_APPLICATION_CREATORID", null);
            }
        }
        
        /// <summary>
        /// PROJECT DRIVEN - Project Save Dialog File Filter
        /// </summary>
        /// 
        /// All Project Solution file extensions - see ProfileSolution::saveToXML()
        /// 
        public string ProjectSaveDialogFilter
        {
            get
            {
                // The extension text is fixed here and must match STR_PROFILESOLUTION_FILE_EXT;
                // only the product-name prefix follows the resources.
                string sValue = Application_Name + " Project Files (*.tcproj)|*.tcproj";
                return sValue;
            }
        }
        
        /// <summary>
        /// PROJECT DRIVEN - Project Export Dialog File Filter
        /// </summary>
        /// 
        /// All Project Solution file extensions - see ProfileSolution::fromXML()
        /// 
        public string ProjectExportDialogFilter
        {
            get
            {
                string sValue = Application_Name + " Export Files (*.tce)|*.tce";
                return sValue;
            }
        }

        /// <summary>
        /// PROJECT DRIVEN - License Export Dialog File Filter
        /// </summary>
        public string ProjectExportLicenseDialogFilter
        {
            get
            {
                // This wording says "License Export Files", which differs from
                // STR_EXPORTLICENSEDIALOG_FILTER, so the two strings are not interchangeable.
                string sValue = Application_Name + " License Export Files (*.tcl)|*.tcl";
                return sValue;
            }
        }

        /// <summary>
        /// NOTE - This value is pushed down into the ProfileSolution object during
        /// During the ProfileSolutionEntry (Pre-)initializeSolutionEntry() process.
        /// 
        /// DEVICE - Creator ID for Device Application
        /// </summary>
        public string DeviceCreatorID
        {
            get
            {
                return _getResourceString("STR_DEVICE_CREATORID", STR_DEVICE_CREATORID);
            }
        }
        
        /// <summary>
        /// Application Trial Length (Days)
        /// </summary>
        public Int32 TrialDaysLength
        {
            get
            {
                // Every integer getter reads its resource as text and parses it; a malformed entry
                // falls back silently to the constant.
                return _getResourceInt("INT_TRIAL_DAYS_LENGTH", INT_TRIAL_DAYS_LENGTH);
            }
        }
        
        /// <summary>
        /// DEFAULT VALUE FOR Server.ServerPort
        /// </summary>
        public Int32 DefaultServerPort
        {
            get
            {
                return _getResourceInt("INT_DEFAULT_SERVERPORT", OEM_Constants.INT_DEFAULT_SERVERPORT);
            }
        }
        
        /// <summary>
        /// DEFAULT VALUE FOR Server.ServicePort
        /// </summary>
        public Int32 DefaultServicePort
        {
            get
            {
                return _getResourceInt("INT_DEFAULT_SERVICEPORT", OEM_Constants.INT_DEFAULT_SERVICEPORT);
            }
        }
        
        /// <summary>
        /// NOTE - This value is what the product supports.
        /// In some cases, this will be restricted to some lower value (e.g Level FW = 4)
        /// See the Levels::FW (IsOK()) override, and SetFWCountValue()
        /// 
        /// NOTE - This default value is being used in the DataProvider files for Initial
        /// MemMap Library Download.
        /// </summary>
        public Int32 MaxFieldCount
        {
            get
            {
                return _getResourceInt("INT_MAX_FIELDCOUNT", OEM_Constants.INT_MAX_FIELDCOUNT);
            }
        }

        /// <summary>
        /// PRO ONLY - This value is what the product supports.
        /// In some cases, this will be restricted to some lower value (e.g Level FW = 4)
        /// See the Levels::FW (IsOK()) override, and SetFWCountValue()
        /// </summary>
        public Int32 MaxFieldCount_Pro
        {
            get
            {
                return _getResourceInt("INT_MAX_FIELDCOUNT_PRO", OEM_Constants.INT_MAX_FIELDCOUNT_PRO);
            }
        }
        
        /// <summary>
        /// STD ONLY - This Standard Field Count Properties value is used for things
        /// like: FWCFG Fields, Laser Startup Fields, and FW Fields in FW-Mode
        /// </summary>
        public Int32 MaxFieldCount_Std
        {
            get
            {
                return _getResourceInt("INT_MAX_FIELDCOUNT_STD", OEM_Constants.INT_MAX_FIELDCOUNT_STD);
            }
        }
        
        /// <summary>
        /// DEVICE - Application Name
        /// </summary>
        public string Device_AppName
        {
            get
            {
                return _getResourceString("STR_DEVICE_APPNAME", OEM_Constants.STR_DEVICE_APPNAME);
            } 
        }
        
        /// <summary>
        /// DEVICE - Application EXE Filename
        /// </summary>
        public string Device_ExeName
        {
            get
            {
                return _getResourceString("STR_DEVICE_EXENAME", OEM_Constants.STR_DEVICE_EXENAME);
            }
        }
        
        /// <summary>
        /// DEVICE - Application Exe Window Name
        /// </summary>
        public string Device_ExeWindowName
        {
            get
            {
                return _getResourceString("STR_DEVICE_EXEWINDOWNAME", OEM_Constants.STR_DEVICE_EXEWINDOWNAME);
            }
        }
        
        /// <summary>
        /// DEVICE - Installer Filename
        /// </summary>
        public string Device_InstallerFilename
        {
            get
            {
                return _getResourceString("STR_DEVICE_INSTALLERFILENAME", OEM_Constants.STR_DEVICE_INSTALLERFILENAME);
            }
        }
        
        /// <summary>
        /// DEVICE - ProgramFiles Path Formatter - requires integer
        /// </summary>
        public string Device_ProgramFilesPathFormatter
        {
            get 
            {
                // The formatter expects one argument for {0}; String.Format with no argument
                // throws FormatException.
                return _getResourceString("STR_DEVICE_PROGRAMFILES_PATH_FORMATTER", OEM_Constants.STR_DEVICE_PROGRAMFILES_PATH_FORMATTER);
            }
        }
        
        /// <summary>
        /// DEVICE - MyDocuments Path Formatter - requires integer
        /// </summary>
        public string Device_MyDocumentsPathFormatter
        {
            get
            {
                return _getResourceString("STR_DEVICE_MYDOCUMENTS_PATH_FORMATTER", OEM_Constants.STR_DEVICE_MYDOCUMENTS_PATH_FORMATTER);
            }
        }
        
        /// <summary>
        /// DEVICE - Registry Path Formatter - requires integer
        /// </summary>
        public string Device_RegPath_TPVersionsFormatter
        {
            get
            {
                return _getResourceString("STR_DEVICE_REGPATH_TP_VERSIONS_FORMATTER", OEM_Constants.STR_DEVICE_REGPATH_TP_VERSIONS_FORMATTER);
            }
        }

        /// <summary>
        /// DEVICE - Android - MyDocuments Path Formatter - requires integer
        /// </summary>
        public string Device_Android_MyDocumentsPathFormatter
        {
            get
            {
                return _getResourceString("STR_DEVICE_ANDROID_MYDOCUMENTS_PATH_FORMATTER", OEM_Constants.STR_DEVICE_ANDROID_MYDOCUMENTS_PATH_FORMATTER);
            }
        }
        
        /// <summary>
        /// Main UI Medallion Image 'Broken Circle'
        /// </summary>
        public Bitmap MainFormImageMedallion
        {
            get
            {
                // Return from Resource Object
                Bitmap retValue = null;
                // There is no built-in fallback for images. A missing resource yields null, and a
                // resource of another type makes the cast throw.
                retValue = (Bitmap)global::TP_Connect.OEM.Properties.Resources.ResourceManager.GetObject("OEM_IMG_APP_MEDALLION");
                return retValue;
            }
        }
        
        /// <summary>
        /// Registration UI Buy Now Image
        /// </summary>
        public Bitmap RegistrationBuyNowImage
        {
            get
            {
                // Return from Resource Object
                Bitmap retValue = null;
                // A missing resource returns null here, as with the medallion.
                retValue = (Bitmap)global::TP_Connect.OEM.Properties.Resources.ResourceManager.GetObject("OEM_IMG_REGISTRATIONFORM_BUYNOW");
                return retValue;
            }
        }
        
        /// <summary>
        /// Application Splash Image
        /// </summary>
        public Bitmap SplashImage
        {
            get
            {
                // Return from Resource Object
                Bitmap retValue = null;
                // A missing resource returns null here, as with the medallion.
                retValue = (Bitmap)global::TP_Connect.OEM.Properties.Resources.ResourceManager.GetObject("OEM_IMG_SPLASHSCREEN");
                return retValue;
            }
        }
        
        /// <summary>
        /// HELP - CHM help file name
        /// </summary>
        public string Help_CHMFileName
        {
            get
            {
                return _getResourceString("STR_FILENAME_CHMHELPFILE", OEM_Constants.STR_FILENAME_CHMHELPFILE);
            }
        }
        
        /// <summary>
        /// HELP - URL for the PDF help documentation
        /// </summary>
        public string Help_URLForPDF
        {
            get
            {
                return _getResourceString("STR_URL_HELPDOC_ASPDF", OEM_Constants.STR_URL_HELPDOC_ASPDF);
            }
        }
        
        /// <summary>
        /// HELP - URL for the redirecter
        /// </summary>
        public string WebSiteRedirecter
        {
            get
            {
                return _getResourceString("STR_URL_TRACERPLUSCOM_REDIRECTOR", OEM_Constants.STR_URL_TRACERPLUSCOM_REDIRECTOR);
            }
        }
        
        /// <summary>
        /// ABOUT - Contact URL as displayed to the user
        /// </summary>
        public string About_ContactURL
        {
            get
            {
                return _getResourceString("STR_ABOUT_CONTACT_URL", OEM_Constants.STR_ABOUT_CONTACT_URL);
            }
        }
        
        /// <summary>
        /// ABOUT - Copyright Block
        /// </summary>
        public string About_Copyright
        {
            get
            {
                return _getResourceString("STR_ABOUT_COPYRIGHT", OEM_Constants.STR_ABOUT_COPYRIGHT);
            }
        }
        
        /// <summary>
        /// HELP - Product website url
        /// </summary>
        public string ProductWebsite_URL
        {
            get
            {
                return _getResourceString("STR_URL_PRODUCTWEBSITE", OEM_Constants.STR_URL_PRODUCTWEBSITE);
            }
        }
        
        /// <summary>
        /// ABOUT - Logo Image
        /// </summary>
        public Bitmap AboutLogo
        {
            get
            {
                // Return from Resource Object
                Bitmap retValue = null;
                // A missing resource returns null here; generateDLLIdentifier dereferences this
                // value without a check.
                retValue = (Bitmap)global::TP_Connect.OEM.Properties.Resources.ResourceManager.GetObject("IMG_TPC_ABOUT_LOGO");
                return retValue;
            }
        }
        
        /// <summary>
        /// HELP Menu - Show CHM help file option
        /// </summary>
        public Boolean HelpMenu_ShowCHMHelpOption
        {
            get
            {
                // Every boolean getter reads its resource as text; anything but "True" or "False"
                // silently gives the constant.
                return _getResourceBool("BOOL_HELPMENU_SHOW_CHMHELP", OEM_Constants.BOOL_HELPMENU_SHOW_CHMHELP);
            }
        }
        
         /// <summary>
        /// HELP Menu - Show PDF help file option
        /// </summary>
        public Boolean HelpMenu_ShowPDFHelpOption
        {
            get
            {
                return _getResourceBool("BOOL_HELPMENU_SHOW_PDFHELP", OEM_Constants.BOOL_HELPMENU_SHOW_PDFHELP);
            }
        }
        
        /// <summary>
        /// HELP Menu - Show Feed Back option
        /// </summary>
        public Boolean HelpMenu_ShowFeedbackOption
        {
            get
            {
                return _getResourceBool("BOOL_HELPMENU_SHOW_FEEDBACK", OEM_Constants.BOOL_HELPMENU_SHOW_FEEDBACK);
            }
        }
        
        /// <summary>
        /// REMOTE DB DATA PROVIDERS - Availability - This value is used to hide/show
        /// Available Data Providers in the list box.
        /// 
        /// NOTE - The return values of this object apply to initial display only. Once
        /// profile items are loaded from profile solution xml file, the loaded values
        /// shall be persisted.
        /// </summary>
        public Boolean Enable_DataProvider_Excel
        {
            get
            {
                return _getResourceBool("BOOL_DATAPROVIDER_EXCEL", OEM_Constants.BOOL_DATAPROVIDER_EXCEL);
            }
        }
        
        /// <summary>
        /// REMOTE DB DATA PROVIDERS - Availability - This value is used to hide/show
        /// Available Data Providers in the list box.
        /// 
        /// NOTE - The return values of this object apply to initial display only. Once
        /// profile items are loaded from profile solution xml file, the loaded values
        /// shall be persisted.
        /// </summary>
        public Boolean Enable_DataProvider_ODBC
        {
            get
            {
                return _getResourceBool("BOOL_DATAPROVIDER_ODBC", OEM_Constants.BOOL_DATAPROVIDER_ODBC);
            }
        }

        /// <summary>
        /// REMOTE DB DATA PROVIDERS - Availability - This value is used to hide/show
        /// Available Data Providers in the list box.
        /// 
        /// NOTE - The return values of this object apply to initial display only. Once
        /// profile items are loaded from profile solution xml file, the loaded values
        /// shall be persisted.
        /// </summary>
        public Boolean Enable_DataProvider_SF
        {
            get
            {
                return _getResourceBool("BOOL_DATAPROVIDER_SF", OEM_Constants.BOOL_DATAPROVIDER_SF);
            }
        }
        
        /// <summary>
        /// REMOTE DB DATA PROVIDERS - Availability - This value is used to hide/show
        /// Available Data Providers in the list box.
        /// 
        /// NOTE - The return values of this object apply to initial display only. Once
        /// profile items are loaded from profile solution xml file, the loaded values
        /// shall be persisted.
        /// </summary>
        public Boolean Enable_DataProvider_Text
        {
            get
            {
                return _getResourceBool("BOOL_DATAPROVIDER_TEXT", OEM_Constants.BOOL_DATAPROVIDER_TEXT);
            }
        }

        /// <summary>
        /// REMOTE DB DATA PROVIDERS - Availability - This value is used to hide/show
        /// Available Data Providers in the list box.
        /// 
        /// NOTE - The return values of this object apply to initial display only. Once
        /// profile items are loaded from profile solution xml file, the loaded values
        /// shall be persisted.
        /// </summary>
        public Boolean Enable_DataProvider_TP
        {
            get
            {
                return _getResourceBool("BOOL_DATAPROVIDER_TP", OEM_Constants.BOOL_DATAPROVIDER_TP);
            }
        }
        
        /// <summary>
        /// ~OEMGUID~
        /// 
        /// Use a GUID to checksum the OEM DLL to make sure it's the correct one...
        /// </summary>
        public string OEMGuid
        {
            get
            {
                // An empty string is returned when the resource is absent, so callers cannot tell
                // a missing GUID apart from an empty one.
                return _getResourceString("STR_OEMGUID", "");
            }
        }
        
        /// <summary>
        /// Returns the requested resource using the specified resource name. Default
        /// values are used if we're unable to retrieve the resource value, and we're
        /// returning based on any exception handling.
        /// </summary>
        /// <param name="sResourceName"></param>
        /// <param name="sDefaultValue"></param>
        /// <returns></returns>
        private string _getResourceString(string sResourceName, string sDefaultValue)
        {
            // Any failure, whether the manifest is missing, the resource is missing, or there is a
            // culture lookup error, ends with the default. A resource holding an empty string is
            // still returned as empty, not replaced.
            string sReturnValue = sDefaultValue;

            try
            {
                // This uses the current UI culture, not Resources.Culture, so a culture set on the
                // generated class has no effect here.
                sReturnValue = global::TP_Connect.OEM.Properties.Resources.ResourceManager.GetString(sResourceName);
                if (sReturnValue == null)
                {
                    sReturnValue = sDefaultValue;
                }
            }
            catch
            {
                // If, silently, something was not found in the resources,
                // then we shall be good and return the default again.
                sReturnValue = sDefaultValue;
            }

            return sReturnValue;
        }

        /// <summary>
        /// Returns the requested resource using the specified resource name. Default
        /// values are used if we're unable to retrieve the resource value, and we're
        /// returning based on any exception handling.
        /// </summary>
        /// <param name="sResourceName"></param>
        /// <param name="nDefaultValue"></param>
        /// <returns></returns>
        private Int32 _getResourceInt(string sResourceName, Int32 nDefaultValue)
        {
            Int32 nReturnValue = nDefaultValue;

            try
            {
                string sTemp = global::TP_Connect.OEM.Properties.Resources.ResourceManager.GetString(sResourceName);
                if (sTemp != null)
                {
                    // Convert.ToInt32 parses with the current culture and throws on empty or
                    // non-numeric text or on overflow past Int32; the catch turns all of these
                    // into the default.
                    nReturnValue = Convert.ToInt32(sTemp);
                }
                else
                {
                    nReturnValue = nDefaultValue;
                }
            }
            catch
            {
                // If, silently, something was not found in the resources,
                // then we shall be good and return the default again.
                nReturnValue = nDefaultValue;
            }

            return nReturnValue;
        }

        /// <summary>
        /// Returns the requested resource using the specified resource name. Default
        /// values are used if we're unable to retrieve the resource value, and we're
        /// returning based on any exception handling.
        /// </summary>
        /// <param name="sResourceName"></param>
        /// <param name="bDefaultValue"></param>
        /// <returns></returns>
        private Boolean _getResourceBool(string sResourceName, Boolean bDefaultValue)
        {
            Boolean bReturnValue = bDefaultValue;

            try
            {
                string sTemp = global::TP_Connect.OEM.Properties.Resources.ResourceManager.GetString(sResourceName);
                if (sTemp != null)
                {
                    // Convert.ToBoolean accepts only "True" or "False", ignoring case and
                    // surrounding whitespace. Anything else, including "1" or an empty string,
                    // throws and falls back to the default.
                    bReturnValue = Convert.ToBoolean(sTemp);
                }
                else
                {
                    bReturnValue = bDefaultValue;
                }
            }
            catch
            {
                // If, silently, something was not found in the resources,
                // then we shall be good and return the default again.
                bReturnValue = bDefaultValue;
            }

            return bReturnValue;
        }
        #endregion
        
        #region Instance Methods (Public)
        /// <summary>
        /// Returns a string that will uniquely identify the OEM DLL loaded.
        /// </summary>
        /// <returns></returns>
        public string generateDLLIdentifier()
        {
            // CHECKSUM

            // Byte stream
            MemoryStream mStream = new MemoryStream();

            // Image
            Bitmap bImage = null;

            // Checksum
            string sOut = "";

            // Primary Identifiers
            sOut += this.CompanyName_Short;                 // STR_COMPANY_NAME_SHORT
            // Every value below is concatenated with no separator, so the identifier depends on
            // both the value and its position; adding, removing or reordering a line changes the
            // result for every build, and any stored identifier to compare against must change
            // with it.
            sOut += this.CompanyName_Full;                  // STR_COMPANY_NAME_FULL
            sOut += this.Application_Name;
            sOut += this.Application_Title;
            sOut += this.Application_Name_TPDesktop;
            // This is the one string getter with a null fallback. Null concatenates as nothing, so
            // a missing creator ID quietly drops out of the identifier.
            sOut += this.Application_CreatorID;
            // The three filters below embed Application_Name, so a resource override of the name
            // changes these values too.
            sOut += this.ProjectSaveDialogFilter;
            sOut += this.ProjectExportDialogFilter;
            sOut += this.ProjectExportLicenseDialogFilter;
            sOut += this.DeviceCreatorID;
            // The integers and booleans below are appended through their ToString forms. Integers
            // are written with no padding, and booleans as "True" or "False", so the text shape
            // depends on these defaults.
            sOut += this.TrialDaysLength;
            sOut += this.DefaultServerPort;
            sOut += this.DefaultServicePort;
            sOut += this.MaxFieldCount;
            sOut += this.MaxFieldCount_Pro;
            sOut += this.MaxFieldCount_Std;

            sOut += this.Device_AppName;                    // STR_DEVICE_APPNAME
            sOut += this.Device_ExeName;                    // STR_DEVICE_EXENAME
            sOut += this.Device_ExeWindowName;              // STR_DEVICE_EXEWINDOWNAME
            sOut += this.Device_InstallerFilename;          // STR_DEVICE_INSTALLERFILENAME
            sOut += this.Device_ProgramFilesPathFormatter;  // STR_DEVICE_PROGRAMFILES_PATH_FORMATTER
            sOut += this.Device_MyDocumentsPathFormatter;   // STR_DEVICE_MYDOCUMENTS_PATH_FORMATTER
            sOut += this.Device_RegPath_TPVersionsFormatter;// STR_DEVICE_REGPATH_TP_VERSIONS_FORMATTER
            sOut += this.Device_Android_MyDocumentsPathFormatter;   // STR_DEVICE_ANDROID_MYDOCUMENTS_PATH_FORMATTER

            bImage = this.MainFormImageMedallion;           // OEM_IMG_APP_MEDALLION
            // This throws NullReferenceException if the resource is missing, because the getter
            // returns null rather than a default; the identifier can only be built when all four
            // images are embedded.
            bImage.Save(mStream, System.Drawing.Imaging.ImageFormat.Bmp);
            // The stream is shared and never rewound, so each Position is the running total of all
            // bitmaps written so far, not the size of this image alone. For example, bitmaps of
            // 1000, 2000 and 500 bytes append 1000, 3000 and 3500.
            sOut += mStream.Position;
            bImage.Dispose();

            // The next Save appends after the medallion bytes, so this Position includes the
            // medallion's size as well.
            bImage = this.RegistrationBuyNowImage;          // OEM_IMG_REGISTRATIONFORM_BUYNOW
            bImage.Save(mStream, System.Drawing.Imaging.ImageFormat.Bmp);
            sOut += mStream.Position;
            bImage.Dispose();

            bImage = this.SplashImage;                      // OEM_IMG_SPLASHSCREEN
            bImage.Save(mStream, System.Drawing.Imaging.ImageFormat.Bmp);
            sOut += mStream.Position;
            bImage.Dispose();

            sOut += this.Help_CHMFileName;                  // STR_FILENAME_CHMHELPFILE
            sOut += this.Help_URLForPDF;                    // STR_URL_HELPDOC_ASPDF
            sOut += this.WebSiteRedirecter;                 // STR_URL_TRACERPLUSCOM_REDIRECTOR
            sOut += this.About_ContactURL;                  // STR_ABOUT_CONTACT_URL
            sOut += this.About_Copyright;                   // STR_ABOUT_COPYRIGHT
            sOut += this.ProductWebsite_URL;                // STR_URL_PRODUCTWEBSITE

            // The about logo is saved last, so its Position is the total of all four bitmaps
            // written to the same stream.
            bImage = this.AboutLogo;                        // IMG_TPC_ABOUT_LOGO
            bImage.Save(mStream, System.Drawing.Imaging.ImageFormat.Bmp);
            sOut += mStream.Position;
            bImage.Dispose();

            sOut += this.HelpMenu_ShowCHMHelpOption;        // BOOL_HELPMENU_SHOW_CHMHELP
            sOut += this.HelpMenu_ShowPDFHelpOption;        // BOOL_HELPMENU_SHOW_PDFHELP
            sOut += this.HelpMenu_ShowFeedbackOption;       // BOOL_HELPMENU_SHOW_FEEDBACK
            sOut += this.Enable_DataProvider_Excel;         // BOOL_DATAPROVIDER_EXCEL
            sOut += this.Enable_DataProvider_ODBC;          // BOOL_DATAPROVIDER_ODBC
            sOut += this.Enable_DataProvider_SF;            // BOOL_DATAPROVIDER_SF
            sOut += this.Enable_DataProvider_Text;          // BOOL_DATAPROVIDER_TEXT
            sOut += this.Enable_DataProvider_TP;            // BOOL_DATAPROVIDER_TP

            mStream.Dispose();
            return sOut;
        }
        #endregion
        
        #region (Interface) IDisposable Members
        /// <summary>
        /// There are no resources to release. The bitmaps returned by the getters are not tracked
        /// here, so callers own them.
        /// </summary>
        void IDisposable.Dispose()
        {

        }
        #endregion
    }
}
