/*
 * Presents a 32-bit unsigned value as a row of 32 check boxes, one per bit, with bit 31 at the
 * left and bit 0 at the right, inside a bordered UserControl. The VALUE property is the only link
 * between an integer and the boxes. Its getter packs the current Checked states into a UInt32, and
 * its setter unpacks a UInt32 back into them. Every box's CheckStateChanged handler raises the
 * parameterless callbackEvent, so a subscribed host learns that some bit changed and then reads
 * VALUE to get the whole word. Setting VALUE from code goes through the same handlers, so
 * subscribers also hear about programmatic changes, once per box whose state actually flips.
 */
using System;
using System.Windows.Forms;
namespace PCIBuddy
{
    public class PanelCh32 : UserControl
    {
        /// <summary>
        /// Column headings built in InitializeComponent. Each pair stacks two digits vertically
        /// (top row at y 9, bottom row at y 21) above a box. Reading down, they give 31 over bit
        /// 31, 24 over bit 24 and 16 over bit 16, and the single 8 and 0 sit over bits 8 and 0.
        /// </summary>
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// One box per bit, named by bit index. InitializeComponent places them 12 pixels apart,
        /// from x 5 for bit 31 to x 377 for bit 0, and wires each box's CheckStateChanged to its
        /// own handler below. VALUE refers to each field by name to give it its weight, so swapping
        /// fields changes the packed value.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxBit_31;
        private System.Windows.Forms.CheckBox checkBoxBit_30;
        private System.Windows.Forms.CheckBox checkBoxBit_29;
        private System.Windows.Forms.CheckBox checkBoxBit_28;
        private System.Windows.Forms.CheckBox checkBoxBit_27;
        private System.Windows.Forms.CheckBox checkBoxBit_26;
        private System.Windows.Forms.CheckBox checkBoxBit_25;
        private System.Windows.Forms.CheckBox checkBoxBit_24;
        private System.Windows.Forms.CheckBox checkBoxBit_23;
        private System.Windows.Forms.CheckBox checkBoxBit_22;
        private System.Windows.Forms.CheckBox checkBoxBit_21;
        private System.Windows.Forms.CheckBox checkBoxBit_20;
        private System.Windows.Forms.CheckBox checkBoxBit_19;
        private System.Windows.Forms.CheckBox checkBoxBit_18;
        private System.Windows.Forms.CheckBox checkBoxBit_17;
        private System.Windows.Forms.CheckBox checkBoxBit_16;
        private System.Windows.Forms.CheckBox checkBoxBit_15;
        private System.Windows.Forms.CheckBox checkBoxBit_14;
        private System.Windows.Forms.CheckBox checkBoxBit_13;
        private System.Windows.Forms.CheckBox checkBoxBit_12;
        private System.Windows.Forms.CheckBox checkBoxBit_11;
        private System.Windows.Forms.CheckBox checkBoxBit_10;
        private System.Windows.Forms.CheckBox checkBoxBit_9;
        private System.Windows.Forms.CheckBox checkBoxBit_8;
        private System.Windows.Forms.CheckBox checkBoxBit_7;
        private System.Windows.Forms.CheckBox checkBoxBit_6;
        private System.Windows.Forms.CheckBox checkBoxBit_5;
        private System.Windows.Forms.CheckBox checkBoxBit_4;
        private System.Windows.Forms.CheckBox checkBoxBit_3;
        private System.Windows.Forms.CheckBox checkBoxBit_2;
        private System.Windows.Forms.CheckBox checkBoxBit_1;
        private System.Windows.Forms.CheckBox checkBoxBit_0;
        /// <summary>
        /// Raised with no arguments after any single box changes state, whether by a click or by
        /// the VALUE setter. It carries no bit index or value, so subscribers must read VALUE
        /// themselves. It stays null until something subscribes, which each handler tests before
        /// invoking.
        /// </summary>
        public event DelegateMessagePanelCh32 callbackEvent = null;
        /// <summary>
        /// Container for designer components, disposed in Dispose. InitializeComponent as shown
        /// never assigns it, so it stays null and that dispose step is skipped.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Packs and unpacks the 32 box states. Both accessors use the checkbox fields directly, so
        /// they work only after the constructor has run InitializeComponent. Like any other
        /// WinForms control access, they belong on the UI thread.
        /// </summary>
        public UInt32 VALUE
        {
            get
            {
                // Built most significant bit first. Each step shifts what is already there left by
                // one and ORs the next box into bit 0. After the 31 shifts, checkBoxBit_31 ends at
                // bit 31 and checkBoxBit_0 stays at bit 0.
                UInt32 temp = 0;

                // Worked example: with only bits 31 and 0 checked, temp becomes 1 here and is
                // shifted 31 times to 0x80000000, and the last OR gives 0x80000001. With nothing
                // checked, the result is 0.
                if (checkBoxBit_31.Checked)
                    temp |= 0x1;
                // The shift sits between boxes, not after them. A shift after checkBoxBit_0 would
                // move every bit up one place and drop bit 31.
                temp <<= 1;
                if (checkBoxBit_30.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_29.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_28.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_27.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_26.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_25.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_24.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_23.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_22.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_21.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_20.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_19.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_18.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_17.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_16.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_15.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_14.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_13.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_12.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_11.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_10.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_9.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_8.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_7.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_6.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_5.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_4.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_3.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_2.Checked)
                    temp |= 0x1;
                temp <<= 1;
                if (checkBoxBit_1.Checked)
                    temp |= 0x1;
                temp <<= 1;
                // The lowest bit is ORed with no shift after it, which keeps the total at 31
                // shifts for 32 boxes.
                if (checkBoxBit_0.Checked)
                    temp |= 0x1;

                // Computed afresh on each read with nothing cached, so it reflects the boxes as
                // they are at that moment.
                return temp;
            }

            set
            {
                // Unpacks least significant bit first. A one-bit mask starts at 0x1 and moves up
                // one place per box, so it is 0x1 for checkBoxBit_0, 0x2 for checkBoxBit_1 and
                // 0x80000000 for checkBoxBit_31.
                UInt32 temp = 0x1;

                // Each assignment that changes a box raises its CheckStateChanged handler, and so
                // callbackEvent, before the next bit is written. Setting 0x3 on an all-clear panel
                // notifies twice, and setting the same value again notifies zero times. A
                // subscriber that reads VALUE during these calls sees the new low bits combined
                // with the old high bits, because the higher boxes are not yet updated.
                checkBoxBit_0.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_1.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_2.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_3.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_4.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_5.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_6.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_7.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_8.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_9.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_10.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_11.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_12.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_13.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_14.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_15.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_16.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_17.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_18.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_19.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_20.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_21.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_22.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_23.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_24.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_25.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_26.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_27.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_28.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_29.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                checkBoxBit_30.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
                // Bit 31 is the last box written, so the panel matches the new value only once
                // this line has run.
                checkBoxBit_31.Checked = (value & temp) != 0 ? true : false;
                temp <<= 1;
            }
        }

