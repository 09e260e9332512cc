using System;
using System.IO;

namespace ZIPTOOFFICE2007
{
    public class OfficeFileDetector
    {
        /// <summary>
        /// Always returns null.
        /// </summary>
        public string CheckZip(string path)
        {
            return null;
        }

        public string CheckZip2(string path)
        {
            try
            {
                using (Ionic.Zip.ZipFile zf = Ionic.Zip.ZipFile.Read(path))
                {
                    foreach (Ionic.Zip.ZipEntry entr in zf)
                    {
                        // The first entry whose name contains a marker folder decides the type.
                        // Contains matches the folder anywhere in the path.
                        if (entr.FileName.Contains("word/")) return "docx";
                        if (entr.FileName.Contains("xl/")) return "xlsx";
                        if (entr.FileName.Contains("ppt/")) return "pptx";
                    }
                }
            }
            catch (Exception) { }
            // Null means the zip could not be read or no entry held a marker.
            return null;
        }

        public string SetZipTrueSize(string path)
        {
            FileStream fs2 = new FileStream(path, FileMode.Open, FileAccess.Read);
            FileStream fs3 = null;

            try
            {
                fs3 = new FileStream(path + "cut", FileMode.Create, FileAccess.Write);
                int length = (int)fs2.Length;
                byte[] buffer = new byte[length];
                int readsize;
                // The whole file is read at once, so a signature is never split and positions
                // count from the start of the archive.
                while ((readsize = fs2.Read(buffer, 0, length)) > 0)
                {
                    //查看所有EOCD的数据有多长，截去多余部分
                    int ipoint = 21;//到这里EOCD就有21长度数据，超过这段就是后面数据
                    // The search looks for the end-of-central-directory signature 50 4B 05 06 at i
                    // - 22. It starts at 22 and runs to readsize, so every index it reads stays
                    // inside the bytes read. The end record's central directory size and offset add
                    // up to its own position, which tells it from the same bytes in entry data.
                    int i = 22;
                    for (; i <= readsize; i++)
                    {
                        ipoint++;
                        if (buffer[i - 22] == 0x50 && buffer[i - 21] == 0x4B
                            && buffer[i - 20] == 0x05 && buffer[i - 19] == 0x06
                            && (long)BitConverter.ToUInt32(buffer, i - 10) + BitConverter.ToUInt32(buffer, i - 6) == i - 22)
                        {
                            break;
                        }
                    }
                    // ipoint ends equal to i, so when the signature starts at offset 100 this
                    // writes 122 bytes: the 22-byte fixed end record, without any archive comment.
                    // With no signature, ipoint is readsize + 1 and the whole chunk is written.
                    fs3.Write(buffer, 0, Math.Min(ipoint, readsize));
                }
            }
            finally
            {
                fs2.Close();
                if (fs3 != null)
                    fs3.Close();
            }
            // Reached only when the copy is complete, so a failed copy leaves the original.
            File.Delete(path);
            File.Move(path + "cut", path);
            return path;
        }
        
        public string CheckOLEType(string filepath)
        {
            //创建一个字节数组，数组长度为512
            byte[] header = new byte[512];
            //创建一个字节数组，数组长度为250000
            byte[] buffer = new byte[250000];
            FileStream fs = null;
            try
            {
                //创建一个文件流，并以指定的文件路径打开文件
                fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                //读取
                fs.Read(header, 0, 512);
                //获取OLE文件的datablock大小
                //相当于 switch (sector_power) {case 9 size=512;break; case 12 size=4096;}
                //sector_power是header[30]，一般为9或者12
                int DataBlockSize = 1 << header[30];
                //获取根目录开始的偏移位置
                //(目录起始扇区号(header[48]起的4字节) + 1) * 扇区大小，文件头占第一个扇区
                int BeginOffset = (BitConverter.ToInt32(header, 48) + 1) * DataBlockSize;
                //定位文件流
                fs.Seek(BeginOffset, SeekOrigin.Begin);
                //把文件只读出250000，OLE文件究竟识别多少个类型不知道，我一般读到250000，如果文件少于250000就读文件大小
                if ((fs.Length - BeginOffset) < 250000) fs.Read(buffer, 0, (int)fs.Length - BeginOffset);
                else fs.Read(buffer, 0, 250000);
                //关闭文件流
                fs.Close();

                //检查前8个目录项，每项128字节
                for (int i = 0; i < 8; i++)
                {
                    //目录项第64字节为文件名的字节长度
                    int wordlength = buffer[64 + i * 128];
                    // Each character comes from the low byte of a two-byte name unit. Only the
                    // first 8 directory entries are checked.
                    string filename = "";
                    //文件名为双字节编码，每两个字节取一个字符
                    for (int j = 0; j < wordlength / 2; j++)
                        filename = filename + (char)(buffer[128 * i + j * 2]);
                    //判断文件名
                    if (filename.Contains("Workbook")) return "XLS";
                    else if (filename.Contains("WordDocument")) return "DOC";
                    else if (filename.Contains("PowerPoint Document")) return "PPT";
                    else if (filename.Contains("VisioDocument")) return "VSD";
                }
            }
            catch
            {
                if (fs != null)
                    fs.Close();
            }
            // "OLE2" is returned when no known stream name is found or any step throws.
            return "OLE2";
        }
    }
}
