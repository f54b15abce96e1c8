/*
 * A WinForms control that shows a 5-bit value as five check boxes, from bit 4 at the left to bit 0
 * at the right, and converts between their checked states and a uint through VALUE. The
 * constructor builds the layout, and VALUE reads and writes the boxes directly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PCIBuddy
{
    public class PanelBitField5 : UserControl
    {
        private CheckBox checkBoxBit_0;
        private Label label1;
        private CheckBox checkBoxBit_1;
        private CheckBox checkBoxBit_2;
        private CheckBox checkBoxBit_3;
        private CheckBox checkBoxBit_4;
        private Label label2;
        private IContainer components = null;

        public uint VALUE
        {
            get
            {
                uint x = 0;

                // Builds from bit 4 down, shifting left after each box, so bit 4 ends in position
                // 4. If only boxes 4 and 0 are checked, the result is 10001, which is 17.
                if (checkBoxBit_4.Checked) x |= 1;
                x <<= 1;
                if (checkBoxBit_3.Checked) x |= 1;
                x <<= 1;
                if (checkBoxBit_2.Checked) x |= 1;
                x <<= 1;
                if (checkBoxBit_1.Checked) x |= 1;
                x <<= 1;
                if (checkBoxBit_0.Checked) x |= 1;

                return x;
            }

            set
            {
                // Tests the masks 1, 2, 4, 8 and 16 in turn and ignores bits above bit 4. Setting
                // 0x25 checks boxes 0 and 2, and VALUE then reads back 5.
                uint x = 1;
                checkBoxBit_0.Checked = (value & x) == 0 ? false : true;
                x <<= 1;
                checkBoxBit_1.Checked = (value & x) == 0 ? false : true;
                x <<= 1;
                checkBoxBit_2.Checked = (value & x) == 0 ? false : true;
                x <<= 1;
                checkBoxBit_3.Checked = (value & x) == 0 ? false : true;
                x <<= 1;
                checkBoxBit_4.Checked = (value & x) == 0 ? false : true;
            }
        }

        public PanelBitField5()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the boxes 12 px apart, bit 4 at x=24 through bit 0 at x=72, between the "bit4"
        /// and "bit0" labels.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxBit_0 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxBit_1 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_2 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_3 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_4 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBoxBit_0
            // 
            this.checkBoxBit_0.AutoSize = true;
            this.checkBoxBit_0.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_0.Location = new System.Drawing.Point(72, 4);
            this.checkBoxBit_0.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_0.Name = "checkBoxBit_0";
            this.checkBoxBit_0.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_0.TabIndex = 1;
            this.checkBoxBit_0.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new System.Drawing.Point(84, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 11);
            this.label1.TabIndex = 33;
            this.label1.Text = "bit0";
            // 
            // checkBoxBit_1
            // 
            this.checkBoxBit_1.AutoSize = true;
            this.checkBoxBit_1.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_1.Location = new System.Drawing.Point(60, 4);
            this.checkBoxBit_1.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_1.Name = "checkBoxBit_1";
            this.checkBoxBit_1.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_1.TabIndex = 34;
            this.checkBoxBit_1.UseVisualStyleBackColor = true;
            // 
            // checkBoxBit_2
            // 
            this.checkBoxBit_2.AutoSize = true;
            this.checkBoxBit_2.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_2.Location = new System.Drawing.Point(48, 4);
            this.checkBoxBit_2.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_2.Name = "checkBoxBit_2";
            this.checkBoxBit_2.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_2.TabIndex = 35;
            this.checkBoxBit_2.UseVisualStyleBackColor = true;
            // 
            // checkBoxBit_3
            // 
            this.checkBoxBit_3.AutoSize = true;
            this.checkBoxBit_3.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_3.Location = new System.Drawing.Point(36, 4);
            this.checkBoxBit_3.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_3.Name = "checkBoxBit_3";
            this.checkBoxBit_3.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_3.TabIndex = 36;
            this.checkBoxBit_3.UseVisualStyleBackColor = true;
            // 
            // checkBoxBit_4
            // 
            this.checkBoxBit_4.AutoSize = true;
            this.checkBoxBit_4.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_4.Location = new System.Drawing.Point(24, 4);
            this.checkBoxBit_4.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_4.Name = "checkBoxBit_4";
            this.checkBoxBit_4.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_4.TabIndex = 37;
            this.checkBoxBit_4.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new System.Drawing.Point(3, 4);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 11);
            this.label2.TabIndex = 38;
            this.label2.Text = "bit4";
            // 
            // PanelBitField5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxBit_4);
            this.Controls.Add(this.checkBoxBit_3);
            this.Controls.Add(this.checkBoxBit_2);
            this.Controls.Add(this.checkBoxBit_1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxBit_0);
            this.Name = "PanelBitField5";
            this.Size = new System.Drawing.Size(105, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
