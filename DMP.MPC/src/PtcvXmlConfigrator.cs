/*
 * Reads and writes an XML configuration that defines serial (UART), TCP server and TCP client
 * ports, plus channels that each pair two of those ports with a list of driver DLLs. The
 * constructor loads the port definitions into three lists. GetTrunks then reloads the file and
 * resolves each channel's PORT_A and PORT_B references against those lists by type and port
 * string. WriteTrunks goes the other way: it backs up the file, rebuilds the three lists from the
 * trunks' own port objects, and rewrites the whole document with the port sections first and the
 * channels after. The three lists are the state these paths share, so whatever the constructor or
 * the last WriteTrunks left in them decides which definitions GetTrunks can resolve.
 */
using System;
using System.IO;
using System.Xml;
using System.IO.Ports;
using System.Collections.Generic;

namespace DMP.MPC
{
    /// <summary>
    /// Constructing an instance parses the port sections at once, and any format error there throws
    /// out of the constructor. GetTrunks reports its errors through a ref string instead, while
    /// WriteTrunks lets exceptions propagate.
    /// </summary>
    public class PtcvXmlConfigrator
    {
        /// <summary>
        /// Element names of the document. The type attribute of PORT_A and PORT_B is compared
        /// against UART_TAG, TCPS_TAG and TCPC_TAG, so these three strings also serve as the
        /// accepted port type values.
        /// </summary>
        private const string ROOT_TAG       = "MPC_DOC_ROOT";
        private const string TRUNKS_TAG     = "XCHANNELS";
        private const string TRUNK_TAG      = "MPC_CHANNEL";
        private const string UART_TAG       = "UART";
        private const string TCPS_TAG       = "TCP_SERVER";
        private const string TCPC_TAG       = "TCP_CLIENT";
        private const string PORTS_TAG      = "XPORTS";
        private const string PORT_TAG       = "MPC_PORT";
        private const string PORT_A_TAG     = "PORT_A";
        private const string PORT_B_TAG     = "PORT_B";
        private const string DRIVER_TAG     = "DRIVER";
        /// <summary>
        /// Attribute names. The parser requires only name, type, port and dll. A missing optional
        /// attribute gets a PtcvDefaultValues entry, a prefix derived from the dll, or an empty
        /// string, and a missing accepted_ips is simply not applied.
        /// </summary>
        private const string TRUNK_NAME_ATTR    = "name";
        private const string PORTNUM_ATTR       = "port";
        private const string PORTTYPE_ATTR      = "type";
        private const string MAXCONN_ATTR       = "max_connections";
        private const string RTIMEOUT_ATTR      = "rt_timeout";
        private const string BROADCAST_ATTR     = "broadcast";
        private const string TIMEOUT_ATTR       = "timeout";
        private const string RETRYINTER_ATTR    = "reconnect_period";
        private const string RETRYTIMES_ATTR    = "reconnect_times";
        private const string BAUDRATE_ATTR      = "baud_rate";
        private const string DATABITS_ATTR      = "data_bits";
        private const string PARITY_ATTR        = "parity";
        private const string STOPBITS_ATTR      = "stop_bits";
        private const string INTERFACE_ATTR     = "interface";
        private const string FLOWCTRL_ATTR      = "flow_control";
        private const string ACCEPTIP_ATTR      = "accepted_ips";
        private const string DRIVER_DLL_ATTR    = "dll";
        private const string DRIVER_PREFIX_ATTR = "prefix";
        private const string DRIVER_TIMERINT_A2B_ATTR = "timer_interval_a2b";
        private const string DRIVER_TIMERINT_B2A_ATTR = "timer_interval_b2a";
        
        /// <summary>
        /// Path used for every load, backup and write. The ConfigFile setter changes it without
        /// reloading the port lists.
        /// </summary>
        private string mFilepath;
        /// <summary>
        /// Port definitions, looked up by their Port string. parseBasicDataFromXML fills them at
        /// construction, and parseBasicDataFromTrunks clears and rebuilds them during WriteTrunks;
        /// GetTrunks only reads them.
        /// </summary>
        private List<PtcvTcpServer> mTcpServerList = new List<PtcvTcpServer>();
        private List<PtcvTcpClient> mTcpClientList = new List<PtcvTcpClient>();
        private List<PtcvUart> mUartList = new List<PtcvUart>();
        /// <summary>
        /// Defaults to 8. Within this class it is only stored and returned through MaxPortNumber;
        /// nothing here limits the lists by it.
        /// </summary>
        private int mMaxPortNumber = 8;
        
        public PtcvXmlConfigrator(string aFilename)
        {
            // The path must be set before parsing because parseBasicDataFromXML reads mFilepath. A
            // missing file leaves all three lists empty, while malformed XML or a format error in
            // a port section throws from here.
            mFilepath = aFilename;
            parseBasicDataFromXML();
        }//public PtcvXmlConfigrator(string 
        
