/*
 * Runs scans through Form1 on disk images built from generated files. It checks each find's type
 * index, start sector and decoded picture size, as well as the pre-filter tables Start_Scan
 * builds.
 */
using System.Drawing;
using System.Drawing.Imaging;
using WindowsApplication1;
using Xunit;

public class ScanTests
{
	static byte[] jpg = Disk.Picture(600, 600, ImageFormat.Jpeg);
	static byte[] gif = Disk.Picture(100, 100, ImageFormat.Gif);
	static byte[] png = Disk.Picture(640, 275, ImageFormat.Png);
	static byte[] ole = Disk.Ole2("WordDocument");
	static byte[] zip = Disk.Zip("word/document.xml");

	static void Check(Form2 scan, int index, int type, ulong sector, int width, int height)
	{
		file_found x = (file_found)scan.Result.files_found[index];
		Assert.Equal(type, x.type_index);
		Assert.Equal(sector, x.startposition);
		Assert.Equal(new Size(width, height), x.GSize);
	}

	[Fact]
	public void Scan_finds_each_type_at_its_sector_with_its_size()
	{
		Form2 scan = Disk.Scan(Disk.Image(jpg, gif, png, ole, zip), true, false);
		ulong s = Disk.Sectors(jpg);
		// Form2's own counter holds the three pictures, while the result list has all five finds,
		// OLE2 and ZIP included.
		Assert.Equal(3u, scan.files_found);
		Assert.Equal(5, scan.Result.files_found.Count);
		Check(scan, 0, 0, 0, 600, 600);
		Check(scan, 1, 1, s, 100, 100);
		Check(scan, 2, 2, s+=Disk.Sectors(gif), 640, 275);
		// OLE2 and ZIP finds get no picture size, so 0 x 0.
		Check(scan, 3, 3, s+=Disk.Sectors(png), 0, 0);
		Check(scan, 4, 4, s+Disk.Sectors(ole), 0, 0);
		scan.Result.Close();
	}

	[Fact]
	public void Larger_box_counts_only_big_pictures_and_a_type_whose_box_is_off_is_not_decoded()
	{
		// Only the JPG and the ZIP are listed: the GIF's box is off, and the PNG, 275 high, fails
		// the larger filter.
		Form2 scan = Disk.Scan(Disk.Image(gif, png, jpg, zip), false, true);
		Assert.Equal(1u, scan.files_found);
		Assert.Equal(2, scan.Result.files_found.Count);
		Check(scan, 0, 0, Disk.Sectors(gif)+Disk.Sectors(png), 600, 600);
		scan.Result.Close();
	}

	[Fact]
	public void Picture_in_a_short_last_buffer_past_the_first_gets_its_sector()
	{
		// 5120000 zero bytes are exactly 10000 sectors, which moves the PNG into a shorter last
		// buffer; its sector must still count from the drive start.
		Form2 scan = Disk.Scan(Disk.Image(jpg, new byte[5120000], png), true, false);
		Assert.Equal(2, scan.Result.files_found.Count);
		Check(scan, 0, 0, 0, 600, 600);
		Check(scan, 1, 2, Disk.Sectors(jpg)+10000, 640, 275);
		scan.Result.Close();
	}

	[Fact]
	public void Pre_filter_flags_first_header_bytes_in_plane_0_and_second_in_plane_1()
	{
		Form2 scan = Disk.Scan(Disk.Image(zip), true, false);
		// All five headers use offsets 0 and 1, so planes 0 and 1 each list one offset, and the
		// third counter stays 0.
		Assert.Equal(new byte[] {1, 1, 0}, scan.bytes_to_analize_counter);
		Assert.Equal(0, scan.bytes_to_analize[0,0]);
		Assert.Equal(1, scan.bytes_to_analize[0,1]);
		foreach (byte b in new byte[] {0xFF, 0x47, 0x89, 0xD0, 0x50})
			Assert.Equal(1, scan.header_bytes_matrix[0,b,0]);
		foreach (byte b in new byte[] {0xD8, 0x49, 0x50, 0xCF, 0x4B})
			Assert.Equal(1, scan.header_bytes_matrix[1,b,1]);
		// Planes keep offsets apart: a second byte is not flagged at offset 0, nor a first byte at
		// offset 1.
		Assert.Equal(0, scan.header_bytes_matrix[0,0xD8,0]);
		Assert.Equal(0, scan.header_bytes_matrix[1,0xFF,1]);
		scan.Result.Close();
	}
}
