using System.Windows.Forms;

namespace PCIBuddy
{
    partial class BitField32 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        private PanelBitField32 panelBitField32;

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
            this.panelBitField32 = new PanelBitField32();
            this.SuspendLayout();
            // panelBitField32
            this.panelBitField32.BorderStyle = BorderStyle.FixedSingle;
            this.panelBitField32.Location = new System.Drawing.Point(0, 0);
            this.panelBitField32.Name = "panelBitField32";
            this.panelBitField32.Size = new System.Drawing.Size(394, 56);
            this.panelBitField32.TabIndex = 0;
            this.panelBitField32.VALUE = 0U;
            // BitField32
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 56);
            this.Controls.Add(this.panelBitField32);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BitField32";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BitField32";
            this.ResumeLayout(false);
        }
    }
}
