using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Logging
{
    /// <summary>
    /// Keeps log entries in one XML file (an ArrayOfLog element holding one Log element per
    /// entry). Every Log call rewrites the whole file, so it stays valid XML after each entry.
    /// </summary>
    public class XmlLogger
    {
        String mFilename;
        XmlSerializer mSerializer = new XmlSerializer(typeof(List<Log>));

        public XmlLogger(String aFilename)
        {
            mFilename = aFilename;
        }

        /// <summary>
        /// Appends aLog to the file; the file is created on the first entry.
        /// </summary>
        public void Log(Log aLog)
        {
            lock (this)
            {
                List<Log> lLogs = GetLogs();
                lLogs.Add(aLog);
                using (XmlWriter lWriter = XmlWriter.Create(mFilename, new XmlWriterSettings { Indent = true }))
                {
                    mSerializer.Serialize(lWriter, lLogs);
                }
            }
        }

        /// <summary>
        /// Reads every entry back in the order written; a missing file gives an empty list.
        /// </summary>
        public List<Log> GetLogs()
        {
            lock (this)
            {
                if (!File.Exists(mFilename))
                {
                    return new List<Log>();
                }
                using (XmlReader lReader = XmlReader.Create(mFilename))
                {
                    return (List<Log>)mSerializer.Deserialize(lReader);
                }
            }
        }
    }
}
