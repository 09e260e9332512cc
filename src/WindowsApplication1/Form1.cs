/*
 * Lets the user pick one of the drive paths it was given and the picture types, then prepares and
 * shows a Form2 scan window for that drive. Start_Scan opens the drive through the Form2's DIO and
 * copies the drive size and checkbox choices into it. It registers five file types with their
 * header bytes through Add_type, then builds a two-plane pre-filter from the header_bytes table
 * before showing the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
namespace WindowsApplication1
{
	public class Form1 : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ListBox listBox1;
		public System.Windows.Forms.CheckBox checkBox1;
		public System.Windows.Forms.CheckBox checkBox2;
		public System.Windows.Forms.CheckBox checkBox3;
		public System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.Button button1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1(string[] drives)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The paths come straight from the command line; with none given, nothing is selected
			// and Start_Scan only shows a message.
			listBox1.Items.AddRange(drives);
			if (drives.Length > 0)
				listBox1.SelectedIndex = 0;
		}

		private void Add_type(Form2 scan, string extension, string description, ulong max_filesize, byte[] header)
		{
			filetype f = new filetype();
			f.extension = extension;
			f.description = description;
			f.max_filesize = max_filesize;
			f.header_counter = header.Length;
			for (int i = 0; i < header.Length; i++)
			{
				header h = new header();
				h.index = (byte)i;
				// Read before filetypes.Add at the end, so Count is the index the new type is
				// about to get.
				h.type_index = scan.Result.filetypes.Count;
				h.shift = i;
				h.exp = header[i];
				scan.headers.Add(h);
			}
			scan.Result.filetypes.Add(f);
		}

		/// <summary>
		/// Sets up a Form2 on the chosen drive and shows it, which starts the scan. Returns null
		/// when no drive is chosen or it cannot be opened.
		/// </summary>
		public Form2 Start_Scan()
		{
			if (listBox1.SelectedItem == null)
			{
				MessageBox.Show("Choose a drive to scan first.");
				return null;
			}
			Form2 scan = new Form2();
			MyDiskIO.DriveEntryType drive = new MyDiskIO.DriveEntryType();
			drive.DriveName = (string)listBox1.SelectedItem;
			try
			{
				// Open writes DriveSize into drive through ref before drive is copied into
				// scan.selected; any exception it throws ends the call with null.
				scan.DIO.Open(ref drive);
			}
			catch (Exception ex)
			{
				MessageBox.Show("The drive cannot be opened: " + ex.Message);
				return null;
			}
			scan.selected = drive;
			scan.start_offset = 0;
			scan.end_offset = drive.DriveSize;
			// checkBox1 to checkBox3 are the JPG, GIF and PNG boxes, and checkBox4 is the larger
			// than 500 x 500 filter.
			scan.cjpg = checkBox1.Checked;
			scan.cgif = checkBox2.Checked;
			scan.cpng = checkBox3.Checked;
			scan.cexcl = checkBox4.Checked;
			// This order fixes the type indices JPG 0, GIF 1, PNG 2, OLE2 3, ZIP 4. max_filesize
			// is in bytes, so 20971520 caps a JPG at 40960 sectors of 512 in Search_Result.
			Add_type(scan, "JPG", "JPEG pictures", 20971520, new byte[] {0xFF, 0xD8, 0xFF});
			Add_type(scan, "GIF", "GIF pictures", 10485760, new byte[] {0x47, 0x49, 0x46, 0x38});
			Add_type(scan, "PNG", "PNG pictures", 20971520, new byte[] {0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A});
			Add_type(scan, "OLE2", "Office documents", 52428800, new byte[] {0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1});
			Add_type(scan, "ZIP", "ZIP and Office 2007 documents", 52428800, new byte[] {0x50, 0x4B, 0x03, 0x04});
			scan.Fill_header_bytes();
			// Pre-filter for ScanBuffer: plane 0 flags each type's first header byte at its
			// offset, plane 1 its second, and bytes_to_analize lists each offset once a plane.
			for (int i = 0; i < scan.Result.filetypes.Count; i++)
			{
				for (int p = 0; p < 2; p++)
				{
					int shift = scan.header_bytes[i,p,0];
					bool listed = false;
					// Keeps each offset listed once per plane, however many types share it.
					for (int i2 = 0; i2 < scan.bytes_to_analize_counter[p]; i2++)
						listed = listed || scan.bytes_to_analize[i2,p] == shift;
					if (!listed)
						scan.bytes_to_analize[scan.bytes_to_analize_counter[p]++,p] = shift;
					// Set even when the offset was already listed, because several types can flag
					// different bytes at the same offset.
					scan.header_bytes_matrix[shift,scan.header_bytes[i,p,1],p] = 1;
				}
			}
			scan.Show();
			return scan;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			Start_Scan();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(8, 8);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(383, 82);
			this.listBox1.TabIndex = 0;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = true;
			this.checkBox1.Location = new System.Drawing.Point(8, 96);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 1;
			this.checkBox1.Text = "JPG";
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Checked = true;
			this.checkBox2.Location = new System.Drawing.Point(68, 96);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.TabIndex = 2;
			this.checkBox2.Text = "GIF";
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Checked = true;
			this.checkBox3.Location = new System.Drawing.Point(128, 96);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.TabIndex = 3;
			this.checkBox3.Text = "PNG";
			// 
			// checkBox4
			// 
			this.checkBox4.AutoSize = true;
			this.checkBox4.Location = new System.Drawing.Point(8, 119);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.TabIndex = 4;
			this.checkBox4.Text = "only pictures larger than 500 x 500";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(316, 115);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 5;
			this.button1.Text = "Start";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(399, 145);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.checkBox4);
			this.Controls.Add(this.checkBox3);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.listBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "QUALARA - Photo Recovery";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
