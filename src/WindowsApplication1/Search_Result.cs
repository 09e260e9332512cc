using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
namespace WindowsApplication1
{
	public class file_found
	{
		// Start sector on the drive.
		public ulong startposition;
		public int type_index;
		// Picture width and height; 0x0 when not decoded.
		public Size GSize;
		// Length in 512-byte sectors, set by Search_Result.
		public ulong size;

		public file_found()
		{
		}

	}

	public class Search_Result : System.Windows.Forms.Form
	{
		public ArrayList filetypes = new ArrayList();
		public ArrayList files_found = new ArrayList();
		// The types listed in checkedListBox1, in the same order.
		public ArrayList listed_types = new ArrayList();
		public MyDiskIO.DriveEntryType selected;

		public bool cjpg;
		public bool cgif;
		public bool cpng;
		public bool cexcl;

		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Search_Result()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public string convert_size(ulong bytes)
		{
			if (bytes >= 1073741824)
				return (bytes/1073741824).ToString()+" GB";
			if (bytes >= 1048576)
				return (bytes/1048576).ToString()+" MB";
			if (bytes >= 1024)
				return (bytes/1024).ToString()+" KB";
			return bytes.ToString()+" bytes";
		}

		/// <summary>
		/// Sets each find's size: up to the next find or the end of the drive, at most its type's
		/// max_filesize. Then keeps only the finds Form2 counted.
		/// </summary>
		public void Size_files()
		{
			ArrayList kept = new ArrayList();
			ulong drive_end = ((ulong)selected.DriveSize+511)/512;
			for (int i = 0; i < files_found.Count; i++)
			{
				file_found x = (file_found)files_found[i];
				filetype f = (filetype)filetypes[x.type_index];
				ulong end = drive_end;
				if (i+1 < files_found.Count)
					end = ((file_found)files_found[i+1]).startposition;
				x.size = Math.Min(end-x.startposition, f.max_filesize/512);

				// Only the pictures Form2 counted are kept; OLE2 and ZIP finds always are.
				if (f.extension == "JPG" || f.extension == "GIF" || f.extension == "PNG")
				{
					bool box = f.extension == "JPG" ? cjpg : f.extension == "GIF" ? cgif : cpng;
					if (!box || cexcl && (x.GSize.Width <= 500 || x.GSize.Height <= 500))
						continue;
				}
				kept.Add(x);
			}
			files_found = kept;
		}

		private void Search_Result_Shown(object sender, System.EventArgs e)
		{
			Size_files();
			foreach (file_found x in files_found)
			{
				filetype f = (filetype)filetypes[x.type_index];
				f.detected_files++;
				f.detected_total_size += x.size*512;
			}
			foreach (filetype f in filetypes)
			{
				if (f.detected_files > 0)
				{
					f.selected = true;
					listed_types.Add(f);
					checkedListBox1.Items.Add(f.description + ": " + f.detected_files.ToString() + " files, " + convert_size(f.detected_total_size), true);
				}
			}
		}

		/// <summary>
		/// Copies the finds of the ticked types into path through the SaveFiles window it returns.
		/// </summary>
		public SaveFiles Save(string path)
		{
			SaveFiles s = new SaveFiles();
			for (int i = 0; i < listed_types.Count; i++)
				((filetype)listed_types[i]).selected = checkedListBox1.GetItemChecked(i);
			foreach (file_found x in files_found)
			{
				if (((filetype)filetypes[x.type_index]).selected)
				{
					s.to_save.Add(x);
					s.totalsize += x.size*512;
				}
			}
			s.types = filetypes;
			s.SelectedDrive = selected;
			s.selectedpath = path;
			s.Show();
			return s;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if (checkedListBox1.CheckedItems.Count > 0 && folderBrowserDialog1.ShowDialog() == DialogResult.OK)
				Save(folderBrowserDialog1.SelectedPath);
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
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.button1 = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.Location = new System.Drawing.Point(8, 8);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(383, 124);
			this.checkedListBox1.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(316, 138);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Save";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "Folder for the recovered files:";
			// 
			// Search_Result
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(399, 167);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.checkedListBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Search_Result";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Photo Recovery - Search results";
			this.Shown += new System.EventHandler(this.Search_Result_Shown);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
