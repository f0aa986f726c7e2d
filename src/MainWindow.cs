/*
 * Finds devices on the network interface chosen in the combo box by sending one raw Ethernet
 * broadcast through SharpPcap/WinPcap and lists each reply in listviewRouter. Each row is then
 * filled with name, location and firmware values fetched per IP address, with a password dialog
 * whenever the first attempt is refused. The combo's SelectedIndexChanged handler parses the
 * chosen line into GlobalVar fields, and the double-click and fetch code compare those fields with
 * a row's address and mask. A chosen interface is needed before searching, and a search is needed
 * before a row can be changed or opened. Data passes to the IP-change and password dialogs through
 * GlobalVar fields.
 */
using System;
using System.Windows.Forms;

using System.Diagnostics;
using System.Text;
using System.Net.Sockets;
using System.Drawing;

using System.Reflection;
using System.Security.Principal;

using System.Collections.Generic;


using SharpPcap;
using SharpPcap.LibPcap;
using SharpPcap.WinPcap;


namespace QuaviZa
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only builds the controls; interface discovery waits for the Load event, so the window
        /// can own the message boxes that discovery may show.
        /// </summary>
        public MainWindow()
        {                  
           InitializeComponent();           
        }

        /// <summary>
        /// Sets up tooltips, asks functions.GetEthInterfaces for the PC's interfaces, reacts to its
        /// status code and fills the combo from GlobalVar.garrEthInterfaces.
        /// </summary>
        private void MainWindow_Load(object sender, EventArgs e)
        {  
            String strUserData = "";
            // The ToolTip is local, but SetToolTip registers it with the controls, so the hints
            // keep working after this method returns.
            ToolTip ToolTip = new ToolTip();

            // Delays are in milliseconds: 0.5 s before a hint appears, 8 s on screen, 1 s between
            // hints when moving from control to control.
            ToolTip.InitialDelay = 500;
            ToolTip.AutoPopDelay = 8000;
            ToolTip.ReshowDelay = 1000;
            ToolTip.ShowAlways = true;

            ToolTip.SetToolTip(this.btnSearchRouter, "Searching for Router connected to PC's selected network");
            ToolTip.SetToolTip(this.btnChangeIP, "To change the IP address select a displayed Router inside the grid and click this button");
            ToolTip.SetToolTip(this.btnRefreshEthInterfaces, "Updates currently shown data of selected Ethernet Interface if you have changed the IP address in network adapter settings)");
            ToolTip.SetToolTip(this.cmbBoxNetworkInterfaces, "Select the Ethernet Interface which will be used to search for Routers (by right-positioned icon)");
            ToolTip.SetToolTip(this.listviewRouter, "The web interface of a detected Router can be opened by double-click a displayed entry");

            // Brings the window to the front before any startup error box appears.
            Activate();

            // search for and fill internal data for ethernet interfaces
            int intFunctionReturn = functions.GetEthInterfaces();
            // Status codes are checked one by one: -2 and -1 report a missing or too old capture
            // driver, 0 reports no active interface, and any other value means the array holds at
            // least one entry.
            if (intFunctionReturn == -2) // WinPcap not installed
            {
                strUserData = "The free software library 'WinPcap' is currently not installed (needed for sending and capturing Ethernet packages to detect Routers).\n\n";
                strUserData = strUserData + "Please run software 'WinPcap_4_1_2.exe' (added to ZIP-file) or download and install a newer version from the Internet.\n\n";
                strUserData = strUserData + "This program now will be finished. Restart after installation of WinPcap.";

                MessageBox.Show(strUserData, "Error - Missing WinPcap Ethernet packet driver", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            // Same exit path as -2, with a message for a driver of version 4.0 or lower.
            if (intFunctionReturn == -1) // WinPcap 4_0 or lower
            {
                strUserData = "Your PC currently has installed a too old version (4.0 or lower) of 'WinPcap' (needed for sending and capturing Ethernet packages to detect Routers).\n\n";
                strUserData = strUserData + "Please run software 'WinPcap_4_1_2.exe' (added to ZIP-file) or download and install a newer version from the Internet.\n\n";
                strUserData = strUserData + "This program now will be finished. Restart after update of WinPcap.";

                MessageBox.Show(strUserData, "Error - Wrong Version of WinPcap Ethernet packet driver", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            // Only this check has an else, so the combo is filled for every code except 0.
            if (intFunctionReturn == 0) // no active ethernet interfaces
            {
                strUserData = "This program now will be closed because no active Ethernet Interface (LAN not connected and/or WLAN disabled) has been found where to search for devices.";

                MessageBox.Show(strUserData, "Error Searching Router", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }
            else
            {
                // Clear first so repeated loading never duplicates entries.
                cmbBoxNetworkInterfaces.Items.Clear();

                int intIndex = 0;
                // The array ends at its first null slot; every entry before it becomes one combo
                // line, in array order.
                while ((GlobalVar.garrEthInterfaces[intIndex] != null))
                {                  
                    cmbBoxNetworkInterfaces.Items.Add(GlobalVar.garrEthInterfaces[intIndex++]);
                }
            }

            txtNoteSearchRouters.Text = "First select the PC's network interface which will be used to search for Routers.";
            txtNoteSearchRouters.Visible = true;
        }

        /// <summary>
        /// Broadcasts one request on the chosen interface, collects replies until capture times
        /// out, shows one row per reply with status 1, then fetches the remaining columns. Buttons
        /// are disabled and the wait cursor is shown for the whole run, because all of it blocks
        /// the UI thread.
        /// </summary>
        private void btnSearchRouter_Click(object sender, EventArgs e)
        {
            string strUserData = "";
            int i;

            int intIndex = 0;
            String strSerialNo = "";

            int intIntValue;
            int intReasonLength = -1;
            int intReturnCode = -1;

            String strIPaddress = "";
            String strSubnetMask = "";
            string strProductVersion = "";
            string strModel = "";
            String strFirmwareVersion = "";

            // WinPcap vars
            WinPcapDevice objWinPcapDevice = null;

            // clear routers table
            GlobalVar.gobjTableRouterData.Clear();
            // Old rows go before the selection check, so even a refused search leaves an empty
            // table.
            listviewRouter.Items.Clear();
            listviewRouter.Refresh();

            // With DropDownList style, Text is empty until the user picks a line, so this catches
            // a search started with nothing chosen.
            if ((cmbBoxNetworkInterfaces.Text == null) || cmbBoxNetworkInterfaces.Text == "")
            {
                strUserData = "First select the PC's network interface which will be used to search for Routers.";

                MessageBox.Show(strUserData, "Error Searching Router", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // disable search button
            btnSearchRouter.Enabled = false;
            // Both buttons stay disabled until the end of the method, which stops a second search
            // or an IP change on a half-filled table.
            btnChangeIP.Enabled = false;

            txtNoteSearchRouters.Text = "Ethernet broadcast message has been sent to detect devices. Please wait...";
            txtNoteSearchRouters.Visible = true;
            // Manual repaint, because the capture loop below keeps the UI thread busy and the note
            // would not show otherwise.
            this.Refresh();

            this.Cursor = Cursors.WaitCursor;

            // gesamte Zeile : IP:192.168.3.42 / PC:169.254.1.200 / Realtek PCIe GBE Family Controller - Paketplaner-Miniport
            string strListLine = cmbBoxNetworkInterfaces.Text;
            // The text before the first colon of the combo line is taken as the interface name and
            // compared with each capture device's FriendlyName.
            int intSeparatorIndex = strListLine.IndexOf(":");
            string strFriendlyEthName = strListLine.Substring(0, intSeparatorIndex);

            // Stops at the first capture device whose FriendlyName equals that text.
            foreach (WinPcapDevice device in WinPcapDeviceList.Instance)
            {
                if (strFriendlyEthName == device.Interface.FriendlyName)
                {
                    objWinPcapDevice = device;
                    break;
                }
            }

            // The second argument is the read timeout in milliseconds: GetNextPacket below gives
            // up after about 2 s with no frame, and that is what ends the reply loop.
            objWinPcapDevice.Open(DeviceMode.Promiscuous, 2000);
            // filter for incoming packets from Routers to this adapter (their replies to another
            // PC's search would list them twice)
            objWinPcapDevice.Filter = "ether proto 0x890e and ether dst " + BitConverter.ToString(objWinPcapDevice.MacAddress.GetAddressBytes()).Replace('-', ':');
            // The adapter's own MAC address is given to the request builder, presumably as the
            // frame's sender, so replies come back to this adapter and pass the filter set above.
            string strMacAddress = objWinPcapDevice.MacAddress.ToString();

            // send ethernet package to broadcast mac address ff:ff:ff:ff:ff:ff to search for RNC devices in the network
            byte[] bytesREQ_DevInfo_Telegram = functions.CreatePacket_REQ_DevInfo(strMacAddress); // FF:FF:FF:FF:FF:FF
            // A single request is sent; every device that answers sends its own frame, handled one
            // at a time below.
            objWinPcapDevice.SendPacket(bytesREQ_DevInfo_Telegram);

            // search for device replies
            RawCapture packet = null;
            // Loops until GetNextPacket returns null. Each frame resets the wait, so the search
            // lasts about 2 s after the last reply.
            while ((packet = objWinPcapDevice.GetNextPacket()) != null)
            {
                txtNoteSearchRouters.Text = "Waiting for Router response or timeout if no further device is replying...";
                this.Refresh();

                // analyze replies (each reply includes only 1 device !!!)
                if (packet.Data.Length >= 20 && packet.Data[0x11] != 0 && packet.Data[0x11] > 0)
                {
                    // Byte layout read below: 0–5 destination MAC, 6–11 source MAC, 12–13
                    // EtherType, 14–16 header bytes, 17 status (the byte tested at 0x11 above),
                    // 18–19 reason length, then the reason text, then a 2-byte block length, 4 IP
                    // bytes and 4 mask bytes.
                    intIndex = 0; // start with destination MAC

                    // destination MAC = local MAC
                    string strDestinationMAC = packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2");
                    // source MAC
                    string strSourceMAC = packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2");
                    // EtherType = 0x_8-9-0-e, always the same in answer
                    string strEtherType = packet.Data[intIndex++].ToString("X2") + packet.Data[intIndex++].ToString("X2");
                    // Version = RADL-P1, Type = Reply, ToMaster = false
                    intIntValue = Convert.ToInt16(packet.Data[intIndex++]);
                    // sub address
                    intIntValue = Convert.ToInt16(packet.Data[intIndex++]);
                    // Bytes 14–16 are read only to advance intIndex; their values are discarded.
                    intIntValue = Convert.ToInt16(packet.Data[intIndex++]);
                    // status
                    intReturnCode = Convert.ToInt16(packet.Data[intIndex++]);
                    // reason length
                    intIntValue = Convert.ToInt16(packet.Data[intIndex++]);
                    // reason length
                    intReasonLength = Convert.ToInt16(packet.Data[intIndex++]);
                    // reserved (4 bytes empty, length is always 25)
                    byte[] buffer = new byte[25];
                    // skip replies whose reason length does not fit the buffer or the received frame
                    if (intReasonLength > buffer.Length || intIndex + intReasonLength + 10 > packet.Data.Length)
                    {
                        // The reason length is the byte at offset 19. A reply is skipped when its
                        // reason text would overflow the 25-byte buffer, or when the frame is too
                        // short for the text plus the 10 bytes that follow it.
                        continue;
                    }
                    // Example: reason length 12 copies bytes 20–31. Block length is at 32–33, IP
                    // at 34–37 and mask at 38–41, so the frame needs 20+12+10 = 42 bytes. The
                    // whole 25-byte buffer is decoded with unused slots left as zero bytes, and
                    // only its first 10 characters are kept as the serial number.
                    for (i = 0; i < intReasonLength; i++)
                    {
                        buffer[i] = packet.Data[intIndex++];
                    }
                    // reason string
                    strSerialNo = Encoding.ASCII.GetString(buffer);
                    // remove more than serial number in string
                    strSerialNo = strSerialNo.Substring(0, 10);
                    // block length check (low and high)
                    intIntValue = Convert.ToInt16(packet.Data[intIndex++]);
                    // Both block-length bytes are skipped without being checked; the IP and mask
                    // are read straight after them.
                    intIntValue = Convert.ToInt16(packet.Data[intIndex++]);
                    // IP address block
                    strIPaddress = packet.Data[intIndex++].ToString("D") + "." + packet.Data[intIndex++].ToString("D") + "." + packet.Data[intIndex++].ToString("D") + "." + packet.Data[intIndex++].ToString("D");
                    // Subnet mask block
                    strSubnetMask = packet.Data[intIndex++].ToString("D") + "." + packet.Data[intIndex++].ToString("D") + "." + packet.Data[intIndex++].ToString("D") + "." + packet.Data[intIndex++].ToString("D");
                    // MAC address, Serialnumber and Version skipped 

                    if (intReturnCode == 1)
                    {
                        // fill list of connected networks on GUI
                        listviewRouter.Items.Add(new ListViewItem(new string[] 
                        { strIPaddress, strSubnetMask, strSourceMAC, strSerialNo, strProductVersion, strModel, strFirmwareVersion }));
                        // The last three columns start as empty strings and are filled later by
                        // GetRouterName_Location_Firmware.
                        listviewRouter.Refresh();
                    }
                    else
                    {
                        // Any status other than 1 (status 0 frames were already ignored above)
                        // shows its code and stops the capture loop. Rows added before it are kept
                        // and processed below.
                        strUserData = "Error occured trying to detect Routers inside of connected network. Error code: " + intReturnCode;

                        MessageBox.Show(strUserData, "Information Search Routers", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    } 
                }
            }

            // The remaining columns are fetched only when at least one device answered.
            if (listviewRouter.Items.Count > 0)
            {
                listviewRouter.Sort(); // sort by IP address
                txtNoteSearchRouters.Text = "Retrieving parameters 'System name', 'System location' and 'Firmware version'...";
                txtNoteSearchRouters.Refresh();
                // Must run after Sort, because it works on rows by their index.
                GetRouterName_Location_Firmware();
                listviewRouter.Focus();
                // The list is focused before the first row is selected, so FocusedItem is set for
                // the Change IP button and for double-click.
                listviewRouter.Items[0].Selected = true; // select first line when searching finished
            }
            else
            {
                // Reached both when nothing replied and when every reply was skipped.
                strUserData = "Searching for Routers finished - No device detected!";

                MessageBox.Show(strUserData, "Information Search Routers", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Releases the capture device before the UI is re-enabled.
            objWinPcapDevice.Close();

            // enable search button
            this.Cursor = Cursors.Default;
            // The buttons are enabled again on both paths, with or without results.
            btnSearchRouter.Enabled = true;
            btnChangeIP.Enabled = true;

            // The note box is emptied and hidden again once the search is over.
            txtNoteSearchRouters.Text = "";
            txtNoteSearchRouters.Visible = false;
            this.Refresh();

            return;
        }

        /// <summary>
        /// Copies the focused row into GlobalVar.gobjRouterData for the modal IP-change dialog,
        /// then writes back any IP or mask the dialog left changed in that shared object.
        /// </summary>
        private void btnChangeIP_Click(object sender, EventArgs e)
        {
            // FocusedItem, not SelectedItems, decides which row is used, here and in the
            // double-click handler.
            if (listviewRouter.FocusedItem == null)
            {
                MessageBox.Show("No Router is selected!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // itm stays bound to the same row while the dialog is open, so the write-back below
            // updates that row.
            ListViewItem itm = listviewRouter.FocusedItem;

            // get data of selected router and pass to form 'FormChangeIPaddress'
            GlobalVar.gobjRouterData.strIPaddress = itm.SubItems[0].Text;
            GlobalVar.gobjRouterData.strSubnetMask = itm.SubItems[1].Text;
            GlobalVar.gobjRouterData.strMacAddress = itm.SubItems[2].Text;
            GlobalVar.gobjRouterData.strSerialNo = itm.SubItems[3].Text;
            GlobalVar.gobjRouterData.strDeviceName = itm.SubItems[4].Text;
            GlobalVar.gobjRouterData.strLocation = itm.SubItems[5].Text;
            GlobalVar.gobjRouterData.strFirmwareVersion = itm.SubItems[6].Text;

            // ShowDialog blocks until the dialog closes; the values that can have changed are read
            // back from GlobalVar.gobjRouterData afterwards.
            FormChangeIPaddress Form_ChangeIP = new FormChangeIPaddress();
            Form_ChangeIP.ShowDialog();
            // frees the dialog and the message boxes it owns now; left to the finalizer, Mono lays
            // out a half-finalized dialog and ends the program
            Form_ChangeIP.Dispose();

            // wenn IP-Daten geändert wurden in der Anzeige ebenfalls ändern
            if (GlobalVar.gobjRouterData.strIPaddress != itm.SubItems[0].Text)
            {
                // Only the address and mask are written back; the other five columns are never
                // refreshed from the dialog.
                itm.SubItems[0].Text = GlobalVar.gobjRouterData.strIPaddress;
            }
            // Compared separately, so a changed mask is shown even when the address stayed the
            // same.
            if (GlobalVar.gobjRouterData.strSubnetMask != itm.SubItems[1].Text)
            {
                itm.SubItems[1].Text = GlobalVar.gobjRouterData.strSubnetMask;
            }

            return;
        }

        /// <summary>
        /// Opens the device's web page in the browser, but only when its IP address is unique in
        /// the table and its network matches the chosen interface's network.
        /// </summary>
        private void listviewRouter_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listviewRouter.FocusedItem == null)
            {
                MessageBox.Show("No Router is selected!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Column 0 holds the address and column 1 the mask, as written by the search.
            ListViewItem itm = listviewRouter.FocusedItem;

            String strRouterIPaddress = itm.SubItems[0].Text;
            String strRouterSubnetMask = itm.SubItems[1].Text;

            int i;
            int intCountFoundDuplicateIPAddresses = 0;

            // first check if at least 2 devices have identical IP addresse (according to current table information !)
            for (i = 0; i < listviewRouter.Items.Count; i++)
            {
                // The focused row matches itself, so a count of 1 means unique and 2 or more means
                // another row shares the address.
                if (strRouterIPaddress == listviewRouter.Items[i].SubItems[0].Text)
                {
                    intCountFoundDuplicateIPAddresses += 1; // first time 1 (for selected Router !!)
                }
            }

            // With a shared address it is unclear which device would answer, so nothing is opened.
            if (intCountFoundDuplicateIPAddresses >= 2)
            {
                string strTemp1 = "The Web interface of selected Router cannot be opened because ";
                strTemp1 = strTemp1 + "at least 2 of detected Routers have the same IP address (" + strRouterIPaddress + ").\n\n";
                strTemp1 = strTemp1 + "Please change IP addresses of Routers to unique values using button 'Change IP address'.\n";
                MessageBox.Show(strTemp1, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // variables
            byte[] bIPdata = new byte[4];
            byte[] bSMdata = new byte[4];

            // get ip address and subnet mask of selected router
            String strTemp = strRouterIPaddress;
            String[] arrIPdataStrings = strTemp.Split('.');

            // Each dotted part must be a number from 0 to 255, and there must be at least four
            // parts; Convert.ToByte and the array index throw otherwise.
            bIPdata[0] = Convert.ToByte(arrIPdataStrings[0]);
            bIPdata[1] = Convert.ToByte(arrIPdataStrings[1]);
            bIPdata[2] = Convert.ToByte(arrIPdataStrings[2]);
            bIPdata[3] = Convert.ToByte(arrIPdataStrings[3]);

            strTemp = strRouterSubnetMask;
            String[] arrSMdataStrings = strTemp.Split('.');

            bSMdata[0] = Convert.ToByte(arrSMdataStrings[0]);
            bSMdata[1] = Convert.ToByte(arrSMdataStrings[1]);
            bSMdata[2] = Convert.ToByte(arrSMdataStrings[2]);
            bSMdata[3] = Convert.ToByte(arrSMdataStrings[3]);

            // conjunction of IP address and subnet mask to get network ID of router (IP network)
            byte[] bRouterNetwork = new byte[4];
            bRouterNetwork[0] = Convert.ToByte(bIPdata[0] & bSMdata[0]);
            bRouterNetwork[1] = Convert.ToByte(bIPdata[1] & bSMdata[1]);
            bRouterNetwork[2] = Convert.ToByte(bIPdata[2] & bSMdata[2]);
            bRouterNetwork[3] = Convert.ToByte(bIPdata[3] & bSMdata[3]);

            // get ip address and subnet mask of currently selected ethernet interface
            strTemp = GlobalVar.gstrIPAdresse_PC_selected_EthIf;
            // The PC's address and mask come from the fields that
            // cmbBoxNetworkInterfaces_SelectedIndexChanged stores when a line is chosen.
            String[] arrIPdataStrings2 = strTemp.Split('.');

            // The router's bytes are no longer needed once its network ID is computed, so bIPdata
            // and bSMdata are reused for the PC.
            bIPdata[0] = Convert.ToByte(arrIPdataStrings2[0]);
            bIPdata[1] = Convert.ToByte(arrIPdataStrings2[1]);
            bIPdata[2] = Convert.ToByte(arrIPdataStrings2[2]);
            bIPdata[3] = Convert.ToByte(arrIPdataStrings2[3]);

            strTemp = GlobalVar.gstrSubnetMask_PC_selected_EthIf;
            String[] arrSMdataStrings2 = strTemp.Split('.');

            bSMdata[0] = Convert.ToByte(arrSMdataStrings2[0]);
            bSMdata[1] = Convert.ToByte(arrSMdataStrings2[1]);
            bSMdata[2] = Convert.ToByte(arrSMdataStrings2[2]);
            bSMdata[3] = Convert.ToByte(arrSMdataStrings2[3]);

            // conjunction of IP address and subnet mask to get network ID of connected network interface (IP network)
            byte[] bNetworkIntrfNetwork = new byte[4];
            bNetworkIntrfNetwork[0] = Convert.ToByte(bIPdata[0] & bSMdata[0]);
            bNetworkIntrfNetwork[1] = Convert.ToByte(bIPdata[1] & bSMdata[1]);
            bNetworkIntrfNetwork[2] = Convert.ToByte(bIPdata[2] & bSMdata[2]);
            bNetworkIntrfNetwork[3] = Convert.ToByte(bIPdata[3] & bSMdata[3]);

            if ((bRouterNetwork[0] == bNetworkIntrfNetwork[0]) && (bRouterNetwork[1] == bNetworkIntrfNetwork[1]) && (bRouterNetwork[2] == bNetworkIntrfNetwork[2]) && (bRouterNetwork[3] == bNetworkIntrfNetwork[3]))
            {
                // show web interface of RNC750X by default with url: <IPaddress>
                string strUrl = "http://" + strRouterIPaddress;
                // Only the address is put in the URL: plain http with no port or path.
                Process.Start(strUrl);
            }
            else
            {
                // Both address/mask pairs are shown so the user can see which network differs.
                string strTemp1 = "The Router Web interface cannot be opened due to different IP networks of PC and Router.\n\nPC:       " + GlobalVar.gstrIPAdresse_PC_selected_EthIf + " / " + GlobalVar.gstrSubnetMask_PC_selected_EthIf + "\n\nRouter: " + strRouterIPaddress + " / " + strRouterSubnetMask;
                MessageBox.Show(strTemp1, "Trying to open Web interface", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return;
        }

        /// <summary>
        /// Wired to the list's SelectedIndexChanged event and returns at once.
        /// </summary>
        private void listviewRouter_SelectedIndexChanged(object sender, EventArgs e)
        {
            return;
        }

        /// <summary>
        /// Rebuilds the combo list from a new interface scan and selects again the line whose text
        /// before the first colon matches the line chosen before. Rows in the table are kept.
        /// </summary>
        private void btnRefreshEthInterfaces_Click(object sender, EventArgs e)
        {
           // Without a chosen line there is no name to select again, so the refresh is refused.
           if (cmbBoxNetworkInterfaces.Text == "")
            {
                MessageBox.Show("First select the PC's network interface which will be used to search for Routers.", "Error Searching Router", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int intIndex = 0;

            // selected eth. interface
            string strListLine = cmbBoxNetworkInterfaces.Text; // gesamte Zeile : IP:192.168.3.42 / PC:169.254.1.200 / Realtek PCIe GBE Family Controller - Paketplaner-Miniport
            // The name is saved before Items.Clear, because clearing also empties the combo's
            // Text.
            int intSeparatorIndex = strListLine.IndexOf(":");
            string strFriendlyEthName = strListLine.Substring(0, intSeparatorIndex);
            
            // delete all entries in selection list
            cmbBoxNetworkInterfaces.Items.Clear();

            // get all ethernet interfaces, add them to the list and set the previously selected item
            functions.GetEthInterfaces();
            // The return code of GetEthInterfaces is not checked here; the loop adds entries up to
            // the first null slot.
            for (intIndex = 0; (GlobalVar.garrEthInterfaces[intIndex] != null); intIndex++)
            {
                cmbBoxNetworkInterfaces.Items.Add(GlobalVar.garrEthInterfaces[intIndex]);

                // Each new line is cut at its first colon, the same way as the saved line, so the
                // names are compared in the same form.
                intSeparatorIndex = GlobalVar.garrEthInterfaces[intIndex].IndexOf(":");
                string strItemFriendlyEthName = GlobalVar.garrEthInterfaces[intIndex].Substring(0, intSeparatorIndex);

                if (strFriendlyEthName == strItemFriendlyEthName)
                {
                    // Setting Text raises SelectedIndexChanged during this call; the flag tells
                    // that handler to keep the table, and it is reset right after.
                    GlobalVar.gboolDoNotClearListviewRouter = true;
                    cmbBoxNetworkInterfaces.Text = GlobalVar.garrEthInterfaces[intIndex];
                    GlobalVar.gboolDoNotClearListviewRouter = false;
                }
            }

            return;
        }

        /// <summary>
        /// Ends the message loop, which closes the window and the program.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {   
            Application.Exit();
        }

        /// <summary>
        /// Parses the chosen line into the interface name, PC address and PC mask that the
        /// double-click and fetch code use later, and clears the table unless a refresh set the
        /// flag.
        /// </summary>
        private void cmbBoxNetworkInterfaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            int intPos1 = 0;
            int intPos2 = 0;
            String strTemp;

            txtNoteSearchRouters.Text = "";
            txtNoteSearchRouters.Visible = false;

            // example: 0014D163B031: 192.168.3.42 / 255.255.255.0 (PC)
            // selected eth. interface and friendly name
            strTemp = cmbBoxNetworkInterfaces.Text;
            // The line needs a ": " after the name, a " / " after the address, and a " (" after
            // the mask; without any of these, Substring throws.
            intPos1 = strTemp.IndexOf(": ", 0);
            GlobalVar.gstrFriendlyNameSelectedEthIf = strTemp.Substring(0, intPos1);
            
            // selected eth. interface ip address and subnet mask
            intPos1 = strTemp.IndexOf(": ", 0);
            intPos2 = strTemp.IndexOf(" / ", intPos1);
            GlobalVar.gstrIPAdresse_PC_selected_EthIf = strTemp.Substring(intPos1 + 2, intPos2 - intPos1 - 2);

            intPos1 = intPos2 + 3;
            intPos2 = strTemp.IndexOf(" (", intPos1);
            GlobalVar.gstrSubnetMask_PC_selected_EthIf = strTemp.Substring(intPos1, intPos2 - intPos1);

            // A new choice clears old results, because they belonged to another interface, and
            // moves focus to the search button.
            if (GlobalVar.gboolDoNotClearListviewRouter == false) // not for refresh ethernet interfaces
            {
                listviewRouter.Items.Clear();
                btnSearchRouter.Select();
            }

            return;
        }

        /// <summary>
        /// For each row, fetches name, location and firmware into columns 4–6 using the row's IP
        /// address and a password, asking the user for a password while access is refused. Rows
        /// with a shared address or in another network get no request.
        /// </summary>
        private void GetRouterName_Location_Firmware()
        {
            String strReceivedValue = "";
            String strIP = "";
            String strSubnetMask = "";
            String strSerialno = "";
            String strMAC = "";

            int i, j;
            int intCountFoundSameIPaddresses = 0;

            // This loop only builds a joined text of all addresses, and the next loop overwrites
            // strIP before reading it.
            for (i = 0; i < listviewRouter.Items.Count; i++ )
            {
                strIP += listviewRouter.Items[i].SubItems[0].Text + "/";
            }

            bool bErrorMessageDisplayed = false;

            // Rows are handled in table order, so the password dialog appears for one device after
            // another.
            for (i = 0; i < listviewRouter.Items.Count; i++)
            {
                strIP = listviewRouter.Items[i].SubItems[0].Text;
                strSubnetMask = listviewRouter.Items[i].SubItems[1].Text;
                strMAC = listviewRouter.Items[i].SubItems[2].Text;
                strSerialno = listviewRouter.Items[i].SubItems[3].Text;

                // The row's own address counts once, so 2 or more means another row shares it.
                // Such rows keep empty columns 4–6.
                intCountFoundSameIPaddresses = 0;
                for (j = 0; j < listviewRouter.Items.Count; j++)
                {
                    if (strIP == listviewRouter.Items[j].SubItems[0].Text)
                    {
                        intCountFoundSameIPaddresses += 1;
                    }
                }

                if (intCountFoundSameIPaddresses >= 2)
                {
                    // The warning appears at most once per call, even when several addresses are
                    // shared.
                    if (bErrorMessageDisplayed == false)
                    {
                        string strTemp = "The parameters 'System name', 'System location' and 'Firmware version' cannot be retrieved for detected devices with IP address " + strIP + " !\n\n";
                        strTemp = strTemp + "Reason: At least 2 of detected Routers have the same IP address (" + strIP + ").\n\n";
                        strTemp = strTemp + "Note:\nRetrieving these parameters are based on TCP/IP communication and requires unique IP addresses of each device in a network.\n\n";
                        strTemp = strTemp + "Please change IP addresses of Routers to unique values using button 'Change IP address'. Then again click button 'Search Router' to retrieve these parameters.\n";
                        MessageBox.Show(strTemp, "Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        bErrorMessageDisplayed = true;
                    }
                }
                else
                {
                    // The row's address/mask and the PC's address/mask are each masked with their
                    // own mask before comparing; see CheckIfSameIPSubnet.
                    bool bIPsameIPsubnet = CheckIfSameIPSubnet(strIP, strSubnetMask, GlobalVar.gstrIPAdresse_PC_selected_EthIf, GlobalVar.gstrSubnetMask_PC_selected_EthIf);

                    if (bIPsameIPsubnet)
                    {
                        // read device name
                        string strPassword = "DEFAULT_PASSWORD_PLACEHOLDER"; // assume default password
                        // The loop ends only through a break: on success, or when the password
                        // dialog returns an empty password.
                        while (true)
                        {
                            // request of parameter system_name 
                            strReceivedValue = functions.GetRouterConfigurationDataByHTTP(strIP, strPassword, "system_name");

                            // This exact reply text means access was refused. Any other text,
                            // including an error text, counts as success and is stored as the
                            // name.
                            if (strReceivedValue == "no access (no default password)")
                            {
                                 txtNoteSearchRouters.Visible = false;
                                 
                                 // indicate currently selected router by changing background color
                                 Color col_save = listviewRouter.Items[i].BackColor;
                                 // The row is tinted while the dialog is open, so the user can
                                 // tell which device the password is for.
                                 listviewRouter.Items[i].BackColor = Color.LightBlue;
                                 this.Refresh();

                                 // display form 'Password request'
                                 GlobalVar.gstrRouterIdentification = "IP:" + strIP + ", MAC:" + strMAC + ", Serial-No.:" + strSerialno;
                                 // The dialog reads GlobalVar.gstrRouterIdentification for display
                                 // and leaves the entered password in GlobalVar.gstrPassword.
                                 FormRequestPasswort Form_RequestPassword = new FormRequestPasswort();
                                 // Modal, so the loop resumes only after the user closes the
                                 // dialog.
                                 Form_RequestPassword.ShowDialog();

                                 // restore background color of selected router
                                 listviewRouter.Items[i].BackColor = col_save;
                                 // Repaints the restored colour before the next request starts.
                                 this.Refresh();

                                 // if value in password box is empty and request window is closed --> no new attempt
                                 if (GlobalVar.gstrPassword.Length <= 0)
                                 {
                                      // Stores the refusal text in the name column; the check
                                      // after the loop uses it to fill the two other columns the
                                      // same way.
                                      listviewRouter.Items[i].SubItems[4].Text = strReceivedValue;
                                      break; // no further retries, quit while loop and leave current device request loop
                                 } 

                                 // The new password is used for the next attempt and, on success,
                                 // for the location and firmware requests too.
                                 strPassword = GlobalVar.gstrPassword;
                            }
                            else 
                            {
                                 // store string in device table
                                 listviewRouter.Items[i].SubItems[4].Text = strReceivedValue;
                           
                                 // request of parameter system_location
                                 strReceivedValue = "";
                                 // Location and firmware are requested with the password that
                                 // succeeded for the name, and no refusal is checked, so whatever
                                 // text comes back is shown.
                                 strReceivedValue = functions.GetRouterConfigurationDataByHTTP(strIP, strPassword, "system_location");
                                 listviewRouter.Items[i].SubItems[5].Text = strReceivedValue;
                        
                                 // request of parameter firmware version 
                                 strReceivedValue = functions.GetRouterConfigurationDataByHTTP(strIP, strPassword, "fwversion");
                                 // Firmware goes to column 6, the last one.
                                 listviewRouter.Items[i].SubItems[6].Text = strReceivedValue;
                                 
                                 break; // successful retrieving of parameters, quit while loop and leave current device request loop
                            }
                        }

                        // when request box was cancelled fill 'no access' into the remaining parameters
                        if (listviewRouter.Items[i].SubItems[4].Text == "no access (no default password)")
                        {
                            // Columns 5 and 6 get the same refusal text as column 4, so the row
                            // shows one consistent reason.
                            listviewRouter.Items[i].SubItems[5].Text = "no access (no default password)";
                            listviewRouter.Items[i].SubItems[6].Text = "no access (no default password)";
                        }
                    }
                    else
                    {
                        // All three columns state the reason, so no request is made to a device
                        // the PC cannot reach in its own network.
                        listviewRouter.Items[i].SubItems[4].Text = "no access (other Subnet)";
                        listviewRouter.Items[i].SubItems[5].Text = "no access (other Subnet)";
                        listviewRouter.Items[i].SubItems[6].Text = "no access (other Subnet)";
                        // Continue moves on to the next row, so nothing runs for this row after
                        // the fill.
                        continue;
                    }
                }
            }

            return; // end of GetRouterName_Location_Firmware()
        }

        private bool CheckIfSameIPSubnet(String strIPAdress1, String strSubnetzmaske1, String strIPAdress2, String strSubnetzmaske2)
        {
            // variables
            byte[] bIPdata = new byte[4];
            byte[] bSMdata = new byte[4];

            // get ip address and subnet mask of currently selected router
            String strTemp = strIPAdress1;
            // Each string must be four dot-separated numbers from 0 to 255; otherwise
            // Convert.ToByte or the index throws, and the caller does not catch it.
            String[] arrIPdataStrings = strTemp.Split('.');

            bIPdata[0] = Convert.ToByte(arrIPdataStrings[0]);
            bIPdata[1] = Convert.ToByte(arrIPdataStrings[1]);
            bIPdata[2] = Convert.ToByte(arrIPdataStrings[2]);
            bIPdata[3] = Convert.ToByte(arrIPdataStrings[3]);

            strTemp = strSubnetzmaske1;
            String[] arrSMdataStrings = strTemp.Split('.');

            bSMdata[0] = Convert.ToByte(arrSMdataStrings[0]);
            bSMdata[1] = Convert.ToByte(arrSMdataStrings[1]);
            bSMdata[2] = Convert.ToByte(arrSMdataStrings[2]);
            bSMdata[3] = Convert.ToByte(arrSMdataStrings[3]);

            // conjunction of IP address and subnet mask to get network ID (IP network)
            byte[] bIPNetwork1 = new byte[4];
            // A bitwise AND of two bytes is an int from 0 to 255, so the conversion back to byte
            // never overflows.
            bIPNetwork1[0] = Convert.ToByte(bIPdata[0] & bSMdata[0]);
            bIPNetwork1[1] = Convert.ToByte(bIPdata[1] & bSMdata[1]);
            bIPNetwork1[2] = Convert.ToByte(bIPdata[2] & bSMdata[2]);
            bIPNetwork1[3] = Convert.ToByte(bIPdata[3] & bSMdata[3]);

            // get ip address and subnet mask of second network
            strTemp = strIPAdress2;
            String[] arrIPdataStrings2 = strTemp.Split('.');

            bIPdata[0] = Convert.ToByte(arrIPdataStrings2[0]);
            bIPdata[1] = Convert.ToByte(arrIPdataStrings2[1]);
            bIPdata[2] = Convert.ToByte(arrIPdataStrings2[2]);
            bIPdata[3] = Convert.ToByte(arrIPdataStrings2[3]);

            strTemp = strSubnetzmaske2;
            String[] arrSMdataStrings2 = strTemp.Split('.');

            bSMdata[0] = Convert.ToByte(arrSMdataStrings2[0]);
            bSMdata[1] = Convert.ToByte(arrSMdataStrings2[1]);
            bSMdata[2] = Convert.ToByte(arrSMdataStrings2[2]);
            bSMdata[3] = Convert.ToByte(arrSMdataStrings2[3]);

            // conjunction of IP address and subnet mask to get network ID (IP network)
            byte[] bIPNetwork2 = new byte[4];
            bIPNetwork2[0] = Convert.ToByte(bIPdata[0] & bSMdata[0]);
            bIPNetwork2[1] = Convert.ToByte(bIPdata[1] & bSMdata[1]);
            bIPNetwork2[2] = Convert.ToByte(bIPdata[2] & bSMdata[2]);
            bIPNetwork2[3] = Convert.ToByte(bIPdata[3] & bSMdata[3]);

            // All four bytes must match; one different byte makes the result false.
            if ((bIPNetwork1[0] == bIPNetwork2[0]) && (bIPNetwork1[1] == bIPNetwork2[1]) && (bIPNetwork1[2] == bIPNetwork2[2]) && (bIPNetwork1[3] == bIPNetwork2[3]))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows a fixed help text in an information box; it reads and changes no state.
        /// </summary>
        private void btnInformation_Click(object sender, EventArgs e)
        {
            string strUserData = "";

            // The text explains why only the first four columns are always filled by the
            // broadcast, while the other three need a TCP/IP request, the same network and a
            // password.
            strUserData = "This program searches for Galvitec Routers generally independantly of IP address settings of the PC by sending an Ethernet broadcast message out of the selected network interface. Using this method the parameters 'IP address', 'Subnet mask', MAC address' and 'Serial number' always can be retrieved.\n\n";
            strUserData = strUserData + "The parameters 'Device name', 'Location' and 'Firmware' are password-protected and will be retrieved by TCP/IP request. They can only be accessed if PC and Routers are in the same IP network and if the password of the detected Router is known.\n";
            strUserData = strUserData + "By default the 'Search Utility' initially uses the factory default password for retrieving these parameters. If this fails (because a different password has been set) then you can enter the correct password for each device found during the search process.\n\n";
            strUserData = strUserData + "The Web Interface of a detected Router directly can be opened by double-click a displayed device.\n\n";

            MessageBox.Show(strUserData, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

            return;
        }
   }
}
