/*
 * Resolves named settings for the main form, device applications, their forms, function forms and
 * handler names. Each public getter validates its arguments, asks the XML file first, and falls
 * back to a hard-coded default when the file gives no non-empty value. File lookups go through
 * GetElemAttrByAttr for top-level elements or GetElemAttrByAttrInSection for elements nested in an
 * ID-matched section; both hand a forward-only XmlReader to GetElemAttrByAttrWithReader. Values
 * whose tag names a file are passed through AddWorkingPathIfFileName so bare file names resolve
 * against the startup folder. The only state is the file path, fixed in the constructor.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SELMERIA.Systems.Util;

using System.ServiceProcess;
using SELMERIA.Systems.DMP.Comm.Properties;

namespace SELMERIA.Systems.DMP.Comm
{
    /// <summary>
    /// Reads settings from an XML file next to the executable. When the file or an attribute is
    /// missing, built-in defaults are used. Every lookup opens and scans the file from the start.
    /// </summary>
    public class DmpConfigReader
    {
        /// <summary>
        /// Full path of the config file, or null when it was not found; every file lookup checks
        /// this before opening a reader.
        /// </summary>
        String mFilename;

        /// <summary>
        /// The file name is taken relative to Application.StartupPath, so the working directory of
        /// the process does not matter.
        /// </summary>
        public DmpConfigReader(String aFilename)
        {
            using (MxTrace xTrace = new MxTrace())
            {
                mFilename = Application.StartupPath + "\\" + aFilename;
                // If the file is missing, mFilename is set to null. All lookups then skip the file
                // and return defaults only.
                if (mFilename == null || mFilename.Length < 1 || !File.Exists(mFilename))
                {
                    mFilename = null;
                    xTrace.WriteWarningLine("The DMP config file is not found, instead of using default value");
                }
            }
        }

        public String GetDmpAttrByTag(String aTag)
        {
            if (aTag == null || aTag.Length < 1)
                return null;

            // With no input attribute, the first DmpMain element in the file is used and the
            // attribute named by the tag is read from it. XmlReader.GetAttribute is
            // case-sensitive, so the file side of the lookup needs the exact attribute name even
            // though the default switch below ignores case.
            String xResult = GetElemAttrByAttr("DmpMain", null, null, aTag);

            // An empty attribute counts as missing, so the default is used.
            if (xResult != null && xResult.Length > 0)
                return AddWorkingPathIfFileName(xResult, aTag);

            // Tag matching is case-insensitive. Unknown tags return null.
            switch (aTag.ToUpper())
            {
                case "LOGINAPPID":
                    return "MNGR";
                case "FORMCLASSNAME": 
                    return "SELMERIA.Systems.DMP.GUI.FrmDeviceManager";
                case "FORMTITLE":
                    return Resources.DVSCOMM_DEFAULT_MAINFORM_TITLE;
                case "FORMICON": 
                    return "";
                case "FORMDLL": 
                    // The default DLL has no backslash, so it becomes
                    // <startup>\SELMERIA.Systems.DMP.GUI.dll.
                    return AddWorkingPathIfFileName("SELMERIA.Systems.DMP.GUI.dll", "formdll");
            }

            return null;
        }

        public String GetDmpAppAttrByAppID(String aAppID, String aAttrName)
        {
            if (aAppID == null || aAppID.Length < 1)
                return null;

            if (aAttrName == null || aAttrName.Length < 1)
                return null;

            // Reads the attribute from the first DeviceApplication element whose ID attribute
            // equals the app ID, ignoring case.
            String xResult = GetElemAttrByAttr("DeviceApplication", "ID", aAppID, aAttrName);

            if (xResult != null && xResult.Length > 0)
                return AddWorkingPathIfFileName(xResult, aAttrName);

            switch (aAttrName.ToUpper())
            {
                case "SHOW": 
                    // For example, app ID ABC gives the Show name "Group of ABC", the DLL
                    // <startup>\DLL\ABC.dll, and the entry point DMP.ABC.EntryPoint.
                    if (aAppID.ToUpper() == "MNGR")
                        return Resources.DVSCOMM_DEFAULT_APP_SHOW_MNGR;
                    else
                        return "Group of " + aAppID;
                // Only the MNGR default goes through AddWorkingPathIfFileName; other apps get a
                // full path built directly under the DLL subfolder.
                case "DLL":
                    if (aAppID.ToUpper() == "MNGR")
                        return AddWorkingPathIfFileName("SELMERIA.Systems.DMP.Dvs.GUI.dll", "DLL");
                    else
                        return Application.StartupPath + "\\DLL\\" + aAppID + ".dll";
                case "ENTRYPOINTCLASS":
                    if (aAppID.ToUpper() == "MNGR")
                        return "SELMERIA.Systems.DMP.Dvs.GUI.DvsEntryPoint";
                    else
                        return "DMP." + aAppID + ".EntryPoint";
            }

            return null;
        }

        public String GetDmpAppFormAttrByAppID(String aAppID, String aAttrName)
        {
            if (aAppID == null || aAppID.Length < 1)
                return null;

            if (aAttrName == null || aAttrName.Length < 1)
                return null;

            // Same lookup as GetDmpAppAttrByAppID but on DmpAppForm elements, so form settings and
            // application settings for one app ID are kept in separate elements.
            String xResult = GetElemAttrByAttr("DmpAppForm", "ID", aAppID, aAttrName);

            if (xResult != null && xResult.Length > 0)
                return AddWorkingPathIfFileName(xResult, aAttrName);


            switch (aAttrName.ToUpper())
            {
                // For example, app ID ABC gives the class name DMP.ABC.FrmABCMain and the title
                // ABC.
                case "CLASSNAME":
                    if (aAppID.ToUpper() == "MNGR")
                        return "SELMERIA.Systems.DMP.Dvs.GUI.FrmDesktop";
                    else
                        return "DMP." + aAppID + ".Frm" + aAppID + "Main";
                case "DLL":
                    // This returns the DeviceApplication DLL, not the DmpAppForm one.
                    return GetDmpAppAttrByAppID(aAppID, "DLL");
                case "TITLE": 
                    if (aAppID.ToUpper() == "MNGR")
                        return Resources.DVSCOMM_DEFAULT_APP_SHOW_MNGR;
                    else
                        return aAppID;
                case "ICON":
                    return "";
                case "MENUITEMIMAGE":
                    return "";
            }
            return null;
        }

        /// <summary>
        /// Function forms are found by two keys: the app ID selects the DmpAppForm section and the
        /// function ID selects the DmpAppFuncForm element inside it.
        /// </summary>
        public String GetDmpAppFuncFormAttrByIDs(String aAppID, String aFuncID, String aAttrName)
        {
            if (aAppID == null || aAppID.Length < 1)
                return null;

            if (aAttrName == null || aAttrName.Length < 1)
                return null;

            // Looks for the FuncID element only inside the DmpAppForm section whose ID matches the
            // app.
            String xResult = GetElemAttrByAttrInSection("DmpAppForm", "ID", aAppID, 
                                                        "DmpAppFuncForm", "FuncID", aFuncID,
                                                        aAttrName);
            if (xResult != null && xResult.Length > 0)
                return AddWorkingPathIfFileName(xResult, aAttrName);
            
            switch (aAttrName.ToUpper())
            {
                case "CLASSNAME":
                    if (aAppID.ToUpper() == "MNGR")
                    {
                        // Unknown function IDs, and apps other than MNGR, get an empty class name,
                        // not null.
                        if (aFuncID == "1")
                            return "SELMERIA.Systems.DMP.Dvs.GUI.FrmNetwork";
                        else if (aFuncID == "21")
                            return "SELMERIA.Systems.DMP.Dvs.GUI.FrmSystem";
                        else if (aFuncID == "22")
                            return "SELMERIA.Systems.DMP.Dvs.GUI.FrmFileManager";
                        else if (aFuncID == "24")
                            return "SELMERIA.Systems.DMP.Dvs.GUI.FrmProcess";
                        else if (aFuncID == "25")
                            return "SELMERIA.Systems.DMP.Dvs.GUI.FrmServices";
                        else if (aFuncID == "26")
                            return "SELMERIA.Systems.DMP.Dvs.GUI.FrmUserMgmt";
                        else if (aFuncID == "27")
                            return "SELMERIA.Systems.DMP.Dvs.GUI.FrmClock";
                        else if (aFuncID == "28")
                            return "SELMERIA.Systems.DMP.Dvs.GUI.FrmSerialPort";
                        else if (aFuncID == "29")
                            return "SELMERIA.Systems.DMP.Dvs.GUI.FrmAutoLaunch";
                    }

                    return "";
                case "TITLE": 
                    return "";
                // For example, when neither the function form nor the app form sets a DLL, a
                // non-MNGR app ID ABC ends at <startup>\DLL\ABC.dll.
                case "DLL":
                    // Goes back through the app form lookup, which in turn can fall back to the
                    // application DLL.
                    return GetDmpAppFormAttrByAppID(aAppID, "DLL");
                case "ICON":
                    return "";
            }

            return null;
        }

        /// <summary>
        /// Returns the name of the method to call for a given handler tag; the file value is
        /// returned as is, without path handling, since it is a method name and not a file.
        /// </summary>
        public String GetDmpAppHandlerNameByAppID(String aAppID, String aHandlerTag)
        {
            if (aAppID == null || aAppID.Length < 1)
                return null;

            if (aHandlerTag == null || aHandlerTag.Length < 1)
                return null;

            // The handler tag is itself the element name inside the app's section. An empty input
            // attribute name means the first element with that name is used.
            String xResult = GetElemAttrByAttrInSection("DeviceApplication", "ID", aAppID,
                                                        aHandlerTag, "", "", "Handler");
            // For example, a DeviceApplication section with ID ABC holding <InitHandler
            // Handler="Start"/> gives Start for tag InitHandler; without it the default Init is
            // returned.
            if (xResult != null && xResult.Length > 0)
                return xResult;

            switch (aHandlerTag.ToUpper())
            {
                case "AFTERGROUPSELECTEDHANDLER":
                    return "AfterGroupSelectedHandler";
                case "AFTERNODESELECTEDHANDLER":
                    return "AfterNodeSelectedHandler";
                case "AFTERNODECREATEDHANDLER":
                    return "AfterNodeCreatedHandler";
                case "AFTERGROUPCREATEDHANDLER":
                    return "AfterGroupCreatedHandler";
                case "DEVICEREBOOTHANDLER":
                    return "DeviceRebootHandler";
                case "DEVICEDISCONNECTHANDLER":
                    return "DeviceDisconnectHandler";
                // This tag yields the default flag value rather than a method name.
                case "USINGDEFAULT":
                    return "0";
                case "INITHANDLER":
                    return "Init";
                case "RELEASEHANDLER":
                    return "Release";
                case "NODEDOUBLECLICKHANDLER":
                    return "NodeDoubleClickHandler";
                case "STATUSCHANGEDHANDLER":
                    return "StatusChangedHandler";
            }

            return null;
        }

        /// <summary>
        /// Defaults to "0" when the file has no value.
        /// </summary>
        public String GetDmpAppHandlerUsignDefaultByAppID(String aAppID, String aHandlerTag)
        {
            if (aAppID == null || aAppID.Length < 1)
                return null;

            if (aHandlerTag == null || aHandlerTag.Length < 1)
                return null;

            // Reads the UsingDefault attribute from the same handler element that
            // GetDmpAppHandlerNameByAppID reads Handler from.
            String xResult = GetElemAttrByAttrInSection("DeviceApplication", "ID", aAppID,
                                                        aHandlerTag, "", "", "UsingDefault");
            if (xResult != null && xResult.Length > 0)
                return xResult;

            return "0";
        }

        /** private method **/ 
        String AddWorkingPathIfFileName(String aSrc, String aTag)
        {
            String xResult = "";

            if (aTag.ToLower() == "formicon" ||
                aTag.ToLower() == "formdll" ||
                aTag.ToLower() == "dll" ||
                aTag.ToLower() == "icon" ||
                aTag.ToLower() == "menuitemimage")
            {
                if (aSrc.Contains("\\") == false)
                {
                    xResult = Application.StartupPath + "\\";
                }
            }

            return xResult + aSrc;
        }

        /// <summary>
        /// Moves the shared reader forward and returns the first matching element. For a section
        /// it is given a reader of that section alone, so the search stops at the section's end.
        /// </summary>
        String GetElemAttrByAttrWithReader(XmlReader aReader, String aStartElem, String aInputAttrName, 
                                           String aInputValue, String aOutputAttrName)
        {
            // Checked again here because this method is also reached with section readers; with no
            // file there is nothing to read.
            if (mFilename == null || mFilename.Length < 1 || aReader == null)
                return null;

            // The reader is forward-only, so each call consumes it; a second search needs a new
            // reader.
            while (aReader.Read())
            {
                if (aReader.IsStartElement(aStartElem))
                {
                    // With no input attribute name the first element with the wanted name wins,
                    // whatever its attributes.
                    if (aInputAttrName != null && aInputAttrName.Length > 0)
                    {
                        String xValue = aReader.GetAttribute(aInputAttrName);
                        // Elements that lack the input attribute, or have it empty, are skipped
                        // and the scan continues.
                        if (xValue != null && xValue.Length > 0)
                        {
                            // The attribute value comparison ignores case.
                            if (xValue.ToUpper() == aInputValue.ToUpper())
                            {
                                // Returns the first ID-matched element's output attribute even
                                // when it is absent (null); later elements with the same ID are
                                // not checked, so callers fall back to defaults.
                                return aReader.GetAttribute(aOutputAttrName); //Found!
                            }
                        }
                    }
                    else
                    {
                        return aReader.GetAttribute(aOutputAttrName); //Found!
                    }
                }
            } //while (xReader.Read())

            return null;
        }

        /// <summary>
        /// Searches the whole file for a top-level match, opening a fresh reader on every call.
        /// </summary>
        String GetElemAttrByAttr(String aStartElem, String aInputAttrName, 
                                 String aInputValue, String aOutputAttrName)
        {
            using (MxTrace xTrace = new MxTrace())
            {
                if (mFilename == null || mFilename.Length < 1)
                    return null;

                String xResult = null;
                using (XmlReader xReader = MxUtil.CreateXmlReader(mFilename))
                {
                    // MxUtil.CreateXmlReader can give null, which is logged and treated like a
                    // missing value.
                    if (xReader == null)
                    {
                        xTrace.WriteErrorLine("failed to create xml reader");
                        return null;
                    }

                    xResult = GetElemAttrByAttrWithReader(xReader, aStartElem, aInputAttrName, aInputValue, aOutputAttrName);
                    // The using block disposes the reader as well; the explicit Close releases the
                    // file before the result is returned.
                    xReader.Close();
                    return xResult;
                }
            }
        }

        /// <summary>
        /// Two-level lookup: first find the section element whose section attribute matches, then
        /// search only inside it for the wanted element.
        /// </summary>
        String GetElemAttrByAttrInSection(String aSectionName, String aSectionAttr, String aSectionInputValue,
                                          String aStartElem, String aInputAttrName,
                                          String aInputValue, String aOutputAttrName)
        {
            if (mFilename == null || mFilename.Length < 1)
                return null;

            if (aSectionName == null || aSectionName.Length < 1)
            {
                // In this branch the input attribute name is passed where the value belongs.
                return GetElemAttrByAttr(aStartElem, aInputAttrName, aInputAttrName, aOutputAttrName);
            }

            using (XmlReader xReader = MxUtil.CreateXmlReader(mFilename))
            {
                if (xReader != null)
                {

                    String xResult = null;
                    String xCheckSectionAttrValue = null;
                    while (xReader.Read())
                    {
                        // Only the first section that matches is searched; if the wanted element
                        // is not in it, null is returned even if a later section with the same ID
                        // has it.
                        if (xReader.IsStartElement(aSectionName))
                        {
                            if (aSectionAttr != null && aSectionAttr.Length > 0)
                            {
                                xCheckSectionAttrValue = xReader.GetAttribute(aSectionAttr);
                                // The section ID comparison ignores case; sections without the
                                // attribute are skipped.
                                if (xCheckSectionAttrValue != null && xCheckSectionAttrValue.Length > 0 &&
                                    xCheckSectionAttrValue.ToUpper() == aSectionInputValue.ToUpper())
                                {
                                    // ReadSubtree limits the inner scan to this section's
                                    // children, so a match in a later section cannot be returned
                                    // by mistake.
                                    xResult = GetElemAttrByAttrWithReader(xReader.ReadSubtree(), aStartElem, aInputAttrName, aInputValue, aOutputAttrName);
                                    xReader.Close();
                                    return xResult;
                                }
                            }
                            else
                            {
                                // With no section attribute given, the first section element of
                                // that name is searched.
                                xResult = GetElemAttrByAttrWithReader(xReader.ReadSubtree(), aStartElem, aInputAttrName, aInputValue, aOutputAttrName);
                                xReader.Close();
                                return xResult;
                            }
                        }
                    } //while (xReader.Read())
                }
            }
            // Reached when no section matches or the reader could not be created; callers then use
            // their defaults.
            return null;
        }
    }
}