        //------interface properties
        public string ConfigFile
        {
            get { return mFilepath; }
            // Only the path changes. The lists still hold the ports parsed from the previous file,
            // so a following GetTrunks reads channels from the new file but resolves their ports
            // against the old definitions.
            set { mFilepath = value; }
        }//public string ConfigFile
        
        public int MaxPortNumber
        {
            get { return mMaxPortNumber; }
            set { mMaxPortNumber = value; }
        }//public int MaxPortNumber
        
        //------public interfaces--------
        public List<PtcvTrunk> GetTrunks(ref string aError)
        {
            // Reset first so that an empty aError after the call means no exception occurred. A
            // missing file also returns an empty list with an empty error, the same outcome as a
            // file whose XCHANNELS holds no channels.
            aError = "";
            
            List<PtcvTrunk> result = new List<PtcvTrunk>();
            try
            {
                if(!File.Exists(mFilepath))
                {
                    return result;
                }//if(!File.Exists(
                
                XmlDocument doc = new XmlDocument();
                // With a null resolver, Load does not fetch external DTDs or entities referenced
                // by the file.
                doc.XmlResolver = null;
                doc.Load(mFilepath);
                //find the trunks tag and it must be unique
                XmlNodeList trunksList = doc.GetElementsByTagName(TRUNKS_TAG);
                // Exactly one XCHANNELS element must exist anywhere in the document. Zero or two
                // both end the parse with a message in aError and an empty result.
                if(trunksList==null || trunksList.Count<1)
                {
                    throw new Exception("The tag, "+TRUNKS_TAG+", is not found!");
                }//if(trunksList==null ...
                if(trunksList.Count>1)
                {
                    throw new Exception("Too many elements:"+TRUNKS_TAG);
                }//if(trunksList.Count>1)
                
                XmlElement trunksElem = (XmlElement)trunksList[0];
                
                //get all trunks tag under the trunks tag
                XmlNodeList trunkList = trunksElem.GetElementsByTagName(TRUNK_TAG);
                // Shared by the PORT_A and PORT_B steps of one channel; the PORT_B step reassigns
                // it only when a PORT_B element is found.
                object portObj; //corresponding port in global list, if not found, error!
                string portType,portName, driDLL,driPrefix,timerInt_A2B, timerInt_B2A;
                foreach(XmlElement trunkElem in trunkList)
                {
                    PtcvTrunk thisTrunk = new PtcvTrunk();
                    //get attribute trunk name
                    thisTrunk.Name = trunkElem.GetAttribute(TRUNK_NAME_ATTR);
                    // GetAttribute returns an empty string for a missing attribute, so the Length
                    // check is what rejects a channel without a name.
                    if(thisTrunk.Name==null || thisTrunk.Name.Length<1)
                    {
                        throw new Exception("Format error ("+TRUNKS_TAG+"), failed to get <name> attribute");
                    }//if(thisTrunk.Name==null ...

                    //get the PORT_A element, it must be unique
                    trunksList = trunkElem.GetElementsByTagName(PORT_A_TAG);    //reuse trunksList variable
                    if(trunksList==null || trunksList.Count<1)
                    {
                        throw new Exception("The tag, "+PORT_A_TAG+", is not found!");
                    }//if(trunksList==null ...
                    if(trunksList.Count>1)
                    {
                        throw new Exception("Too many elements:"+PORT_A_TAG);
                    }//if(trunksList.Count>1)
                    
                    XmlElement portElem = (XmlElement)trunksList[0];
                    portType = portElem.GetAttribute(PORTTYPE_ATTR);
                    portName = portElem.GetAttribute(PORTNUM_ATTR);
                    if(portType==null || portType.Length<1)
                    {
                        throw new Exception("Format error ("+PORT_A_TAG+"), failed to get <type> attribute");
                    }//if(portType==null ...
                    if(portName==null || portName.Length<1)
                    {
                        throw new Exception("Format error ("+PORT_A_TAG+"), failed to get <port> attribute");
                    }//if(portName==null ...
                    // The type selects which list to search. The comparison is exact and
                    // case-sensitive, so type='uart' instead of 'UART' falls into the invalid-type
                    // branch.
                    if(portType == TCPS_TAG)
                    {   //tcp server
                        portObj= findTcpsObjByPortFromList(portName,mTcpServerList);
                    }
                    else if(portType == TCPC_TAG)
                    {   //tcp client
                        portObj= findTcpcObjByPortFromList(portName,mTcpClientList);
                    }
                    else if(portType == UART_TAG)
                    {   //uart port
                        portObj= findUartObjByPortFromList(portName,mUartList);
                    }
                    else
                    {
                        throw new Exception("Format error ("+PORT_A_TAG+"), invalid <type> attribute");
                    }//if(portType == TCPS_TAG) ... 
                    // A reference to a port not defined in the port sections stops the whole parse
                    // here. For example, port='COM3' fails when only COM1 and COM2 were parsed.
                    if(portObj==null)
                    {
                        throw new Exception("Format error, failed to find the definition of "+portName);
                    }//if(portObj==null)
                    //set portObj to the corresponding field of trunk object according to its object type
                    thisTrunk.PortA = portObj;
                    
                    //get the PORT_B element, it must be unique
                    trunksList = trunkElem.GetElementsByTagName(PORT_B_TAG);    //reuse trunksList variable
                    // PORT_B is optional, but more than one is still an error.
                    if(trunksList.Count>1)
                    {
                        throw new Exception("Too many elements:"+PORT_B_TAG);
                    }//if(trunksList.Count>1)
                    // When present, PORT_B is resolved with the same type check and list lookup as
                    // PORT_A.
                    if(trunksList!=null && trunksList.Count>0)
                    {   //port_b exist
                        portElem = (XmlElement)trunksList[0];
                        portType = portElem.GetAttribute(PORTTYPE_ATTR);
                        portName = portElem.GetAttribute(PORTNUM_ATTR);
                        if(portType==null || portType.Length<1)
                        {
                            throw new Exception("Format error ("+PORT_B_TAG+"), failed to get <type> attribute");
                        }//if(portType==null ...
                        if(portName==null || portName.Length<1)
                        {
                            throw new Exception("Format error ("+PORT_B_TAG+"), failed to get <port> attribute");
                        }//if(portName==null ...
                        if(portType == TCPS_TAG)
                        {   //tcp server
                            portObj= findTcpsObjByPortFromList(portName,mTcpServerList);
                        }
                        else if(portType == TCPC_TAG)
                        {   //tcp client
                            portObj= findTcpcObjByPortFromList(portName,mTcpClientList);
                        }
                        else if(portType == UART_TAG)
                        {   //uart port
                            portObj= findUartObjByPortFromList(portName,mUartList);
                        }
                        else
                        {
                            throw new Exception("Format error ("+PORT_B_TAG+"), invalid <type> attribute");
                        }//if(portType == TCPS_TAG) ... 
                        if(portObj==null)
                        {
                            throw new Exception("Format error, failed to find the definition of "+portName);
                        }//if(portObj==null)
                    }//if(trunksList!=null ...
                    //port_b gets a copy of the definition found, port_a's when there is no port_b
                    if(portObj is PtcvTcpServer)
                    {
                        // PortB receives a newly constructed object built from the found
                        // definition, whereas PortA holds the very instance stored in the list.
                        // Code that modifies PortA therefore modifies the shared definition.
                        // Example: a channel with only PORT_A type='UART' port='COM1' ends with
                        // PortA as the listed COM1 object and PortB as a new PtcvUart built from
                        // it.
                        thisTrunk.PortB = new PtcvTcpServer((PtcvTcpServer)portObj);
                    }
                    else if(portObj is PtcvTcpClient)
                    {
                        thisTrunk.PortB = new PtcvTcpClient((PtcvTcpClient)portObj);
                    }
                    else if(portObj is PtcvUart)
                    {
                        thisTrunk.PortB = new PtcvUart((PtcvUart)portObj);
                    }
                    
                    //parse drivers for this trunk
                    XmlNodeList driList = trunkElem.GetElementsByTagName(DRIVER_TAG);
                    List<PtcvDriver> thisDrivers = new List<PtcvDriver>();
                    if(driList!=null && driList.Count>0)
                    {
                        foreach(XmlElement driElem in driList)
                        {
                            driDLL = driElem.GetAttribute(DRIVER_DLL_ATTR);
                            // dll is the only required driver attribute.
                            if(driDLL==null || driDLL.Length<1)
                            {
                                throw new Exception("Format error ("+DRIVER_TAG+"), failed to get the attribute");
                            }//if(driDLL==null ...
                            driPrefix = driElem.GetAttribute(DRIVER_PREFIX_ATTR);
                            // An absent or empty prefix is derived from the dll path; if that also
                            // yields nothing, the parse fails.
                            if(driPrefix==null || driPrefix.Length<1)
                            {
                                driPrefix = MpcUtil.GetFilenameFromFilePath(driDLL,false);//without extension
                                if(driPrefix==null || driPrefix.Length<1)
                                {
                                    throw new Exception("Format error ("+DRIVER_PREFIX_ATTR+"), failed to parse the attribute");
                                }//if(driPrefix==null ...
                            }//if(driPrefix==null ...
                            timerInt_A2B = driElem.GetAttribute(DRIVER_TIMERINT_A2B_ATTR);
                            // Missing timer intervals are kept as empty strings, and WriteTrunks
                            // uses that to decide whether to write the attribute at all.
                            if(timerInt_A2B==null || timerInt_A2B.Length<1)
                            {
                                timerInt_A2B = "";
                            }
                            timerInt_B2A = driElem.GetAttribute(DRIVER_TIMERINT_B2A_ATTR);
                            if(timerInt_B2A==null || timerInt_B2A.Length<1)
                            {
                                timerInt_B2A = "";
                            }
                            PtcvDriver thisDriver = new PtcvDriver();
                            thisDriver.DLL = driDLL;
                            thisDriver.Prefix = driPrefix;
                            thisDriver.TimerIntervalA2B = timerInt_A2B;
                            thisDriver.TimerIntervalB2A = timerInt_B2A;
                            thisDrivers.Add(thisDriver);
                        }//foreach(XmlElement driElem in driList)
                    }//if(driList!=null && driList.Count>0)
                    thisTrunk.Drivers = thisDrivers;
                    // A channel is added only after it has parsed completely, so a failure never
                    // leaves a half-filled trunk in the result.
                    result.Add(thisTrunk);
                }//foreach(XmlElement trunkElem in trunkList)
            }
            catch(Exception e)
            {
                // The trunks parsed before the failure are still returned. Example: with three
                // channels and an invalid PORT_A type in the second, the caller gets a one-element
                // list plus this message.
                aError = e.Message;
            }
            return result;//caller should check error message
        }//public List<PtcvTrunk> GetTrunks(ref string aError)
        
