using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds disk images and runs the program's windows on them for the tests.
public static class Disk
{
	public static byte[] Picture(int width, int height, ImageFormat format)
	{
		MemoryStream ms = new MemoryStream();
		using (Bitmap b = new Bitmap(width, height))
			b.Save(ms, format);
		return ms.ToArray();
	}

	// An OLE2 file with 2^power-byte sectors whose first directory entry is named name.
	public static byte[] Ole2(string name, int power = 9)
	{
		byte[] b = new byte[2 << power];
		new byte[] {0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1}.CopyTo(b, 0);
		b[30] = (byte)power;
		Encoding.Unicode.GetBytes(name).CopyTo(b, 1 << power);
		b[(1 << power)+64] = (byte)(name.Length*2+2);
		return b;
	}

	public static byte[] Zip(string entry)
	{
		MemoryStream ms = new MemoryStream();
		using (Ionic.Zip.ZipFile z = new Ionic.Zip.ZipFile())
		{
			z.AddEntry(entry, "<document/>");
			z.Save(ms);
		}
		return ms.ToArray();
	}

	public static string Temp(string name)
	{
		string dir = Path.Combine(Path.GetTempPath(), "security-tests", Guid.NewGuid().ToString());
		Directory.CreateDirectory(dir);
		return Path.Combine(dir, name);
	}

	// Writes the files one after another, each padded to whole 512-byte sectors.
	public static string Image(params byte[][] files)
	{
		string path = Temp("card.img");
		using (FileStream fs = File.Create(path))
			foreach (byte[] f in files)
			{
				fs.Write(f, 0, f.Length);
				fs.Write(new byte[511], 0, (512-f.Length%512)%512);
			}
		return path;
	}

	public static ulong Sectors(byte[] file)
	{
		return ((ulong)file.Length+511)/512;
	}

	public static void Wait(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(watch.Elapsed.TotalSeconds < 60, "timed out");
			Application.DoEvents();
			Thread.Sleep(5);
		}
	}

	// Starts a scan from Form1 as the Start button does and waits for the results window.
	public static Form2 Scan(string image, bool gif, bool larger)
	{
		Form1 f1 = new Form1(new string[] {image});
		f1.checkBox2.Checked = gif;
		f1.checkBox4.Checked = larger;
		Form2 f2 = f1.Start_Scan();
		Wait(() => f2.Result.listed_types.Count > 0);
		return f2;
	}
}
