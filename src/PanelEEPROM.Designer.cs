namespace PCIBuddy
{
    partial class PanelEEPROM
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
            this.components = new System.ComponentModel.Container();
            this.dataGridViewItems = new System.Windows.Forms.DataGridView();
            this.buttonLoadFile = new System.Windows.Forms.Button();
            this.buttonSaveFile = new System.Windows.Forms.Button();
            this.buttonRead = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.eepromContents_P0 = new PCIBuddy.EepromContents();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.eepromContents_P1 = new PCIBuddy.EepromContents();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.eepromContents_P2 = new PCIBuddy.EepromContents();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.eepromContents_P3 = new PCIBuddy.EepromContents();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.eepromContents_P4 = new PCIBuddy.EepromContents();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.eepromContents_P5 = new PCIBuddy.EepromContents();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonErase = new System.Windows.Forms.Button();
            this.buttonProgram = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewItems
            // 
            this.dataGridViewItems.AllowUserToAddRows = false;
            this.dataGridViewItems.AllowUserToDeleteRows = false;
            this.dataGridViewItems.AllowUserToResizeColumns = false;
            this.dataGridViewItems.AllowUserToResizeRows = false;
            this.dataGridViewItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewItems.Location = new System.Drawing.Point(3, 4);
            this.dataGridViewItems.MultiSelect = false;
            this.dataGridViewItems.Name = "dataGridViewItems";
            this.dataGridViewItems.ReadOnly = true;
            this.dataGridViewItems.RowHeadersVisible = false;
            this.dataGridViewItems.RowTemplate.Height = 24;
            this.dataGridViewItems.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewItems.Size = new System.Drawing.Size(846, 147);
            this.dataGridViewItems.TabIndex = 1;
            this.dataGridViewItems.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewItems_CellClick);
            this.dataGridViewItems.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewItems_CellDoubleClick);
            this.dataGridViewItems.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewItems_CellMouseClick);
            this.dataGridViewItems.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewItems_CellMouseDown);
            this.dataGridViewItems.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewItems_CellMouseUp);
            this.dataGridViewItems.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewItems_CellPainting);
            this.dataGridViewItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewItems_MouseDown);
            this.dataGridViewItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewItems_MouseUp);
            this.dataGridViewItems.Resize += new System.EventHandler(this.dataGridViewItems_Resize);
            // 
            // buttonLoadFile
            // 
            this.buttonLoadFile.Location = new System.Drawing.Point(339, 378);
            this.buttonLoadFile.Name = "buttonLoadFile";
            this.buttonLoadFile.Size = new System.Drawing.Size(91, 25);
            this.buttonLoadFile.TabIndex = 5;
            this.buttonLoadFile.Text = "Load";
            this.buttonLoadFile.UseVisualStyleBackColor = true;
            this.buttonLoadFile.Click += new System.EventHandler(this.buttonLoadFile_Click);
            // 
            // buttonSaveFile
            // 
            this.buttonSaveFile.Location = new System.Drawing.Point(436, 378);
            this.buttonSaveFile.Name = "buttonSaveFile";
            this.buttonSaveFile.Size = new System.Drawing.Size(91, 25);
            this.buttonSaveFile.TabIndex = 6;
            this.buttonSaveFile.Text = "Save";
            this.buttonSaveFile.UseVisualStyleBackColor = true;
            this.buttonSaveFile.Click += new System.EventHandler(this.buttonSaveFile_Click);
            // 
            // buttonRead
            // 
            this.buttonRead.Location = new System.Drawing.Point(533, 378);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Size = new System.Drawing.Size(91, 25);
            this.buttonRead.TabIndex = 7;
            this.buttonRead.Text = "Read";
            this.buttonRead.UseVisualStyleBackColor = true;
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.AllowDrop = true;
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.Controls.Add(this.tabPage3);
            this.tabControl.Controls.Add(this.tabPage4);
            this.tabControl.Controls.Add(this.tabPage5);
            this.tabControl.Controls.Add(this.tabPage6);
            this.tabControl.Location = new System.Drawing.Point(3, 157);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(849, 215);
            this.tabControl.TabIndex = 8;
            this.tabControl.DragOver += new System.Windows.Forms.DragEventHandler(this.tabControl_DragOver);
            this.tabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseDown);
            this.tabControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseMove);
            this.tabControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseUp);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.eepromContents_P0);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(841, 189);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "P. 0";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // eepromContents_P0
            // 
            this.eepromContents_P0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P0.ECSize = 0;
            this.eepromContents_P0.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P0.Name = "eepromContents_P0";
            this.eepromContents_P0.PARTITION = 0;
            this.eepromContents_P0.Size = new System.Drawing.Size(841, 189);
            this.eepromContents_P0.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.eepromContents_P1);
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(841, 189);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "P. 1";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // eepromContents_P1
            // 
            this.eepromContents_P1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P1.ECSize = 0;
            this.eepromContents_P1.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P1.Name = "eepromContents_P1";
            this.eepromContents_P1.PARTITION = 0;
            this.eepromContents_P1.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P1.TabIndex = 1;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.eepromContents_P2);
            this.tabPage3.Location = new System.Drawing.Point(4, 4);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(841, 189);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "P. 2";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // eepromContents_P2
            // 
            this.eepromContents_P2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P2.ECSize = 0;
            this.eepromContents_P2.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P2.Name = "eepromContents_P2";
            this.eepromContents_P2.PARTITION = 0;
            this.eepromContents_P2.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P2.TabIndex = 1;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.eepromContents_P3);
            this.tabPage4.Location = new System.Drawing.Point(4, 4);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(841, 189);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "P. 3";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // eepromContents_P3
            // 
            this.eepromContents_P3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P3.ECSize = 0;
            this.eepromContents_P3.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P3.Name = "eepromContents_P3";
            this.eepromContents_P3.PARTITION = 0;
            this.eepromContents_P3.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P3.TabIndex = 1;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.eepromContents_P4);
            this.tabPage5.Location = new System.Drawing.Point(4, 4);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(841, 189);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "P. 4";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // eepromContents_P4
            // 
            this.eepromContents_P4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P4.ECSize = 0;
            this.eepromContents_P4.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P4.Name = "eepromContents_P4";
            this.eepromContents_P4.PARTITION = 0;
            this.eepromContents_P4.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P4.TabIndex = 1;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.eepromContents_P5);
            this.tabPage6.Location = new System.Drawing.Point(4, 4);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(841, 189);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "P. 5";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // eepromContents_P5
            // 
            this.eepromContents_P5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P5.ECSize = 0;
            this.eepromContents_P5.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P5.Name = "eepromContents_P5";
            this.eepromContents_P5.PARTITION = 0;
            this.eepromContents_P5.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P5.TabIndex = 1;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(108, 48);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.p0ToolStripMenuItem,
            this.p1ToolStripMenuItem,
            this.p2ToolStripMenuItem,
            this.p3ToolStripMenuItem,
            this.p4ToolStripMenuItem,
            this.p5ToolStripMenuItem});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.addToolStripMenuItem.Text = "Add";
            // 
            // p0ToolStripMenuItem
            // 
            this.p0ToolStripMenuItem.Name = "p0ToolStripMenuItem";
            this.p0ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p0ToolStripMenuItem.Text = "P. 0";
            // 
            // p1ToolStripMenuItem
            // 
            this.p1ToolStripMenuItem.Name = "p1ToolStripMenuItem";
            this.p1ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p1ToolStripMenuItem.Text = "P. 1";
            // 
            // p2ToolStripMenuItem
            // 
            this.p2ToolStripMenuItem.Name = "p2ToolStripMenuItem";
            this.p2ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p2ToolStripMenuItem.Text = "P. 2";
            // 
            // p3ToolStripMenuItem
            // 
            this.p3ToolStripMenuItem.Name = "p3ToolStripMenuItem";
            this.p3ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p3ToolStripMenuItem.Text = "P. 3";
            // 
            // p4ToolStripMenuItem
            // 
            this.p4ToolStripMenuItem.Name = "p4ToolStripMenuItem";
            this.p4ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p4ToolStripMenuItem.Text = "P. 4";
            // 
            // p5ToolStripMenuItem
            // 
            this.p5ToolStripMenuItem.Name = "p5ToolStripMenuItem";
            this.p5ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p5ToolStripMenuItem.Text = "P. 5";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // buttonErase
            // 
            this.buttonErase.Location = new System.Drawing.Point(727, 378);
            this.buttonErase.Name = "buttonErase";
            this.buttonErase.Size = new System.Drawing.Size(91, 25);
            this.buttonErase.TabIndex = 9;
            this.buttonErase.Text = "Erase";
            this.buttonErase.UseVisualStyleBackColor = true;
            this.buttonErase.Click += new System.EventHandler(this.buttonErase_Click);
            // 
            // buttonProgram
            // 
            this.buttonProgram.Location = new System.Drawing.Point(630, 378);
            this.buttonProgram.Name = "buttonProgram";
            this.buttonProgram.Size = new System.Drawing.Size(91, 25);
            this.buttonProgram.TabIndex = 10;
            this.buttonProgram.Text = "Program";
            this.buttonProgram.UseVisualStyleBackColor = true;
            this.buttonProgram.Click += new System.EventHandler(this.buttonProgram_Click);
            // 
            // PanelEEPROM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.buttonProgram);
            this.Controls.Add(this.buttonErase);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonRead);
            this.Controls.Add(this.buttonSaveFile);
            this.Controls.Add(this.buttonLoadFile);
            this.Controls.Add(this.dataGridViewItems);
            this.Name = "PanelEEPROM";
            this.Size = new System.Drawing.Size(852, 415);
            this.Load += new System.EventHandler(this.PanelEEPROM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView dataGridViewItems;
        private System.Windows.Forms.Button buttonLoadFile;
        private System.Windows.Forms.Button buttonSaveFile;
        private System.Windows.Forms.Button buttonRead;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private EepromContents eepromContents_P0;
        private System.Windows.Forms.TabPage tabPage2;
        private EepromContents eepromContents_P1;
        private System.Windows.Forms.TabPage tabPage3;
        private EepromContents eepromContents_P2;
        private System.Windows.Forms.TabPage tabPage4;
        private EepromContents eepromContents_P3;
        private System.Windows.Forms.TabPage tabPage5;
        private EepromContents eepromContents_P4;
        private System.Windows.Forms.TabPage tabPage6;
        private EepromContents eepromContents_P5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem p0ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem p1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem p2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem p3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem p4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem p5ToolStripMenuItem;
        private System.Windows.Forms.Button buttonErase;
        private System.Windows.Forms.Button buttonProgram;
    }
}