        /// <summary>
        /// Overwrites the configuration with the given trunks; exceptions from file access or from
        /// the writer are not caught. Each trunk needs PortA and PortB set to one of the three port
        /// types, and each driver needs non-null TimerIntervalA2B and TimerIntervalB2A, because
        /// their Length is read.
        /// </summary>
        public void WriteTrunks(List<PtcvTrunk> aTrunks)
        {
            if(File.Exists(mFilepath))
            {
                // The previous content is kept in the path plus '.bak', replacing any older
                // backup, before the file is rewritten.
                File.Copy(mFilepath,mFilepath+".bak",true);
            }
            else
            {
                // Creates an empty file; XmlWriter.Create below opens the path again and replaces
                // its content anyway.
                FileStream fs = File.Create(mFilepath);
                fs.Close();
            }
            //acquire all specific port of ptcv
            parseBasicDataFromTrunks(aTrunks);
            //now, start to write XML document
            XmlWriterSettings wsettings = new XmlWriterSettings();
            wsettings.Indent = true;
            // No XML declaration is emitted, so the file starts directly with the root element.
            wsettings.OmitXmlDeclaration = true;
            wsettings.IndentChars = "    ";//use spaces instead of tab
            // The lists must be rebuilt before this point because the port sections are written
            // from them, not from aTrunks. Afterwards they also serve the next GetTrunks call on
            // this instance.
            using(XmlWriter wWriter = XmlWriter.Create(mFilepath,wsettings))
            {
                wWriter.WriteStartElement(ROOT_TAG);
                //write the port tag list
                wWriter.WriteStartElement(PORTS_TAG);
                // Each port section is written even when empty, so a file written here has exactly
                // one UART, one TCP_SERVER and one TCP_CLIENT element, which is the most
                // parseBasicDataFromXML accepts.
                wWriter.WriteStartElement(UART_TAG);
                foreach(PtcvUart uart in mUartList)
                {
                    wWriter.WriteStartElement(PORT_TAG);
                    // Only the first object seen for each port string was kept. If two trunks hold
                    // different UART objects with the same port, the settings of the one met first
                    // are written: PortA before PortB, earlier trunk first.
                    wWriter.WriteAttributeString(PORTNUM_ATTR,uart.Port);
                    wWriter.WriteAttributeString(BAUDRATE_ATTR,uart.BaudRate);
                    wWriter.WriteAttributeString(DATABITS_ATTR,uart.DataBit);
                    wWriter.WriteAttributeString(PARITY_ATTR,uart.Parity);
                    wWriter.WriteAttributeString(STOPBITS_ATTR,uart.StopBits);
                    wWriter.WriteAttributeString(INTERFACE_ATTR,uart.Interface);
                    wWriter.WriteAttributeString(FLOWCTRL_ATTR,uart.FlowControl);
                    wWriter.WriteAttributeString(TIMEOUT_ATTR,uart.Timeout);
                    wWriter.WriteEndElement();//end of PORT_TAG for uart
                }
                wWriter.WriteEndElement();//end of UART_TAG
                wWriter.WriteStartElement(TCPS_TAG);
                foreach(PtcvTcpServer tcps in mTcpServerList)
                {
                    wWriter.WriteStartElement(PORT_TAG);
                    wWriter.WriteAttributeString(PORTNUM_ATTR,tcps.Port);
                    wWriter.WriteAttributeString(MAXCONN_ATTR,tcps.MaxConnections);
                    wWriter.WriteAttributeString(RTIMEOUT_ATTR,tcps.RTTimeout);
                    wWriter.WriteAttributeString(BROADCAST_ATTR,tcps.Broadcast);
                    // The accepted IP list is turned into a string by PtcvTcpServer itself and
                    // read back through SetAcceptedIpsByString.
                    wWriter.WriteAttributeString(ACCEPTIP_ATTR,tcps.GetAcceptedIpsXmlString());
                    wWriter.WriteEndElement();//end of PORT_TAG for tcp server
                }
                wWriter.WriteEndElement();//end of TCPS_TAG
                wWriter.WriteStartElement(TCPC_TAG);
                foreach(PtcvTcpClient tcpc in mTcpClientList)
                {
                    wWriter.WriteStartElement(PORT_TAG);
                    wWriter.WriteAttributeString(PORTNUM_ATTR,tcpc.Port);
                    wWriter.WriteAttributeString(RTIMEOUT_ATTR,tcpc.RTTimeout);
                    wWriter.WriteAttributeString(RETRYINTER_ATTR,tcpc.RetryInterval);
                    wWriter.WriteAttributeString(RETRYTIMES_ATTR,tcpc.RetryTimes);
                    wWriter.WriteEndElement();//end of PORT_TAG for tcp client
                }
                wWriter.WriteEndElement();//end of TCPC_TAG
                wWriter.WriteEndElement();//end of PORTS_TAG
                //write the channels tag list
                wWriter.WriteStartElement(TRUNKS_TAG);        //<TRUNKS_TAG>
                List<string> strsA, strsB;
                foreach(PtcvTrunk trunk in aTrunks)
                {
                    // Each call returns [type, port]. A null or unrecognised port object yields an
                    // empty list, and indexing it below throws ArgumentOutOfRangeException.
                    strsA = getXmlAttrsPortObject(trunk.PortA);
                    strsB = getXmlAttrsPortObject(trunk.PortB);
                    wWriter.WriteStartElement(TRUNK_TAG);//<TRUNK_TAG>
                    wWriter.WriteAttributeString(TRUNK_NAME_ATTR,trunk.Name);
                    wWriter.WriteStartElement(PORT_A_TAG);   //<PORT_A_TAG>
                    wWriter.WriteAttributeString(PORTTYPE_ATTR,strsA[0]);
                    wWriter.WriteAttributeString(PORTNUM_ATTR,strsA[1]);
                    wWriter.WriteEndElement();//</PORT_A_TAG>
                    // PORT_B is always written, even when GetTrunks had filled it from PORT_A, so
                    // reading the file back gives an explicit PORT_B.
                    wWriter.WriteStartElement(PORT_B_TAG);   //<PORT_B_TAG>
                    wWriter.WriteAttributeString(PORTTYPE_ATTR,strsB[0]);
                    wWriter.WriteAttributeString(PORTNUM_ATTR,strsB[1]);
                    wWriter.WriteEndElement();//</PORT_B_TAG>
                    foreach(PtcvDriver pd in trunk.Drivers)
                    {
                        wWriter.WriteStartElement(DRIVER_TAG);//<DRIVER_TAG>
                        wWriter.WriteAttributeString(DRIVER_DLL_ATTR,pd.DLL);
                        wWriter.WriteAttributeString(DRIVER_PREFIX_ATTR,pd.Prefix);
                        // Empty intervals are left out, and GetTrunks turns a missing attribute
                        // back into an empty string, so the value survives a write and reload.
                        if(pd.TimerIntervalA2B.Length>0)
                        {
                            wWriter.WriteAttributeString(DRIVER_TIMERINT_A2B_ATTR,pd.TimerIntervalA2B);
                        }
                        if(pd.TimerIntervalB2A.Length>0)
                        {
                            wWriter.WriteAttributeString(DRIVER_TIMERINT_B2A_ATTR,pd.TimerIntervalB2A);
                        }
                        wWriter.WriteEndElement();//</DRIVER_TAG>
                    }
                    wWriter.WriteEndElement();//</TRUNK_TAG>
                }
                wWriter.WriteEndElement();//</TRUNKS_TAG>
                wWriter.WriteEndElement();//</ROOT_TAG> 
                // Flushes before the using block disposes the writer; disposal would also flush.
                wWriter.Flush();
            }//using(XmlWriter wWriter= XmlWriter.Create(
        }//public void WriteTrunks(List<PtcvTrunk> aTrunks)
        
        
        //-------internal helper functions
        private void parseBasicDataFromXML()
        {
            // Called only from the constructor, and it appends to the lists without clearing them.
            // Without a file there is nothing to parse and the lists stay empty.
            if(!File.Exists(mFilepath))
            {
                return;
            }//if(!File.Exists(mFilepath))
                
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Load throws XmlException for malformed XML, and that reaches the constructor's
            // caller.
            doc.Load(mFilepath);
            
            //--------working on tcp server---------
            //------------------------------  Parse TCP Server Ports [start]
            XmlNodeList tcpsList = doc.GetElementsByTagName(TCPS_TAG);            
            //if exists, parse them to list
            if(tcpsList!=null && tcpsList.Count>0)
            {
                // Each port section may appear at most once in the whole document; if it is
                // absent, there are simply no ports of that type.
                if(tcpsList.Count>1)
                {
                    throw new Exception("too many elements:"+TCPS_TAG);
                }//if(tcpsList.Count>1)
                string portStr;
                XmlElement tcpsElem = (XmlElement)tcpsList[0];
                // MPC_PORT is a tag shared by all three sections, so the search is scoped to this
                // section's element to keep server ports apart from client and UART ones.
                XmlNodeList portList = tcpsElem.GetElementsByTagName(PORT_TAG);
                foreach(XmlElement portElem in portList)
                {
                    PtcvTcpServer newTcps = new PtcvTcpServer();
                    //get port num
                    newTcps.Port = portElem.GetAttribute(PORTNUM_ATTR);
                    // Port is the key that GetTrunks matches channel references against, so it is
                    // the only required attribute of a port.
                    if(newTcps.Port==null || newTcps.Port.Length<1)
                    {
                        throw new Exception("("+TCPS_TAG+"), failed to get <port> attribute");
                    }//if(newTcps.Port==null ...
                    newTcps.MaxConnections = portElem.GetAttribute(MAXCONN_ATTR);
                    if(newTcps.MaxConnections==null || newTcps.MaxConnections.Length<1)
                    {
                        newTcps.MaxConnections = PtcvDefaultValues.TCPS_MAXCONN;
                    }//if(newTcps.MaxConnections==null...
                    portStr = portElem.GetAttribute(ACCEPTIP_ATTR);
                    // accepted_ips is applied only when present; otherwise the object keeps
                    // whatever its constructor set.
                    if(portStr!=null && portStr.Length>0)
                    {
                        newTcps.SetAcceptedIpsByString(portStr);
                    }//if(portStr!=null && portStr.Length>0)
                    newTcps.Broadcast = portElem.GetAttribute(BROADCAST_ATTR);
                    if(newTcps.Broadcast==null || newTcps.Broadcast.Length<1)
                    {
                        newTcps.Broadcast = PtcvDefaultValues.TCPS_BROADCAST;
                    }//if(newTcps.Broadcast==null ...
                    newTcps.RTTimeout = portElem.GetAttribute(RTIMEOUT_ATTR);
                    if(newTcps.RTTimeout == null || newTcps.RTTimeout.Length<1)
                    {
                        newTcps.RTTimeout = PtcvDefaultValues.TCPS_RTTIMEOUT;
                    }//if(newTcps.RTTimeout==null ...
                    // Duplicates are not checked. Two MPC_PORT entries with port='5000' are both
                    // added, and the find helpers return the first, so the second is never
                    // referenced by a channel.
                    mTcpServerList.Add(newTcps);
                }//foreach(XmlElement portList ...
            }//if(tcpsList!=null && ...
            //------------------------------  Parse TCP Server Ports [end]
            
            //--------working on tcp client--------------
            //------------------------------  Parse TCP Client Ports [start]
            XmlNodeList tcpcList = doc.GetElementsByTagName(TCPC_TAG);
            // Same scheme as the server section: one optional section, port required, the
            // remaining attributes defaulted when missing.
            if(tcpcList!=null && tcpcList.Count>0)
            {
                if(tcpcList.Count>1)
                {
                    throw new Exception("too many elements:"+TCPC_TAG);
                }//if(tcpcList.Count>1)
                XmlElement tcpcElem = (XmlElement)tcpcList[0];
                XmlNodeList portList = tcpcElem.GetElementsByTagName(PORT_TAG);
                foreach(XmlElement portElem in portList)
                {
                    PtcvTcpClient newTcpc = new PtcvTcpClient();
                    newTcpc.Port = portElem.GetAttribute(PORTNUM_ATTR);
                    if(newTcpc.Port==null || newTcpc.Port.Length<1)
                    {
                        throw new Exception("("+TCPC_TAG+"), failed to get <port> attribute");
                    }//if(newTcpc.Port==null ...
                    newTcpc.RTTimeout = portElem.GetAttribute(RTIMEOUT_ATTR);
                    if(newTcpc.RTTimeout==null || newTcpc.RTTimeout.Length<1)
                    {
                        newTcpc.RTTimeout = PtcvDefaultValues.TCPC_RTTIMEOUT;
                    }//if(newTcpc.RTTimeout==null ...
                    newTcpc.RetryInterval = portElem.GetAttribute(RETRYINTER_ATTR);
                    if(newTcpc.RetryInterval==null || newTcpc.RetryInterval.Length<1)
                    {
                        newTcpc.RetryInterval = PtcvDefaultValues.TCPC_RETRYINTERVAL;
                    }//if(newTcpc.RetryInterval==null ...
                    newTcpc.RetryTimes = portElem.GetAttribute(RETRYTIMES_ATTR);                    
                    if(newTcpc.RetryTimes==null || newTcpc.RetryTimes.Length<1)
                    {
                        newTcpc.RetryTimes = PtcvDefaultValues.TCPC_RETRYTIMES;
                    }//if(newTcpc.RetryTimes==null ...
                    mTcpClientList.Add(newTcpc);
                }//foreach(XmlElement portList..
            }//if(tcpcList!=null...
            //------------------------------  Parse TCP Client Ports [end]
            
            //--------working on uart port---------
            //------------------------------  Parse Uart Ports [start]
            XmlNodeList uartList = doc.GetElementsByTagName(UART_TAG);            
            //if exists, parse them to list
            if(uartList!=null && uartList.Count>0)
            {
                // A second UART element anywhere in the document aborts construction with this
                // exception.
                if(uartList.Count>1)
                {
                    throw new Exception("too many elements:"+UART_TAG);
                }//if(uartList.Count>1)
                XmlElement uartElem = (XmlElement)uartList[0];
                XmlNodeList portList = uartElem.GetElementsByTagName(PORT_TAG);
                foreach(XmlElement portElem in portList)
                {
                    PtcvUart newUart = new PtcvUart();
                    //get port num
                    newUart.Port = portElem.GetAttribute(PORTNUM_ATTR);
                    if(newUart.Port==null || newUart.Port.Length<1)
                    {
                        throw new Exception("("+UART_TAG+"), failed to get <port> attribute");
                    }//if(newUart.Port==null ...
                    // Each missing serial setting falls back to its own PtcvDefaultValues entry.
                    // Values are stored as strings and are not range-checked here.
                    newUart.BaudRate = portElem.GetAttribute(BAUDRATE_ATTR);
                    if(newUart.BaudRate==null|| newUart.BaudRate.Length<1)
                    {
                        newUart.BaudRate = PtcvDefaultValues.UART_BAUDRATE;
                    }
                    newUart.DataBit = portElem.GetAttribute(DATABITS_ATTR);
                    if(newUart.DataBit==null || newUart.DataBit.Length<1)
                    {
                        newUart.DataBit = PtcvDefaultValues.UART_DATABITS;
                    }
                    newUart.Parity = portElem.GetAttribute(PARITY_ATTR);
                    if(newUart.Parity==null || newUart.Parity.Length<1)
                    {
                        newUart.Parity = PtcvDefaultValues.UART_PARITY;
                    }
                    newUart.StopBits = portElem.GetAttribute(STOPBITS_ATTR);
                    if(newUart.StopBits==null||newUart.StopBits.Length<1)
                    {
                        newUart.StopBits = PtcvDefaultValues.UART_STOPBITS;
                    }
                    newUart.Interface = portElem.GetAttribute(INTERFACE_ATTR);
                    if(newUart.Interface==null||newUart.Interface.Length<1)
                    {
                        newUart.Interface = PtcvDefaultValues.UART_INTERFACE;
                    }
                    newUart.FlowControl = portElem.GetAttribute(FLOWCTRL_ATTR);
                    if(newUart.FlowControl==null||newUart.FlowControl.Length<1)
                    {
                        newUart.FlowControl = PtcvDefaultValues.UART_FLOWCONTROL;
                    }
                    newUart.Timeout = portElem.GetAttribute(TIMEOUT_ATTR);
                    if(newUart.Timeout==null|| newUart.Timeout.Length<1)
                    {
                        newUart.Timeout = PtcvDefaultValues.UART_TIMEOUT;
                    }
                    mUartList.Add(newUart);
                }//foreach(XmlElement portList ...
            }//if(uartList!=null && ...
            //------------------------------  Parse Uart Ports [end]
        }//private void parseBasicDataFromXML()
        
