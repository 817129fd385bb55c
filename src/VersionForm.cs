using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ShowMyFavoritePictures
{
    /// <summary>
    /// Form 的摘要说明。
    /// </summary>
    public class VersionForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox m_PictureBox;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button m_WebButton;
        private System.Windows.Forms.Label m_CopyrightLabel;
        private System.Windows.Forms.Label m_VersionLabel;
        private System.Windows.Forms.Label m_ProductNameLabel;

        public VersionForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        #region 公共方法

        // ReSharper disable once InconsistentNaming
        private void VersionForm_Load(object sender, EventArgs e)
        {
            var productName = Application.ProductName;
            var version =  Application.ProductVersion;
            var assembly = Assembly.GetEntryAssembly();
            var copyright ="";
            var objectAttrs =
                assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute),
                                        false);
            if (objectAttrs != null && objectAttrs.Length > 0)
            {
                copyright =((AssemblyCopyrightAttribute) objectAttrs[0]).Copyright;
            }
            m_ProductNameLabel.Text = productName;
            m_VersionLabel.Text = version;
            m_CopyrightLabel.Text = copyright + " " + ShowMyFavoritePictures.Properties.Resources.Maker;
            // The resource logo is redrawn at the box size (75x71 as laid out), and the original
            // is disposed once the copy is shown.
            var oimage = (Bitmap) m_PictureBox.Image;
            var image = GetResizeImage(oimage, m_PictureBox.Width, m_PictureBox.Height);
            m_PictureBox.Image = image;
            oimage.Dispose();
        }

        /// <summary>
        /// GetResizeImage
        /// </summary>
        /// <param name="sourceImage"></param>
        /// <param name="ResizeWidth"></param>
        /// <param name="ResizeHeight"></param>
        /// <returns></returns>
        public static Bitmap GetResizeImage(Bitmap sourceImage,
            int ResizeWidth, int ResizeHeight)
        {
            // Stretches to the exact size without keeping the aspect ratio. The caller owns the
            // result and must dispose the source itself.
            Bitmap bmpOut = new Bitmap(ResizeWidth, ResizeHeight);
            Graphics g = Graphics.FromImage(bmpOut);
            g.InterpolationMode =
                System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(sourceImage, 0, 0, ResizeWidth, ResizeHeight);
            g.Dispose();
            return bmpOut;
        }
        #endregion

        #region 私有方法
        /// <summary>
        ///    Exit 点击事件
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private void OkButton_Click(object sender, EventArgs e)
        {
            this.Close();//处理窗体关闭动作
        }
        /// <summary>
        ///    SeeWeb 点击事件
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private void SeeWeb_Click(object sender, EventArgs e)
        {
            // The button's caption is passed as the browser argument, so changing that text
            // changes the page that opens.
            Process.Start("IExplore.exe", m_WebButton.Text);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The image is disposed here because it is the resized copy made on load, which this
            // form created and owns.
            if (disposing && m_PictureBox.Image != null)
            {
                m_PictureBox.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize Component
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionForm));
            this.m_PictureBox = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_WebButton = new System.Windows.Forms.Button();
            this.m_CopyrightLabel = new System.Windows.Forms.Label();
            this.m_VersionLabel = new System.Windows.Forms.Label();
            this.m_ProductNameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PictureBox
            // 
            this.m_PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_PictureBox.Image")));
            this.m_PictureBox.Location = new System.Drawing.Point(12, 5);
            this.m_PictureBox.Name = "m_PictureBox";
            this.m_PictureBox.Size = new System.Drawing.Size(75, 71);
            this.m_PictureBox.TabIndex = 15;
            this.m_PictureBox.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_OkButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(380, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(120, 38);
            this.panel2.TabIndex = 0;
            // 
            // m_OkButton
            // 
            this.m_OkButton.Location = new System.Drawing.Point(32, 8);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 0;
            this.m_OkButton.Text = "OK";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_WebButton);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 82);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(500, 38);
            this.panel1.TabIndex = 14;
            // 
            // m_WebButton
            // 
            this.m_WebButton.AutoSize = true;
            this.m_WebButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_WebButton.Location = new System.Drawing.Point(3, 10);
            this.m_WebButton.Name = "m_WebButton";
            this.m_WebButton.Size = new System.Drawing.Size(349, 24);
            this.m_WebButton.TabIndex = 1;
            this.m_WebButton.Text = "http://www.software-author.example/pictures/index.html";
            this.m_WebButton.UseVisualStyleBackColor = true;
            this.m_WebButton.Click += new System.EventHandler(this.SeeWeb_Click);
            // 
            // m_CopyrightLabel
            // 
            this.m_CopyrightLabel.AutoSize = true;
            this.m_CopyrightLabel.Location = new System.Drawing.Point(93, 52);
            this.m_CopyrightLabel.Name = "m_CopyrightLabel";
            this.m_CopyrightLabel.Size = new System.Drawing.Size(54, 12);
            this.m_CopyrightLabel.TabIndex = 13;
            this.m_CopyrightLabel.Text = "Copyright";
            // 
            // m_VersionLabel
            // 
            this.m_VersionLabel.AutoSize = true;
            this.m_VersionLabel.Location = new System.Drawing.Point(93, 28);
            this.m_VersionLabel.Name = "m_VersionLabel";
            this.m_VersionLabel.Size = new System.Drawing.Size(44, 12);
            this.m_VersionLabel.TabIndex = 12;
            this.m_VersionLabel.Text = "Version";
            // 
            // m_ProductNameLabel
            // 
            this.m_ProductNameLabel.AutoSize = true;
            this.m_ProductNameLabel.Location = new System.Drawing.Point(93, 5);
            this.m_ProductNameLabel.Name = "m_ProductNameLabel";
            this.m_ProductNameLabel.Size = new System.Drawing.Size(77, 12);
            this.m_ProductNameLabel.TabIndex = 11;
            this.m_ProductNameLabel.Text = "Product Name";
            // 
            // VersionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(500, 120);
            this.Controls.Add(this.m_PictureBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_CopyrightLabel);
            this.Controls.Add(this.m_VersionLabel);
            this.Controls.Add(this.m_ProductNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "VersionForm";
            this.Text = "Version Information";
            this.Load += new System.EventHandler(this.VersionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
