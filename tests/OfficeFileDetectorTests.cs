/*
 * Checks OfficeFileDetector on small files written to temporary paths. OLE2 files are named by
 * their first directory entry and ZIP files by a marker folder, and a ZIP with trailing bytes is
 * cut back to its own end.
 */
using System.IO;
using Xunit;
using ZIPTOOFFICE2007;

public class OfficeFileDetectorTests
{
	static string Write(byte[] bytes)
	{
		string path = Disk.Temp("file");
		File.WriteAllBytes(path, bytes);
		return path;
	}

	[Fact]
	public void CheckOLEType_finds_the_stream_name_or_falls_back_to_OLE2()
	{
		OfficeFileDetector d = new OfficeFileDetector();
		Assert.Equal("XLS", d.CheckOLEType(Write(Disk.Ole2("Workbook"))));
		// A power of 12 gives 4096-byte sectors, so the directory entry is found one such sector
		// past the start rather than at 512.
		Assert.Equal("DOC", d.CheckOLEType(Write(Disk.Ole2("WordDocument", 12))));
		Assert.Equal("OLE2", d.CheckOLEType(Write(Disk.Ole2("Contents"))));
	}

	[Fact]
	public void CheckZip2_finds_the_marker_folder_or_gives_null_on_no_zip()
	{
		OfficeFileDetector d = new OfficeFileDetector();
		Assert.Equal("pptx", d.CheckZip2(Write(Disk.Zip("ppt/presentation.xml"))));
		// An OLE2 file is not a ZIP, so the result is null.
		Assert.Null(d.CheckZip2(Write(Disk.Ole2("Workbook"))));
	}

	[Fact]
	public void SetZipTrueSize_cuts_the_bytes_after_the_end_record()
	{
		// Over a megabyte, and holding a stored archive whose end record is not this one's.
		MemoryStream ms = new MemoryStream();
		using (Ionic.Zip.ZipFile z = new Ionic.Zip.ZipFile())
		{
			z.CompressionLevel = Ionic.Zlib.CompressionLevel.None;
			// Stored uncompressed, the inner archive's own end record lies in the outer file's
			// bytes, and the cut must not stop there.
			z.AddEntry("xl/embeddings/inner.zip", Disk.Zip("xl/workbook.xml"));
			z.AddEntry("xl/media/image1.bin", new byte[1500000]);
			z.Save(ms);
		}
		byte[] zip = ms.ToArray();
		string path = Write(zip);
		// The 1000 bytes after the end record must go for the file to equal zip again.
		File.AppendAllText(path, new string('x', 1000));
		new OfficeFileDetector().SetZipTrueSize(path);
		Assert.Equal(zip, File.ReadAllBytes(path));
	}
}
