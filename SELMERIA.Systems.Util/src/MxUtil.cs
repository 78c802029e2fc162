using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace SELMERIA.Systems.Util
{
    /// <summary>
    /// Helpers for app settings, XML files, plug-in DLLs loaded by path, strings and form controls.
    /// </summary>
    public static class MxUtil
    {
        /// <summary>
        /// Result of loading a class from a DLL and calling it.
        /// </summary>
        public enum DllInvokeStatus
        {
            OK,
            DllLoadFailed,
            ClassNotFound,
            CreateInstanceFailed,
            MethodNotFound,
            InvokeFailed
        }

        /// <summary>
        /// Instances made by DynamicInvokeMethodOfControl, one per DLL and class.
        /// </summary>
        static Dictionary<String, Object> mControlInstances = new Dictionary<String, Object>();

        /// <summary>
        /// Reads aKey from the appSettings of the running program's config file; aDefault when the
        /// key is missing.
        /// </summary>
        public static String GetAppSettingInAppConfig(String aKey, String aDefault)
        {
            String lValue = ConfigurationManager.AppSettings[aKey];
            if (lValue == null)
            {
                return aDefault;
            }
            return lValue;
        }

        /// <summary>
        /// As the string overload; aDefault also when the value is not "true" or "false".
        /// </summary>
        public static Boolean GetAppSettingInAppConfig(String aKey, Boolean aDefault)
        {
            Boolean lResult;
            if (Boolean.TryParse(GetAppSettingInAppConfig(aKey, ""), out lResult))
            {
                return lResult;
            }
            return aDefault;
        }

        /// <summary>
        /// Opens aFilename for reading; null if it cannot be opened.
        /// </summary>
        public static XmlReader CreateXmlReader(String aFilename)
        {
            try
            {
                return XmlReader.Create(aFilename);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads aDllName by path and creates aClassName (prefixed with aNamespace when that is not
        /// empty) with aConstructorArgs. aOutput is the new object, or null unless OK is returned.
        /// </summary>
        public static DllInvokeStatus DynamicCreateInstanceOfForm(String aDllName, String aClassName, Object[] aConstructorArgs,
                                                                  String aNamespace, Boolean aIgnoreCase, out Object aOutput)
        {
            Type lType;
            aOutput = null;
            DllInvokeStatus lStatus = LoadType(aDllName, aClassName, aNamespace, aIgnoreCase, out lType);
            if (lStatus != DllInvokeStatus.OK)
            {
                return lStatus;
            }
            try
            {
                aOutput = Activator.CreateInstance(lType, aConstructorArgs);
            }
            catch (Exception lEx)
            {
                new MxTrace().WriteErrorLine("exception:" + lEx.ToString());
                return DllInvokeStatus.CreateInstanceFailed;
            }
            return DllInvokeStatus.OK;
        }

        /// <summary>
        /// Calls aMethodName with aMethodArgs on the instance of aClassName from aDllName. The
        /// instance is created with aConstructorArgs on the first call for that DLL and class and
        /// reused afterwards; with aCreateHandle its window handle is created, so that
        /// SafeInvokeHelper can call into it from other threads. aReturn is set to the instance
        /// when the call succeeds and left unchanged otherwise.
        /// </summary>
        public static DllInvokeStatus DynamicInvokeMethodOfControl(String aDllName, String aClassName, String aMethodName,
                                                                   Object[] aConstructorArgs, Object[] aMethodArgs, Boolean aIgnoreCase,
                                                                   Boolean aCreateHandle, ref Object aReturn)
        {
            String lKey = aDllName + "|" + aClassName;
            Object lInstance;
            if (!mControlInstances.TryGetValue(lKey, out lInstance))
            {
                DllInvokeStatus lStatus = DynamicCreateInstanceOfForm(aDllName, aClassName, aConstructorArgs, String.Empty, aIgnoreCase, out lInstance);
                if (lStatus != DllInvokeStatus.OK)
                {
                    return lStatus;
                }
                mControlInstances[lKey] = lInstance;
            }

            Control lCtrl = lInstance as Control;
            if (aCreateHandle && lCtrl != null && !lCtrl.IsHandleCreated)
            {
                IntPtr lHandle = lCtrl.Handle;
            }

            MethodInfo lMethod = (aMethodName == null) ? null : lInstance.GetType().GetMethod(aMethodName);
            if (lMethod == null)
            {
                return DllInvokeStatus.MethodNotFound;
            }
            try
            {
                lMethod.Invoke(lInstance, aMethodArgs);
            }
            catch (Exception lEx)
            {
                new MxTrace().WriteErrorLine("exception:" + lEx.ToString());
                return DllInvokeStatus.InvokeFailed;
            }
            aReturn = lInstance;
            return DllInvokeStatus.OK;
        }

        static DllInvokeStatus LoadType(String aDllName, String aClassName, String aNamespace, Boolean aIgnoreCase, out Type aType)
        {
            Assembly lAssembly;
            aType = null;
            try
            {
                lAssembly = Assembly.LoadFrom(aDllName);
            }
            catch (Exception lEx)
            {
                new MxTrace().WriteErrorLine("exception:" + lEx.ToString());
                return DllInvokeStatus.DllLoadFailed;
            }

            String lClassName = aClassName;
            if (aNamespace != null && aNamespace.Length > 0)
            {
                lClassName = aNamespace + "." + aClassName;
            }
            try
            {
                aType = lAssembly.GetType(lClassName, false, aIgnoreCase);
            }
            catch (Exception)
            {
                aType = null;
            }
            if (aType == null)
            {
                return DllInvokeStatus.ClassNotFound;
            }
            return DllInvokeStatus.OK;
        }

        /// <summary>
        /// The part after the last '\' or '/', so a device path of either kind works.
        /// </summary>
        public static String GetFilenameFromFilePath(String aFilePath)
        {
            return aFilePath.Substring(aFilePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

        /// <summary>
        /// True when aText is not empty and has only the digits 0-9.
        /// </summary>
        public static Boolean IsAllDigitString(String aText)
        {
            if (aText == null || aText.Length < 1)
            {
                return false;
            }
            foreach (char lChar in aText)
            {
                if (lChar < '0' || lChar > '9')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks that aText is a dotted IPv4 address (four numbers 0-255). On success aAddress gets
        /// the address in its normal form (e.g. " 010.1.2.3 " gives "10.1.2.3") and null is
        /// returned; otherwise aAddress is left unchanged and the reason is returned.
        /// </summary>
        public static String ParseIPAddress(String aText, ref String aAddress)
        {
            String[] lParts = aText.Trim().Split('.');
            if (lParts.Length != 4)
            {
                return "\"" + aText + "\" must have four numbers separated by dots";
            }
            int[] lNumbers = new int[4];
            for (int lIndex = 0; lIndex < 4; lIndex++)
            {
                if (!IsAllDigitString(lParts[lIndex]) || lParts[lIndex].Length > 3)
                {
                    return "\"" + lParts[lIndex] + "\" is not a number";
                }
                lNumbers[lIndex] = Convert.ToInt32(lParts[lIndex]);
                if (lNumbers[lIndex] > 255)
                {
                    return lNumbers[lIndex] + " is greater than 255";
                }
            }
            aAddress = String.Join(".", lNumbers);
            return null;
        }

        /// <summary>
        /// Gives aCopy the template's name, look, text and position: its Name and every property
        /// the designer would store for it, except Visible (read from a template it depends on the
        /// parent), contents such as child controls or list items, which the callers add, and
        /// values the copy already has (Mono's TabPage.ImageKey setter throws inside a TabControl
        /// without an ImageList, even for the null it holds).
        /// </summary>
        public static void CopyFormControls(Control aTemplate, Control aCopy)
        {
            aCopy.Name = aTemplate.Name;
            foreach (PropertyDescriptor lProperty in TypeDescriptor.GetProperties(aTemplate))
            {
                if (lProperty.IsReadOnly || lProperty.Name == "Visible" || lProperty.Name == "Name" ||
                    lProperty.SerializationVisibility != DesignerSerializationVisibility.Visible ||
                    !lProperty.ShouldSerializeValue(aTemplate) ||
                    Equals(lProperty.GetValue(aTemplate), lProperty.GetValue(aCopy)))
                {
                    continue;
                }
                lProperty.SetValue(aCopy, lProperty.GetValue(aTemplate));
            }
        }
    }
}
