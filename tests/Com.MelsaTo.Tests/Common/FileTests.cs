/*
 * Exercises the zip and file helpers on temporary folders. One test zips a folder and unpacks it
 * elsewhere. Another unpacks from bytes with an entry that points outside the target and one that
 * collides with an existing file. Others write and read windows-1252 text, delete files by
 * extension, detect a locked file and probe write permission.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.MelsaTo.FrameworkCommon.Exceptions;
using Com.MelsaTo.FrameworkCommon.Utility;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Com.MelsaTo.Tests.Common
{
	public class FileTests
	{
		[Fact]
		public void ZipFolderAndUnzipItElsewhere()
		{
			string dir = TestUtil.NewFolder(), src = Path.Combine(dir, "src"), zip = Path.Combine(dir, "a.zip");
			Directory.CreateDirectory(Path.Combine(src, "sub"));
			File.WriteAllText(Path.Combine(src, "a.txt"), "alpha");
			File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "beta");

			string cwd = Environment.CurrentDirectory;
			// The current directory moves so that "src" resolves as a relative path, and it is
			// restored in finally so other tests keep the original.
			Environment.CurrentDirectory = dir;
			try { ZipUtil.ZipFolder("src", zip, 4096, 9, "c"); } // a relative folder: entries stay relative to it
			finally { Environment.CurrentDirectory = cwd; }
			// Entry names use forward slashes and carry no "src" prefix.
			Assert.Equal(new[] { "a.txt", "sub/b.txt" }, ZipUtil.GetZipEntries(zip).OrderBy(n => n));
			// Zipping again onto the existing archive throws IOException instead of overwriting
			// it.
			Assert.Throws<IOException>(() => ZipUtil.ZipFolder(src, zip, 4096, 9, "c"));

			string outDir = Path.Combine(dir, "out");
			ZipUtil.unzipFiles(zip, outDir);
			Assert.Equal("alpha", File.ReadAllText(Path.Combine(outDir, "a.txt")));
			Assert.Equal("beta", File.ReadAllText(Path.Combine(outDir, "sub", "b.txt")));
		}

		[Fact]
		public void UnzipSkipsEntriesOutsideTheTargetAndKeepsNewerFiles()
		{
			string dir = TestUtil.NewFolder(), outDir = Path.Combine(dir, "out");
			MemoryStream ms = new MemoryStream();
			using (ZipOutputStream zip = new ZipOutputStream(ms))
			{
				// "../evil.txt" would land beside the target folder. Every entry is dated 2020, so
				// a keep.txt written now is newer than its entry.
				foreach (string name in new[] { "../evil.txt", "keep.txt", "new.txt" })
				{
					zip.PutNextEntry(new ZipEntry(name) { DateTime = new DateTime(2020, 1, 1) });
					byte[] data = System.Text.Encoding.ASCII.GetBytes("zip " + name);
					zip.Write(data, 0, data.Length);
				}
			}
			byte[] bytes = ms.ToArray();
			Directory.CreateDirectory(outDir);
			File.WriteAllText(Path.Combine(outDir, "keep.txt"), "local");

			// The byte-array overload; it creates nothing outside outDir, as the next assert
			// checks.
			ZipUtil.unzipFiles(bytes, outDir);
			Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
			// The newer local file is not overwritten by the older entry.
			Assert.Equal("local", File.ReadAllText(Path.Combine(outDir, "keep.txt")));
			Assert.Equal("zip new.txt", File.ReadAllText(Path.Combine(outDir, "new.txt")));
			// unzipFileInMemory returns the bytes of one named entry.
			Assert.Equal("zip new.txt", System.Text.Encoding.ASCII.GetString(ZipUtil.unzipFileInMemory(bytes, "new.txt")));
		}

		[Fact]
		public void WriteReadAndClearFiles()
		{
			string dir = TestUtil.NewFolder(), a = Path.Combine(dir, "a.txt");
			FileUtil.WriteTextFile(a, new List<string> { "Zeile 1", "Größe" });
			// Skips "Zeile 1" (7 bytes) and the line end, then reads "Größe" as five bytes: ö and
			// ß are single bytes, 0xF6 and 0xDF.
			Assert.Equal(new byte[] { 0x47, 0x72, 0xF6, 0xDF, 0x65 }, File.ReadAllBytes(a).Skip(7 + Environment.NewLine.Length).Take(5)); // windows-1252
			Assert.Equal(new List<string> { "Zeile 1", "Größe" }, FileUtil.ReadTextFile(a));
			// Every line, including the last, ends with Environment.NewLine.
			Assert.Equal("Zeile 1" + Environment.NewLine + "Größe" + Environment.NewLine, FileUtil.ReadTextFileInString(a, System.Text.Encoding.GetEncoding("windows-1252")));
			File.WriteAllText(Path.Combine(dir, "u.txt"), "eins\r\nzwei");
			// Without an encoding argument the text comes back as written, "\r\n" included.
			Assert.Equal("eins\r\nzwei", FileUtil.ReadTextFileInString(Path.Combine(dir, "u.txt")));
			Assert.True(FileUtil.WriteByteArrayToFile(new byte[] { 1, 2, 3 }, Path.Combine(dir, "b.bin")));
			File.WriteAllText(Path.Combine(dir, "c.TXT"), "upper");

			// "txt" removes a.txt and u.txt but keeps c.TXT and b.bin, so the match is
			// case-sensitive.
			FileSystemUtil.ClearPath(dir, "txt");
			Assert.Equal(new[] { "b.bin", "c.TXT" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
			// A null extension removes every file in the folder.
			FileSystemUtil.ClearPath(dir, null);
			Assert.Empty(Directory.GetFiles(dir));
		}

		[Fact]
		public void FileInUseIsReportedWhileOpen()
		{
			string file = Path.Combine(TestUtil.NewFolder(), "x.dat");
			File.WriteAllText(file, "x");
			// FileShare.None holds the file exclusively, so both checks report it in use; once the
			// stream is disposed, both report it free.
			using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
				Assert.True(FileSystemUtil.IsFileInUse(file));
				Assert.True(FileUtil.IsFileLocked(new FileInfo(file)));
			}
			Assert.False(FileSystemUtil.IsFileInUse(file));
			Assert.False(FileUtil.IsFileLocked(new FileInfo(file)));
		}

		[Fact]
		public void WritePermissionCheckRefusesUnwritableFolder()
		{
			string dir = TestUtil.NewFolder();
			FileSystemUtil.CheckWritePermission("\\", dir); // writable: passes, and cleans up its probe
			Assert.Empty(Directory.GetDirectories(dir));

			// Tests run as root, whom file modes don't stop; /proc refuses new directories to everyone.
			DaltedorWritePermissionDeniedException e = Assert.Throws<DaltedorWritePermissionDeniedException>(() => FileSystemUtil.CheckWritePermission(null, "/proc"));
			// The message is resource text 4 followed by a space and the folder in angle brackets.
			Assert.Equal(ConfigTests.Ml(4) + " </proc>", e.Message);
			Assert.Equal("Keine Schreibberechtigung in Verzeichnis", ConfigTests.Ml(4));
		}
	}
}
