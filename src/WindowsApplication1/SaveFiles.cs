/*
 * Copies runs of 512-byte sectors from a chosen drive into files in a target folder on a worker
 * thread, while this form shows progress. Showing the form calls Start_Job, which runs Save_files
 * on a new thread. For each to_save entry it reads the sectors through DiskAccess and writes them
 * under a numbered name. Label and progress updates go back to the UI thread through Invoke. Files
 * typed OLE2 or ZIP are then inspected and moved into Office subfolders named for the detected
 * kind. to_save, types, SelectedDrive, selectedpath and totalsize must be set before the form is
 * shown.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Management;
using MyDiskIO;
using ZIPTOOFFICE2007;

namespace WindowsApplication1
{
	public class SaveFiles : System.Windows.Forms.Form
	{
		
		public ZIPTOOFFICE2007.OfficeFileDetector OfficeChecker = new OfficeFileDetector();
		
		
		/// <summary>
		/// Total bytes to copy; it is the divisor for the progress fraction, and currentsize counts
		/// bytes written so far.
		/// </summary>
		public ulong totalsize = 0;
		public ulong currentsize = 0;
		public Thread Save_Thread;
		public ArrayList to_save = new ArrayList();
		public ArrayList types = new ArrayList();
		public AllDIO DiskAccess = new AllDIO();
		public DriveEntryType SelectedDrive = new DriveEntryType();
		public string selectedpath;
		/// <summary>
		/// Only the first 51200 bytes are filled, because each ReadData call asks for that many.
		/// </summary>
		public byte[] buff = new byte[512000];
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ProgressBar progressBar1;
		/// <summary>
		/// labeltext and prgbar_value are written on the worker thread, then read on the UI thread
		/// by setlabel and setprgbar through Invoke.
		/// </summary>
		private string labeltext;
		private int prgbar_value=0;

		private delegate void labelinvoke();
		private delegate void prgbarinvoke();

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Hides the form rather than closing it, so FormClosed is not raised and the copy
			// keeps running.
			this.Hide();
		}

		public void setlabel()
		{
			label1.Text = labeltext;
		}

		public void setprgbar()
		{
			progressBar1.Value=prgbar_value;
		}
		
		
		/// <summary>
		/// Matches drive.Name exactly, so driveName needs the root form, such as "D:\". Returns -1
		/// when no ready drive matches.
		/// </summary>
		public long GetTotalFreeSpace(string driveName)
		{
			foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives()){
				if (drive.IsReady == true){
					if (drive.Name == driveName){
						return drive.TotalFreeSpace;
					}
				}
			}
			return -1;
		}		

		public void Save_files() //Funktion für Speicherthread
		{
			bool cancel = false;
			DiskAccess.Open(ref SelectedDrive);
			// One counter per entry of types, indexed by file_found.type_index.
			uint[] anz=new uint[types.Count];
			file_found found;
			filetype typ;
			uint r;
			ulong s;
			int t;
			FileStream fs = null;
			currentsize=0;
			for (int i=0;i<to_save.Count;i++)
			{
				try
				{
				found=(file_found)to_save[i];
				typ=(filetype)types[found.type_index];
				anz[found.type_index]++;
				// The name uses the loop index, so entry 3 of type "jpg" is written as
				// Picture3.jpg.
				labeltext="Picture" + i.ToString()+ "." + typ.extension;
				label1.Invoke(new labelinvoke(setlabel));

					// Free bytes divided by 512 give free sectors, compared with found.size in
					// sectors. Answering Yes rechecks the space and asks again while it is still
					// short.
					while ((ulong)this.GetTotalFreeSpace(this.selectedpath.Substring(0, 3)) / 512 < found.size)
					{
						DialogResult Answer = DialogResult.None;

						this.Invoke((MethodInvoker)delegate
													{
														Answer = System.Windows.Forms.MessageBox.Show("There is not enough free space on taget drive. Dou you want to continue?", "Not enough free space", MessageBoxButtons.YesNo);
													});

						if (Answer == DialogResult.No)
						{
							cancel = true;
							break;
						}
					}
					if (cancel)
					break;

					// File.Create replaces any file of the same name already in the folder.
					fs = File.Create(selectedpath + "\\" + labeltext);
					r = 1;
					s = 0;
					// Stops when a read returns no bytes or when found.size * 512 bytes have been
					// covered.
					while ((r > 0) && s < (found.size * 512))
					{
						DiskAccess.ReadData(buff, ((long)found.startposition * 512) + (long)s, 51200, ref r);
						// Trims the last chunk. For 150 sectors (76800 bytes), the first read
						// writes 51200 bytes. The second gives r + s = 102400, so only 76800 -
						// 51200 = 25600 bytes are written.
						if (r + s < found.size * 512)
							t = (int) r;
						else
							t = (int)((found.size * 512) -s);
						fs.Write(buff, 0, t);
						s = s + r;
						currentsize = currentsize + (uint)t;
						// The bar runs from 0 to progressBar1.Maximum, 500. For example,
						// 300 of 1200 bytes gives 125. The clamp guards against currentsize
						// passing totalsize.
						prgbar_value =(int) ((progressBar1.Maximum * ((float)currentsize / (float)totalsize)));
						if (prgbar_value > progressBar1.Maximum)
							prgbar_value = progressBar1.Maximum;
						progressBar1.Invoke(new prgbarinvoke(setprgbar));
					}
					fs.Flush();
					fs.Close();
					// After checking, the file is renamed to startposition.type inside a
					// subfolder. A result of "OLE2" leaves it in place, and an unlisted type goes
					// to "Office - Unknown".
					if (typ.extension == "OLE2")
					{
						// Checks the file just written, selectedpath\name.
						string newtype = OfficeChecker.CheckOLEType(selectedpath + "\\" + labeltext);
						if (newtype != "OLE2")
						{
							string targetdir = "Office - Unknown";
							if (newtype == "DOC") targetdir= "Office - Word";
							if (newtype == "XLS") targetdir= "Office - Excel";
							if (newtype == "PPT") targetdir= "Office - Power Point";
							if (newtype == "VSD") targetdir= "Office - Visio";

							if (!Directory.Exists(selectedpath + "\\" + targetdir))
							{
								Directory.CreateDirectory(selectedpath + "\\" + targetdir);
							}
							System.IO.File.Move(selectedpath + "\\" + labeltext, selectedpath + "\\" + targetdir + "\\" + found.startposition + "." + newtype);
						}
					}

					if (typ.extension == "ZIP")
					{
						string newtype = OfficeChecker.CheckZip2(selectedpath + "\\" + labeltext);
						// A null result leaves the ZIP file where it is.
						if (newtype != null)
						{
							string targetdir = "Office 2007 - Unknown";
							if (newtype == "docx") targetdir = "Office 2007 - Word";
							if (newtype == "xlsx") targetdir = "Office 2007 - Excel";
							if (newtype == "pptx") targetdir = "Office 2007 - Power Point";

							if (!Directory.Exists(selectedpath + "\\" + targetdir))
							{
								Directory.CreateDirectory(selectedpath + "\\" + targetdir);
							}
							System.IO.File.Move(selectedpath + "\\" + labeltext, selectedpath + "\\" + targetdir + "\\" + found.startposition + "." + newtype);

						}
					}

				}
				catch (Exception mex)
				{
					// The error is shown from the worker thread, and the loop goes on to the next
					// entry.
					if (fs != null)
						fs.Close();
					System.Windows.Forms.MessageBox.Show(mex.ToString());
				}
			}
			DiskAccess.Close();
			// On success the bar is filled and the button that opens the folder is shown. A cancel
			// from the free-space prompt closes the form through the UI thread instead.
			if (!cancel)
			{
				labeltext = "FINISHED";
				label1.Invoke(new labelinvoke(setlabel));
				progressBar1.Invoke((MethodInvoker)delegate
				{
					progressBar1.Value = progressBar1.Maximum;
				});

				this.Invoke((MethodInvoker)delegate
				{
					button2.Visible = true;
				});
			}
			else
			{
				this.Invoke((MethodInvoker)delegate
				{
					Close();
				});
			}
		}

		public void Start_Job()
		{
			label1.Text = "...";
			button2.Visible = false;
			Save_Thread = new Thread(new ThreadStart(Save_files));
			Save_Thread.Start();
		}

		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SaveFiles()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		void SaveFiles_Shown(object sender, System.EventArgs e)
		{
			Start_Job();
		}

		void SaveFiles_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Stops the worker thread if it is still copying when the form closes.
			Save_Thread.Abort();
			this.Close();
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.progressBar1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(4, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(437, 72);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Status:";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(11, 20);
			this.progressBar1.Maximum = 500;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(418, 23);
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 46);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 18);
			this.label1.TabIndex = 0;
			this.label1.Text = "...";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(358, 81);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Close";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(127, 81);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(193, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "Go to recovered files";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Visible = false;
			this.button2.Click += new System.EventHandler(this.Button2Click);
			// 
			// SaveFiles
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(445, 108);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SaveFiles";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Photo Recovery - Saving files:";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SaveFiles_FormClosed);
			this.Shown += new System.EventHandler(this.SaveFiles_Shown);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		void Button2Click(object sender, System.EventArgs e)
		{
			// Opens the target folder in Windows Explorer.
			System.Diagnostics.Process.Start("explorer.exe", this.selectedpath);
		}
	}
}
