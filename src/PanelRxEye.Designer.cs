namespace PCIBuddy
{
    partial class PanelRxEye
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.comboBoxLane = new System.Windows.Forms.ComboBox();
            this.comboBox_scope_sel = new System.Windows.Forms.ComboBox();
            this.comboBox_scope_dac_sel = new System.Windows.Forms.ComboBox();
            this.textBox_limit = new System.Windows.Forms.TextBox();
            this.buttonCapture = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chart.BorderlineColor = System.Drawing.Color.Black;
            this.chart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "ChartArea1";
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.Location = new System.Drawing.Point(3, 3);
            this.chart.Name = "chart";
            this.chart.Size = new System.Drawing.Size(846, 345);
            this.chart.TabIndex = 0;
            this.chart.Text = "chart";
            this.chart.PostPaint += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ChartPaintEventArgs>(this.chart_PostPaint);
            this.chart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 372);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Port";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPort.FormattingEnabled = true;
            this.comboBoxPort.Location = new System.Drawing.Point(40, 368);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(45, 21);
            this.comboBoxPort.TabIndex = 2;
            this.comboBoxPort.SelectedIndexChanged += new System.EventHandler(this.comboBoxPort_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(100, 372);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Lane";
            // 
            // comboBoxLane
            // 
            this.comboBoxLane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLane.FormattingEnabled = true;
            this.comboBoxLane.Location = new System.Drawing.Point(137, 368);
            this.comboBoxLane.Name = "comboBoxLane";
            this.comboBoxLane.Size = new System.Drawing.Size(45, 21);
            this.comboBoxLane.TabIndex = 4;
            this.comboBoxLane.SelectedIndexChanged += new System.EventHandler(this.comboBoxLane_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(197, 372);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Scope";
            // 
            // comboBox_scope_sel
            // 
            this.comboBox_scope_sel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_scope_sel.FormattingEnabled = true;
            this.comboBox_scope_sel.Location = new System.Drawing.Point(241, 368);
            this.comboBox_scope_sel.Name = "comboBox_scope_sel";
            this.comboBox_scope_sel.Size = new System.Drawing.Size(45, 21);
            this.comboBox_scope_sel.TabIndex = 6;
            this.comboBox_scope_sel.SelectedIndexChanged += new System.EventHandler(this.comboBox_scope_sel_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(301, 372);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "DAC Range";
            // 
            // comboBox_scope_dac_sel
            // 
            this.comboBox_scope_dac_sel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_scope_dac_sel.FormattingEnabled = true;
            this.comboBox_scope_dac_sel.Location = new System.Drawing.Point(368, 368);
            this.comboBox_scope_dac_sel.Name = "comboBox_scope_dac_sel";
            this.comboBox_scope_dac_sel.Size = new System.Drawing.Size(70, 21);
            this.comboBox_scope_dac_sel.TabIndex = 8;
            this.comboBox_scope_dac_sel.SelectedIndexChanged += new System.EventHandler(this.comboBox_scope_dac_sel_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(453, 372);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Limit";
            // 
            // textBox_limit
            // 
            this.textBox_limit.Location = new System.Drawing.Point(487, 369);
            this.textBox_limit.Name = "textBox_limit";
            this.textBox_limit.Size = new System.Drawing.Size(45, 20);
            this.textBox_limit.TabIndex = 10;
            this.textBox_limit.TextChanged += new System.EventHandler(this.textBox_limit_TextChanged);
            // 
            // buttonCapture
            // 
            this.buttonCapture.Location = new System.Drawing.Point(660, 366);
            this.buttonCapture.Name = "buttonCapture";
            this.buttonCapture.Size = new System.Drawing.Size(85, 25);
            this.buttonCapture.TabIndex = 11;
            this.buttonCapture.Text = "Capture";
            this.buttonCapture.UseVisualStyleBackColor = true;
            this.buttonCapture.Click += new System.EventHandler(this.buttonCapture_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(756, 366);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(85, 25);
            this.buttonSave.TabIndex = 12;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            saveToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(99, 26);
            // 
            // saveToolStripMenuItem
            // 
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            saveToolStripMenuItem.Text = "Save";
            saveToolStripMenuItem.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // PanelRxEye
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCapture);
            this.Controls.Add(this.textBox_limit);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboBox_scope_dac_sel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBox_scope_sel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxLane);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chart);
            this.Name = "PanelRxEye";
            this.Size = new System.Drawing.Size(852, 415);
            this.Load += new System.EventHandler(this.PanelRxEye_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
