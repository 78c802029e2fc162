/*
 * Converts between numeric message IDs and EnumDmpMessageID names, and splits space-separated
 * message text into parameters. GetParamsArray is the tokenizer. Its one-argument overload splits
 * without a limit, and GetParamsArrayFixSize pads its result with empty strings up to the
 * requested count.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public static class DvsMsgUtil
    {
        /// <summary>
        /// An ID with no matching enum member converts to its decimal digits.
        /// </summary>
        public static string GetMessageIdString(int aID)
        {
            return Convert.ToString((EnumDmpMessageID)aID);
        }

        /// <summary>
        /// Enum.Parse accepts a member name or numeric text, and is case-sensitive. Anything it
        /// rejects is traced and turned into -1.
        /// </summary>
        public static int GetMessageId(string aMsgStr)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                Type aType = typeof(EnumDmpMessageID);
                try
                {
                    return (Int32)Enum.Parse(aType, aMsgStr);
                }
                catch (Exception e)
                {
                    aTrace.WriteErrorLine("exception:" + e.ToString() + "\nexceptoin stack:" + e.StackTrace);
                    return -1;
                }
            }
        }

        public static ArrayList GetParamsArray(string src)
        {
            return GetParamsArray(src, 0);
        }

        /// <summary>
        /// Splits on spaces, with runs of spaces collapsing. A token starting with a double quote
        /// runs to the next quote. When aMaxSize &gt; 0, splitting stops after aMaxSize - 1 tokens.
        /// For example, with 3, "12 abc def ghi" gives ["12","abc","def ghi"], and "\"a b\" c"
        /// gives ["a b","c"].
        /// </summary>
        public static ArrayList GetParamsArray(string src, int aMaxSize)    // aMaxSize裡面一定要包含Index0 Message ID
        {
            ArrayList paramArray = null;
            int intAddr = 0;
            try
            {
                paramArray = new ArrayList();
                // Blank input yields a single empty element when aMaxSize > 0 and an empty list
                // otherwise. Null takes the same branch, then ends in the catch with that element.
                if (src == null || src.Trim().Length < 1)
                {
                    if (intAddr < aMaxSize)
                        paramArray.Add("");
                    else
                        return paramArray;
                }

                string strTemp = src.Trim();
                int intPos = 0;
                do
                {
                    if (strTemp.Length == 0)
                        return paramArray;

                    if (strTemp[0] == '\"')
                    {
                        strTemp = strTemp.Substring(1);
                        intPos = strTemp.IndexOf('\"');
                    }
                    else
                    {
                        intPos = strTemp.IndexOf(' ');
                    }

                    // With no closing delimiter, the rest, minus any opening quote, becomes the
                    // final element.
                    if (intPos < 0)
                    {
                        paramArray.Add(strTemp);
                        return paramArray;
                    }

                    // A delimiter at position 0, as with an empty quoted pair "", records an empty
                    // token.
                    if (intPos == 0)
                    {
                        paramArray.Add("");
                        intAddr++;
                    }
                    else
                    {
                        paramArray.Add(strTemp.Substring(0, intPos));
                        intAddr++;
                    }

                    // When the delimiter is the last character, such as a final closing quote,
                    // there is nothing left to split.
                    if (intPos >= strTemp.Length - 1)
                        return paramArray;

                    strTemp = (strTemp.Substring(intPos + 1)).Trim();
                } while (aMaxSize <= 0 || intAddr != aMaxSize - 1);       // -1 => 因為第一碼的Message ID不含在裡面.
                paramArray.Add(strTemp);       // 剩餘的字串都一股腦的加到最後一個element.
            }
            catch (Exception)
            {
            }

            return paramArray;
        }


        public static ArrayList GetParamsArrayFixSize(string src, int aFixSize)
        {
            // aFixSize acts both as the split limit and as the minimum count. For example, "5"
            // with 3 gives ["5","",""].
            ArrayList paramArray = GetParamsArray(src, aFixSize);
            // for upsized case, fill upsized...
            for (int i = paramArray.Count; i < aFixSize; i++)
            {
                paramArray.Add("");
            }
            return paramArray;
        }
    }
}
