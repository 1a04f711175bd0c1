namespace DalveLor
{
    partial class FrmSYNC
    {
        private System.Windows.Forms.Label lblException;
        private System.Windows.Forms.GroupBox grpBoxSync;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlSync;
        private System.Windows.Forms.Label lblSyncUpdates;
        private System.Windows.Forms.Button btnSyncClose;
        public System.Windows.Forms.PictureBox picBxCheckingUpdate;
        private System.Windows.Forms.Label lblMessage;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblException = new System.Windows.Forms.Label();
            this.grpBoxSync = new System.Windows.Forms.GroupBox();
            this.btnSyncClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picBxCheckingUpdate = new System.Windows.Forms.PictureBox();
            this.pnlSync = new System.Windows.Forms.Panel();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblSyncUpdates = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.grpBoxSync.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBxCheckingUpdate)).BeginInit();
            this.pnlSync.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblException
            // 
            this.lblException.AutoSize = true;
            this.lblException.ForeColor = System.Drawing.Color.Crimson;
            this.lblException.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblException.Location = new System.Drawing.Point(109, 159);
            this.lblException.Name = "lblException";
            this.lblException.Size = new System.Drawing.Size(0, 13);
            this.lblException.TabIndex = 6;
            // 
            // grpBoxSync
            // 
            this.grpBoxSync.BackColor = System.Drawing.Color.White;
            this.grpBoxSync.Controls.Add(this.btnSyncClose);
            this.grpBoxSync.Controls.Add(this.panel1);
            this.grpBoxSync.Controls.Add(this.lblException);
            this.grpBoxSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBoxSync.ForeColor = System.Drawing.Color.RoyalBlue;
            this.grpBoxSync.Location = new System.Drawing.Point(0, 0);
            this.grpBoxSync.Name = "grpBoxSync";
            this.grpBoxSync.Size = new System.Drawing.Size(846, 638);
            this.grpBoxSync.TabIndex = 7;
            this.grpBoxSync.TabStop = false;
            // 
            // btnSyncClose
            // 
            this.btnSyncClose.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnSyncClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSyncClose.Enabled = false;
            this.btnSyncClose.FlatAppearance.BorderSize = 0;
            this.btnSyncClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSyncClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSyncClose.ForeColor = System.Drawing.Color.Black;
            this.btnSyncClose.Location = new System.Drawing.Point(702, 517);
            this.btnSyncClose.Name = "btnSyncClose";
            this.btnSyncClose.Size = new System.Drawing.Size(75, 26);
            this.btnSyncClose.TabIndex = 450;
            this.btnSyncClose.Text = "Close";
            this.btnSyncClose.UseVisualStyleBackColor = false;
            this.btnSyncClose.Click += new System.EventHandler(this.btnSyncClose_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.lblMessage);
            this.panel1.Controls.Add(this.picBxCheckingUpdate);
            this.panel1.Controls.Add(this.pnlSync);
            this.panel1.Controls.Add(this.lblSyncUpdates);
            this.panel1.Location = new System.Drawing.Point(58, 155);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(719, 288);
            this.panel1.TabIndex = 449;
            // 
            // picBxCheckingUpdate
            // 
            this.picBxCheckingUpdate.Image = global::DalveLor.Properties.Resources.Update;
            this.picBxCheckingUpdate.Location = new System.Drawing.Point(327, 110);
            this.picBxCheckingUpdate.Name = "picBxCheckingUpdate";
            this.picBxCheckingUpdate.Size = new System.Drawing.Size(64, 68);
            this.picBxCheckingUpdate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBxCheckingUpdate.TabIndex = 449;
            this.picBxCheckingUpdate.TabStop = false;
            // 
            // pnlSync
            // 
            this.pnlSync.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pnlSync.Controls.Add(this.lblMsg);
            this.pnlSync.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSync.Location = new System.Drawing.Point(0, 0);
            this.pnlSync.Name = "pnlSync";
            this.pnlSync.Size = new System.Drawing.Size(719, 49);
            this.pnlSync.TabIndex = 448;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblMsg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lblMsg.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMsg.Location = new System.Drawing.Point(88, 15);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(535, 20);
            this.lblMsg.TabIndex = 0;
            this.lblMsg.Text = "Synchronizing BizClient for Domain Skilling courses, please wait...";
            // 
            // lblSyncUpdates
            // 
            this.lblSyncUpdates.AutoSize = true;
            this.lblSyncUpdates.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSyncUpdates.ForeColor = System.Drawing.Color.Black;
            this.lblSyncUpdates.Location = new System.Drawing.Point(89, 65);
            this.lblSyncUpdates.Name = "lblSyncUpdates";
            this.lblSyncUpdates.Size = new System.Drawing.Size(0, 14);
            this.lblSyncUpdates.TabIndex = 429;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(65, 110);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(37, 13);
            this.lblMessage.TabIndex = 450;
            this.lblMessage.Text = "gfhgfh";
            this.lblMessage.Visible = false;
            // 
            // FrmSYNC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 638);
            this.Controls.Add(this.grpBoxSync);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmSYNC";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SYNC";
            this.Load += new System.EventHandler(this.FrmSYNC_Load);
            this.Shown += new System.EventHandler(this.FrmSYNC_Shown);
            this.grpBoxSync.ResumeLayout(false);
            this.grpBoxSync.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBxCheckingUpdate)).EndInit();
            this.pnlSync.ResumeLayout(false);
            this.pnlSync.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