         //---------------------common functions parsing xml----------------
        //find tcp server object in aList by given port name
        private PtcvTcpServer findTcpsObjByPortFromList(string aValue, List<PtcvTcpServer> aList)
        {
            // List.Find returns the first element whose Port equals aValue under ordinal,
            // case-sensitive string comparison, or null when none matches, which callers treat as
            // an undefined port.
            return aList.Find(new Predicate<PtcvTcpServer>(
                                            delegate(PtcvTcpServer tcs)
                                            {
                                                return (tcs.Port==aValue);
                                            }));
        }//private PtcvTcpServer findTcpsObjByPortFromList(string aValue, List<PtcvTcpServer> aList)

        //find tcp client object in aList by given port name
        private PtcvTcpClient findTcpcObjByPortFromList(string aValue, List<PtcvTcpClient> aList)
        {
            // Same lookup as for TCP servers, over the client definitions.
            return aList.Find(new Predicate<PtcvTcpClient>(
                                            delegate(PtcvTcpClient tcc)
                                            {
                                                return (tcc.Port==aValue);
                                            }));
        }//private PtcvTcpClient findTcpcObjByPortFromList(string aValue, List<PtcvTcpClient> aList)
        
        //find uart object in aList by given port name
        private PtcvUart findUartObjByPortFromList(string aValue, List<PtcvUart> aList)
        {
            // Same lookup over UART definitions, so 'COM1' and 'com1' count as different ports.
            return aList.Find(new Predicate<PtcvUart>(
                                            delegate(PtcvUart ua)
                                            {
                                                return (ua.Port==aValue);
                                            }));
        }//private PtcvUart findUartObjByPortFromList(string aValue, List<PtcvUart> aList)
        //-------end of common functions parsing xml---------------------
        
