using System;
using System.IO;

namespace MyDiskIO
{
	public struct DriveEntryType
	{
		// A raw device path or a disk image file.
		public string DriveName;
		// Size in bytes, filled in by AllDIO.Open.
		public long DriveSize;
	}

	public class AllDIO
	{
		private FileStream drive;

		/// <summary>
		/// Opens the drive read-only and fills in its size. Throws if it cannot be opened.
		/// </summary>
		public void Open(ref DriveEntryType entry)
		{
			drive = new FileStream(entry.DriveName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			entry.DriveSize = drive.Length;
		}

		/// <summary>
		/// Reads count bytes from offset; bytesRead is 0 past the end. The part of the count
		/// bytes that could not be read is cleared.
		/// </summary>
		public void ReadData(byte[] buffer, long offset, int count, ref uint bytesRead)
		{
			int n;
			bytesRead = 0;
			drive.Seek(offset, SeekOrigin.Begin);
			while (bytesRead < count && (n = drive.Read(buffer, (int)bytesRead, count - (int)bytesRead)) > 0)
				bytesRead += (uint)n;
			Array.Clear(buffer, (int)bytesRead, count - (int)bytesRead);
		}

		public void Close()
		{
			if (drive != null)
				drive.Close();
		}
	}
}
