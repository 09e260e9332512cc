/*
 * Tests saving end to end on a disk image, and Search_Result.Size_files on hand-built finds. The
 * first test scans five files, saves them to a temporary folder and compares each saved file with
 * its source. The second checks size capping and which finds are kept.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using WindowsApplication1;
using Xunit;

public class SaveTests
{
	static void Same(byte[] original, string path)
	{
		byte[] saved = File.ReadAllBytes(path);
		// A saved file spans whole sectors: the source bytes followed by the zero padding
		// Disk.Image wrote.
		Assert.Equal((long)Disk.Sectors(original)*512, saved.Length);
		Assert.Equal(original, saved.Take(original.Length));
	}

	[Fact]
	public void Save_copies_the_pictures_and_sorts_the_office_documents()
	{
		byte[] jpg = Disk.Picture(600, 600, ImageFormat.Jpeg);
		byte[] gif = Disk.Picture(100, 100, ImageFormat.Gif);
		byte[] png = Disk.Picture(640, 275, ImageFormat.Png);
		byte[] doc = Disk.Ole2("WordDocument");
		byte[] docx = Disk.Zip("word/document.xml");
		Form2 scan = Disk.Scan(Disk.Image(jpg, gif, png, doc, docx), true, false);
		string dir = Path.GetDirectoryName(Disk.Temp("x"));
		// A longer file of the same name from an earlier run is replaced, not overwritten in part.
		File.WriteAllBytes(dir + "/Picture0.JPG", new byte[jpg.Length*2]);
		SaveFiles save = scan.Result.Save(dir);
		Disk.Wait(() => save.Save_Thread != null && !save.Save_Thread.IsAlive);
		Same(jpg, dir + "/Picture0.JPG");
		Same(gif, dir + "/Picture1.GIF");
		Same(png, dir + "/Picture2.PNG");
		// Office documents are named by start sector: the three pictures' sector counts give the
		// DOC's start, and the DOCX follows the DOC.
		ulong s = Disk.Sectors(jpg)+Disk.Sectors(gif)+Disk.Sectors(png);
		Same(doc, dir + "/Office - Word/" + s + ".DOC");
		Same(docx, dir + "/Office 2007 - Word/" + (s+Disk.Sectors(doc)) + ".docx");
		save.Close();
		scan.Result.Close();
	}

	static file_found Find(ulong sector, int type, int size)
	{
		file_found x = new file_found();
		x.startposition = sector;
		x.type_index = type;
		x.GSize = new Size(size, size);
		return x;
	}

	static filetype Type(string extension, ulong max_filesize)
	{
		filetype f = new filetype();
		f.extension = extension;
		f.max_filesize = max_filesize;
		return f;
	}

	[Fact]
	public void Sizes_are_capped_and_only_counted_finds_are_kept()
	{
		Search_Result r = new Search_Result();
		r.filetypes.AddRange(new filetype[] {Type("JPG", 2048), Type("GIF", 1048576), Type("OLE2", 1048576)});
		file_found big = Find(0, 0, 600), small = Find(10, 0, 100), gif = Find(20, 1, 600), doc = Find(30, 2, 0);
		r.files_found.AddRange(new file_found[] {big, small, gif, doc});
		MyDiskIO.DriveEntryType drive = new MyDiskIO.DriveEntryType();
		// 40*512-100 bytes round up to 40 sectors, so doc, the last find at sector 30, gets 40-30
		// = 10.
		drive.DriveSize = 40*512-100;
		r.selected = drive;
		// cgif and cpng stay false.
		r.cjpg = r.cexcl = true;
		r.Size_files();
		// small is 100 wide and fails the cexcl filter, gif is dropped because cgif is false, and
		// the OLE2 find is kept whatever its size.
		Assert.Equal(new ArrayList {big, doc}, r.files_found);
		// big reaches 10 sectors to small, but its type's cap of 2048 bytes is 2048/512 = 4
		// sectors.
		Assert.Equal(4ul, big.size);
		Assert.Equal(10ul, doc.size);
	}
}
