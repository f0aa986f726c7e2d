/*
 * A dialog that changes a router's IP address and subnet mask through a raw Ethernet exchange. The
 * constructor shows the router's current IP, subnet and MAC from GlobalVar.gobjRouterData. On Set,
 * the new values are checked against a dotted-quad pattern, and the WinPcap adapter whose friendly
 * name matches GlobalVar.gstrFriendlyNameSelectedEthIf is opened. A request from
 * functions.CreatePacket_REQ_SetIP is sent, and replies are polled until the status byte at offset
 * 17 gives a final code. On success the router record in GlobalVar is updated; in every outcome
 * the adapter and the dialog are closed.
 */
namespace QuaviZa
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Text.RegularExpressions;

    using SharpPcap;
    using SharpPcap.WinPcap;
    using SharpPcap.LibPcap;

	public class FormChangeIPaddress : System.Windows.Forms.Form
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblNewIP;
        private System.Windows.Forms.Label lblNewSubnet;
        private System.Windows.Forms.Button btnSetNewIP;
        private System.Windows.Forms.Button btnSetNewIP_Cancel;
        private System.Windows.Forms.Label lblCurrentIP;
        private System.Windows.Forms.Label lblCurrentSubnet;
        private System.Windows.Forms.TextBox txtboxNewIP;
        private System.Windows.Forms.TextBox txtboxNewSubnet;
        public System.Windows.Forms.TextBox txtboxPassword;
        private System.Windows.Forms.Label lblPasswordRouter;
        private System.Windows.Forms.Label lblNotePassword;
        private System.Windows.Forms.TextBox txtboxCurrentIP;
        private System.Windows.Forms.TextBox txtboxCurrentSubnet;
        private System.Windows.Forms.TextBox txtNoteChangeIP_Subnet;
        private System.Windows.Forms.Label lblCurrentMAC;
        private System.Windows.Forms.TextBox txtboxCurrentMAC;





        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released on an explicit dispose, and the base class
            // handles the rest in both cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#region Windows Form Designer generated code
		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChangeIPaddress));
            this.lblNewIP = new System.Windows.Forms.Label();
            this.lblNewSubnet = new System.Windows.Forms.Label();
            this.btnSetNewIP = new System.Windows.Forms.Button();
            this.btnSetNewIP_Cancel = new System.Windows.Forms.Button();
            this.lblCurrentIP = new System.Windows.Forms.Label();
            this.lblCurrentSubnet = new System.Windows.Forms.Label();
            this.txtboxNewIP = new System.Windows.Forms.TextBox();
            this.txtboxNewSubnet = new System.Windows.Forms.TextBox();
            this.txtboxPassword = new System.Windows.Forms.TextBox();
            this.lblPasswordRouter = new System.Windows.Forms.Label();
            this.lblNotePassword = new System.Windows.Forms.Label();
            this.txtboxCurrentIP = new System.Windows.Forms.TextBox();
            this.txtboxCurrentSubnet = new System.Windows.Forms.TextBox();
            this.txtNoteChangeIP_Subnet = new System.Windows.Forms.TextBox();
            this.lblCurrentMAC = new System.Windows.Forms.Label();
            this.txtboxCurrentMAC = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblNewIP
            // 
            this.lblNewIP.AutoSize = true;
            this.lblNewIP.Location = new System.Drawing.Point(42, 116);
            this.lblNewIP.Name = "lblNewIP";
            this.lblNewIP.Size = new System.Drawing.Size(103, 16);
            this.lblNewIP.TabIndex = 1;
            this.lblNewIP.Text = "New IP address:";
            // 
            // lblNewSubnet
            // 
            this.lblNewSubnet.AutoSize = true;
            this.lblNewSubnet.Location = new System.Drawing.Point(28, 146);
            this.lblNewSubnet.Name = "lblNewSubnet";
            this.lblNewSubnet.Size = new System.Drawing.Size(118, 16);
            this.lblNewSubnet.TabIndex = 3;
            this.lblNewSubnet.Text = "New Subnet mask:";
            // 
            // btnSetNewIP
            // 
            this.btnSetNewIP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetNewIP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetNewIP.Location = new System.Drawing.Point(28, 267);
            this.btnSetNewIP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSetNewIP.Name = "btnSetNewIP";
            this.btnSetNewIP.Size = new System.Drawing.Size(142, 28);
            this.btnSetNewIP.TabIndex = 14;
            this.btnSetNewIP.Text = "Set new IP address";
            this.btnSetNewIP.UseVisualStyleBackColor = true;
            this.btnSetNewIP.Click += new System.EventHandler(this.btnSetNewIP_Click);
            // 
            // btnSetNewIP_Cancel
            // 
            this.btnSetNewIP_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetNewIP_Cancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetNewIP_Cancel.Location = new System.Drawing.Point(306, 267);
            this.btnSetNewIP_Cancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSetNewIP_Cancel.Name = "btnSetNewIP_Cancel";
            this.btnSetNewIP_Cancel.Size = new System.Drawing.Size(87, 28);
            this.btnSetNewIP_Cancel.TabIndex = 15;
            this.btnSetNewIP_Cancel.Text = "Cancel";
            this.btnSetNewIP_Cancel.UseVisualStyleBackColor = true;
            this.btnSetNewIP_Cancel.Click += new System.EventHandler(this.btnSetNewIP_Cancel_Click);
            // 
            // lblCurrentIP
            // 
            this.lblCurrentIP.AutoSize = true;
            this.lblCurrentIP.Location = new System.Drawing.Point(25, 20);
            this.lblCurrentIP.Name = "lblCurrentIP";
            this.lblCurrentIP.Size = new System.Drawing.Size(120, 16);
            this.lblCurrentIP.TabIndex = 7;
            this.lblCurrentIP.Text = "Current IP address:";
            // 
            // lblCurrentSubnet
            // 
            this.lblCurrentSubnet.AutoSize = true;
            this.lblCurrentSubnet.Location = new System.Drawing.Point(11, 49);
            this.lblCurrentSubnet.Name = "lblCurrentSubnet";
            this.lblCurrentSubnet.Size = new System.Drawing.Size(135, 16);
            this.lblCurrentSubnet.TabIndex = 8;
            this.lblCurrentSubnet.Text = "Current Subnet mask:";
            // 
            // txtboxNewIP
            // 
            this.txtboxNewIP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtboxNewIP.Location = new System.Drawing.Point(152, 113);
            this.txtboxNewIP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtboxNewIP.Name = "txtboxNewIP";
            this.txtboxNewIP.Size = new System.Drawing.Size(152, 22);
            this.txtboxNewIP.TabIndex = 11;
            // 
            // txtboxNewSubnet
            // 
            this.txtboxNewSubnet.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtboxNewSubnet.Location = new System.Drawing.Point(152, 143);
            this.txtboxNewSubnet.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtboxNewSubnet.Name = "txtboxNewSubnet";
            this.txtboxNewSubnet.Size = new System.Drawing.Size(152, 22);
            this.txtboxNewSubnet.TabIndex = 12;
            // 
            // txtboxPassword
            // 
            this.txtboxPassword.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtboxPassword.Location = new System.Drawing.Point(152, 193);
            this.txtboxPassword.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtboxPassword.Name = "txtboxPassword";
            this.txtboxPassword.Size = new System.Drawing.Size(226, 22);
            this.txtboxPassword.TabIndex = 13;
            this.txtboxPassword.UseSystemPasswordChar = true;
            // 
            // lblPasswordRouter
            // 
            this.lblPasswordRouter.AutoSize = true;
            this.lblPasswordRouter.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPasswordRouter.Location = new System.Drawing.Point(35, 196);
            this.lblPasswordRouter.Name = "lblPasswordRouter";
            this.lblPasswordRouter.Size = new System.Drawing.Size(111, 16);
            this.lblPasswordRouter.TabIndex = 14;
            this.lblPasswordRouter.Text = "Password Router:";
            // 
            // lblNotePassword
            // 
            this.lblNotePassword.AutoSize = true;
            this.lblNotePassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotePassword.Location = new System.Drawing.Point(34, 224);
            this.lblNotePassword.Name = "lblNotePassword";
            this.lblNotePassword.Size = new System.Drawing.Size(317, 15);
            this.lblNotePassword.TabIndex = 15;
            this.lblNotePassword.Text = "Note: You need to enter the password of selected Router.";
            // 
            // txtboxCurrentIP
            // 
            this.txtboxCurrentIP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtboxCurrentIP.Location = new System.Drawing.Point(152, 17);
            this.txtboxCurrentIP.Name = "txtboxCurrentIP";
            this.txtboxCurrentIP.ReadOnly = true;
            this.txtboxCurrentIP.Size = new System.Drawing.Size(152, 22);
            this.txtboxCurrentIP.TabIndex = 16;
            this.txtboxCurrentIP.TabStop = false;
            // 
            // txtboxCurrentSubnet
            // 
            this.txtboxCurrentSubnet.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtboxCurrentSubnet.Location = new System.Drawing.Point(152, 46);
            this.txtboxCurrentSubnet.Name = "txtboxCurrentSubnet";
            this.txtboxCurrentSubnet.ReadOnly = true;
            this.txtboxCurrentSubnet.Size = new System.Drawing.Size(152, 22);
            this.txtboxCurrentSubnet.TabIndex = 17;
            this.txtboxCurrentSubnet.TabStop = false;
            // 
            // txtNoteChangeIP_Subnet
            // 
            this.txtNoteChangeIP_Subnet.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtNoteChangeIP_Subnet.Location = new System.Drawing.Point(28, 280);
            this.txtNoteChangeIP_Subnet.Multiline = true;
            this.txtNoteChangeIP_Subnet.Name = "txtNoteChangeIP_Subnet";
            this.txtNoteChangeIP_Subnet.ReadOnly = true;
            this.txtNoteChangeIP_Subnet.Size = new System.Drawing.Size(371, 42);
            this.txtNoteChangeIP_Subnet.TabIndex = 19;
            // 
            // lblCurrentMAC
            // 
            this.lblCurrentMAC.AutoSize = true;
            this.lblCurrentMAC.Location = new System.Drawing.Point(9, 77);
            this.lblCurrentMAC.Name = "lblCurrentMAC";
            this.lblCurrentMAC.Size = new System.Drawing.Size(137, 16);
            this.lblCurrentMAC.TabIndex = 20;
            this.lblCurrentMAC.Text = "Current MAC address:";
            // 
            // txtboxCurrentMAC
            // 
            this.txtboxCurrentMAC.BackColor = System.Drawing.SystemColors.Control;
            this.txtboxCurrentMAC.Location = new System.Drawing.Point(152, 75);
            this.txtboxCurrentMAC.Name = "txtboxCurrentMAC";
            this.txtboxCurrentMAC.ReadOnly = true;
            this.txtboxCurrentMAC.Size = new System.Drawing.Size(152, 22);
            this.txtboxCurrentMAC.TabIndex = 21;
            this.txtboxCurrentMAC.TabStop = false;
            this.txtboxCurrentMAC.WordWrap = false;
            // 
            // FormChangeIPaddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(418, 325);
            this.Controls.Add(this.txtboxCurrentMAC);
            this.Controls.Add(this.lblCurrentMAC);
            this.Controls.Add(this.txtNoteChangeIP_Subnet);
            this.Controls.Add(this.txtboxCurrentSubnet);
            this.Controls.Add(this.txtboxCurrentIP);
            this.Controls.Add(this.lblNotePassword);
            this.Controls.Add(this.lblPasswordRouter);
            this.Controls.Add(this.txtboxPassword);
            this.Controls.Add(this.txtboxNewSubnet);
            this.Controls.Add(this.txtboxNewIP);
            this.Controls.Add(this.lblCurrentSubnet);
            this.Controls.Add(this.lblCurrentIP);
            this.Controls.Add(this.btnSetNewIP_Cancel);
            this.Controls.Add(this.btnSetNewIP);
            this.Controls.Add(this.lblNewSubnet);
            this.Controls.Add(this.lblNewIP);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChangeIPaddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change IP address and Subnet mask";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormChangeIPaddress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The current-value boxes are filled once, when the form is built, so they show the router
        /// record as it was at that moment.
        /// </summary>
        public FormChangeIPaddress()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            txtboxCurrentIP.Text = GlobalVar.gobjRouterData.strIPaddress;
            txtboxCurrentSubnet.Text = GlobalVar.gobjRouterData.strSubnetMask;
            txtboxCurrentMAC.Text= GlobalVar.gobjRouterData.strMacAddress;
            txtboxNewIP.Select();
            // The note box stays hidden until a request is under way; the Set handler then reuses
            // it as a progress line.
            this.txtNoteChangeIP_Subnet.Visible = false;
        }

        private void btnSetNewIP_Cancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Validates the input, runs the request and reply exchange on the UI thread, reports the
        /// outcome and closes the dialog. Without an accepted status (0) or a final code, this can
        /// block for up to seven adapter read timeouts.
        /// </summary>
        private void btnSetNewIP_Click(object sender, System.EventArgs e)
        {
            string strMessage = "";
            int position = 0;
            string IPnew = "";
            string Subnetnew = "";
            bool bReqAccepted = false;

            WinPcapDevice device = null;

            // If no valid IPaddress
            bool IsIPvalid = Regex.IsMatch(txtboxNewIP.Text, @"^\b((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$\b");
            // Input that fails the pattern returns before any adapter is opened or any frame is
            // sent.
            if (IsIPvalid == false)
            {
                MessageBox.Show("No valid IP address.", "IP address setting", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return; 
            }
            
            // If no valid Subnetmask
            bool IsNMvalid = Regex.IsMatch(txtboxNewSubnet.Text, @"^\b((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$\b");
            if (IsNMvalid == false)
            {
                MessageBox.Show("No valid Subnet mask.", "Subnet mask setting", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Both buttons are hidden so the request cannot be sent twice or the dialog cancelled
            // mid-exchange. The note takes their place near the bottom of the dialog.
            this.btnSetNewIP.Visible = false;
            this.btnSetNewIP_Cancel.Visible = false;
            this.txtNoteChangeIP_Subnet.Text = "Request to change IP address and Subnet will be prepared. Please wait...";
            this.txtNoteChangeIP_Subnet.Location = new Point(28, 265);
            this.txtNoteChangeIP_Subnet.Visible = true;
            // The handler blocks the UI thread from here on, so an explicit repaint is needed for
            // the note to appear at all.
            this.Refresh();

            string MACaddress_Destination = "";
            string MACaddress_Source = "";

            this.Cursor = Cursors.WaitCursor;

            // The adapter is found by its friendly name; the first match is used.
            WinPcapDeviceList devices = WinPcapDeviceList.Instance;
            foreach (WinPcapDevice dev in devices)
            {
                if (GlobalVar.gstrFriendlyNameSelectedEthIf == dev.Interface.FriendlyName)
                {
                    device = dev;
                    break;
                }
            }

            // The 10000 ms read timeout sets how long each GetNextPacket call waits, which gives
            // the ten-second steps in the elapsed-time text.
            device.Open(DeviceMode.Promiscuous, 10000);
            // Only frames of EtherType 0x890e from the router to this adapter reach GetNextPacket;
            // the own request and other hosts' frames of that type would be taken for its status.
            device.Filter = "ether proto 0x890e and ether src " + Regex.Replace(GlobalVar.gobjRouterData.strMacAddress, "..(?!$)", "$0:")
                + " and ether dst " + Regex.Replace(device.MacAddress.ToString(), "..(?!$)", "$0:");

            // PhysicalAddress.ToString yields plain hex with no separators; colons are added only
            // in the filter expression above.
            MACaddress_Source = device.MacAddress.ToString();
            MACaddress_Destination = GlobalVar.gobjRouterData.strMacAddress;
        
            // The frame is addressed from this adapter to the router's MAC and carries the new IP,
            // subnet and password as typed.
            byte[] aPacket = functions.CreatePacket_REQ_SetIP(MACaddress_Destination, MACaddress_Source, txtboxNewIP.Text, txtboxNewSubnet.Text, txtboxPassword.Text);
            device.SendPacket(aPacket);
        
            RawCapture packet = null;
            // Seven reads at most (i = 0..6), so roughly 70 seconds if every read times out.
            for (int i = 0; i <= 6; i++)
            {
                packet = device.GetNextPacket();
                if (packet == null)
                {
                    // The waiting message appears only after the router has sent an accepted
                    // status. Before that, a timeout changes nothing on screen. The shown time is
                    // i * 10, so the third read (i = 2) shows "Elapsed time 20 sec".
                    if (bReqAccepted == true)
                    {
                        this.txtNoteChangeIP_Subnet.Text = "Router is now changing IP address and Subnet mask. Please wait up to 50 seconds...(Elapsed time " + (i * 10) + " sec).";
                        this.txtNoteChangeIP_Subnet.Refresh();
                    }
                    // timeout passed = no packet received
                }

                // Status 0 is an interim acceptance: the loop keeps polling for the final code.
                if (packet != null && packet.Data[17] == 0)
                {
                    bReqAccepted = true;
                    this.txtNoteChangeIP_Subnet.Text = "Request accepted to change IP address and Subnet mask. Please wait for changing...";
                    this.txtNoteChangeIP_Subnet.Refresh();
                }
                else if (packet != null && packet.Data[17] > 0)
                {
                    // set label with parameter message infos according to packet content
                    
                    this.txtNoteChangeIP_Subnet.Text = ""; 
                    // The note is hidden before the result box so that the dialog repaints without
                    // the progress text.
                    this.txtNoteChangeIP_Subnet.Visible = false;
                    this.Refresh();
                    
                    // Codes 1, 6 and 7 have their own messages; any other non-zero value is
                    // reported by its number.
                    switch (packet.Data[17])
                    {
                        case 1:  // Success
                            {
                                position = 0;

                                // The reply is read from offset 0. Bytes 0–5 and 6–11 are the two
                                // MAC addresses, each formatted as uppercase hex pairs.
                                MACaddress_Destination = packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2");
                                MACaddress_Source = packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2") + packet.Data[position++].ToString("X2");

                                // skip Ethertype
                                position++;
                                // The EtherType occupies bytes 12–13.
                                position++;

                                // skip code
                                position++;
                                position++;
                                position++;
                                position++;
                                position++;
                                // Bytes 14–19 are skipped, including the status byte at 17, so
                                // position reaches 20.
                                position++;

                                IPnew = packet.Data[position++].ToString("D") + "." + packet.Data[position++].ToString("D") + "." + packet.Data[position++].ToString("D") + "." + packet.Data[position++].ToString("D");
                                Subnetnew = packet.Data[position++].ToString("D") + "." + packet.Data[position++].ToString("D") + "." + packet.Data[position++].ToString("D") + "." + packet.Data[position++].ToString("D");
                                // The message is built before the assignments below, so it still
                                // shows the old address and mask from GlobalVar.
                                strMessage = "IP address and Subnet mask  " + GlobalVar.gobjRouterData.strIPaddress + " / " + GlobalVar.gobjRouterData.strSubnetMask +
                                                "\n\nsuccessfully changed to         " +  IPnew + " / " + Subnetnew;
                                // The shared router record takes the values reported back by the
                                // router, not the values typed in the boxes.
                                GlobalVar.gobjRouterData.strIPaddress = IPnew;
                                GlobalVar.gobjRouterData.strSubnetMask = Subnetnew;
                                MessageBox.Show(strMessage, "Information Set new IP/Subnet", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            break;
                        case 6: // Wrong password
                            {
                                strMessage = "Error occured while trying to change IP address / Subnet mask.\n\nReason: Invalid password";
                                MessageBox.Show(strMessage, "Information Set new IP/Subnet", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            break;
                        case 7: // Wrong IP address
                            {
                                strMessage = "Error occured while trying to change IP address / Subnet mask.\n\nReason: Bad IP address\n\n" +
                                                "Verify that new IP address is different from IP address range of \nother Interface (LAN or WAN) of this Router.";
                                MessageBox.Show(strMessage, "Information Set new IP/Subnet", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            break;
                        // Any code not handled above lands here, including values that do not come
                        // from this request.
                        default: // invalid content, packet seems not to be from clients request sent
                            {
                                strMessage = "Error occured trying to change IP address / Subnet mask\n\nError code: " + packet.Data[17];
                                MessageBox.Show(strMessage, "Information Set new IP/Subnet", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            break;

                    } // switch

                    // Any non-zero code ends the polling; only status 0 and timeouts let the loop
                    // continue.
                    break;
                } // packet data != null, error code > 0
            } // for loop tries number

            // The capture device is opened and closed within this one click, so each attempt
            // starts with a fresh filter.
            device.Close();

            this.Cursor = Cursors.Default;

            this.txtNoteChangeIP_Subnet.Text = "";
            this.txtNoteChangeIP_Subnet.Visible = false;
            this.btnSetNewIP.Visible = true;
            this.btnSetNewIP_Cancel.Visible = true;
            // The dialog closes whatever the outcome, including when all reads time out with no
            // result message.
            Close();
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; all setup is done in the constructor instead.
        /// </summary>
        private void FormChangeIPaddress_Load(object sender, System.EventArgs e)
        {
            // dialog loaded
        }
	}
}