        /// <summary>
        /// InitializeComponent creates and positions every box and label and attaches the handlers.
        /// VALUE dereferences those fields, so it must not be used before this call completes. No
        /// Checked state is set there, so construction raises no callbackEvent.
        /// </summary>
        public PanelCh32()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All 32 handlers share this body and ignore sender, so a subscriber cannot tell which bit
        /// changed. The null test skips the call when no one has subscribed.
        /// </summary>
        private void checkBoxBit_0_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_1_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_2_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_3_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_4_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_5_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_6_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_7_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_8_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_9_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_10_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_11_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_12_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_13_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_14_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_15_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_16_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_17_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_18_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_19_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_20_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_21_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_22_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_23_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_24_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_25_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_26_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_27_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_28_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_29_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        private void checkBoxBit_30_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }
        /// <summary>
        /// Handler for bit 31. Like the others, it fires on each change in either direction,
        /// whether the box is checked or cleared.
        /// </summary>
        private void checkBoxBit_31_CheckStateChanged(object sender, EventArgs e)
        {
            if (callbackEvent != null)
                callbackEvent();
        }

        /// <summary>
        /// Disposes components only when disposing is true, that is, from an explicit Dispose
        /// rather than a finalizer. The base UserControl then disposes the child boxes and labels
        /// held in its Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            // Runs on both paths so the base control can release its own resources and children.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxBit_31 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_30 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_29 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_28 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_27 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_26 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_25 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_24 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_23 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_22 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_21 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_20 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_19 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_18 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_17 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_16 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_15 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_14 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_13 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_12 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_11 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_10 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_9 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_8 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_7 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_6 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_5 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_4 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_3 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_2 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_1 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_0 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(5, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(11, 12);
            this.label12.TabIndex = 84;
            this.label12.Text = "3";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(5, 21);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(11, 12);
            this.label13.TabIndex = 83;
            this.label13.Text = "1";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(90, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(11, 12);
            this.label10.TabIndex = 82;
            this.label10.Text = "2";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(90, 21);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(11, 12);
            this.label11.TabIndex = 81;
            this.label11.Text = "4";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(186, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 80;
            this.label6.Text = "1";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(186, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 12);
            this.label7.TabIndex = 79;
            this.label7.Text = "6";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(282, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 78;
            this.label3.Text = "8";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(378, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 77;
            this.label1.Text = "0";
            // 
            // checkBoxBit_31
            // 
            this.checkBoxBit_31.AutoSize = true;
            this.checkBoxBit_31.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_31.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_31.Location = new System.Drawing.Point(5, 36);
            this.checkBoxBit_31.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_31.Name = "checkBoxBit_31";
            this.checkBoxBit_31.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_31.TabIndex = 76;
            this.checkBoxBit_31.UseVisualStyleBackColor = true;
            this.checkBoxBit_31.CheckStateChanged += new System.EventHandler(this.checkBoxBit_31_CheckStateChanged);
            // 
            // checkBoxBit_30
            // 
            this.checkBoxBit_30.AutoSize = true;
            this.checkBoxBit_30.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_30.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_30.Location = new System.Drawing.Point(17, 36);
            this.checkBoxBit_30.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_30.Name = "checkBoxBit_30";
            this.checkBoxBit_30.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_30.TabIndex = 75;
            this.checkBoxBit_30.UseVisualStyleBackColor = true;
            this.checkBoxBit_30.CheckStateChanged += new System.EventHandler(this.checkBoxBit_30_CheckStateChanged);
            // 
            // checkBoxBit_29
            // 
            this.checkBoxBit_29.AutoSize = true;
            this.checkBoxBit_29.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_29.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_29.Location = new System.Drawing.Point(29, 36);
            this.checkBoxBit_29.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_29.Name = "checkBoxBit_29";
            this.checkBoxBit_29.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_29.TabIndex = 74;
            this.checkBoxBit_29.UseVisualStyleBackColor = true;
            this.checkBoxBit_29.CheckStateChanged += new System.EventHandler(this.checkBoxBit_29_CheckStateChanged);
            // 
            // checkBoxBit_28
            // 
            this.checkBoxBit_28.AutoSize = true;
            this.checkBoxBit_28.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_28.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_28.Location = new System.Drawing.Point(41, 36);
            this.checkBoxBit_28.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_28.Name = "checkBoxBit_28";
            this.checkBoxBit_28.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_28.TabIndex = 73;
            this.checkBoxBit_28.UseVisualStyleBackColor = true;
            this.checkBoxBit_28.CheckStateChanged += new System.EventHandler(this.checkBoxBit_28_CheckStateChanged);
            // 
            // checkBoxBit_27
            // 
            this.checkBoxBit_27.AutoSize = true;
            this.checkBoxBit_27.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_27.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_27.Location = new System.Drawing.Point(53, 36);
            this.checkBoxBit_27.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_27.Name = "checkBoxBit_27";
            this.checkBoxBit_27.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_27.TabIndex = 72;
            this.checkBoxBit_27.UseVisualStyleBackColor = true;
            this.checkBoxBit_27.CheckStateChanged += new System.EventHandler(this.checkBoxBit_27_CheckStateChanged);
            // 
            // checkBoxBit_26
            // 
            this.checkBoxBit_26.AutoSize = true;
            this.checkBoxBit_26.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_26.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_26.Location = new System.Drawing.Point(65, 36);
            this.checkBoxBit_26.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_26.Name = "checkBoxBit_26";
            this.checkBoxBit_26.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_26.TabIndex = 71;
            this.checkBoxBit_26.UseVisualStyleBackColor = true;
            this.checkBoxBit_26.CheckStateChanged += new System.EventHandler(this.checkBoxBit_26_CheckStateChanged);
            // 
            // checkBoxBit_25
            // 
            this.checkBoxBit_25.AutoSize = true;
            this.checkBoxBit_25.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_25.Location = new System.Drawing.Point(77, 36);
            this.checkBoxBit_25.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_25.Name = "checkBoxBit_25";
            this.checkBoxBit_25.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_25.TabIndex = 70;
            this.checkBoxBit_25.UseVisualStyleBackColor = true;
            this.checkBoxBit_25.CheckStateChanged += new System.EventHandler(this.checkBoxBit_25_CheckStateChanged);
            // 
            // checkBoxBit_24
            // 
            this.checkBoxBit_24.AutoSize = true;
            this.checkBoxBit_24.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_24.Location = new System.Drawing.Point(89, 36);
            this.checkBoxBit_24.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_24.Name = "checkBoxBit_24";
            this.checkBoxBit_24.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_24.TabIndex = 69;
            this.checkBoxBit_24.UseVisualStyleBackColor = true;
            this.checkBoxBit_24.CheckStateChanged += new System.EventHandler(this.checkBoxBit_24_CheckStateChanged);
            // 
            // checkBoxBit_23
            // 
            this.checkBoxBit_23.AutoSize = true;
            this.checkBoxBit_23.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_23.Location = new System.Drawing.Point(101, 36);
            this.checkBoxBit_23.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_23.Name = "checkBoxBit_23";
            this.checkBoxBit_23.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_23.TabIndex = 68;
            this.checkBoxBit_23.UseVisualStyleBackColor = true;
            this.checkBoxBit_23.CheckStateChanged += new System.EventHandler(this.checkBoxBit_23_CheckStateChanged);
            // 
            // checkBoxBit_22
            // 
            this.checkBoxBit_22.AutoSize = true;
            this.checkBoxBit_22.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_22.Location = new System.Drawing.Point(113, 36);
            this.checkBoxBit_22.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_22.Name = "checkBoxBit_22";
            this.checkBoxBit_22.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_22.TabIndex = 67;
            this.checkBoxBit_22.UseVisualStyleBackColor = true;
            this.checkBoxBit_22.CheckStateChanged += new System.EventHandler(this.checkBoxBit_22_CheckStateChanged);
            // 
            // checkBoxBit_21
            // 
            this.checkBoxBit_21.AutoSize = true;
            this.checkBoxBit_21.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_21.Location = new System.Drawing.Point(125, 36);
            this.checkBoxBit_21.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_21.Name = "checkBoxBit_21";
            this.checkBoxBit_21.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_21.TabIndex = 66;
            this.checkBoxBit_21.UseVisualStyleBackColor = true;
            this.checkBoxBit_21.CheckStateChanged += new System.EventHandler(this.checkBoxBit_21_CheckStateChanged);
            // 
            // checkBoxBit_20
            // 
            this.checkBoxBit_20.AutoSize = true;
            this.checkBoxBit_20.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_20.Location = new System.Drawing.Point(137, 36);
            this.checkBoxBit_20.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_20.Name = "checkBoxBit_20";
            this.checkBoxBit_20.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_20.TabIndex = 65;
            this.checkBoxBit_20.UseVisualStyleBackColor = true;
            this.checkBoxBit_20.CheckStateChanged += new System.EventHandler(this.checkBoxBit_20_CheckStateChanged);
            // 
            // checkBoxBit_19
            // 
            this.checkBoxBit_19.AutoSize = true;
            this.checkBoxBit_19.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_19.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_19.Location = new System.Drawing.Point(149, 36);
            this.checkBoxBit_19.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_19.Name = "checkBoxBit_19";
            this.checkBoxBit_19.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_19.TabIndex = 64;
            this.checkBoxBit_19.UseVisualStyleBackColor = true;
            this.checkBoxBit_19.CheckStateChanged += new System.EventHandler(this.checkBoxBit_19_CheckStateChanged);
            // 
            // checkBoxBit_18
            // 
            this.checkBoxBit_18.AutoSize = true;
            this.checkBoxBit_18.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_18.Location = new System.Drawing.Point(161, 36);
            this.checkBoxBit_18.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_18.Name = "checkBoxBit_18";
            this.checkBoxBit_18.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_18.TabIndex = 63;
            this.checkBoxBit_18.UseVisualStyleBackColor = true;
            this.checkBoxBit_18.CheckStateChanged += new System.EventHandler(this.checkBoxBit_18_CheckStateChanged);
            // 
            // checkBoxBit_17
            // 
            this.checkBoxBit_17.AutoSize = true;
            this.checkBoxBit_17.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_17.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_17.Location = new System.Drawing.Point(173, 36);
            this.checkBoxBit_17.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_17.Name = "checkBoxBit_17";
            this.checkBoxBit_17.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_17.TabIndex = 62;
            this.checkBoxBit_17.UseVisualStyleBackColor = true;
            this.checkBoxBit_17.CheckStateChanged += new System.EventHandler(this.checkBoxBit_17_CheckStateChanged);
            // 
            // checkBoxBit_16
            // 
            this.checkBoxBit_16.AutoSize = true;
            this.checkBoxBit_16.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_16.Location = new System.Drawing.Point(185, 36);
            this.checkBoxBit_16.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_16.Name = "checkBoxBit_16";
            this.checkBoxBit_16.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_16.TabIndex = 61;
            this.checkBoxBit_16.UseVisualStyleBackColor = true;
            this.checkBoxBit_16.CheckStateChanged += new System.EventHandler(this.checkBoxBit_16_CheckStateChanged);
            // 
            // checkBoxBit_15
            // 
            this.checkBoxBit_15.AutoSize = true;
            this.checkBoxBit_15.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_15.Location = new System.Drawing.Point(197, 36);
            this.checkBoxBit_15.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_15.Name = "checkBoxBit_15";
            this.checkBoxBit_15.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_15.TabIndex = 60;
            this.checkBoxBit_15.UseVisualStyleBackColor = true;
            this.checkBoxBit_15.CheckStateChanged += new System.EventHandler(this.checkBoxBit_15_CheckStateChanged);
            // 
            // checkBoxBit_14
            // 
            this.checkBoxBit_14.AutoSize = true;
            this.checkBoxBit_14.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_14.Location = new System.Drawing.Point(209, 36);
            this.checkBoxBit_14.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_14.Name = "checkBoxBit_14";
            this.checkBoxBit_14.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_14.TabIndex = 59;
            this.checkBoxBit_14.UseVisualStyleBackColor = true;
            this.checkBoxBit_14.CheckStateChanged += new System.EventHandler(this.checkBoxBit_14_CheckStateChanged);
            // 
            // checkBoxBit_13
            // 
            this.checkBoxBit_13.AutoSize = true;
            this.checkBoxBit_13.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_13.Location = new System.Drawing.Point(221, 36);
            this.checkBoxBit_13.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_13.Name = "checkBoxBit_13";
            this.checkBoxBit_13.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_13.TabIndex = 58;
            this.checkBoxBit_13.UseVisualStyleBackColor = true;
            this.checkBoxBit_13.CheckStateChanged += new System.EventHandler(this.checkBoxBit_13_CheckStateChanged);
            // 
            // checkBoxBit_12
            // 
            this.checkBoxBit_12.AutoSize = true;
            this.checkBoxBit_12.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_12.Location = new System.Drawing.Point(233, 36);
            this.checkBoxBit_12.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_12.Name = "checkBoxBit_12";
            this.checkBoxBit_12.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_12.TabIndex = 57;
            this.checkBoxBit_12.UseVisualStyleBackColor = true;
            this.checkBoxBit_12.CheckStateChanged += new System.EventHandler(this.checkBoxBit_12_CheckStateChanged);
            // 
            // checkBoxBit_11
            // 
            this.checkBoxBit_11.AutoSize = true;
            this.checkBoxBit_11.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_11.Location = new System.Drawing.Point(245, 36);
            this.checkBoxBit_11.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_11.Name = "checkBoxBit_11";
            this.checkBoxBit_11.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_11.TabIndex = 56;
            this.checkBoxBit_11.UseVisualStyleBackColor = true;
            this.checkBoxBit_11.CheckStateChanged += new System.EventHandler(this.checkBoxBit_11_CheckStateChanged);
            // 
            // checkBoxBit_10
            // 
            this.checkBoxBit_10.AutoSize = true;
            this.checkBoxBit_10.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_10.Location = new System.Drawing.Point(257, 36);
            this.checkBoxBit_10.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_10.Name = "checkBoxBit_10";
            this.checkBoxBit_10.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_10.TabIndex = 55;
            this.checkBoxBit_10.UseVisualStyleBackColor = true;
            this.checkBoxBit_10.CheckStateChanged += new System.EventHandler(this.checkBoxBit_10_CheckStateChanged);
            // 
            // checkBoxBit_9
            // 
            this.checkBoxBit_9.AutoSize = true;
            this.checkBoxBit_9.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_9.Location = new System.Drawing.Point(269, 36);
            this.checkBoxBit_9.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_9.Name = "checkBoxBit_9";
            this.checkBoxBit_9.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_9.TabIndex = 54;
            this.checkBoxBit_9.UseVisualStyleBackColor = true;
            this.checkBoxBit_9.CheckStateChanged += new System.EventHandler(this.checkBoxBit_9_CheckStateChanged);
            // 
            // checkBoxBit_8
            // 
            this.checkBoxBit_8.AutoSize = true;
            this.checkBoxBit_8.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_8.Location = new System.Drawing.Point(281, 36);
            this.checkBoxBit_8.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_8.Name = "checkBoxBit_8";
            this.checkBoxBit_8.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_8.TabIndex = 53;
            this.checkBoxBit_8.UseVisualStyleBackColor = true;
            this.checkBoxBit_8.CheckStateChanged += new System.EventHandler(this.checkBoxBit_8_CheckStateChanged);
            // 
            // checkBoxBit_7
            // 
            this.checkBoxBit_7.AutoSize = true;
            this.checkBoxBit_7.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_7.Location = new System.Drawing.Point(293, 36);
            this.checkBoxBit_7.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_7.Name = "checkBoxBit_7";
            this.checkBoxBit_7.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_7.TabIndex = 52;
            this.checkBoxBit_7.UseVisualStyleBackColor = true;
            this.checkBoxBit_7.CheckStateChanged += new System.EventHandler(this.checkBoxBit_7_CheckStateChanged);
            // 
            // checkBoxBit_6
            // 
            this.checkBoxBit_6.AutoSize = true;
            this.checkBoxBit_6.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_6.Location = new System.Drawing.Point(305, 36);
            this.checkBoxBit_6.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_6.Name = "checkBoxBit_6";
            this.checkBoxBit_6.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_6.TabIndex = 51;
            this.checkBoxBit_6.UseVisualStyleBackColor = true;
            this.checkBoxBit_6.CheckStateChanged += new System.EventHandler(this.checkBoxBit_6_CheckStateChanged);
            // 
            // checkBoxBit_5
            // 
            this.checkBoxBit_5.AutoSize = true;
            this.checkBoxBit_5.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_5.Location = new System.Drawing.Point(317, 36);
            this.checkBoxBit_5.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_5.Name = "checkBoxBit_5";
            this.checkBoxBit_5.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_5.TabIndex = 50;
            this.checkBoxBit_5.UseVisualStyleBackColor = true;
            this.checkBoxBit_5.CheckStateChanged += new System.EventHandler(this.checkBoxBit_5_CheckStateChanged);
            // 
            // checkBoxBit_4
            // 
            this.checkBoxBit_4.AutoSize = true;
            this.checkBoxBit_4.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_4.Location = new System.Drawing.Point(329, 36);
            this.checkBoxBit_4.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_4.Name = "checkBoxBit_4";
            this.checkBoxBit_4.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_4.TabIndex = 49;
            this.checkBoxBit_4.UseVisualStyleBackColor = true;
            this.checkBoxBit_4.CheckStateChanged += new System.EventHandler(this.checkBoxBit_4_CheckStateChanged);
            // 
            // checkBoxBit_3
            // 
            this.checkBoxBit_3.AutoSize = true;
            this.checkBoxBit_3.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_3.Location = new System.Drawing.Point(341, 36);
            this.checkBoxBit_3.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_3.Name = "checkBoxBit_3";
            this.checkBoxBit_3.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_3.TabIndex = 48;
            this.checkBoxBit_3.UseVisualStyleBackColor = true;
            this.checkBoxBit_3.CheckStateChanged += new System.EventHandler(this.checkBoxBit_3_CheckStateChanged);
            // 
            // checkBoxBit_2
            // 
            this.checkBoxBit_2.AutoSize = true;
            this.checkBoxBit_2.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_2.Location = new System.Drawing.Point(353, 36);
            this.checkBoxBit_2.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_2.Name = "checkBoxBit_2";
            this.checkBoxBit_2.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_2.TabIndex = 47;
            this.checkBoxBit_2.UseVisualStyleBackColor = true;
            this.checkBoxBit_2.CheckStateChanged += new System.EventHandler(this.checkBoxBit_2_CheckStateChanged);
            // 
            // checkBoxBit_1
            // 
            this.checkBoxBit_1.AutoSize = true;
            this.checkBoxBit_1.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_1.Location = new System.Drawing.Point(365, 36);
            this.checkBoxBit_1.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_1.Name = "checkBoxBit_1";
            this.checkBoxBit_1.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_1.TabIndex = 46;
            this.checkBoxBit_1.UseVisualStyleBackColor = true;
            this.checkBoxBit_1.CheckStateChanged += new System.EventHandler(this.checkBoxBit_1_CheckStateChanged);
            // 
            // checkBoxBit_0
            // 
            this.checkBoxBit_0.AutoSize = true;
            this.checkBoxBit_0.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_0.Location = new System.Drawing.Point(377, 36);
            this.checkBoxBit_0.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_0.Name = "checkBoxBit_0";
            this.checkBoxBit_0.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_0.TabIndex = 45;
            this.checkBoxBit_0.UseVisualStyleBackColor = true;
            this.checkBoxBit_0.CheckStateChanged += new System.EventHandler(this.checkBoxBit_0_CheckStateChanged);
            // 
            // PanelCh32
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxBit_31);
            this.Controls.Add(this.checkBoxBit_30);
            this.Controls.Add(this.checkBoxBit_29);
            this.Controls.Add(this.checkBoxBit_28);
            this.Controls.Add(this.checkBoxBit_27);
            this.Controls.Add(this.checkBoxBit_26);
            this.Controls.Add(this.checkBoxBit_25);
            this.Controls.Add(this.checkBoxBit_24);
            this.Controls.Add(this.checkBoxBit_23);
            this.Controls.Add(this.checkBoxBit_22);
            this.Controls.Add(this.checkBoxBit_21);
            this.Controls.Add(this.checkBoxBit_20);
            this.Controls.Add(this.checkBoxBit_19);
            this.Controls.Add(this.checkBoxBit_18);
            this.Controls.Add(this.checkBoxBit_17);
            this.Controls.Add(this.checkBoxBit_16);
            this.Controls.Add(this.checkBoxBit_15);
            this.Controls.Add(this.checkBoxBit_14);
            this.Controls.Add(this.checkBoxBit_13);
            this.Controls.Add(this.checkBoxBit_12);
            this.Controls.Add(this.checkBoxBit_11);
            this.Controls.Add(this.checkBoxBit_10);
            this.Controls.Add(this.checkBoxBit_9);
            this.Controls.Add(this.checkBoxBit_8);
            this.Controls.Add(this.checkBoxBit_7);
            this.Controls.Add(this.checkBoxBit_6);
            this.Controls.Add(this.checkBoxBit_5);
            this.Controls.Add(this.checkBoxBit_4);
            this.Controls.Add(this.checkBoxBit_3);
            this.Controls.Add(this.checkBoxBit_2);
            this.Controls.Add(this.checkBoxBit_1);
            this.Controls.Add(this.checkBoxBit_0);
            this.Name = "PanelCh32";
            this.Size = new System.Drawing.Size(392, 54);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
