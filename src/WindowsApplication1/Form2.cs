/*
 * Scans a drive range for picture headers using three worker threads, and shows progress in a
 * small window. ReadBuffer fills one of two 5,120,000-byte buffers while ScanBuffer checks the
 * other at each sector start. Scan swaps the two through the buffer_ready and scan_ready flags,
 * and actual_buffer names the buffer under scan. A sector that passes the header_bytes_matrix
 * prefilter goes to Scan_Full and then ScanFileType, which record its sector number and, for JPG,
 * GIF and PNG, an image size read through Buffer_ReadByte. Display_Statistics refreshes the label
 * and progress bar from d_offset, and ShowResult closes the window and shows Result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using System.ComponentModel;
namespace WindowsApplication1
{
	/// <summary>
	/// Settings and counters for one kind of file searched for; Result.filetypes holds these, and
	/// its list position is the type index used by header and the lookup arrays.
	/// </summary>
	public class filetype
	{
		public string extension;
		public string description;
		public int start_position;
		public ulong min_filesize;
		public ulong max_filesize;
		public bool selected;

		public ulong detected_max_filesize;
		public ulong detected_total_size;
		public uint detected_files;
		public uint detected_skipped;

		/// <summary>
		/// ScanFileType runs its extra header checks only when this exceeds 2.
		/// </summary>
		public int header_counter;

		public filetype()
		{
		}

	}
	/// <summary>
	/// One expected byte of a file signature: exp is the byte value, shift its distance from the
	/// sector start, and type_index the filetype it belongs to.
	/// </summary>
	public class header
	{
		public byte index;
		public int type_index;
		public int shift;
		public byte exp;

		public header()
		{
		}

	}

	/// <summary>
	/// Scan window that owns the buffers, the handshake flags and the worker threads for one scan.
	/// </summary>
	public class Form2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// 1 means read_buffer1 is being scanned while read_buffer2 is filled; 2 means the reverse.
		/// </summary>
		public byte actual_buffer;
		public byte display_counter;
		/// <summary>
		/// Set by the reader when a buffer is full, cleared by Scan to let it read the next one.
		/// </summary>
		public bool buffer_ready;
		/// <summary>
		/// Set by the scanner when it is idle, cleared by Scan to start it on the freshly swapped
		/// buffer.
		/// </summary>
		public bool scan_ready;
		public bool eof;
		public bool working;
		public string speed;
	    public uint files_found;
		public MyDiskIO.DriveEntryType selected;
		/// <summary>
		/// Disk offset of the next read; it advances by the bytes actually read, so it also
		/// measures progress.
		/// </summary>
		public long d_offset;
		public long last_offset;
		public long pos_save;
		/// <summary>
		/// These and selected are read by the threads that Form2_Shown starts, so they need values
		/// before the form is shown.
		/// </summary>
		public long start_offset;
		public long end_offset;

		public ArrayList headers = new ArrayList();

		/// <summary>
		/// Offsets within a sector tested by ScanBuffer: column 0 for the first pass and column 1
		/// for the second, with bytes_to_analize_counter[0] and [1] giving how many rows of each
		/// column are used.
		/// </summary>
		public int[,] bytes_to_analize = new int[256,3];
		public byte[] bytes_to_analize_counter=new byte[3];

		//0 = b1, 1 = b2, 2 = count when index = 0 and 1 = when index = 1;
		public byte[,,] header_bytes_matrix = new byte[512,256,3];

		//H = byte, ex = index(0 o 1)
		public int[,,] header_bytes = new int[256,3,2];

		public MyDiskIO.AllDIO DIO = new MyDiskIO.AllDIO();
		//buffer para guardar los datos extraidos
		public byte[] read_buffer1=new Byte[5120000];
		/// <summary>
		/// Each of the two buffers holds 10000 sectors of 512 bytes.
		/// </summary>
		public byte[] read_buffer2=new Byte[5120000];
		public uint m_bytesRead;
		public ulong checkings;
		public Search_Result Result = new Search_Result();

		private System.Threading.Thread scan;
		private System.Threading.Thread display;
		private System.Threading.Thread sourcescan;
		private System.Threading.Thread sourceread;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.BackgroundWorker finish_watcher = new System.ComponentModel.BackgroundWorker();
		/// <summary>
		/// Read cursor for Buffer_ReadByte, set by ScanFileType to the header position before a
		/// size is decoded.
		/// </summary>
		public ulong bf_position;

		public bool cjpg;
		public bool cgif; 
		public bool cpng;
		/// <summary>
		/// cjpg, cgif and cpng turn on size decoding and counting per format; cexcl counts only
		/// pictures wider and taller than 500 pixels.
		/// </summary>
		public bool cexcl;

		public long t1;
		public long t2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form2()
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();

		}

		/// <summary>
		/// For each filetype, copies the shift and exp of its first three headers, in list order,
		/// into header_bytes[type, 0..2]; later headers of the same type are ignored.
		/// </summary>
		public void Fill_header_bytes()
		{
			header h;
			for (int i = 0; i<Result.filetypes.Count;i++)
			{
				byte counter = 0;
				for (int i2 = 0; i2<headers.Count;i2++)
				{
					h = (header)headers[i2];
					if (h.type_index == i && counter < 3)
					{
						counter++;
						header_bytes[i,counter-1,0] = h.shift;
						header_bytes[i,counter-1,1] = h.exp;
					}
				}
			}
		}
		/// <summary>
		/// Runs on its own thread. It reads into the buffer not under scan, then spins until Scan
		/// clears buffer_ready, so it is one buffer ahead of the scanner. It stops on a zero-byte
		/// read or when end_offset is reached.
		/// </summary>
		public void ReadBuffer()
		{
			buffer_ready = false;
			eof = false;
			d_offset = start_offset;
			m_bytesRead = 1;
			while (m_bytesRead > 0 && d_offset < end_offset)
			{
				if (actual_buffer == 1)
				{
					DIO.ReadData(read_buffer2, d_offset, 5120000, ref m_bytesRead);
				}
				else
				{
					DIO.ReadData(read_buffer1, d_offset, 5120000, ref m_bytesRead);
				}
				d_offset = d_offset+m_bytesRead;
				buffer_ready = true;
				while (buffer_ready)
				{
					Thread.Sleep(5);
				}
			}
			DIO.Close();
			// Tells Scan and ScanBuffer that no more buffers will come.
			eof = true;

		}

		private int ReadBigEndianInt16()
		{
			byte higher_byte = Buffer_ReadByte();
			byte lower_byte = Buffer_ReadByte();
			// Example: bytes 01 13 give 1*256+19 = 275.
			return (higher_byte*256)+lower_byte;
		}
		private int ReadLittleEndianInt16()
		{
			byte lower_byte = Buffer_ReadByte();
			byte higher_byte = Buffer_ReadByte();
			// Example: bytes 80 02 give 2*256+128 = 640.
			return (higher_byte*256)+lower_byte;
		}

		/// <summary>
		/// Skips the two high bytes, so only the low 16 bits come back: 00 00 01 13 gives 275.
		/// </summary>
		private int ReadBigEndianInt32()
		{
			Buffer_ReadByte();
			Buffer_ReadByte();
			byte higher_byte = Buffer_ReadByte();
			byte lower_byte = Buffer_ReadByte();
			return (higher_byte*256)+lower_byte;
		}
		/// <summary>
		/// Looks for the FF C0 marker within the next 1024 bytes, then skips the length and
		/// precision bytes to reach height and width; if no marker is found it returns 0x0.
		/// </summary>
		private Size DecodeJfif()
		{
			int index = 0;
			byte b = 0;
			byte lb = 0;
			while(1024 > index)
			{
				b = Buffer_ReadByte();
				if((b == 0xc0)&&(lb == 0xff))
				{
					Buffer_ReadByte(); //block lenght
					Buffer_ReadByte(); //block lenght
					Buffer_ReadByte(); //precission
					int height = ReadBigEndianInt16();
					int width = ReadBigEndianInt16();
					return new Size(width, height);
				}
				lb = b;
				index++;
			}
			return new Size(0, 0);
		}

		/// <summary>
		/// Skips the six signature bytes; width and height follow as little-endian 16-bit values.
		/// </summary>
		private Size DecodeGif()
		{
			//GIF87a / GIF89a
			Buffer_ReadByte();
			Buffer_ReadByte();
			Buffer_ReadByte();
			Buffer_ReadByte();
			Buffer_ReadByte();
			Buffer_ReadByte();
			int width = ReadLittleEndianInt16();
			int height = ReadLittleEndianInt16();
			return new Size(width, height);
		}
		/// <summary>
		/// Skips the 8-byte signature plus the IHDR chunk length and type (16 bytes in all),
		/// landing on the 4-byte width and height.
		/// </summary>
		private Size DecodePng()
		{
			//89 50 4E 47 0D 0A 1A 0A 00 00 00 0D 49 48 44 52 00 00 02 4F 00 00 01 13 08 02 00 00 00 (640x275)
			Buffer_ReadByte();//8 89
			Buffer_ReadByte();//9 50
			Buffer_ReadByte();//10 4E
			Buffer_ReadByte();//11 47
			Buffer_ReadByte();//12 0D
			Buffer_ReadByte();//13 0A
			Buffer_ReadByte();//14 1A
			Buffer_ReadByte();//15 0A
			Buffer_ReadByte();//16 00
			Buffer_ReadByte();//17 00
			Buffer_ReadByte();//18 00
			Buffer_ReadByte();//19 0D
			Buffer_ReadByte();//20 49
			Buffer_ReadByte();//21 48
			Buffer_ReadByte();//22 44
			Buffer_ReadByte();//23 52
			int width = ReadBigEndianInt32();
			int height = ReadBigEndianInt32();
			return new Size(width, height);

		}
		public void Buffer_ReadBytes(int count)
		{
			for(int i = 0; count > i; i++)
				Buffer_ReadByte();
		}
		/// <summary>
		/// Past the last index of a buffer it returns 0 instead of crossing into the other buffer.
		/// Like the scanner, it reads read_buffer1 when actual_buffer is 1.
		/// </summary>
		public byte Buffer_ReadByte()
		{
			if (bf_position > 5119999)
			{
				return 0;
			}

			if (actual_buffer == 1)
			{
				bf_position++;
				return read_buffer1[bf_position-1];
			}
			else
			{
				bf_position++;
				return read_buffer2[bf_position-1];
			}
		}

		/// <summary>
		/// Confirms a candidate with every remaining header of this type from list index 2 on. Any
		/// mismatch drops it. A match is stored in Result.files_found, whatever the format flags
		/// say.
		/// </summary>
		public void ScanFileType(byte filetype_index,ulong buffer_position)
		{
			file_found x = new file_found();
			filetype f = (filetype)Result.filetypes[filetype_index];
			header h;
			bool correct = true;
			if (f.header_counter > 2)
			{
				for (int i = 2; i < headers.Count; i++)
				{
					h = (header)headers[i];
					if (h.type_index == filetype_index)
					{
					
						// A header past the buffer's end lies at the start of the buffer being
						// filled, so it waits for that read to finish before comparing.
						if (buffer_position + (ulong)h.shift >= 5120000)
						{
							while (buffer_ready == false){}
							if (actual_buffer == 1)
							{
								if (read_buffer2[buffer_position + (ulong)h.shift-5120000] != h.exp)
								{
									correct = false;
									break;
								}
							}
							if (actual_buffer == 2)
							{
								if (read_buffer1[buffer_position + (ulong)h.shift-5120000] != h.exp)
								{
									correct = false;
									break;
								}
							}
						}
						else
						{
							if (actual_buffer == 1)
							{
								if (read_buffer1[buffer_position + (ulong)h.shift] != h.exp)
								{
									correct = false;
									break;
								}
							}
							if (actual_buffer == 2)
							{
								if (read_buffer2[buffer_position + (ulong)h.shift] != h.exp)
								{
									correct = false;
									break;
								}
							}
						}
					}
				}
			}
			if (correct == true)
			{
				// last_offset is the disk offset where the buffer being scanned starts. Example:
				// last_offset 5120000 and buffer_position 1024 give (5120000+1024)/512 = sector 10002.
				ulong sector = (ulong)(last_offset+(long)buffer_position)/512;
				x.startposition = sector;
				x.type_index = filetype_index;

				// files_found, shown on the label, counts only enabled formats that pass the size
				// filter.
				if (f.extension == "JPG" && cjpg == true)
				{
					bf_position = buffer_position;
					x.GSize = DecodeJfif();
					if (cexcl == true)
					{	
						if (x.GSize.Width > 500 && x.GSize.Height > 500)
							files_found++;
					}
					else
						files_found++;
				}
				if (f.extension == "GIF" && cgif == true)
				{
					bf_position = buffer_position;
					x.GSize = DecodeGif();
					if (cexcl == true)
					{	
						if (x.GSize.Width > 500 && x.GSize.Height > 500)
							files_found++;
					}
					else
						files_found++;
				}
				if (f.extension == "PNG" && cpng == true)
				{
					bf_position = buffer_position;
					x.GSize = DecodePng();
					if (cexcl == true)
					{	
						if (x.GSize.Width > 500 && x.GSize.Height > 500)
							files_found++;
					}
					else
						files_found++;
				}

				Result.files_found.Add(x);
			}
		}

		/// <summary>
		/// Tests the first two signature bytes of every filetype at a sector start, and hands full
		/// matches to ScanFileType; checkings counts the calls.
		/// </summary>
		public void Scan_Full(ulong position)
		{
			checkings++;
			for (byte i = 0; i < Result.filetypes.Count; i++)
			{
				// When the first shift reaches past this buffer, both bytes are taken from the
				// other buffer after waiting for its read.
				if (position+(ulong)header_bytes[i,0,0] >= 5120000)
				{
					while (buffer_ready == false){}
					if (actual_buffer == 1)
					{
						if (read_buffer2[position+(ulong)header_bytes[i,0,0]-5120000] == header_bytes[i,0,1] &&
							read_buffer2[position+(ulong)header_bytes[i,1,0]-5120000] == header_bytes[i,1,1])
							ScanFileType(i,position);
					}
					else
					{
						if (read_buffer1[position+(ulong)header_bytes[i,0,0]-5120000] == header_bytes[i,0,1] &&
							read_buffer1[position+(ulong)header_bytes[i,1,0]-5120000] == header_bytes[i,1,1])
							ScanFileType(i,position);
					}
				}
				else
				{
					if (actual_buffer == 1)
					{
						if (read_buffer1[position+(ulong)header_bytes[i,0,0]] == header_bytes[i,0,1] &&
							read_buffer1[position+(ulong)header_bytes[i,1,0]] == header_bytes[i,1,1])
							ScanFileType(i,position);
					}
					else
					{
						if (read_buffer2[position+(ulong)header_bytes[i,0,0]] == header_bytes[i,0,1] &&
							read_buffer2[position+(ulong)header_bytes[i,1,0]] == header_bytes[i,1,1])
							ScanFileType(i,position);
					}
				}

			}
		}

		/// <summary>
		/// Runs on its own thread. Setting scan_ready first tells Scan that it is idle, and it then
		/// waits until Scan clears the flag after a swap.
		/// </summary>
		public void ScanBuffer()
		{
			scan_ready=true;
			while (!eof)
			{
				while (scan_ready)
				{
					Thread.Sleep(5);
				}
				if (actual_buffer == 1)
				{
					// Headers are only sought at sector starts: i*512, so sector 3 starts at byte
					// 1536.
					for (uint i = 0; i < 10000; i++)
					{
						bool b1 = false;
						bool b2 = false;

						// First pass: a match if any listed offset holds a byte marked 1 in column
						// 0 of header_bytes_matrix.
						for (int i2 = 0; i2 < bytes_to_analize_counter[0]; i2++)
						{
							if (header_bytes_matrix[bytes_to_analize[i2,0],
								read_buffer1[(i*512)+(ulong)bytes_to_analize[i2,0]],0] == 1)
							{
								b1 = true;
								break;
							}
						}
						if (b1)
						{
							// Second pass uses column 1, and only sectors that pass both passes
							// reach Scan_Full.
							for (int i2 = 0; i2 < bytes_to_analize_counter[1]; i2++)
							{
								if (header_bytes_matrix[bytes_to_analize[i2,1],
									read_buffer1[(i*512)+(ulong)bytes_to_analize[i2,1]],1] == 1)
								{
									b2 = true;
									break;
								}
							}
							if (b2)
							{
								Scan_Full(i*512);
							}
						}
					}
				}
				else
				{
					for (uint i = 0; i < 10000; i++)
					{
						bool b1 = false;
						bool b2 = false;

						for (int i2 = 0; i2 < bytes_to_analize_counter[0]; i2++)
						{
							if (header_bytes_matrix[bytes_to_analize[i2,0],
								read_buffer2[(i*512)+(ulong)bytes_to_analize[i2,0]],0] == 1)
							{
								b1 = true;
								break;
							}
						}
						if (b1)
						{
							for (int i2 = 0; i2 < bytes_to_analize_counter[1]; i2++)
							{
								if (header_bytes_matrix[bytes_to_analize[i2,1],
									read_buffer2[(i*512)+(ulong)bytes_to_analize[i2,1]],1] == 1)
								{
									b2 = true;
									break;
								}
							}
							if (b2)
							{
								Scan_Full(i*512);
							}
						}
					}
				}
				// Signals that this buffer is done so Scan can swap.
				scan_ready = true;
			}

		}

		public void Display_Label1()
		{
			label1.Text = Result.convert_size((ulong)(d_offset-start_offset)) + " scanned. " + files_found.ToString() + " pictures found. (Speed: " + speed + "MB/s)";
		}

		public void Display_progressbar()
		{
			// Example: 256 MB scanned of 1024 MB gives 500*0.25 = 125.
			t1 = (d_offset-start_offset);
			t2 = (end_offset-start_offset);
			// The fraction done is scaled to the bar's 0..Maximum (500).
			progressBar1.Value = (int)(progressBar1.Maximum*((float)t1/(float)t2));
		}

		/// <summary>
		/// Runs until Scan clears working. It refreshes the controls every 200 ms through Invoke,
		/// because they belong to the UI thread.
		/// </summary>
		public void Display_Statistics()
		{
			speed = "??";
			pos_save = 0;
			display_counter=0;
			while (working)
			{
				if (display_counter > 20)
				{
					display_counter = 1;
				}
				label1.Invoke(new setlabel(Display_Label1));
				progressBar1.Invoke(new setprogressbar(Display_progressbar));

				if (display_counter == 20)
				{
					// Runs about every 20 ticks of 200 ms, which is 4 seconds: 41943040 bytes read
					// in that time give 41943040/1048576/4 = 10 MB/s.
					speed = ((d_offset-pos_save)/1048576/4).ToString();
					pos_save = d_offset;
				}
			    display_counter++;
				Thread.Sleep(200);
			}
		}

		/// <summary>
		/// Runs on its own thread and coordinates the swap. Starting with actual_buffer at 2 makes
		/// the reader fill read_buffer1 first, and the first swap sets the scanner on it.
		/// </summary>
		public void Scan()
		{
			Result.cjpg = cjpg;
			Result.cgif = cgif;
			Result.cpng = cpng;
			Result.cexcl = cexcl;
			Result.selected = selected;
			actual_buffer=2;
			files_found=0;
			// 3 threads:
			// One to read incoming data buffer in adventage(readbuffer)
			// Another that scans the data that is being read(scanbuffer)
			// And other that displays the progress(display_statistics)
			checkings=0;
			sourceread = new System.Threading.Thread(new ThreadStart(ReadBuffer));
			sourceread.Start();
			sourcescan = new System.Threading.Thread(new ThreadStart(ScanBuffer));
			sourcescan.Start();
			working = true;
			display = new System.Threading.Thread(new ThreadStart(Display_Statistics));
			display.Start();

			//The three threads must run at the same time
			//When the buffer being readed is ready, scan begins
			//and when the buffer being scanned is finished, reading begins
			while(true)
			{
				while (!scan_ready)
				{
					Thread.Sleep(5);
				}
				while (!buffer_ready && !eof)
				{
					Thread.Sleep(5);
				}
				// At the end no new buffer comes: stop once the last one is scanned, rather than
				// swapping back to a buffer already scanned.
				if (!buffer_ready)
					break;
				// Records the start offset of the buffer about to be scanned (the last one may be
				// short), which ScanFileType uses to turn positions into sectors. The swap happens
				// only after the scanner has finished and the reader has filled the other buffer.
				last_offset = d_offset-m_bytesRead;
				if (actual_buffer == 2)
					actual_buffer = 1;
				else
					actual_buffer = 2;

				// Clearing both flags releases the reader to fill the other buffer and the scanner
				// to work on this one.
				buffer_ready=false;
				scan_ready=false;
			}
			working = false;
			// The workers are stopped before ShowResult closes the window.
			display.Abort();
			sourceread.Abort();
			sourcescan.Abort();
			ShowResult();
		}

		private void Form2_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Integer division picks the unit: a 1.5 GB drive gives 1 GB, not above 1, so it shows
		/// 1536 MB. Scan runs on its own thread so the window stays responsive.
		/// </summary>
		private void Form2_Shown(object sender, System.EventArgs e)
		{
			label3.Text = selected.DriveName;
				if (selected.DriveSize/1073741824 > 1)
					label5.Text = (selected.DriveSize/1073741824).ToString()+" GB";
				else
					if (selected.DriveSize/1048576 > 1)
						label5.Text = (selected.DriveSize/1048576).ToString()+" MB";
			scan = new System.Threading.Thread(new ThreadStart(Scan));
			scan.Start();
		}
		private delegate void scanner();
		/// <summary>
		/// When called from the Scan thread it re-enters through Invoke on the UI thread. Close
		/// raises FormClosing, which stops the workers.
		/// </summary>
		public void ShowResult()
		{
			if (this.InvokeRequired)
				this.Invoke(new scanner(ShowResult));
			else
			{
				this.Close();
				Result.Show();
			}
		}

		/// <summary>
		/// The Abort button ends the scan and shows what has been found so far.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			ShowResult();
		}

		private void Form2_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{

			// Stops all worker threads so none keeps running after the window closes, and closes
			// the drive once the reader has stopped.
			display.Abort();
			sourceread.Abort();
			sourcescan.Abort();
			// Join waits for the reader to end before the drive is closed.
			scan.Abort();
			sourceread.Join();
			DIO.Close();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.progressBar1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(2, 1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(393, 109);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Scan information:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label5.Location = new System.Drawing.Point(89, 33);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(16, 13);
			this.label5.TabIndex = 3;
			this.label5.Text = "...";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new System.Drawing.Point(8, 85);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(377, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "...";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressBar1
			// 
			this.progressBar1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.progressBar1.Location = new System.Drawing.Point(11, 58);
			this.progressBar1.Maximum = 500;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(374, 23);
			this.progressBar1.Step = 1;
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar1.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(11, 33);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 13);
			this.label4.TabIndex = 2;
			this.label4.Text = "Drive size:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(11, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Drive name:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label3.Location = new System.Drawing.Point(89, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(16, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "...";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(163, 116);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "Abort";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// Form2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(399, 141);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "QUALARA - Photo Recovery";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form2_FormClosing);
			this.Load += new System.EventHandler(this.Form2_Load);
			this.Shown += new System.EventHandler(this.Form2_Shown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Signatures used to marshal the label and progress bar updates onto the UI thread.
		/// </summary>
		private delegate void setlabel();
		private delegate void setprogressbar();
	}
}
