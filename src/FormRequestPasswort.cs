/*
 * Asks the user for a device password after a request made with the default one failed. The
 * constructor clears GlobalVar.gstrPassword and shows GlobalVar.gstrRouterIdentification. Retry
 * copies the typed text into gstrPassword, Skip clears it, and both close the form, so the caller
 * reads gstrPassword after the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;

namespace QuaviZa
{
    public class FormRequestPasswort : System.Windows.Forms.Form
    {
        //Variables//
        private IContainer components = null;
        private Button btnRetryNameLocationRequest;
        private Button btnCancelNameLocationRequest;
        private TextBox txtPasswordNameLocationRequest;
        private Label lblInputPassword;
        /// <summary>
        /// Msg1 to Msg4 are read-only text boxes used as message lines; only Msg2 gets its text at
        /// runtime, from the constructor.
        /// </summary>
        private TextBox txtRequestPW_Msg4;
        private TextBox txtRequestPW_Msg2;
        private TextBox txtRequestPW_Msg3;
        private TextBox txtRequestPW_Msg1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRequestPasswort));
            this.btnRetryNameLocationRequest = new System.Windows.Forms.Button();
            this.btnCancelNameLocationRequest = new System.Windows.Forms.Button();
            this.txtPasswordNameLocationRequest = new System.Windows.Forms.TextBox();
            this.lblInputPassword = new System.Windows.Forms.Label();
            this.txtRequestPW_Msg4 = new System.Windows.Forms.TextBox();
            this.txtRequestPW_Msg2 = new System.Windows.Forms.TextBox();
            this.txtRequestPW_Msg3 = new System.Windows.Forms.TextBox();
            this.txtRequestPW_Msg1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnRetryNameLocationRequest
            // 
            this.btnRetryNameLocationRequest.Location = new System.Drawing.Point(329, 167);
            this.btnRetryNameLocationRequest.Name = "btnRetryNameLocationRequest";
            this.btnRetryNameLocationRequest.Size = new System.Drawing.Size(87, 29);
            this.btnRetryNameLocationRequest.TabIndex = 2;
            this.btnRetryNameLocationRequest.Text = "Retry";
            this.btnRetryNameLocationRequest.UseVisualStyleBackColor = true;
            this.btnRetryNameLocationRequest.Click += new System.EventHandler(this.btnRetryNameLocationRequest_Click);
            // 
            // btnCancelNameLocationRequest
            // 
            this.btnCancelNameLocationRequest.Location = new System.Drawing.Point(329, 207);
            this.btnCancelNameLocationRequest.Name = "btnCancelNameLocationRequest";
            this.btnCancelNameLocationRequest.Size = new System.Drawing.Size(87, 30);
            this.btnCancelNameLocationRequest.TabIndex = 3;
            this.btnCancelNameLocationRequest.Text = "Skip";
            this.btnCancelNameLocationRequest.UseVisualStyleBackColor = true;
            this.btnCancelNameLocationRequest.Click += new System.EventHandler(this.btnCancelNameLocationRequest_Click);
            // 
            // txtPasswordNameLocationRequest
            // 
            this.txtPasswordNameLocationRequest.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPasswordNameLocationRequest.Location = new System.Drawing.Point(130, 170);
            this.txtPasswordNameLocationRequest.Name = "txtPasswordNameLocationRequest";
            this.txtPasswordNameLocationRequest.Size = new System.Drawing.Size(179, 23);
            this.txtPasswordNameLocationRequest.TabIndex = 1;
            this.txtPasswordNameLocationRequest.UseSystemPasswordChar = true;
            this.txtPasswordNameLocationRequest.TextChanged += new System.EventHandler(this.txtPasswordNameLocationRequest_TextChanged);
            // 
            // lblInputPassword
            // 
            this.lblInputPassword.AutoSize = true;
            this.lblInputPassword.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInputPassword.Location = new System.Drawing.Point(15, 173);
            this.lblInputPassword.Name = "lblInputPassword";
            this.lblInputPassword.Size = new System.Drawing.Size(109, 16);
            this.lblInputPassword.TabIndex = 4;
            this.lblInputPassword.Text = "Device password:";
            // 
            // txtRequestPW_Msg4
            // 
            this.txtRequestPW_Msg4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtRequestPW_Msg4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRequestPW_Msg4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRequestPW_Msg4.Location = new System.Drawing.Point(16, 119);
            this.txtRequestPW_Msg4.Multiline = true;
            this.txtRequestPW_Msg4.Name = "txtRequestPW_Msg4";
            this.txtRequestPW_Msg4.ReadOnly = true;
            this.txtRequestPW_Msg4.Size = new System.Drawing.Size(412, 45);
            this.txtRequestPW_Msg4.TabIndex = 7;
            this.txtRequestPW_Msg4.TabStop = false;
            this.txtRequestPW_Msg4.Text = "Enter correct password and press button \'Retry\' to repeat the request of paramete" +
                "rs \'System name\', \'Location\' and \'Firmware version\' or press button \'Skip\' to s" +
                "kip.";
            // 
            // txtRequestPW_Msg2
            // 
            this.txtRequestPW_Msg2.AcceptsReturn = true;
            this.txtRequestPW_Msg2.AcceptsTab = true;
            this.txtRequestPW_Msg2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtRequestPW_Msg2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRequestPW_Msg2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRequestPW_Msg2.Location = new System.Drawing.Point(21, 43);
            this.txtRequestPW_Msg2.Multiline = true;
            this.txtRequestPW_Msg2.Name = "txtRequestPW_Msg2";
            this.txtRequestPW_Msg2.ReadOnly = true;
            this.txtRequestPW_Msg2.Size = new System.Drawing.Size(413, 26);
            this.txtRequestPW_Msg2.TabIndex = 8;
            this.txtRequestPW_Msg2.TabStop = false;
            // 
            // txtRequestPW_Msg3
            // 
            this.txtRequestPW_Msg3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtRequestPW_Msg3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRequestPW_Msg3.Location = new System.Drawing.Point(16, 79);
            this.txtRequestPW_Msg3.Name = "txtRequestPW_Msg3";
            this.txtRequestPW_Msg3.ReadOnly = true;
            this.txtRequestPW_Msg3.Size = new System.Drawing.Size(412, 22);
            this.txtRequestPW_Msg3.TabIndex = 8;
            this.txtRequestPW_Msg3.TabStop = false;
            this.txtRequestPW_Msg3.Text = "Reason: Password is not set to factory default value.";
            // 
            // txtRequestPW_Msg1
            // 
            this.txtRequestPW_Msg1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtRequestPW_Msg1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRequestPW_Msg1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRequestPW_Msg1.Location = new System.Drawing.Point(16, 9);
            this.txtRequestPW_Msg1.Multiline = true;
            this.txtRequestPW_Msg1.Name = "txtRequestPW_Msg1";
            this.txtRequestPW_Msg1.ReadOnly = true;
            this.txtRequestPW_Msg1.Size = new System.Drawing.Size(412, 33);
            this.txtRequestPW_Msg1.TabIndex = 9;
            this.txtRequestPW_Msg1.TabStop = false;
            this.txtRequestPW_Msg1.Text = "Parameters \'System name\', \'Location\' and \'Firmware version\' of this detected devi" +
                "ce could not be retrieved using factory default password!";
            // 
            // FormRequestPasswort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(443, 249);
            this.Controls.Add(this.txtRequestPW_Msg1);
            this.Controls.Add(this.txtRequestPW_Msg3);
            this.Controls.Add(this.txtRequestPW_Msg2);
            this.Controls.Add(this.txtRequestPW_Msg4);
            this.Controls.Add(this.lblInputPassword);
            this.Controls.Add(this.txtPasswordNameLocationRequest);
            this.Controls.Add(this.btnCancelNameLocationRequest);
            this.Controls.Add(this.btnRetryNameLocationRequest);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRequestPasswort";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Error retrieving device parameters";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Because the password is cleared here, closing the window from its title bar leaves it
        /// empty, the same result as Skip.
        /// </summary>
        public FormRequestPasswort()
        {
            InitializeComponent();
            //set focus to password textbox
            txtPasswordNameLocationRequest.Select();
            //empty password variable since possibly there no password is required
            GlobalVar.gstrPassword = "";
            // gstrRouterIdentification is read only here, so the caller must set it before
            // constructing the form.
            txtRequestPW_Msg2.Text = GlobalVar.gstrRouterIdentification;
        }

        private void txtPasswordNameLocationRequest_TextChanged(object sender, EventArgs e)
        {
        }

        private void btnRetryNameLocationRequest_Click(object sender, EventArgs e)
        {
            // The text is stored as typed, without trimming; an empty box gives the same value as
            // Skip.
            GlobalVar.gstrPassword = txtPasswordNameLocationRequest.Text;
            this.Close();
        }

        private void btnCancelNameLocationRequest_Click(object sender, EventArgs e)
        {
            GlobalVar.gstrPassword = "";
            this.Close();
        }

    }
}