        //--------others
        // aPortObj is pointing to different objects
        private void addIfNewPortToList(object aPortObj)
        {
            // Dispatches on the runtime type. Null or any other type matches no branch and is
            // ignored.
            if(aPortObj is PtcvTcpServer)
            {
                // The port string decides identity, not the object. A second object with an
                // already listed port is dropped even if its other settings differ.
                if(findTcpsObjByPortFromList(((PtcvTcpServer)aPortObj).Port,mTcpServerList)==null)
                {
                    mTcpServerList.Add((PtcvTcpServer)aPortObj);
                }//if(findTcpsObjByPortFromList(
            }
            else if(aPortObj is PtcvTcpClient)
            {   //tcp client type
                if(findTcpcObjByPortFromList(((PtcvTcpClient)aPortObj).Port,mTcpClientList)==null)
                {
                    mTcpClientList.Add((PtcvTcpClient)aPortObj);
                }//if(findTcpcObjByPortFromList(
            }
            else if(aPortObj is PtcvUart)
            {   //uart type
                if(findUartObjByPortFromList(((PtcvUart)aPortObj).Port,mUartList)==null)
                {
                    mUartList.Add((PtcvUart)aPortObj);
                }//if(findUartObjByPortFromList(
            }
        }//private void addIfNewPortToList(object aPortObj)

