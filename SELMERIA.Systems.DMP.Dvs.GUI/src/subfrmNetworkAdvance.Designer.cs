namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    partial class subfrmNetworkAdvance
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(subfrmNetworkAdvance));
            this.tabIPConfig = new System.Windows.Forms.TabControl();
            this.tabDNS = new System.Windows.Forms.TabPage();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDownDns = new System.Windows.Forms.Button();
            this.btnUpDns = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.listbDns = new System.Windows.Forms.ListBox();
            this.btnRemoveDns = new System.Windows.Forms.Button();
            this.btnEditDns = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAddDns = new System.Windows.Forms.Button();
            this.tabWins = new System.Windows.Forms.TabPage();
            this.btnDownWins = new System.Windows.Forms.Button();
            this.btnUpWins = new System.Windows.Forms.Button();
            this.listbWins = new System.Windows.Forms.ListBox();
            this.btnRemoveWins = new System.Windows.Forms.Button();
            this.btnEditWins = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAddWins = new System.Windows.Forms.Button();
            this.cboAdapter = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblNote = new System.Windows.Forms.Label();
            this.tabIPConfig.SuspendLayout();
            this.tabDNS.SuspendLayout();
            this.tabWins.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabIPConfig
            // 
            this.tabIPConfig.Controls.Add(this.tabDNS);
            this.tabIPConfig.Controls.Add(this.tabWins);
            this.tabIPConfig.Location = new System.Drawing.Point(15, 41);
            this.tabIPConfig.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabIPConfig.Name = "tabIPConfig";
            this.tabIPConfig.SelectedIndex = 0;
            this.tabIPConfig.Size = new System.Drawing.Size(432, 338);
            this.tabIPConfig.TabIndex = 1;
            // 
            // tabDNS
            // 
            this.tabDNS.Controls.Add(this.btnClose);
            this.tabDNS.Controls.Add(this.btnDownDns);
            this.tabDNS.Controls.Add(this.btnUpDns);
            this.tabDNS.Controls.Add(this.btnApply);
            this.tabDNS.Controls.Add(this.listbDns);
            this.tabDNS.Controls.Add(this.btnRemoveDns);
            this.tabDNS.Controls.Add(this.btnEditDns);
            this.tabDNS.Controls.Add(this.label1);
            this.tabDNS.Controls.Add(this.btnAddDns);
            this.tabDNS.Location = new System.Drawing.Point(4, 25);
            this.tabDNS.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabDNS.Name = "tabDNS";
            this.tabDNS.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabDNS.Size = new System.Drawing.Size(424, 309);
            this.tabDNS.TabIndex = 0;
            this.tabDNS.Text = "DNS";
            this.tabDNS.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(329, 268);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 25);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDownDns
            // 
            this.btnDownDns.Enabled = false;
            this.btnDownDns.Image = ((System.Drawing.Image)(resources.GetObject("btnDownDns.Image")));
            this.btnDownDns.Location = new System.Drawing.Point(391, 161);
            this.btnDownDns.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDownDns.Name = "btnDownDns";
            this.btnDownDns.Size = new System.Drawing.Size(27, 33);
            this.btnDownDns.TabIndex = 8;
            this.btnDownDns.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDownDns.UseVisualStyleBackColor = true;
            this.btnDownDns.Click += new System.EventHandler(this.btnDownDns_Click);
            // 
            // btnUpDns
            // 
            this.btnUpDns.Image = ((System.Drawing.Image)(resources.GetObject("btnUpDns.Image")));
            this.btnUpDns.Location = new System.Drawing.Point(391, 110);
            this.btnUpDns.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnUpDns.Name = "btnUpDns";
            this.btnUpDns.Size = new System.Drawing.Size(27, 33);
            this.btnUpDns.TabIndex = 7;
            this.btnUpDns.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpDns.UseVisualStyleBackColor = true;
            this.btnUpDns.Click += new System.EventHandler(this.btnUpDns_Click);
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(263, 268);
            this.btnApply.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(60, 25);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // listbDns
            // 
            this.listbDns.FormattingEnabled = true;
            this.listbDns.ItemHeight = 16;
            this.listbDns.Location = new System.Drawing.Point(9, 56);
            this.listbDns.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listbDns.Name = "listbDns";
            this.listbDns.Size = new System.Drawing.Size(376, 196);
            this.listbDns.TabIndex = 6;
            this.listbDns.Click += new System.EventHandler(this.listbDns_Click);
            // 
            // btnRemoveDns
            // 
            this.btnRemoveDns.Location = new System.Drawing.Point(197, 268);
            this.btnRemoveDns.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnRemoveDns.Name = "btnRemoveDns";
            this.btnRemoveDns.Size = new System.Drawing.Size(60, 25);
            this.btnRemoveDns.TabIndex = 5;
            this.btnRemoveDns.Text = "Delete";
            this.btnRemoveDns.UseVisualStyleBackColor = true;
            this.btnRemoveDns.Click += new System.EventHandler(this.btnRemoveDns_Click);
            // 
            // btnEditDns
            // 
            this.btnEditDns.Location = new System.Drawing.Point(49, 268);
            this.btnEditDns.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnEditDns.Name = "btnEditDns";
            this.btnEditDns.Size = new System.Drawing.Size(60, 25);
            this.btnEditDns.TabIndex = 4;
            this.btnEditDns.Text = "Edit...";
            this.btnEditDns.UseVisualStyleBackColor = true;
            this.btnEditDns.Visible = false;
            this.btnEditDns.Click += new System.EventHandler(this.btnEditDns_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(155, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Domain Name Server List";
            // 
            // btnAddDns
            // 
            this.btnAddDns.Location = new System.Drawing.Point(131, 268);
            this.btnAddDns.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAddDns.Name = "btnAddDns";
            this.btnAddDns.Size = new System.Drawing.Size(60, 25);
            this.btnAddDns.TabIndex = 1;
            this.btnAddDns.Text = "Add...";
            this.btnAddDns.UseVisualStyleBackColor = true;
            this.btnAddDns.Click += new System.EventHandler(this.btnAddDns_Click);
            // 
            // tabWins
            // 
            this.tabWins.Controls.Add(this.btnDownWins);
            this.tabWins.Controls.Add(this.btnUpWins);
            this.tabWins.Controls.Add(this.listbWins);
            this.tabWins.Controls.Add(this.btnRemoveWins);
            this.tabWins.Controls.Add(this.btnEditWins);
            this.tabWins.Controls.Add(this.label2);
            this.tabWins.Controls.Add(this.btnAddWins);
            this.tabWins.Location = new System.Drawing.Point(4, 25);
            this.tabWins.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabWins.Name = "tabWins";
            this.tabWins.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabWins.Size = new System.Drawing.Size(424, 309);
            this.tabWins.TabIndex = 1;
            this.tabWins.Text = "WINS";
            this.tabWins.UseVisualStyleBackColor = true;
            // 
            // btnDownWins
            // 
            this.btnDownWins.Enabled = false;
            this.btnDownWins.Location = new System.Drawing.Point(341, 111);
            this.btnDownWins.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDownWins.Name = "btnDownWins";
            this.btnDownWins.Size = new System.Drawing.Size(27, 33);
            this.btnDownWins.TabIndex = 15;
            this.btnDownWins.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDownWins.UseVisualStyleBackColor = true;
            // 
            // btnUpWins
            // 
            this.btnUpWins.Location = new System.Drawing.Point(341, 57);
            this.btnUpWins.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnUpWins.Name = "btnUpWins";
            this.btnUpWins.Size = new System.Drawing.Size(27, 33);
            this.btnUpWins.TabIndex = 14;
            this.btnUpWins.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpWins.UseVisualStyleBackColor = true;
            // 
            // listbWins
            // 
            this.listbWins.FormattingEnabled = true;
            this.listbWins.ItemHeight = 16;
            this.listbWins.Location = new System.Drawing.Point(9, 57);
            this.listbWins.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listbWins.Name = "listbWins";
            this.listbWins.Size = new System.Drawing.Size(324, 116);
            this.listbWins.TabIndex = 13;
            // 
            // btnRemoveWins
            // 
            this.btnRemoveWins.Location = new System.Drawing.Point(280, 183);
            this.btnRemoveWins.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnRemoveWins.Name = "btnRemoveWins";
            this.btnRemoveWins.Size = new System.Drawing.Size(87, 31);
            this.btnRemoveWins.TabIndex = 12;
            this.btnRemoveWins.Text = "Remove";
            this.btnRemoveWins.UseVisualStyleBackColor = true;
            // 
            // btnEditWins
            // 
            this.btnEditWins.Location = new System.Drawing.Point(185, 183);
            this.btnEditWins.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnEditWins.Name = "btnEditWins";
            this.btnEditWins.Size = new System.Drawing.Size(87, 31);
            this.btnEditWins.TabIndex = 11;
            this.btnEditWins.Text = "Edit...";
            this.btnEditWins.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(7, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(205, 16);
            this.label2.TabIndex = 10;
            this.label2.Text = "WINS Address list by using order:";
            // 
            // btnAddWins
            // 
            this.btnAddWins.Location = new System.Drawing.Point(91, 183);
            this.btnAddWins.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAddWins.Name = "btnAddWins";
            this.btnAddWins.Size = new System.Drawing.Size(87, 31);
            this.btnAddWins.TabIndex = 9;
            this.btnAddWins.Text = "Add...";
            this.btnAddWins.UseVisualStyleBackColor = true;
            // 
            // cboAdapter
            // 
            this.cboAdapter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAdapter.FormattingEnabled = true;
            this.cboAdapter.Location = new System.Drawing.Point(15, 13);
            this.cboAdapter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboAdapter.Name = "cboAdapter";
            this.cboAdapter.Size = new System.Drawing.Size(359, 24);
            this.cboAdapter.Sorted = true;
            this.cboAdapter.TabIndex = 3;
            this.cboAdapter.SelectedIndexChanged += new System.EventHandler(this.cboAdapter_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(244, 443);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 31);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(289, 41);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(59, 22);
            this.lblNote.TabIndex = 5;
            this.lblNote.Text = "NOTE: ";
            this.lblNote.Visible = false;
            // 
            // subfrmNetworkAdvance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 392);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cboAdapter);
            this.Controls.Add(this.tabIPConfig);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "subfrmNetworkAdvance";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Networking - Advanced Settings";
            this.tabIPConfig.ResumeLayout(false);
            this.tabDNS.ResumeLayout(false);
            this.tabDNS.PerformLayout();
            this.tabWins.ResumeLayout(false);
            this.tabWins.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabIPConfig;
        private System.Windows.Forms.TabPage tabDNS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAddDns;
        private System.Windows.Forms.ListBox listbDns;
        private System.Windows.Forms.Button btnRemoveDns;
        private System.Windows.Forms.Button btnUpDns;
        private System.Windows.Forms.Button btnDownDns;
        private System.Windows.Forms.TabPage tabWins;
        private System.Windows.Forms.Button btnDownWins;
        private System.Windows.Forms.Button btnUpWins;
        private System.Windows.Forms.ListBox listbWins;
        private System.Windows.Forms.Button btnRemoveWins;
        private System.Windows.Forms.Button btnEditWins;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAddWins;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.ComboBox cboAdapter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnEditDns;
    }
}
