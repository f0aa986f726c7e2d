/*
 * Finds local network adapters and talks to routers, either with raw Ethernet frames or over HTTP.
 * GetEthInterfaces uses WinPcap through SharpPcap and refuses WinPcap 3.x and 4.0. It then writes
 * one text entry for each IPv4 address of each adapter into GlobalVar.garrEthInterfaces. The two
 * CreatePacket methods only build byte arrays for frames of type 0x890E. One is a broadcast
 * device-info request and the other is an addressed request carrying a password, a new IP address
 * and a mask; sending them is up to the caller. GetRouterConfigurationDataByHTTP reads one named
 * variable from a router with Digest authentication and returns either its value or an error text.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Windows.Forms;
using SharpPcap;
using SharpPcap.WinPcap;


namespace QuaviZa
{
    class functions
    {
        #region ****************** searching for Ethernet interfaces ******************
        /// <summary>
        /// With result 1, entries were written to GlobalVar.garrEthInterfaces starting at index 0,
        /// so an adapter with two IPv4 addresses fills two slots.
        /// </summary>
        public static int GetEthInterfaces()
        {
            //returns: 1 --> at least one Ethernet adapter found
            //         0 --> no adapter found
            //        -1 --> current WinPcap version not supported
            //        -2 --> WinPcap could not be instantiated

            string strFriendlyNameEthIf = "";

            string strDataLinkTypeEthIf = "";
            string strIPaddress = "";
            string strNetmask = "";
            string strAddress = "";

            int j = 0;

            bool boolEthInterfaceFound = false;

            WinPcapDeviceList objDevices = null;
            try
            {
                // If reading Instance throws, objDevices stays null and the catch returns -2
                // before the version is read.
                objDevices = WinPcapDeviceList.Instance;
            }
            catch
            {
                if (objDevices == null)
                {
                    return -2;
                }
            }

            string strWinPcapVersion = GetWinPcapVersion();
            // Takes single characters at positions 0 and 2 of the file version, so "4.1.0.2980"
            // gives major 4 and minor 1 and passes, while "4.0.2" or any 3.x version returns -1.
            int iVersionMajor = Convert.ToInt32(strWinPcapVersion.Substring(0, 1));
            int iVersionMinor = Convert.ToInt32(strWinPcapVersion.Substring(2, 1));


            if (iVersionMajor == 3 || ((iVersionMajor == 4) && (iVersionMinor == 0)))
            {
                return -1;
            }

            // Re-reads the adapter list before it is counted and enumerated.
            objDevices.Refresh();

            // If no device exists...
            if (objDevices.Count < 1)
            {
                // The message box appears only when no device exists at all; devices that have no
                // IPv4 address end with a silent 0 at the bottom.
                MessageBox.Show("No active Ethernet interfaces have been found on this computer (LAN not connected and/or WLAN disabled).", "Searching for Ethernet Interfaces", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }


            int iPos = 0;

            foreach (WinPcapDevice dev in objDevices)
            {

                //get data link / adapter type
                strDataLinkTypeEthIf = dev.Description;

                //get friendly name of adapter
                strFriendlyNameEthIf = dev.Interface.FriendlyName;


                //cycle through properties of the current Ethernet adapter in order to get IP address, netmask...
                //requirement for setting destination MAC address of packets
                for (j = 0; j < dev.Addresses.Count; j++)
                {
                    if (dev.Addresses[j].Addr.ipAddress != null)
                    {
                        //the IP address delivered by SharpPcap also contains an IPv6 address,
                        //if so the address string contains a colon ":"
                        strAddress = (dev.Addresses[j].Addr.ipAddress.ToString());
                        if ((strAddress.IndexOf(":") <= 0) && (strAddress.IndexOf(".") > 0))
                        {
                            strIPaddress = strAddress;
                            strNetmask = (dev.Addresses[j].Netmask).ToString();
                            GlobalVar.garrEthInterfaces[iPos] = strFriendlyNameEthIf + ": " + strIPaddress + " / " + strNetmask + " (" + strDataLinkTypeEthIf + ")";
                            iPos++;
                            boolEthInterfaceFound = true;
                        }
                    }
                }


            }

            if (boolEthInterfaceFound)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        #endregion


        #region ****************** determination of the WinPcap version ******************
        private static string GetWinPcapVersion()
        {
            // Reads the version resource of wpcap.dll in the SYSTEM32 folder under SYSTEMROOT;
            // GetEthInterfaces parses the returned string by character position.
            string strSystemroot = Environment.GetEnvironmentVariable("SYSTEMROOT");
            System.Diagnostics.FileVersionInfo objFileVersionInfo =
               System.Diagnostics.FileVersionInfo.GetVersionInfo(
               string.Format("{0}{1}", strSystemroot, @"\SYSTEM32\wpcap.DLL"));

            string strWinPcapVersion = objFileVersionInfo.FileVersion.ToString();

            return strWinPcapVersion;
        }


        #endregion

        #region ****************** Creation of a Ethernet packet ******************
        /// <summary>
        /// Builds a 60-byte broadcast frame in which only the first 18 bytes are set and the rest
        /// stay zero. strSource_MAC_PC must start with 12 hex digits and no separators, so
        /// "0011223344AA" gives bytes 00 11 22 33 44 AA. A shorter string throws
        /// ArgumentOutOfRangeException from Substring, and a pair that is not hex throws
        /// FormatException.
        /// </summary>
        public static byte[] CreatePacket_REQ_DevInfo(string strSource_MAC_PC)
        {
            //destination / target MAC address is set to broadcast address (FF-FF-FF-FF-FF-FF in order to reach all devices on the LAN)

            int iPosCreatePacket = 0;

            byte[] abytPacketToSend = new byte[60];

            //destination MAC address
            abytPacketToSend[iPosCreatePacket++] = 0xFF;
            abytPacketToSend[iPosCreatePacket++] = 0xFF;
            abytPacketToSend[iPosCreatePacket++] = 0xFF;
            abytPacketToSend[iPosCreatePacket++] = 0xFF;
            abytPacketToSend[iPosCreatePacket++] = 0xFF;
            abytPacketToSend[iPosCreatePacket++] = 0xFF;

            //source MAC
            abytPacketToSend[iPosCreatePacket++] = Convert.ToByte(strSource_MAC_PC.Substring(0, 2), 16);
            abytPacketToSend[iPosCreatePacket++] = Convert.ToByte(strSource_MAC_PC.Substring(2, 2), 16);
            abytPacketToSend[iPosCreatePacket++] = Convert.ToByte(strSource_MAC_PC.Substring(4, 2), 16);
            abytPacketToSend[iPosCreatePacket++] = Convert.ToByte(strSource_MAC_PC.Substring(6, 2), 16);
            abytPacketToSend[iPosCreatePacket++] = Convert.ToByte(strSource_MAC_PC.Substring(8, 2), 16);
            abytPacketToSend[iPosCreatePacket++] = Convert.ToByte(strSource_MAC_PC.Substring(10, 2), 16);

            //packet type (0x890E)
            abytPacketToSend[iPosCreatePacket++] = 0x89;
            abytPacketToSend[iPosCreatePacket++] = 0x0E;

            //command code (0x0001)
            abytPacketToSend[iPosCreatePacket++] = 0x01;
            abytPacketToSend[iPosCreatePacket++] = 0x00;

            //DP field (2 Byte)
            abytPacketToSend[iPosCreatePacket++] = 0x01;
            abytPacketToSend[iPosCreatePacket++] = 0x00;



            return abytPacketToSend;

        }


        public static byte[] CreatePacket_REQ_SetIP(String strTarget_MAC_Router, String strSource_MAC_PC,
                                                    String strNewIPaddress, String strNewSubnet, String strPassword)
        {
            int i = 0;
            int iPos = 0;


            // Field layout after the 18-byte header: tag 05, password length, password bytes, tag
            // 03, length 08, 4 IP bytes, 4 mask bytes. That is 30 + password length bytes, so a
            // password longer than 30 characters makes the frame longer than 60 bytes.
            byte[] abytPacketToSend = new byte[Math.Max(60, 30 + strPassword.Length)];


            //destination MAC field 
            abytPacketToSend[iPos++] = Convert.ToByte(strTarget_MAC_Router.Substring(0, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strTarget_MAC_Router.Substring(2, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strTarget_MAC_Router.Substring(4, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strTarget_MAC_Router.Substring(6, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strTarget_MAC_Router.Substring(8, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strTarget_MAC_Router.Substring(10, 2), 16);

            //source MAC field
            abytPacketToSend[iPos++] = Convert.ToByte(strSource_MAC_PC.Substring(0, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strSource_MAC_PC.Substring(2, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strSource_MAC_PC.Substring(4, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strSource_MAC_PC.Substring(6, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strSource_MAC_PC.Substring(8, 2), 16);
            abytPacketToSend[iPos++] = Convert.ToByte(strSource_MAC_PC.Substring(10, 2), 16);

            //packet type identifier
            abytPacketToSend[iPos++] = Convert.ToByte("89", 16);
            abytPacketToSend[iPos++] = Convert.ToByte("0E", 16);

            //command code (high byte, low byte)
            abytPacketToSend[iPos++] = Convert.ToByte("01", 16);
            abytPacketToSend[iPos++] = Convert.ToByte("00", 16);

            //DP field
            abytPacketToSend[iPos++] = Convert.ToByte("02", 16);
            abytPacketToSend[iPos++] = Convert.ToByte("00", 16);

            //password
            abytPacketToSend[iPos++] = Convert.ToByte("05", 16);

            //length of password string
            Int32 iPwdLength = 0;
            iPwdLength = strPassword.Length;
            // Convert.ToByte throws OverflowException for a password longer than 255 characters,
            // before any password byte is written.
            abytPacketToSend[iPos++] = Convert.ToByte(iPwdLength);

            //password string --> ASCII characters need to be converted into byte values
            System.Text.ASCIIEncoding objASCtoBYTE = new System.Text.ASCIIEncoding();
            // ASCIIEncoding makes exactly one byte per character and turns non-ASCII ones into
            // '?', so the byte count always matches the length written above.
            byte[] abytPwdString = objASCtoBYTE.GetBytes(strPassword);

            for (i = 0; i < abytPwdString.Length; i++)
            {
                abytPacketToSend[iPos++] = abytPwdString[i];
            }

            //IP field
            abytPacketToSend[iPos++] = Convert.ToByte("03", 16);

            //length of IP field 
            abytPacketToSend[iPos++] = Convert.ToByte("08", 16);

            //new IP address
            string[] sarrIPaddress = strNewIPaddress.Split('.');
            abytPacketToSend[iPos++] = Convert.ToByte(sarrIPaddress[0]);
            abytPacketToSend[iPos++] = Convert.ToByte(sarrIPaddress[1]);
            abytPacketToSend[iPos++] = Convert.ToByte(sarrIPaddress[2]);
            abytPacketToSend[iPos++] = Convert.ToByte(sarrIPaddress[3]);

            //new subnet mask
            string[] sarrSubnet = strNewSubnet.Split('.');
            abytPacketToSend[iPos++] = Convert.ToByte(sarrSubnet[0]);
            abytPacketToSend[iPos++] = Convert.ToByte(sarrSubnet[1]);
            abytPacketToSend[iPos++] = Convert.ToByte(sarrSubnet[2]);
            abytPacketToSend[iPos++] = Convert.ToByte(sarrSubnet[3]);

            return abytPacketToSend;
        }


        #endregion


        




        #region ********************** read router configuration by HTTP GET request *******************************
        /// <summary>
        /// Returns the variable's value or one of three fixed error texts, which callers can only
        /// tell apart by comparing strings. Exceptions other than WebException, such as a URI that
        /// cannot be built from strIPaddressRouter, are not caught here.
        /// </summary>
        public static string GetRouterConfigurationDataByHTTP(string strIPaddressRouter, string strPassword, String strNameVariable)
        {
            //HTTP GET request
            string strHttpGetWeb = "http://" + strIPaddressRouter + "/priv/script/php/get.php" + "?nvram=" + strNameVariable;

            //Create request for HTTP GET
            HttpWebRequest objHttpWebRequest = (HttpWebRequest)System.Net.WebRequest.Create(strHttpGetWeb);
            objHttpWebRequest.ProtocolVersion = System.Net.HttpVersion.Version11;
            String strUsername = "admin";

            //Set-up digest authentication header
            CredentialCache myCredentialCache = new CredentialCache();
            myCredentialCache.Add(new System.Uri(strHttpGetWeb), "Digest", new System.Net.NetworkCredential(strUsername, strPassword));

            objHttpWebRequest.Credentials = myCredentialCache;
            objHttpWebRequest.PreAuthenticate = true;
            // ReadWriteTimeout (2000 ms) only limits reading and writing the stream; the wait
            // inside GetResponse is governed by the separate Timeout property, which keeps its
            // default.
            objHttpWebRequest.ReadWriteTimeout = 2000;
            objHttpWebRequest.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;

            string strReceivedHTTPString = "";

            //read received HTTP stream
            try
            {
                HttpWebResponse objHttpWebResponse = (HttpWebResponse)objHttpWebRequest.GetResponse();

                Stream ResponseStream = objHttpWebResponse.GetResponseStream();
                StreamReader streamreader = new StreamReader(ResponseStream, System.Text.Encoding.Default);

                string strResultHTTP = streamreader.ReadToEnd();
                ResponseStream.Close();
                objHttpWebResponse.Close();

                //extract the value after the equal sign
                int iIndexEqualSign = strResultHTTP.IndexOf("=");
                int iIndexLineBreak = strResultHTTP.IndexOf("\n", iIndexEqualSign + 1);
                if (iIndexLineBreak < 0)
                {
                    iIndexLineBreak = strResultHTTP.Length;
                }
                strReceivedHTTPString = strResultHTTP.Substring(iIndexEqualSign + 1, (iIndexLineBreak - iIndexEqualSign - 1));

            }
            catch (WebException objWebException)
            {
                HttpWebResponse objExceptionResponse = (HttpWebResponse)objWebException.Response;
                // A missing response means no HTTP reply arrived, so timeouts and connection or
                // name-resolution failures all get the same timeout text.
                if (objExceptionResponse == null)
                {
                    strReceivedHTTPString = "no HTTP access (Timeout)";
                }
                else
                {
                    // 401 means the Digest credentials were refused; every other status code gets
                    // the generic text.
                    if (objExceptionResponse.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        strReceivedHTTPString = "no access (no default password)";
                    }
                    else
                    {
                        strReceivedHTTPString = "no access (unknown reason)";
                    }
                    objExceptionResponse.Close();
                }
            }


            return strReceivedHTTPString;

        }



        #endregion
    }
}
