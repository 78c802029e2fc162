/*
 * Static helpers for a Windows Forms tool: splitting a parameter string into space- or
 * quote-delimited tokens, padding that split to a fixed count, asking for confirmation through a
 * modal dialog, checking dotted IPv4 text, and taking the file name from a path with either slash
 * style. The methods share no state, and GetParamsArrayFixSize builds on GetParamsList and passes
 * on its null result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;

namespace DMP.MPC
{
    public static class MpcUtil
    {
        /// <summary>
        /// Tokens are separated by spaces, and a token opening with a double quote runs to the next
        /// quote, so `a "b c" d` gives a, b c, d. An unclosed quote takes the rest of the string.
        /// Null or blank input gives an empty list, and an exception gives null.
        /// </summary>
        public static List<string> GetParamsList(String aSrc, int aMaxSize)
        {
            List<String> lst = new List<String>();

            aSrc = (aSrc == null) ? null : aSrc.Trim();
            try
            {
                if (aSrc == null || aSrc.Length < 1)
                {
                    return lst;
                }

                int idx = 0;

                while (true)
                {
                    if (aSrc.Length == 0)
                    {
                        break;
                    }

                    if (aSrc[0] == '\"')
                    {
                        aSrc = aSrc.Substring(1);
                        idx = aSrc.IndexOf('\"');
                    }
                    else
                    {
                        idx = aSrc.IndexOf(' ');
                    }

                    if (idx < 0)
                    {
                        // can't find delimiter ' ';
                        lst.Add(aSrc);
                        break;
                    }

                    if (idx == 0)
                    {
                        // add blank value
                        lst.Add("");
                    }
                    else
                    {
                        lst.Add(aSrc.Substring(0, idx));
                    }

                    // A delimiter in the last position leaves nothing more to parse, so `"abc"`
                    // stops right after adding abc.
                    if (idx >= aSrc.Length - 1)
                    {
                        break;
                    }
                    else
                    {
                        // Trimming the remainder swallows runs of spaces, so they never yield
                        // empty tokens; only a quoted pair "" does.
                        aSrc = aSrc.Substring(idx + 1).Trim();
                    }
                }

            }
            catch (Exception ex)
            {
                return null;
            }
            return lst;
        }

        public static string[] GetParamsArrayFixSize(string aSrc, int aFixSize)
        {
            List<String> lst = GetParamsList(aSrc, aFixSize);

            if (lst == null)
            {
                return null;
            }

            // Pads with empty strings up to aFixSize, so "x y" with 4 gives x, y, "", "". A longer
            // list is not truncated.
            for (int i = lst.Count; i < aFixSize; i++)
            {
                lst.Add("");
            }

            return lst.ToArray();
        }

        public static bool ConfirmContinue(IWin32Window owner, string msg, string caption)
        {
            using (FrmConfirm dlg = new FrmConfirm(caption, msg))
            {
                // Blocks until the dialog closes, and OK is read before the using block disposes
                // the form.
                dlg.ShowDialog(owner);
                return dlg.OK;
            }
        }

        public static string GetValidIPv4String(string srcIP)
        {
            try
            {
                char[] splitChars = { '.' };
                string[] splitStrs = srcIP.Split(splitChars);
                // IPAddress.Parse also accepts shortened forms with fewer parts, so this count
                // check keeps only full four-part addresses. Null or unparsable input ends in the
                // catch and gives "".
                if (splitStrs.Length != 4)
                {
                    return "";
                }

                // if create successfully, the srcIP is valid, return it,
                // else return "" as error.
                IPAddress addr = IPAddress.Parse(srcIP);

                return addr.ToString();
            }
            catch (System.Exception ex)
            {
                return "";
            }
        }

        /**
         * filter filename from filepath, for example
         * user select:
         * C:\a\b\pkg\C305_v1.0_build_9_signed.pkg
         * include extension INCLUDE_EXT: C305_v1.0_build_9_signed.pkg
         * exclude extension INCLUDE_EXT: C305_v1.0_build_9_signed
         */
        public static string GetFilenameFromFilePath(string filepath, bool includeExt)
        {
            if (filepath == null || filepath.Length < 1)
            {
                return "";
            }

            if (filepath.EndsWith("\\") || filepath.EndsWith("/"))
            {
                return "";
            }

            int idx = -1;
            int linux_idx = filepath.LastIndexOf('/');
            int win_idx = filepath.LastIndexOf('\\');

            if (linux_idx < 0 && win_idx < 0)
            {
                idx = -1;
            }
            else
            {
                // Taking the later of the two separators handles mixed paths, so C:\a/b.tar.gz
                // yields b.tar.gz, or b.tar without the extension.
                idx = Math.Max(linux_idx, win_idx);
            }

            string filename = filepath.Substring(idx + 1);

            if (includeExt)
            {
                return filename;
            }

            int ext_idx = filename.LastIndexOf('.');
            // Requiring the dot after the first character keeps a name like .profile whole.
            if (ext_idx > 0)
            {
                return filename.Substring(0, ext_idx);
            }
            else
            {
                return filename;
            }
        }
    }
}
