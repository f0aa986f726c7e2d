namespace QuaviZa
{
    partial class MainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.listviewRouter = new System.Windows.Forms.ListView();
            this.IPaddress = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.SubnetMask = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.MACaddress = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.SerialNumber = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.DeviceName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.DeviceLocation = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.FirmwareVersion = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnSearchRouter = new System.Windows.Forms.Button();
            this.btnChangeIP = new System.Windows.Forms.Button();
            this.lblUeberschrift = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.cmbBoxNetworkInterfaces = new System.Windows.Forms.ComboBox();
            this.lblSelectNetwork = new System.Windows.Forms.Label();
            this.btnRefreshEthInterfaces = new System.Windows.Forms.Button();
            this.pictBoxHeader_WM_Logo = new System.Windows.Forms.PictureBox();
            this.txtNoteSearchRouters = new System.Windows.Forms.TextBox();
            this.lblVersionNo = new System.Windows.Forms.Label();
            this.btnInformation = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxHeader_WM_Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // listviewRouter
            // 
            this.listviewRouter.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.listviewRouter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.listviewRouter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.IPaddress,
            this.SubnetMask,
            this.MACaddress,
            this.SerialNumber,
            this.DeviceName,
            this.DeviceLocation,
            this.FirmwareVersion});
            this.listviewRouter.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listviewRouter.FullRowSelect = true;
            this.listviewRouter.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listviewRouter.HideSelection = false;
            this.listviewRouter.Location = new System.Drawing.Point(12, 113);
            this.listviewRouter.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.listviewRouter.MultiSelect = false;
            this.listviewRouter.Name = "listviewRouter";
            this.listviewRouter.Size = new System.Drawing.Size(802, 208);
            this.listviewRouter.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listviewRouter.TabIndex = 0;
            this.listviewRouter.UseCompatibleStateImageBehavior = false;
            this.listviewRouter.View = System.Windows.Forms.View.Details;
            this.listviewRouter.SelectedIndexChanged += new System.EventHandler(this.listviewRouter_SelectedIndexChanged);
            this.listviewRouter.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listviewRouter_MouseDoubleClick);
            // 
            // IPaddress
            // 
            this.IPaddress.Text = "IP address";
            this.IPaddress.Width = 108;
            // 
            // SubnetMask
            // 
            this.SubnetMask.Text = "Subnet mask";
            this.SubnetMask.Width = 108;
            // 
            // MACaddress
            // 
            this.MACaddress.Text = "MAC address";
            this.MACaddress.Width = 104;
            // 
            // SerialNumber
            // 
            this.SerialNumber.Text = "Serial number";
            this.SerialNumber.Width = 93;
            // 
            // DeviceName
            // 
            this.DeviceName.Text = "System name";
            this.DeviceName.Width = 160;
            // 
            // DeviceLocation
            // 
            this.DeviceLocation.Text = "Location";
            this.DeviceLocation.Width = 152;
            // 
            // FirmwareVersion
            // 
            this.FirmwareVersion.Text = "Firmware";
            this.FirmwareVersion.Width = 73;
            // 
            // btnSearchRouter
            // 
            this.btnSearchRouter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSearchRouter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearchRouter.Location = new System.Drawing.Point(12, 76);
            this.btnSearchRouter.Name = "btnSearchRouter";
            this.btnSearchRouter.Size = new System.Drawing.Size(109, 31);
            this.btnSearchRouter.TabIndex = 3;
            this.btnSearchRouter.Text = "Search Router";
            this.btnSearchRouter.UseVisualStyleBackColor = true;
            this.btnSearchRouter.Click += new System.EventHandler(this.btnSearchRouter_Click);
            // 
            // btnChangeIP
            // 
            this.btnChangeIP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnChangeIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangeIP.Location = new System.Drawing.Point(145, 76);
            this.btnChangeIP.Name = "btnChangeIP";
            this.btnChangeIP.Size = new System.Drawing.Size(141, 31);
            this.btnChangeIP.TabIndex = 4;
            this.btnChangeIP.Text = "Change IP address";
            this.btnChangeIP.UseVisualStyleBackColor = true;
            this.btnChangeIP.Click += new System.EventHandler(this.btnChangeIP_Click);
            // 
            // lblUeberschrift
            // 
            this.lblUeberschrift.AutoSize = true;
            this.lblUeberschrift.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUeberschrift.Location = new System.Drawing.Point(12, 45);
            this.lblUeberschrift.Name = "lblUeberschrift";
            this.lblUeberschrift.Size = new System.Drawing.Size(545, 18);
            this.lblUeberschrift.TabIndex = 5;
            this.lblUeberschrift.Text = "Utility to detect Galvitec Routers connected to PC\'s selected network interface" +
    ".";
            // 
            // btnExit
            // 
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(739, 407);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 30);
            this.btnExit.TabIndex = 7;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // cmbBoxNetworkInterfaces
            // 
            this.cmbBoxNetworkInterfaces.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cmbBoxNetworkInterfaces.CausesValidation = false;
            this.cmbBoxNetworkInterfaces.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxNetworkInterfaces.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbBoxNetworkInterfaces.FormattingEnabled = true;
            this.cmbBoxNetworkInterfaces.Location = new System.Drawing.Point(14, 352);
            this.cmbBoxNetworkInterfaces.Name = "cmbBoxNetworkInterfaces";
            this.cmbBoxNetworkInterfaces.Size = new System.Drawing.Size(714, 24);
            this.cmbBoxNetworkInterfaces.TabIndex = 8;
            this.cmbBoxNetworkInterfaces.SelectedIndexChanged += new System.EventHandler(this.cmbBoxNetworkInterfaces_SelectedIndexChanged);
            // 
            // lblSelectNetwork
            // 
            this.lblSelectNetwork.AutoSize = true;
            this.lblSelectNetwork.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectNetwork.Location = new System.Drawing.Point(12, 333);
            this.lblSelectNetwork.Name = "lblSelectNetwork";
            this.lblSelectNetwork.Size = new System.Drawing.Size(214, 16);
            this.lblSelectNetwork.TabIndex = 6;
            this.lblSelectNetwork.Text = "Selected PC\'s network interface:";
            // 
            // btnRefreshEthInterfaces
            // 
            this.btnRefreshEthInterfaces.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRefreshEthInterfaces.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefreshEthInterfaces.Location = new System.Drawing.Point(737, 338);
            this.btnRefreshEthInterfaces.Name = "btnRefreshEthInterfaces";
            this.btnRefreshEthInterfaces.Size = new System.Drawing.Size(75, 54);
            this.btnRefreshEthInterfaces.TabIndex = 7;
            this.btnRefreshEthInterfaces.Text = "Refresh Network Interfaces";
            this.btnRefreshEthInterfaces.UseVisualStyleBackColor = true;
            this.btnRefreshEthInterfaces.Click += new System.EventHandler(this.btnRefreshEthInterfaces_Click);
            // 
            // pictBoxHeader_WM_Logo
            // 
            this.pictBoxHeader_WM_Logo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictBoxHeader_WM_Logo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictBoxHeader_WM_Logo.Image = ((System.Drawing.Image)(resources.GetObject("pictBoxHeader_WM_Logo.Image")));
            this.pictBoxHeader_WM_Logo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictBoxHeader_WM_Logo.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictBoxHeader_WM_Logo.InitialImage")));
            this.pictBoxHeader_WM_Logo.Location = new System.Drawing.Point(0, 0);
            this.pictBoxHeader_WM_Logo.Name = "pictBoxHeader_WM_Logo";
            this.pictBoxHeader_WM_Logo.Size = new System.Drawing.Size(824, 37);
            this.pictBoxHeader_WM_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictBoxHeader_WM_Logo.TabIndex = 9;
            this.pictBoxHeader_WM_Logo.TabStop = false;
            // 
            // txtNoteSearchRouters
            // 
            this.txtNoteSearchRouters.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtNoteSearchRouters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNoteSearchRouters.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNoteSearchRouters.Location = new System.Drawing.Point(145, 216);
            this.txtNoteSearchRouters.Name = "txtNoteSearchRouters";
            this.txtNoteSearchRouters.ReadOnly = true;
            this.txtNoteSearchRouters.Size = new System.Drawing.Size(551, 22);
            this.txtNoteSearchRouters.TabIndex = 10;
            this.txtNoteSearchRouters.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtNoteSearchRouters.Visible = false;
            this.txtNoteSearchRouters.WordWrap = false;
            // 
            // lblVersionNo
            // 
            this.lblVersionNo.AutoSize = true;
            this.lblVersionNo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblVersionNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionNo.Location = new System.Drawing.Point(671, 45);
            this.lblVersionNo.Name = "lblVersionNo";
            this.lblVersionNo.Size = new System.Drawing.Size(139, 13);
            this.lblVersionNo.TabIndex = 11;
            this.lblVersionNo.Text = "Version 2.04 / Build 270813";
            this.lblVersionNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnInformation
            // 
            this.btnInformation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInformation.Location = new System.Drawing.Point(16, 404);
            this.btnInformation.Name = "btnInformation";
            this.btnInformation.Size = new System.Drawing.Size(89, 33);
            this.btnInformation.TabIndex = 16;
            this.btnInformation.Text = "Information";
            this.btnInformation.UseVisualStyleBackColor = true;
            this.btnInformation.Click += new System.EventHandler(this.btnInformation_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(824, 452);
            this.Controls.Add(this.btnInformation);
            this.Controls.Add(this.lblVersionNo);
            this.Controls.Add(this.txtNoteSearchRouters);
            this.Controls.Add(this.cmbBoxNetworkInterfaces);
            this.Controls.Add(this.btnRefreshEthInterfaces);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblSelectNetwork);
            this.Controls.Add(this.lblUeberschrift);
            this.Controls.Add(this.btnChangeIP);
            this.Controls.Add(this.btnSearchRouter);
            this.Controls.Add(this.listviewRouter);
            this.Controls.Add(this.pictBoxHeader_WM_Logo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(830, 520);
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Galvitec Router Search Utility";
            this.Load += new System.EventHandler(this.MainWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxHeader_WM_Logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ColumnHeader DeviceName;
        private System.Windows.Forms.ColumnHeader IPaddress;
        private System.Windows.Forms.ColumnHeader SubnetMask;
        private System.Windows.Forms.ColumnHeader MACaddress;
        private System.Windows.Forms.Button btnSearchRouter;
        private System.Windows.Forms.Button btnChangeIP;
        private System.Windows.Forms.Label lblUeberschrift;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label lblSelectNetwork;
        public System.Windows.Forms.ComboBox cmbBoxNetworkInterfaces;
        private System.Windows.Forms.Button btnRefreshEthInterfaces;
        private System.Windows.Forms.PictureBox pictBoxHeader_WM_Logo;
        private System.Windows.Forms.ColumnHeader SerialNumber;
        private System.Windows.Forms.ColumnHeader DeviceLocation;
        public System.Windows.Forms.Label lblVersionNo;
        public System.Windows.Forms.TextBox txtNoteSearchRouters;
        public System.Windows.Forms.ListView listviewRouter;
        private System.Windows.Forms.ColumnHeader FirmwareVersion;
        private System.Windows.Forms.Button btnInformation;
    }
}
