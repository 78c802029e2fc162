namespace SELMERIA.Systems.DMP.GUI.Util
{
    partial class FrmShell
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmShell));
            this.pnlShell = new System.Windows.Forms.Panel();
            this.rtxtShell = new System.Windows.Forms.RichTextBox();
            this.pnlShell.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlShell
            // 
            this.pnlShell.Controls.Add(this.rtxtShell);
            this.pnlShell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlShell.Location = new System.Drawing.Point(0, 0);
            this.pnlShell.Name = "pnlShell";
            this.pnlShell.Size = new System.Drawing.Size(492, 416);
            this.pnlShell.TabIndex = 0;
            // 
            // rtxtShell
            // 
            this.rtxtShell.AutoWordSelection = true;
            this.rtxtShell.BackColor = System.Drawing.Color.Black;
            this.rtxtShell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtxtShell.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxtShell.ForeColor = System.Drawing.Color.White;
            this.rtxtShell.Location = new System.Drawing.Point(0, 0);
            this.rtxtShell.Name = "rtxtShell";
            this.rtxtShell.Size = new System.Drawing.Size(492, 416);
            this.rtxtShell.TabIndex = 0;
            this.rtxtShell.Text = "";
            this.rtxtShell.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtxtShell_KeyDown);
            this.rtxtShell.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtxtShell_KeyPress);
            // 
            // FrmShell
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 416);
            this.Controls.Add(this.pnlShell);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmShell";
            this.Text = "Command Prompt";
            this.Shown += new System.EventHandler(this.FrmShell_Shown);
            this.pnlShell.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlShell;
        private System.Windows.Forms.RichTextBox rtxtShell;
    }
}
