/*
 * A log-file stream limited in size. When a write would take the file past maxFileLength, the file
 * rolls over: name.1 becomes name.2 and so on, the current file becomes name.1, and a new empty
 * file is opened, so at most maxFileCount files (the current one and its backups) exist. With
 * CanSplitData a write that does not fit is split across the old and the new file; without it the
 * whole write goes into the new file.
 */
using System;
using System.IO;

namespace Com.MelsaTo
{
	public class CiFileStreamWithBackup : Stream
	{
		private readonly string m_fileName;
		private readonly long m_maxFileLength;
		private readonly int m_maxFileCount;
		private readonly FileShare m_share;
		private FileStream m_stream;

		public CiFileStreamWithBackup(string path, int maxFileLength, int maxFileCount, bool canSplitData, FileMode mode, FileShare share)
		{
			m_fileName = Path.GetFullPath(path);
			m_maxFileLength = Math.Max(1, maxFileLength);
			m_maxFileCount = Math.Max(1, maxFileCount);
			m_share = share;
			CanSplitData = canSplitData;
			m_stream = new FileStream(m_fileName, mode, FileAccess.Write, share);
		}

		public bool CanSplitData { get; set; }

		public override void Write(byte[] buffer, int offset, int count)
		{
			while (m_stream.Length + count > m_maxFileLength)
			{
				int free = (int)Math.Max(0, m_maxFileLength - m_stream.Length);
				if (CanSplitData && free > 0)
				{
					m_stream.Write(buffer, offset, free);
					offset += free;
					count -= free;
				}
				else if (m_stream.Length == 0)
				{
					// a single write larger than a whole file is kept whole
					break;
				}
				RollOver();
			}
			m_stream.Write(buffer, offset, count);
		}

		private void RollOver()
		{
			m_stream.Close();
			string oldest = m_fileName + "." + (m_maxFileCount - 1);
			if (m_maxFileCount > 1 && File.Exists(oldest))
			{
				File.Delete(oldest);
			}
			for (int i = m_maxFileCount - 2; i >= 1; i--)
			{
				string backup = m_fileName + "." + i;
				if (File.Exists(backup))
				{
					File.Move(backup, m_fileName + "." + (i + 1));
				}
			}
			if (m_maxFileCount > 1)
			{
				File.Move(m_fileName, m_fileName + ".1");
			}
			m_stream = new FileStream(m_fileName, FileMode.Create, FileAccess.Write, m_share);
		}

		public override void Flush()
		{
			m_stream.Flush();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_stream.Dispose();
			}
			base.Dispose(disposing);
		}

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { return m_stream.Length; } }
		public override long Position { get { return m_stream.Position; } set { throw new NotSupportedException(); } }
		public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
	}
}
