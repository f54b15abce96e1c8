namespace PCIBuddy
{
    partial class EepromContents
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
            this.components = new System.ComponentModel.Container();
            this.dataGridViewContents = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContents)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewContents
            // 
            this.dataGridViewContents.AllowDrop = true;
            this.dataGridViewContents.AllowUserToAddRows = false;
            this.dataGridViewContents.AllowUserToDeleteRows = false;
            this.dataGridViewContents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewContents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewContents.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewContents.MultiSelect = false;
            this.dataGridViewContents.Name = "dataGridViewContents";
            this.dataGridViewContents.RowHeadersVisible = false;
            this.dataGridViewContents.RowTemplate.Height = 24;
            this.dataGridViewContents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewContents.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewContents.Size = new System.Drawing.Size(841, 180);
            this.dataGridViewContents.TabIndex = 3;
            this.dataGridViewContents.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewContents_CellClick);
            this.dataGridViewContents.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewContents_CellDoubleClick);
            this.dataGridViewContents.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewContents_CellPainting);
            this.dataGridViewContents.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewContents_EditingControlShowing);
            this.dataGridViewContents.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridViewContents_DragDrop);
            this.dataGridViewContents.DragOver += new System.Windows.Forms.DragEventHandler(this.dataGridViewContents_DragOver);
            this.dataGridViewContents.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContents_MouseDown);
            this.dataGridViewContents.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContents_MouseMove);
            this.dataGridViewContents.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContents_MouseUp);
            this.dataGridViewContents.Resize += new System.EventHandler(this.dataGridViewContents_Resize);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.clearToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(108, 48);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // EepromContents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewContents);
            this.Name = "EepromContents";
            this.Size = new System.Drawing.Size(841, 180);
            this.Load += new System.EventHandler(this.EepromContents_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContents)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewContents;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
    }
}