        //collect the unique ports used by all trunks
        private void parseBasicDataFromTrunks(List<PtcvTrunk> aTrunks)
        {
            // Clearing discards the definitions parsed from the file, so ports used by no trunk
            // are not written back. Example: the file defines COM1 and COM2 but only COM1 is in a
            // channel; after WriteTrunks only COM1 remains.
            mTcpServerList.Clear();
            mTcpClientList.Clear();
            mUartList.Clear();
            foreach(PtcvTrunk trunk in aTrunks)
            {
                // PortA is added before PortB, so when two objects share a port, the one met first
                // wins.
                addIfNewPortToList(trunk.PortA);
                addIfNewPortToList(trunk.PortB);
            }//foreach(PtcvTrunk trunk in aTrunks)
        }//private void parseBasicDataFromTrunks(List<PtcvTrunk> aTrunks)
        //------end of others----------------
        
        //------helper functions for write all trunks to xml
        //check if an object is tcp server type,
        //if yes, check if its port name already exist in list, otherwise, add it to list
        private void checkAndAddTcpsPortNameToList(object aPort,List<string> aList)
        {
            // Collects only TCP server ports; null or objects of other types are skipped.
            if(aPort is PtcvTcpServer)
            {
                PtcvTcpServer tcps = (PtcvTcpServer)aPort;
                // Contains compares port strings, so each port is kept once, in first-seen order.
                if(!aList.Contains(tcps.Port))
                {   //not found, add to list
                    aList.Add(tcps.Port);
                }
            }//if(aPort is PtcvTcpServer)
        }//private void checkAndAddTcpsPortNameToList(object aPort,List<string> aList)
        //get unique tcp server name in all trunks
        private List<string> getTcpsStringsFromTrunks(List<PtcvTrunk> aTrunks)
        {
            // Walks PortA then PortB of every trunk. Example: trunk 1 has a server on 5000 and a
            // UART, and trunk 2 has servers on 6000 and 5000; the result is ['5000', '6000'].
            List<string> port_strs = new List<string>();
            foreach(PtcvTrunk trunk in aTrunks)
            {                
                checkAndAddTcpsPortNameToList(trunk.PortA,port_strs);
                checkAndAddTcpsPortNameToList(trunk.PortB,port_strs); 
            }
            return port_strs;
        }//private List<string> getTcpsStringsFromTrunks(List<PtcvTrunk> aTrunks)

