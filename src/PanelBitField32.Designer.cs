namespace PCIBuddy
{
    partial class PanelBitField32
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxBit_0 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_1 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_3 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_2 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_7 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_6 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_5 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_4 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_15 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_14 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_13 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_12 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_11 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_10 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_9 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit_8 = new System.Windows.Forms.CheckBox();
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
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBoxBit_0
            // 
            this.checkBoxBit_0.AutoSize = true;
            this.checkBoxBit_0.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_0.Location = new System.Drawing.Point(378, 33);
            this.checkBoxBit_0.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_0.Name = "checkBoxBit_0";
            this.checkBoxBit_0.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_0.TabIndex = 0;
            this.checkBoxBit_0.UseVisualStyleBackColor = true;
            this.checkBoxBit_0.VisibleChanged += new System.EventHandler(this.checkBoxBit_0_VisibleChanged);
            this.checkBoxBit_0.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_0_MouseMove);
            // 
            // checkBoxBit_1
            // 
            this.checkBoxBit_1.AutoSize = true;
            this.checkBoxBit_1.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_1.Location = new System.Drawing.Point(366, 33);
            this.checkBoxBit_1.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_1.Name = "checkBoxBit_1";
            this.checkBoxBit_1.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_1.TabIndex = 1;
            this.checkBoxBit_1.UseVisualStyleBackColor = true;
            this.checkBoxBit_1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_1_MouseMove);
            // 
            // checkBoxBit_3
            // 
            this.checkBoxBit_3.AutoSize = true;
            this.checkBoxBit_3.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_3.Location = new System.Drawing.Point(342, 33);
            this.checkBoxBit_3.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_3.Name = "checkBoxBit_3";
            this.checkBoxBit_3.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_3.TabIndex = 3;
            this.checkBoxBit_3.UseVisualStyleBackColor = true;
            this.checkBoxBit_3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_3_MouseMove);
            // 
            // checkBoxBit_2
            // 
            this.checkBoxBit_2.AutoSize = true;
            this.checkBoxBit_2.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_2.Location = new System.Drawing.Point(354, 33);
            this.checkBoxBit_2.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_2.Name = "checkBoxBit_2";
            this.checkBoxBit_2.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_2.TabIndex = 2;
            this.checkBoxBit_2.UseVisualStyleBackColor = true;
            this.checkBoxBit_2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_2_MouseMove);
            // 
            // checkBoxBit_7
            // 
            this.checkBoxBit_7.AutoSize = true;
            this.checkBoxBit_7.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_7.Location = new System.Drawing.Point(294, 33);
            this.checkBoxBit_7.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_7.Name = "checkBoxBit_7";
            this.checkBoxBit_7.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_7.TabIndex = 7;
            this.checkBoxBit_7.UseVisualStyleBackColor = true;
            this.checkBoxBit_7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_7_MouseMove);
            // 
            // checkBoxBit_6
            // 
            this.checkBoxBit_6.AutoSize = true;
            this.checkBoxBit_6.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_6.Location = new System.Drawing.Point(306, 33);
            this.checkBoxBit_6.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_6.Name = "checkBoxBit_6";
            this.checkBoxBit_6.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_6.TabIndex = 6;
            this.checkBoxBit_6.UseVisualStyleBackColor = true;
            this.checkBoxBit_6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_6_MouseMove);
            // 
            // checkBoxBit_5
            // 
            this.checkBoxBit_5.AutoSize = true;
            this.checkBoxBit_5.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_5.Location = new System.Drawing.Point(318, 33);
            this.checkBoxBit_5.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_5.Name = "checkBoxBit_5";
            this.checkBoxBit_5.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_5.TabIndex = 5;
            this.checkBoxBit_5.UseVisualStyleBackColor = true;
            this.checkBoxBit_5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_5_MouseMove);
            // 
            // checkBoxBit_4
            // 
            this.checkBoxBit_4.AutoSize = true;
            this.checkBoxBit_4.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_4.Location = new System.Drawing.Point(330, 33);
            this.checkBoxBit_4.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_4.Name = "checkBoxBit_4";
            this.checkBoxBit_4.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_4.TabIndex = 4;
            this.checkBoxBit_4.UseVisualStyleBackColor = true;
            this.checkBoxBit_4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_4_MouseMove);
            // 
            // checkBoxBit_15
            // 
            this.checkBoxBit_15.AutoSize = true;
            this.checkBoxBit_15.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_15.Location = new System.Drawing.Point(198, 33);
            this.checkBoxBit_15.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_15.Name = "checkBoxBit_15";
            this.checkBoxBit_15.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_15.TabIndex = 15;
            this.checkBoxBit_15.UseVisualStyleBackColor = true;
            this.checkBoxBit_15.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_15_MouseMove);
            // 
            // checkBoxBit_14
            // 
            this.checkBoxBit_14.AutoSize = true;
            this.checkBoxBit_14.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_14.Location = new System.Drawing.Point(210, 33);
            this.checkBoxBit_14.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_14.Name = "checkBoxBit_14";
            this.checkBoxBit_14.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_14.TabIndex = 14;
            this.checkBoxBit_14.UseVisualStyleBackColor = true;
            this.checkBoxBit_14.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_14_MouseMove);
            // 
            // checkBoxBit_13
            // 
            this.checkBoxBit_13.AutoSize = true;
            this.checkBoxBit_13.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_13.Location = new System.Drawing.Point(222, 33);
            this.checkBoxBit_13.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_13.Name = "checkBoxBit_13";
            this.checkBoxBit_13.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_13.TabIndex = 13;
            this.checkBoxBit_13.UseVisualStyleBackColor = true;
            this.checkBoxBit_13.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_13_MouseMove);
            // 
            // checkBoxBit_12
            // 
            this.checkBoxBit_12.AutoSize = true;
            this.checkBoxBit_12.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_12.Location = new System.Drawing.Point(234, 33);
            this.checkBoxBit_12.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_12.Name = "checkBoxBit_12";
            this.checkBoxBit_12.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_12.TabIndex = 12;
            this.checkBoxBit_12.UseVisualStyleBackColor = true;
            this.checkBoxBit_12.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_12_MouseMove);
            // 
            // checkBoxBit_11
            // 
            this.checkBoxBit_11.AutoSize = true;
            this.checkBoxBit_11.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_11.Location = new System.Drawing.Point(246, 33);
            this.checkBoxBit_11.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_11.Name = "checkBoxBit_11";
            this.checkBoxBit_11.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_11.TabIndex = 11;
            this.checkBoxBit_11.UseVisualStyleBackColor = true;
            this.checkBoxBit_11.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_11_MouseMove);
            // 
            // checkBoxBit_10
            // 
            this.checkBoxBit_10.AutoSize = true;
            this.checkBoxBit_10.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_10.Location = new System.Drawing.Point(258, 33);
            this.checkBoxBit_10.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_10.Name = "checkBoxBit_10";
            this.checkBoxBit_10.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_10.TabIndex = 10;
            this.checkBoxBit_10.UseVisualStyleBackColor = true;
            this.checkBoxBit_10.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_10_MouseMove);
            // 
            // checkBoxBit_9
            // 
            this.checkBoxBit_9.AutoSize = true;
            this.checkBoxBit_9.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_9.Location = new System.Drawing.Point(270, 33);
            this.checkBoxBit_9.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_9.Name = "checkBoxBit_9";
            this.checkBoxBit_9.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_9.TabIndex = 9;
            this.checkBoxBit_9.UseVisualStyleBackColor = true;
            this.checkBoxBit_9.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_9_MouseMove);
            // 
            // checkBoxBit_8
            // 
            this.checkBoxBit_8.AutoSize = true;
            this.checkBoxBit_8.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_8.Location = new System.Drawing.Point(282, 33);
            this.checkBoxBit_8.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_8.Name = "checkBoxBit_8";
            this.checkBoxBit_8.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_8.TabIndex = 8;
            this.checkBoxBit_8.UseVisualStyleBackColor = true;
            this.checkBoxBit_8.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_8_MouseMove);
            // 
            // checkBoxBit_31
            // 
            this.checkBoxBit_31.AutoSize = true;
            this.checkBoxBit_31.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_31.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_31.Location = new System.Drawing.Point(6, 33);
            this.checkBoxBit_31.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_31.Name = "checkBoxBit_31";
            this.checkBoxBit_31.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_31.TabIndex = 31;
            this.checkBoxBit_31.UseVisualStyleBackColor = true;
            this.checkBoxBit_31.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_31_MouseMove);
            // 
            // checkBoxBit_30
            // 
            this.checkBoxBit_30.AutoSize = true;
            this.checkBoxBit_30.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_30.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_30.Location = new System.Drawing.Point(18, 33);
            this.checkBoxBit_30.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_30.Name = "checkBoxBit_30";
            this.checkBoxBit_30.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_30.TabIndex = 30;
            this.checkBoxBit_30.UseVisualStyleBackColor = true;
            this.checkBoxBit_30.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_30_MouseMove);
            // 
            // checkBoxBit_29
            // 
            this.checkBoxBit_29.AutoSize = true;
            this.checkBoxBit_29.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_29.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_29.Location = new System.Drawing.Point(30, 33);
            this.checkBoxBit_29.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_29.Name = "checkBoxBit_29";
            this.checkBoxBit_29.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_29.TabIndex = 29;
            this.checkBoxBit_29.UseVisualStyleBackColor = true;
            this.checkBoxBit_29.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_29_MouseMove);
            // 
            // checkBoxBit_28
            // 
            this.checkBoxBit_28.AutoSize = true;
            this.checkBoxBit_28.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_28.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_28.Location = new System.Drawing.Point(42, 33);
            this.checkBoxBit_28.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_28.Name = "checkBoxBit_28";
            this.checkBoxBit_28.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_28.TabIndex = 28;
            this.checkBoxBit_28.UseVisualStyleBackColor = true;
            this.checkBoxBit_28.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_28_MouseMove);
            // 
            // checkBoxBit_27
            // 
            this.checkBoxBit_27.AutoSize = true;
            this.checkBoxBit_27.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_27.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_27.Location = new System.Drawing.Point(54, 33);
            this.checkBoxBit_27.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_27.Name = "checkBoxBit_27";
            this.checkBoxBit_27.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_27.TabIndex = 27;
            this.checkBoxBit_27.UseVisualStyleBackColor = true;
            this.checkBoxBit_27.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_27_MouseMove);
            // 
            // checkBoxBit_26
            // 
            this.checkBoxBit_26.AutoSize = true;
            this.checkBoxBit_26.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_26.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_26.Location = new System.Drawing.Point(66, 33);
            this.checkBoxBit_26.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_26.Name = "checkBoxBit_26";
            this.checkBoxBit_26.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_26.TabIndex = 26;
            this.checkBoxBit_26.UseVisualStyleBackColor = true;
            this.checkBoxBit_26.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_26_MouseMove);
            // 
            // checkBoxBit_25
            // 
            this.checkBoxBit_25.AutoSize = true;
            this.checkBoxBit_25.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_25.Location = new System.Drawing.Point(78, 33);
            this.checkBoxBit_25.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_25.Name = "checkBoxBit_25";
            this.checkBoxBit_25.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_25.TabIndex = 25;
            this.checkBoxBit_25.UseVisualStyleBackColor = true;
            this.checkBoxBit_25.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_25_MouseMove);
            // 
            // checkBoxBit_24
            // 
            this.checkBoxBit_24.AutoSize = true;
            this.checkBoxBit_24.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_24.Location = new System.Drawing.Point(90, 33);
            this.checkBoxBit_24.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_24.Name = "checkBoxBit_24";
            this.checkBoxBit_24.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_24.TabIndex = 24;
            this.checkBoxBit_24.UseVisualStyleBackColor = true;
            this.checkBoxBit_24.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_24_MouseMove);
            // 
            // checkBoxBit_23
            // 
            this.checkBoxBit_23.AutoSize = true;
            this.checkBoxBit_23.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_23.Location = new System.Drawing.Point(102, 33);
            this.checkBoxBit_23.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_23.Name = "checkBoxBit_23";
            this.checkBoxBit_23.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_23.TabIndex = 23;
            this.checkBoxBit_23.UseVisualStyleBackColor = true;
            this.checkBoxBit_23.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_23_MouseMove);
            // 
            // checkBoxBit_22
            // 
            this.checkBoxBit_22.AutoSize = true;
            this.checkBoxBit_22.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_22.Location = new System.Drawing.Point(114, 33);
            this.checkBoxBit_22.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_22.Name = "checkBoxBit_22";
            this.checkBoxBit_22.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_22.TabIndex = 22;
            this.checkBoxBit_22.UseVisualStyleBackColor = true;
            this.checkBoxBit_22.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_22_MouseMove);
            // 
            // checkBoxBit_21
            // 
            this.checkBoxBit_21.AutoSize = true;
            this.checkBoxBit_21.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_21.Location = new System.Drawing.Point(126, 33);
            this.checkBoxBit_21.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_21.Name = "checkBoxBit_21";
            this.checkBoxBit_21.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_21.TabIndex = 21;
            this.checkBoxBit_21.UseVisualStyleBackColor = true;
            this.checkBoxBit_21.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_21_MouseMove);
            // 
            // checkBoxBit_20
            // 
            this.checkBoxBit_20.AutoSize = true;
            this.checkBoxBit_20.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_20.Location = new System.Drawing.Point(138, 33);
            this.checkBoxBit_20.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_20.Name = "checkBoxBit_20";
            this.checkBoxBit_20.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_20.TabIndex = 20;
            this.checkBoxBit_20.UseVisualStyleBackColor = true;
            this.checkBoxBit_20.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_20_MouseMove);
            // 
            // checkBoxBit_19
            // 
            this.checkBoxBit_19.AutoSize = true;
            this.checkBoxBit_19.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_19.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_19.Location = new System.Drawing.Point(150, 33);
            this.checkBoxBit_19.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_19.Name = "checkBoxBit_19";
            this.checkBoxBit_19.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_19.TabIndex = 19;
            this.checkBoxBit_19.UseVisualStyleBackColor = true;
            this.checkBoxBit_19.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_19_MouseMove);
            // 
            // checkBoxBit_18
            // 
            this.checkBoxBit_18.AutoSize = true;
            this.checkBoxBit_18.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_18.Location = new System.Drawing.Point(162, 33);
            this.checkBoxBit_18.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_18.Name = "checkBoxBit_18";
            this.checkBoxBit_18.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_18.TabIndex = 18;
            this.checkBoxBit_18.UseVisualStyleBackColor = true;
            this.checkBoxBit_18.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_18_MouseMove);
            // 
            // checkBoxBit_17
            // 
            this.checkBoxBit_17.AutoSize = true;
            this.checkBoxBit_17.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_17.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_17.Location = new System.Drawing.Point(174, 33);
            this.checkBoxBit_17.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_17.Name = "checkBoxBit_17";
            this.checkBoxBit_17.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_17.TabIndex = 17;
            this.checkBoxBit_17.UseVisualStyleBackColor = true;
            this.checkBoxBit_17.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_17_MouseMove);
            // 
            // checkBoxBit_16
            // 
            this.checkBoxBit_16.AutoSize = true;
            this.checkBoxBit_16.FlatAppearance.BorderSize = 3;
            this.checkBoxBit_16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxBit_16.Location = new System.Drawing.Point(186, 33);
            this.checkBoxBit_16.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxBit_16.Name = "checkBoxBit_16";
            this.checkBoxBit_16.Size = new System.Drawing.Size(12, 11);
            this.checkBoxBit_16.TabIndex = 16;
            this.checkBoxBit_16.UseVisualStyleBackColor = true;
            this.checkBoxBit_16.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkBoxBit_16_MouseMove);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(379, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 32;
            this.label1.Text = "0";
            this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label1_MouseMove);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(283, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 34;
            this.label3.Text = "8";
            this.label3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label3_MouseMove);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(187, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 38;
            this.label6.Text = "1";
            this.label6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label6_MouseMove);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(187, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 12);
            this.label7.TabIndex = 37;
            this.label7.Text = "6";
            this.label7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label7_MouseMove);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(91, 6);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(11, 12);
            this.label10.TabIndex = 42;
            this.label10.Text = "2";
            this.label10.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label10_MouseMove);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(91, 18);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(11, 12);
            this.label11.TabIndex = 41;
            this.label11.Text = "4";
            this.label11.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label11_MouseMove);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 6);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(11, 12);
            this.label12.TabIndex = 44;
            this.label12.Text = "3";
            this.label12.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label12_MouseMove);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 18);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(11, 12);
            this.label13.TabIndex = 43;
            this.label13.Text = "1";
            this.label13.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label13_MouseMove);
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
            this.Name = "PanelBitField32";
            this.Size = new System.Drawing.Size(394, 56);
            this.MouseEnter += new System.EventHandler(this.PanelBitField32_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.PanelBitField32_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelBitField32_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxBit_0;
        private System.Windows.Forms.CheckBox checkBoxBit_1;
        private System.Windows.Forms.CheckBox checkBoxBit_3;
        private System.Windows.Forms.CheckBox checkBoxBit_2;
        private System.Windows.Forms.CheckBox checkBoxBit_7;
        private System.Windows.Forms.CheckBox checkBoxBit_6;
        private System.Windows.Forms.CheckBox checkBoxBit_5;
        private System.Windows.Forms.CheckBox checkBoxBit_4;
        private System.Windows.Forms.CheckBox checkBoxBit_15;
        private System.Windows.Forms.CheckBox checkBoxBit_14;
        private System.Windows.Forms.CheckBox checkBoxBit_13;
        private System.Windows.Forms.CheckBox checkBoxBit_12;
        private System.Windows.Forms.CheckBox checkBoxBit_11;
        private System.Windows.Forms.CheckBox checkBoxBit_10;
        private System.Windows.Forms.CheckBox checkBoxBit_9;
        private System.Windows.Forms.CheckBox checkBoxBit_8;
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
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
    }
}
