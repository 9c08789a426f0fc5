namespace MIROLIX.Device.Rfid
{
    partial class frmRfidEmulator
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlReaders = new System.Windows.Forms.Panel();
            this.lstReaders = new System.Windows.Forms.ListBox();
            this.lblReaders = new System.Windows.Forms.Label();
            this.pnlTags = new System.Windows.Forms.Panel();
            this.lstTags = new System.Windows.Forms.ListBox();
            this.pnlTagEdit = new System.Windows.Forms.Panel();
            this.btnRemoveTag = new System.Windows.Forms.Button();
            this.btnAddTag = new System.Windows.Forms.Button();
            this.txtTagId = new System.Windows.Forms.TextBox();
            this.lblTags = new System.Windows.Forms.Label();
            this.pnlReaders.SuspendLayout();
            this.pnlTags.SuspendLayout();
            this.pnlTagEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlReaders
            // 
            this.pnlReaders.Controls.Add(this.lstReaders);
            this.pnlReaders.Controls.Add(this.lblReaders);
            this.pnlReaders.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlReaders.Location = new System.Drawing.Point(10, 10);
            this.pnlReaders.Name = "pnlReaders";
            this.pnlReaders.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.pnlReaders.Size = new System.Drawing.Size(210, 342);
            this.pnlReaders.TabIndex = 0;
            // 
            // lstReaders
            // 
            this.lstReaders.DisplayMember = "Name";
            this.lstReaders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstReaders.IntegralHeight = false;
            this.lstReaders.Location = new System.Drawing.Point(0, 20);
            this.lstReaders.Name = "lstReaders";
            this.lstReaders.Size = new System.Drawing.Size(200, 322);
            this.lstReaders.TabIndex = 1;
            this.lstReaders.SelectedIndexChanged += new System.EventHandler(this.lstReaders_SelectedIndexChanged);
            // 
            // lblReaders
            // 
            this.lblReaders.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblReaders.Location = new System.Drawing.Point(0, 0);
            this.lblReaders.Name = "lblReaders";
            this.lblReaders.Size = new System.Drawing.Size(200, 20);
            this.lblReaders.TabIndex = 0;
            this.lblReaders.Text = "Emulated readers";
            // 
            // pnlTags
            // 
            this.pnlTags.Controls.Add(this.lstTags);
            this.pnlTags.Controls.Add(this.pnlTagEdit);
            this.pnlTags.Controls.Add(this.lblTags);
            this.pnlTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTags.Location = new System.Drawing.Point(220, 10);
            this.pnlTags.Name = "pnlTags";
            this.pnlTags.Size = new System.Drawing.Size(354, 342);
            this.pnlTags.TabIndex = 1;
            // 
            // lstTags
            // 
            this.lstTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTags.IntegralHeight = false;
            this.lstTags.Location = new System.Drawing.Point(0, 20);
            this.lstTags.Name = "lstTags";
            this.lstTags.Size = new System.Drawing.Size(354, 290);
            this.lstTags.TabIndex = 1;
            // 
            // pnlTagEdit
            // 
            this.pnlTagEdit.Controls.Add(this.btnRemoveTag);
            this.pnlTagEdit.Controls.Add(this.btnAddTag);
            this.pnlTagEdit.Controls.Add(this.txtTagId);
            this.pnlTagEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTagEdit.Location = new System.Drawing.Point(0, 310);
            this.pnlTagEdit.Name = "pnlTagEdit";
            this.pnlTagEdit.Size = new System.Drawing.Size(354, 32);
            this.pnlTagEdit.TabIndex = 2;
            // 
            // btnRemoveTag
            // 
            this.btnRemoveTag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveTag.Location = new System.Drawing.Point(279, 6);
            this.btnRemoveTag.Name = "btnRemoveTag";
            this.btnRemoveTag.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveTag.TabIndex = 2;
            this.btnRemoveTag.Text = "Remove";
            this.btnRemoveTag.UseVisualStyleBackColor = true;
            this.btnRemoveTag.Click += new System.EventHandler(this.btnRemoveTag_Click);
            // 
            // btnAddTag
            // 
            this.btnAddTag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddTag.Location = new System.Drawing.Point(198, 6);
            this.btnAddTag.Name = "btnAddTag";
            this.btnAddTag.Size = new System.Drawing.Size(75, 23);
            this.btnAddTag.TabIndex = 1;
            this.btnAddTag.Text = "Add";
            this.btnAddTag.UseVisualStyleBackColor = true;
            this.btnAddTag.Click += new System.EventHandler(this.btnAddTag_Click);
            // 
            // txtTagId
            // 
            this.txtTagId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTagId.Location = new System.Drawing.Point(0, 8);
            this.txtTagId.Name = "txtTagId";
            this.txtTagId.Size = new System.Drawing.Size(192, 20);
            this.txtTagId.TabIndex = 0;
            // 
            // lblTags
            // 
            this.lblTags.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTags.Location = new System.Drawing.Point(0, 0);
            this.lblTags.Name = "lblTags";
            this.lblTags.Size = new System.Drawing.Size(354, 20);
            this.lblTags.TabIndex = 0;
            this.lblTags.Text = "Tags in range";
            // 
            // frmRfidEmulator
            // 
            this.AcceptButton = this.btnAddTag;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.pnlTags);
            this.Controls.Add(this.pnlReaders);
            this.Name = "frmRfidEmulator";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.Text = "Virtual Site Survey";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmRfidEmulator_FormClosed);
            this.pnlReaders.ResumeLayout(false);
            this.pnlTags.ResumeLayout(false);
            this.pnlTagEdit.ResumeLayout(false);
            this.pnlTagEdit.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlReaders;
        private System.Windows.Forms.ListBox lstReaders;
        private System.Windows.Forms.Label lblReaders;
        private System.Windows.Forms.Panel pnlTags;
        private System.Windows.Forms.ListBox lstTags;
        private System.Windows.Forms.Panel pnlTagEdit;
        private System.Windows.Forms.Button btnRemoveTag;
        private System.Windows.Forms.Button btnAddTag;
        private System.Windows.Forms.TextBox txtTagId;
        private System.Windows.Forms.Label lblTags;
    }
}
