using System;
using System.Data;
using System.Windows.Forms;

namespace ShowMyFavoritePictures
{
    /// <summary>
    /// SettingForm: picks the pictures, the list file, the interval and random play.
    /// </summary>
    public class SettingForm : Form
    {
        private System.Windows.Forms.ListBox m_FileListBox;
        private System.Windows.Forms.Button m_AddButton;
        private System.Windows.Forms.Button m_DeleteButton;
        private System.Windows.Forms.Label m_IntervalLabel;
        private System.Windows.Forms.NumericUpDown m_IntervalNumericUpDown;
        private System.Windows.Forms.CheckBox m_RandomCheckBox;
        private System.Windows.Forms.Label m_XmlFileLabel;
        private System.Windows.Forms.TextBox m_XmlFileTextBox;
        private System.Windows.Forms.Button m_XmlFileButton;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.OpenFileDialog m_OpenFileDialog;
        private System.Windows.Forms.SaveFileDialog m_SaveFileDialog;

        /// <summary>
        /// SettingForm
        /// </summary>
        /// <param name="fileNames">The pictures the list starts with; null when there are none.</param>
        public SettingForm(string[] fileNames)
        {
            InitializeComponent();
            if (fileNames != null)
            {
                m_FileListBox.Items.AddRange(fileNames);
            }
        }

        #region Properties

        /// <summary>
        /// Interval in whole seconds
        /// </summary>
        public int TimeInterval
        {
            get { return (int) m_IntervalNumericUpDown.Value; }
            set { m_IntervalNumericUpDown.Value = value; }
        }

        /// <summary>
        /// Random play: 1 random, 0 in order
        /// </summary>
        public int RandomPlay
        {
            get { return m_RandomCheckBox.Checked ? 1 : 0; }
            set { m_RandomCheckBox.Checked = value == 1; }
        }

        /// <summary>
        /// The picture files in the list
        /// </summary>
        public ListBox.ObjectCollection FileList
        {
            get { return m_FileListBox.Items; }
        }

        /// <summary>
        /// The list file chosen in the dialog
        /// </summary>
        public string XmlFileName
        {
            get { return m_XmlFileTextBox.Text; }
        }

        #endregion

        #region Private Methods