        /// <summary>
        /// Builds the two values a PORT_A or PORT_B element needs: index 0 is the type string from
        /// the class's GetTypeShowString, and index 1 is the port string.
        /// </summary>
        private List<string> getXmlAttrsPortObject(object aPortObj)
        {
            List<string> result = new List<string>();
            if(aPortObj is PtcvTcpServer)
            {
                PtcvTcpServer tss = (PtcvTcpServer)aPortObj;
                result.Add(PtcvTcpServer.GetTypeShowString());//first
                result.Add(tss.Port);//second
            }
            else if(aPortObj is PtcvTcpClient)
            {
                PtcvTcpClient tcc = (PtcvTcpClient)aPortObj;
                result.Add(PtcvTcpClient.GetTypeShowString());//first
                result.Add(tcc.Port);//second
            }
            else if(aPortObj is PtcvUart)
            {
                PtcvUart ua = (PtcvUart)aPortObj;
                result.Add(PtcvUart.GetTypeShowString());//first
                result.Add(ua.Port);//second
            }
            // Empty for null or other types, and WriteTrunks indexes the result without checking
            // its size.
            return result;
        }//private List<string> getXmlAttrsPortObject(object aPortObj)
        //------end of helper functions for write
    }//public class PtcvXmlConfigrator
}
