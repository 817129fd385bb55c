/*
 * Runs a slideshow window that shows image files one at a time in a picture box. The file names
 * sit in an in-memory data table, and a timer steps through them either in row order or at random.
 * On load, the list-file path, random flag and interval are read from the current user's registry;
 * the list is then read from that file, and playback starts when it has rows. On close the
 * settings are written back. The settings dialog replaces the list and timing, and the menus
 * toggle play and pause, full screen and help. A picture that fails to load can be dropped from
 * the list, and the list file is rewritten. The show index is shared by the start action and the
 * timer tick, so both continue from the same position.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace ShowMyFavoritePictures
{
	/// <summary>
	/// ShowMyFavoritePicturesForm
	/// </summary>
	public class ShowMyFavoritePicturesForm : System.Windows.Forms.Form
	{
		#region Fields (7)

		/// <summary>
		/// Registry Software Key
		/// </summary>
		public const string REGISTRY_SOFTWARE_KEY = "Software";
		/// <summary>
		/// Registry Sub Key
		/// </summary>
		public const string REGISTRY_SUB_KEY = "Apl_Setting";
		/// <summary>
		/// XmlFile Registry Sub Key
		/// </summary>
		public const string REGISTRY_SUB_XMLFILE_KEY = "SetingXML";
		/// <summary>
		/// Timer Interval Registry Sub Key
		/// </summary>
		public const string REGISTRY_SUB_TIMER_INTERVAL_KEY = "Interval";
		/// <summary>
		/// Random Play Registry Sub Key
		/// </summary>
		public const string REGISTRY_SUB_RANDOM_PLAY_KEY = "RanDomPlay";
		/// <summary>
		/// Random Play: 1 random, 0 in order
		/// </summary>
		private int m_RandomPlay;
		/// <summary>
		/// Random Number Maker
		/// </summary>
		private Random m_random = new Random();
		/// <summary>
		/// Show Index
		/// </summary>
		private int m_ShowIndex;
		/// <summary>
		/// Xml File
		/// </summary>
		private string m_XmlFile = string.Empty;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip m_MenuStrip;
		private System.Windows.Forms.ToolStripMenuItem settingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem setShowPicturesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem versionToolStripMenuItem;
		private System.Windows.Forms.Panel m_PicturePanel;
		private System.Windows.Forms.PictureBox m_PictureBox;
		private System.Data.DataSet m_DataSet;
		private System.Data.DataTable m_PictureTable;
		private System.Data.DataColumn m_FileNameDataColumn;
		private System.Data.DataColumn m_RemarkDataColumn;
		private System.Windows.Forms.Timer m_Timer;
		private System.Windows.Forms.ToolStripMenuItem m_PlayToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_PlayToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem fullScreenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearHistoryToolStripMenuItem;

		#endregion Fields

		#region Constructors (1)

		/// <summary>
		/// ShowMyFavoritePicturesForm
		/// </summary>
		public ShowMyFavoritePicturesForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
            InitializeComponent();
		}

		#endregion Constructors

		#region Methods (12)

		// Protected Methods (1) 

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			// Components in the designer container, including the slideshow timer, are released
			// only on an explicit Dispose and not from a finalizer.
			if(disposing)
			{
                if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		// Public Methods (3) 

		/// <summary>
		/// GetResizeImage
		/// </summary>
		/// <param name="sourceImage"></param>
		/// <param name="ResizeWidth"></param>
		/// <param name="ResizeHeight"></param>
		/// <returns></returns>
		public static Bitmap GetResizeImage(Bitmap sourceImage,
			int ResizeWidth,int ResizeHeight)
		{
			// Stretches the whole source into a new bitmap of exactly the requested size, so the
			// aspect ratio is not kept: a 400x300 source at 100x100 is squeezed sideways. The
			// caller owns the result, and the source is not disposed.
			Bitmap bmpOut = new Bitmap(ResizeWidth,ResizeHeight);
			Graphics g = Graphics.FromImage(bmpOut);
			g.InterpolationMode =
				System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.DrawImage(sourceImage,0,0,ResizeWidth,ResizeHeight);
			g.Dispose();
			return bmpOut;
		}

		/// <summary>
		/// GetRotate
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static Bitmap GetRotate(string filename)
		{
            // Loads the file and, if it carries a property item with id 274, rotates the bitmap in
            // place as the switch below selects. The file stays locked by GDI+ until the bitmap is
            // disposed, which is why callers dispose the image they replace.
            var bmp = new Bitmap(filename);
			var rft = RotateFlipType.RotateNoneFlipNone;
			foreach (var pitem in bmp.PropertyItems)
			{
				if (pitem.Id != 274)
				{
					continue;
				}
				// Only the first value byte is read: 3 turns the image 180 degrees, 6 turns it 90
				// and 8 turns it 270, all clockwise. Any other value leaves it as loaded.
				switch (pitem.Value[0])
				{
					case 3:
						rft = RotateFlipType.Rotate180FlipNone;
						break;
					case 6:
						rft = RotateFlipType.Rotate90FlipNone;
						break;
					case 8:
						rft = RotateFlipType.Rotate270FlipNone;
						break;
				}
			}
			if (rft != RotateFlipType.RotateNoneFlipNone)
			{
				bmp.RotateFlip(rft);
			}
			return bmp;
		}
		/// <summary>
		/// Greatest Common Divisor
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static uint GreatestCommonDivisor(uint a, uint b)
		{
			// Euclid's algorithm, with the arguments swapped so that a >= b. For example, (12, 18)
			// becomes (18, 12), then (12, 6), then (6, 0), and 6 is returned. A zero b returns a,
			// so (0, 0) gives 0.
			if (a < b)
			{
				return GreatestCommonDivisor(b, a);
			}
			while (b != 0)
			{
				var rem = a % b;
				a = b;
				b = rem;
			}
			return a;
		}

		// Private Methods (8) 

		/// <summary>
		/// Cancel Full Screen
		/// </summary>
		private void CancelFullScreen()
		{
			// Undoes only the exact state the full-screen item sets (no border and maximized), so
			// a click on the picture in a normal window changes nothing.
			if (FormBorderStyle == FormBorderStyle.None
			    && WindowState == FormWindowState.Maximized)
			{
				FormBorderStyle = FormBorderStyle.Sizable;
				WindowState = FormWindowState.Normal;
				this.m_MenuStrip.Visible = true;
			}
		}



		/// <summary>
		/// Get Command History from Registry
		/// </summary>
		private void GetCommandHistoryFromRegistry()
		{
			// Each level of the key path is opened read-only. If any level is missing, the fields
			// keep their current values and every key already opened is closed.
			var software =
				Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
					REGISTRY_SOFTWARE_KEY);
			if (software == null)
			{
				return;
			}
			var sftApl = software.OpenSubKey(Application.ProductName);
			if (sftApl == null)
			{
				software.Close();
				return;
			}
			var key = sftApl.OpenSubKey(REGISTRY_SUB_KEY);
			if (key == null)
			{
				sftApl.Close();
				software.Close();
				return;
			}
			// Missing values fall back to no list file, in-order play, and the timer's current
			// interval of 10000 ms from the designer.
			m_XmlFile = (string)key.GetValue(REGISTRY_SUB_XMLFILE_KEY,string.Empty);
			m_RandomPlay =
				(int) key.GetValue(REGISTRY_SUB_RANDOM_PLAY_KEY,0);
			m_Timer.Interval =
				(int) key.GetValue(REGISTRY_SUB_TIMER_INTERVAL_KEY,
				                   m_Timer.Interval);
			key.Close();
			sftApl.Close();
			software.Close();
		}

		/// <summary>
		/// Initialize Component
		/// </summary>
		private void InitializeComponent()
		{
		    this.components = new System.ComponentModel.Container();
		    var resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowMyFavoritePicturesForm));
		    this.m_MenuStrip = new System.Windows.Forms.MenuStrip();
		    this.settingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.setShowPicturesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.clearHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.m_PlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.m_PlayToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
		    this.fullScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
		    this.versionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		    this.m_PicturePanel = new System.Windows.Forms.Panel();
		    this.m_PictureBox = new System.Windows.Forms.PictureBox();
		    this.m_DataSet = new System.Data.DataSet();
		    this.m_PictureTable = new System.Data.DataTable();
		    this.m_FileNameDataColumn = new System.Data.DataColumn();
		    this.m_RemarkDataColumn = new System.Data.DataColumn();
		    this.m_Timer = new System.Windows.Forms.Timer(this.components);
		    this.m_MenuStrip.SuspendLayout();
		    this.m_PicturePanel.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.m_DataSet)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.m_PictureTable)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // m_MenuStrip
		    // 
		    this.m_MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
		    this.settingToolStripMenuItem,
		    this.m_PlayToolStripMenuItem,
		    this.helpToolStripMenuItem});
		    resources.ApplyResources(this.m_MenuStrip, "m_MenuStrip");
		    this.m_MenuStrip.Name = "m_MenuStrip";
		    // 
		    // settingToolStripMenuItem
		    // 
		    this.settingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		    this.setShowPicturesToolStripMenuItem,
		    this.clearHistoryToolStripMenuItem});
		    this.settingToolStripMenuItem.Name = "settingToolStripMenuItem";
		    resources.ApplyResources(this.settingToolStripMenuItem, "settingToolStripMenuItem");
		    // 
		    // setShowPicturesToolStripMenuItem
		    // 
		    this.setShowPicturesToolStripMenuItem.Name = "setShowPicturesToolStripMenuItem";
		    resources.ApplyResources(this.setShowPicturesToolStripMenuItem, "setShowPicturesToolStripMenuItem");
		    this.setShowPicturesToolStripMenuItem.Click += new System.EventHandler(this.SetShowPicturesToolStripMenuItem_Click);
		    // 
		    // clearHistoryToolStripMenuItem
		    // 
		    this.clearHistoryToolStripMenuItem.Name = "clearHistoryToolStripMenuItem";
		    resources.ApplyResources(this.clearHistoryToolStripMenuItem, "clearHistoryToolStripMenuItem");
		    this.clearHistoryToolStripMenuItem.Click += new System.EventHandler(this.ClearHistoryToolStripMenuItem_Click);
		    // 
		    // m_PlayToolStripMenuItem
		    // 
		    this.m_PlayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		    this.m_PlayToolStripMenuItem1,
		    this.fullScreenToolStripMenuItem});
		    this.m_PlayToolStripMenuItem.Name = "m_PlayToolStripMenuItem";
		    resources.ApplyResources(this.m_PlayToolStripMenuItem, "m_PlayToolStripMenuItem");
		    // 
		    // m_PlayToolStripMenuItem1
		    // 
		    this.m_PlayToolStripMenuItem1.Name = "m_PlayToolStripMenuItem1";
		    resources.ApplyResources(this.m_PlayToolStripMenuItem1, "m_PlayToolStripMenuItem1");
		    this.m_PlayToolStripMenuItem1.Click += new System.EventHandler(this.StartButton_Click);
		    // 
		    // fullScreenToolStripMenuItem
		    // 
		    this.fullScreenToolStripMenuItem.Name = "fullScreenToolStripMenuItem";
		    resources.ApplyResources(this.fullScreenToolStripMenuItem, "fullScreenToolStripMenuItem");
		    this.fullScreenToolStripMenuItem.Click += new System.EventHandler(this.FullScreenToolStripMenuItem_Click);
		    // 
		    // helpToolStripMenuItem
		    // 
		    this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		    this.helpToolStripMenuItem1,
		    this.versionToolStripMenuItem});
		    this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
		    resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
		    // 
		    // helpToolStripMenuItem1
		    // 
		    this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
		    resources.ApplyResources(this.helpToolStripMenuItem1, "helpToolStripMenuItem1");
		    this.helpToolStripMenuItem1.Click += new System.EventHandler(this.HelpToolStripMenuItem1_Click);
		    // 
		    // versionToolStripMenuItem
		    // 
		    this.versionToolStripMenuItem.Name = "versionToolStripMenuItem";
		    resources.ApplyResources(this.versionToolStripMenuItem, "versionToolStripMenuItem");
		    this.versionToolStripMenuItem.Click += new System.EventHandler(this.VersionToolStripMenuItem_Click);
		    // 
		    // m_PicturePanel
		    // 
		    this.m_PicturePanel.Controls.Add(this.m_PictureBox);
		    resources.ApplyResources(this.m_PicturePanel, "m_PicturePanel");
		    this.m_PicturePanel.Name = "m_PicturePanel";
		    // 
		    // m_PictureBox
		    // 
		    this.m_PictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		    resources.ApplyResources(this.m_PictureBox, "m_PictureBox");
		    this.m_PictureBox.Name = "m_PictureBox";
		    this.m_PictureBox.TabStop = false;
		    this.m_PictureBox.Click += new System.EventHandler(this.PictureBox_Click);
		    // 
		    // m_DataSet
		    // 
		    this.m_DataSet.DataSetName = "PictureDataSet";
		    this.m_DataSet.Tables.AddRange(new System.Data.DataTable[] {
		    this.m_PictureTable});
		    // 
		    // m_PictureTable
		    // 
		    this.m_PictureTable.Columns.AddRange(new System.Data.DataColumn[] {
		    this.m_FileNameDataColumn,
		    this.m_RemarkDataColumn});
		    this.m_PictureTable.TableName = "m_PictureTable";
		    // 
		    // m_FileNameDataColumn
		    // 
		    this.m_FileNameDataColumn.ColumnName = "FileName";
		    // 
		    // m_RemarkDataColumn
		    // 
		    this.m_RemarkDataColumn.ColumnName = "Remark";
		    // 
		    // m_Timer
		    // 
		    this.m_Timer.Interval = 10000;
		    this.m_Timer.Tick += new System.EventHandler(this.Timer_Tick);
		    // 
		    // $this
		    // 
		    resources.ApplyResources(this, "$this");
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		    this.Controls.Add(this.m_PicturePanel);
		    this.Controls.Add(this.m_MenuStrip);
		    this.MainMenuStrip = this.m_MenuStrip;
		    this.Name = "ShowMyFavoritePicturesForm";
		    this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShowMyFavoritePicturesForm_FormClosing);
		    this.Load += new System.EventHandler(this.ShowMyFavoritePicturesForm_Load);
		    this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ShowMyFavoritePicturesForm_MouseMove);
		    this.m_MenuStrip.ResumeLayout(false);
		    this.m_MenuStrip.PerformLayout();
		    this.m_PicturePanel.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.m_DataSet)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.m_PictureTable)).EndInit();
		    this.ResumeLayout(false);
		    this.PerformLayout();

		}

		/// <summary>
		/// Save Command History To Registry
		/// </summary>
		private void SaveCommandHistoryToRegistry()
		{
			// Software is opened writable, and the product and settings subkeys are created if
			// absent, so the first close builds the key path.
			var software =
				Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_SOFTWARE_KEY,
				                                                true);
			if (software == null)
			{
				return;
			}
			var sftApl = software.CreateSubKey(Application.ProductName);
			if (sftApl == null)
			{
				software.Close();
				return;
			}
			var key = sftApl.CreateSubKey(REGISTRY_SUB_KEY);
			if (key == null)
			{
				sftApl.Close();
				software.Close();
				return;
			}
			// An empty path is not written, so a previously stored path stays in the registry;
			// only the clear-history item overwrites it with an empty string.
			if (!string.IsNullOrEmpty(m_XmlFile))
			{
				key.SetValue(REGISTRY_SUB_XMLFILE_KEY,
				             m_XmlFile,
				             Microsoft.Win32.RegistryValueKind.String);
			}
			key.SetValue(REGISTRY_SUB_RANDOM_PLAY_KEY,
			             m_RandomPlay,
			             Microsoft.Win32.RegistryValueKind.DWord);
			// The interval is stored in milliseconds, the unit the timer itself uses.
			key.SetValue(REGISTRY_SUB_TIMER_INTERVAL_KEY,
			             m_Timer.Interval,
			             Microsoft.Win32.RegistryValueKind.DWord);
			key.Close();
			sftApl.Close();
			software.Close();
		}

		/// <summary>
		/// Set Show Pictures Tool Strip Menu Item_ Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SetShowPicturesToolStripMenuItem_Click(object sender,
		                                                    System.EventArgs e)
		{
			// The current list goes to the dialog as an array, or as null when the table is empty.
			string[] fileNames = null;
			if (m_PictureTable.Rows.Count > 0)
			{
				fileNames = new string[m_PictureTable.Rows.Count];
				for (var i = 0; i < fileNames.Length; i++)
				{
					fileNames[i] =
						(string) m_PictureTable.Rows[i][m_FileNameDataColumn];
				}
			}
			var frm = new SettingForm(fileNames);
			// The dialog works in whole seconds and the timer in milliseconds: 10000 ms appears as
			// 10, and 7 entered comes back as 7000 ms. Any fraction of a second is truncated.
			frm.TimeInterval = m_Timer.Interval / 1000;
			frm.RandomPlay = m_RandomPlay;
			// Only OK changes state; cancelling leaves the list, interval, random flag and path
			// untouched.
			if (frm.ShowDialog() == DialogResult.OK)
			{
				// The table is rebuilt from the dialog's list rather than merged, and the index
				// restarts at 0 so the next picture shown is the first of the new list.
				m_PictureTable.Clear();
				for (var i = 0; i < frm.FileList.Count; i++)
				{
					var row = m_PictureTable.NewRow();
					row[m_FileNameDataColumn] = frm.FileList[i];
					m_PictureTable.Rows.Add(row);
				}
				m_XmlFile = frm.XmlFileName;
				m_Timer.Interval = frm.TimeInterval * 1000;
				m_ShowIndex = 0;
				m_RandomPlay = frm.RandomPlay;
			}
			frm.Dispose();
		}

		/// <summary>
		/// 開始・一時停止ボタンクリック時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void StartButton_Click(object sender,
		                                EventArgs e)
		{
			StartPause();
		}

		/// <summary>
		/// 開始・一時停止処理
		/// </summary>
		private void StartPause()
		{
			// A running timer means playback is on. The click pauses it and sets both menu labels
			// to the start text, leaving the current picture on screen.
			if (m_Timer.Enabled)
			{
				m_Timer.Stop();
				m_PlayToolStripMenuItem.Text =
                    m_PlayToolStripMenuItem1.Text = ShowMyFavoritePictures.Properties.Resources.Start;
				return;
			}
			if (m_PictureTable.Rows.Count > 0)
			{
				// The first picture appears at once instead of after one full interval.
				ShowNextPicture();
				m_Timer.Start();
				m_PlayToolStripMenuItem.Text =
                    m_PlayToolStripMenuItem1.Text = ShowMyFavoritePictures.Properties.Resources.Stop;
                return;
			}
			
			// Reached only when playback is stopped and the list is empty.
			MessageBox.Show(ShowMyFavoritePictures.Properties.Resources.MessageNoFile,
                            ShowMyFavoritePictures.Properties.Resources.Error,
			                MessageBoxButtons.OK,
			                MessageBoxIcon.Hand);
		}

		// ReSharper disable once InconsistentNaming

		/// <summary>
		/// Show My Favorite Pictures Form_ Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ShowMyFavoritePicturesForm_Load(object sender,
		                                             EventArgs e)
		{
			try
			{
				// Settings must be read first because they supply the path of the list file loaded
				// next.
				GetCommandHistoryFromRegistry();
				if (!string.IsNullOrEmpty(m_XmlFile))
				{
					if (File.Exists(m_XmlFile))
					{
						m_DataSet.ReadXml(m_XmlFile);
						if (m_PictureTable.Rows.Count > 0)
						{
							// Playback starts on load only when the file actually produced rows.
							StartPause();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while reading settings or the file is reported, and the form still
				// opens with whatever was loaded.
				MessageBox.Show(ex.Message, ShowMyFavoritePictures.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Show My Favorite Pictures Form_ Form Closing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ShowMyFavoritePicturesForm_FormClosing(object sender,
		                                                    FormClosingEventArgs e)
		{
			SaveCommandHistoryToRegistry();
		}

		/// <summary>
		/// ShowMyFavoritePicturesForm_MouseMove
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ShowMyFavoritePicturesForm_MouseMove(object sender,
		                                                  MouseEventArgs e)
		{
		}

		/// <summary>
		/// Show Next Picture
		/// </summary>
		private void ShowNextPicture()
		{
			try
			{
				// Once the index passes the last row, it goes back to 0 in the same tick, so
				// with 3 pictures the ticks show 0, 1, 2, 0, 1, 2.
				if (m_ShowIndex >= m_PictureTable.Rows.Count) m_ShowIndex = 0;
				// After the wrap above, this holds whenever the table has rows. With an empty
				// table, the index is reset below and nothing is shown.
				if (m_ShowIndex < m_PictureTable.Rows.Count)
				{
					// The old image is held so it is disposed only after the new one is displayed.
					// If the file is missing, the old picture stays on screen.
					var bitmap = m_PictureBox.Image;
					if (m_RandomPlay == 1)
					{
						// In random mode the index becomes any row from 0 to Count-1, so repeats
						// can happen, and the increment below has no effect on the next pick while
						// random mode stays on.
						m_ShowIndex = m_random.Next(0,
						                          m_PictureTable.Rows.Count);
					}
					var fileName = (string) m_PictureTable.Rows[m_ShowIndex][m_FileNameDataColumn];
					if (File.Exists(fileName))
					{
						m_PictureBox.Image = GetRotate(fileName);
						if (bitmap != null)
						{
							bitmap.Dispose();
						}
					}
					// The index advances even when the file is missing, so a missing file is not
					// reported; the previous picture simply stays up for one more interval.
					m_ShowIndex++;
					return;
				}
				m_ShowIndex = 0;
			}
			catch (Exception ex)
			{
				// The index still names the failing row, because the load throws before the
				// increment is reached.
				var row = m_PictureTable.Rows[m_ShowIndex];
				// The timer waits while the question is open, so no further tick asks about the
				// same row.
				var running = m_Timer.Enabled;
				m_Timer.Stop();
				if (MessageBox.Show((string) row[m_FileNameDataColumn] +
				                    ShowMyFavoritePictures.Properties.Resources.ErrorPlay + ex.Message, ShowMyFavoritePictures.Properties.Resources.Error, 
				                    MessageBoxButtons.YesNo,
				                    MessageBoxIcon.Hand) == DialogResult.Yes)
				{
					// Removing the row shifts the later rows down, so the unchanged index now
					// points at the following picture.
					m_PictureTable.Rows.Remove(row);
					// The list file is rewritten only if it already exists, which keeps it in step
					// with the table.
					if (!string.IsNullOrEmpty(m_XmlFile) && File.Exists(m_XmlFile))
					{
						m_DataSet.WriteXml(m_XmlFile);
					}
				}
				else
				{
					// A kept row is passed over, so the next tick shows the next picture.
					m_ShowIndex++;
				}
				// Playback resumes only if it was running before the question was shown.
				m_Timer.Enabled = running;
			}
		}

		/// <summary>
		/// Timer_ Tick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Timer_Tick(object sender,
		                        EventArgs e)
		{
			ShowNextPicture();
		}

		private void VersionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Each click opens a new, modeless version window.
			var frm = new VersionForm();
			frm.Show();
		}

		/// <summary>
		/// Zoom
		/// </summary>
		/// <param name="zoomWidth"></param>
		/// <param name="zoomLines"></param>
		private void Zoom(int zoomWidth, int zoomLines)
		{
			// Replaces the shown image with a copy scaled to the given size and disposes the
			// previous one. Nothing happens while no picture is shown.
			if (m_PictureBox.Image != null)
			{
				var oimage = m_PictureBox.Image;
				var image = new Bitmap(oimage, zoomWidth, zoomLines);
				m_PictureBox.Image = image;
				oimage.Dispose();
			}
		}
		private void HelpToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			try
			{
				// Help is looked up in a Properties folder beside the executable, under a language
				// key plus Help.pdf, for example enHelp.pdf.
				var sPath = Application.StartupPath + Path.DirectorySeparatorChar + "Properties" + Path.DirectorySeparatorChar;
				string sKey;
				// The listed culture ids select the ja or zh key; every other culture gets en.
				switch (Thread.CurrentThread.CurrentUICulture.LCID)
				{
					case 0x11://17
					case 0x411://1041
						sKey = "ja";
						break;
					case 4:
					case 0x404://1028
					case 0x804://2052
					case 0xc04://3076
					case 0x1004://4100
					case 0x1404://5124
					case 0x7804://30724
					case 0x7c04://31748
						sKey = "zh";
						break;
					default:
						sKey = "en";
						break;
				}
				// A missing file or failed launch throws, and the catch below reports it.
				Process.Start(sPath + sKey + "Help.pdf");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ShowMyFavoritePictures.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void FullScreenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The border is removed and the window maximized so it fills the screen with the menu
			// hidden; clicking the picture restores it.
			this.FormBorderStyle = FormBorderStyle.None;
			this.WindowState = FormWindowState.Maximized;
			this.m_MenuStrip.Visible = false;
		}
		// ReSharper disable once InconsistentNaming
		private void PictureBox_Click(object sender, EventArgs e)
		{
			this.CancelFullScreen();
		}

		private void ClearHistoryToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var software =
				Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_SOFTWARE_KEY,
				                                                true);
			if (software == null)
			{
				return;
			}
			var sftApl = software.CreateSubKey(Application.ProductName);
			if (sftApl == null)
			{
				software.Close();
				return;
			}
			var key = sftApl.CreateSubKey(REGISTRY_SUB_KEY);
			if (key == null)
			{
				sftApl.Close();
				software.Close();
				return;
			}
			// Only the stored path is cleared. The loaded list, interval and random flag remain in
			// memory and are saved again on close, but the empty path then stays empty.
			m_XmlFile = string.Empty;
			key.SetValue(REGISTRY_SUB_XMLFILE_KEY,
				             m_XmlFile,
				             Microsoft.Win32.RegistryValueKind.String);
			key.Close();
			sftApl.Close();
			software.Close();
		}

		#endregion Methods
	}
}