        private void AddButton_Click(object sender, EventArgs e)
        {
            if (m_OpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                m_FileListBox.Items.AddRange(m_OpenFileDialog.FileNames);
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            for (var i = m_FileListBox.SelectedIndices.Count - 1; i >= 0; i--)
            {
                m_FileListBox.Items.RemoveAt(m_FileListBox.SelectedIndices[i]);
            }
        }

        private void XmlFileButton_Click(object sender, EventArgs e)
        {
            if (m_SaveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                m_XmlFileTextBox.Text = m_SaveFileDialog.FileName;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The list is written in the form that ShowMyFavoritePicturesForm reads back with
            // ReadXml. With no path nothing is written.
            if (string.IsNullOrEmpty(XmlFileName))
            {
                return;
            }
            var dataSet = new DataSet("PictureDataSet");
            var table = dataSet.Tables.Add("m_PictureTable");
            table.Columns.Add("FileName");
            table.Columns.Add("Remark");
            foreach (var fileName in m_FileListBox.Items)
            {
                table.Rows.Add(fileName, null);
            }
            dataSet.WriteXml(XmlFileName);
        }

        /// <summary>
        /// Initialize Component
        /// </summary>
        private void InitializeComponent()
        {
            this.m_FileListBox = new System.Windows.Forms.ListBox();
            this.m_AddButton = new System.Windows.Forms.Button();
            this.m_DeleteButton = new System.Windows.Forms.Button();
            this.m_IntervalLabel = new System.Windows.Forms.Label();
            this.m_IntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_RandomCheckBox = new System.Windows.Forms.CheckBox();
            this.m_XmlFileLabel = new System.Windows.Forms.Label();
            this.m_XmlFileTextBox = new System.Windows.Forms.TextBox();
            this.m_XmlFileButton = new System.Windows.Forms.Button();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.m_IntervalNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // m_FileListBox
            // 
            this.m_FileListBox.HorizontalScrollbar = true;
            this.m_FileListBox.Location = new System.Drawing.Point(12, 12);
            this.m_FileListBox.Name = "m_FileListBox";
            this.m_FileListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_FileListBox.Size = new System.Drawing.Size(340, 199);
            this.m_FileListBox.TabIndex = 0;
            // 
            // m_AddButton
            // 
            this.m_AddButton.Location = new System.Drawing.Point(364, 12);
            this.m_AddButton.Name = "m_AddButton";
            this.m_AddButton.Size = new System.Drawing.Size(84, 23);
            this.m_AddButton.TabIndex = 1;
            this.m_AddButton.Text = "Add...";
            this.m_AddButton.UseVisualStyleBackColor = true;
            this.m_AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // m_DeleteButton
            // 
            this.m_DeleteButton.Location = new System.Drawing.Point(364, 41);
            this.m_DeleteButton.Name = "m_DeleteButton";
            this.m_DeleteButton.Size = new System.Drawing.Size(84, 23);
            this.m_DeleteButton.TabIndex = 2;
            this.m_DeleteButton.Text = "Delete";
            this.m_DeleteButton.UseVisualStyleBackColor = true;
            this.m_DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // m_IntervalLabel
            // 
            this.m_IntervalLabel.AutoSize = true;
            this.m_IntervalLabel.Location = new System.Drawing.Point(12, 226);
            this.m_IntervalLabel.Name = "m_IntervalLabel";
            this.m_IntervalLabel.TabIndex = 3;
            this.m_IntervalLabel.Text = "Interval (seconds):";
            // 
            // m_IntervalNumericUpDown
            // 
            this.m_IntervalNumericUpDown.Location = new System.Drawing.Point(130, 223);
            this.m_IntervalNumericUpDown.Maximum = new decimal(3600);
            this.m_IntervalNumericUpDown.Minimum = new decimal(1);
            this.m_IntervalNumericUpDown.Name = "m_IntervalNumericUpDown";
            this.m_IntervalNumericUpDown.Size = new System.Drawing.Size(60, 20);
            this.m_IntervalNumericUpDown.TabIndex = 4;
            this.m_IntervalNumericUpDown.Value = new decimal(10);
            // 
            // m_RandomCheckBox
            // 
            this.m_RandomCheckBox.AutoSize = true;
            this.m_RandomCheckBox.Location = new System.Drawing.Point(210, 224);
            this.m_RandomCheckBox.Name = "m_RandomCheckBox";
            this.m_RandomCheckBox.TabIndex = 5;
            this.m_RandomCheckBox.Text = "Random play";
            this.m_RandomCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_XmlFileLabel
            // 
            this.m_XmlFileLabel.AutoSize = true;
            this.m_XmlFileLabel.Location = new System.Drawing.Point(12, 258);
            this.m_XmlFileLabel.Name = "m_XmlFileLabel";
            this.m_XmlFileLabel.TabIndex = 6;
            this.m_XmlFileLabel.Text = "List file:";
            // 
            // m_XmlFileTextBox
            // 
            this.m_XmlFileTextBox.Location = new System.Drawing.Point(80, 255);
            this.m_XmlFileTextBox.Name = "m_XmlFileTextBox";
            this.m_XmlFileTextBox.Size = new System.Drawing.Size(272, 20);
            this.m_XmlFileTextBox.TabIndex = 7;
            // 
            // m_XmlFileButton
            // 
            this.m_XmlFileButton.Location = new System.Drawing.Point(364, 253);
            this.m_XmlFileButton.Name = "m_XmlFileButton";
            this.m_XmlFileButton.Size = new System.Drawing.Size(84, 23);
            this.m_XmlFileButton.TabIndex = 8;
            this.m_XmlFileButton.Text = "Browse...";
            this.m_XmlFileButton.UseVisualStyleBackColor = true;
            this.m_XmlFileButton.Click += new System.EventHandler(this.XmlFileButton_Click);
            // 
            // m_OkButton
            // 
            this.m_OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OkButton.Location = new System.Drawing.Point(283, 290);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 9;
            this.m_OkButton.Text = "OK";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(373, 290);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 10;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_OpenFileDialog
            // 
            this.m_OpenFileDialog.Filter = "Image files|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff|All files|*.*";
            this.m_OpenFileDialog.Multiselect = true;
            // 
            // m_SaveFileDialog
            // 
            this.m_SaveFileDialog.DefaultExt = "xml";
            this.m_SaveFileDialog.Filter = "XML files|*.xml";
            // 
            // SettingForm
            // 
            this.AcceptButton = this.m_OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(460, 325);
            this.Controls.Add(this.m_FileListBox);
            this.Controls.Add(this.m_AddButton);
            this.Controls.Add(this.m_DeleteButton);
            this.Controls.Add(this.m_IntervalLabel);
            this.Controls.Add(this.m_IntervalNumericUpDown);
            this.Controls.Add(this.m_RandomCheckBox);
            this.Controls.Add(this.m_XmlFileLabel);
            this.Controls.Add(this.m_XmlFileTextBox);
            this.Controls.Add(this.m_XmlFileButton);
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set Show Pictures";
            ((System.ComponentModel.ISupportInitialize)(this.m_IntervalNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
