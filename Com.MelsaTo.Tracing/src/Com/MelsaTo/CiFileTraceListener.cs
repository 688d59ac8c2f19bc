/*
 * A trace listener that writes through a TextWriterTraceListener wrapped around a
 * CiFileStreamWithBackup, so output goes to a log file with backups. All settings come from the
 * listener's name string, which the constructor parses once. Every other member only forwards to
 * the inner listener, including Close, Dispose and Flush.
 */
using System;
using System.Diagnostics;
using System.IO;
using Com.MelsaTo;

namespace Com.MelsaTo
{
	public class CiFileTraceListener : TraceListener
	{
    private static readonly string m_logDirectory = "logs";
    private static readonly string m_appLog = "APP_LOG";
    CiFileStreamWithBackup m_fs;
    TextWriterTraceListener m_tl;

    /// <summary>
    /// The name is split on ';' or ',' into a file name, a byte count per file and a maximum file
    /// count. For example, "trace.log;1000;3" gives 1000 bytes and 3 files. A missing or unparsable
    /// number keeps the default of 400 bytes or 1 file.
    /// </summary>
    public CiFileTraceListener( string name )
    {
      int numBytesPerFile = 400;
      int numMaxFiles = 1;
      string[] sStringList = null;

      string delimiter = ";,";
      sStringList = name.Split( delimiter.ToCharArray() );

      if (sStringList.Length > 1)
      {
        try
        {
          numBytesPerFile = Convert.ToInt32(sStringList[1], 10);
        }
        catch { }
      }

      if (sStringList.Length > 2)
      {
        try
        {
          numMaxFiles = Convert.ToInt32(sStringList[2], 10);
        }
        catch { }
      }

      string fileName = sStringList[0];
      
      // The reserved name APP_LOG is replaced by the application log file name from DaltedorTrace, and
      // DaltedorTrace's log directory is created if absent before the stream is opened.
      if (fileName.Equals(m_appLog))
      {
        fileName = DaltedorTrace.m_ApplicationLogFileName;
        if (!Directory.Exists(DaltedorTrace.m_ApplicationLogFilePath))
        {
          Directory.CreateDirectory(DaltedorTrace.m_ApplicationLogFilePath);
        }
      }

      // Append mode keeps earlier output, and ReadWrite sharing lets other handles open the same
      // file.
      m_fs = new CiFileStreamWithBackup(fileName,numBytesPerFile, numMaxFiles ,true , FileMode.Append,FileShare.ReadWrite);
      
      m_fs.CanSplitData = false;
      // The inner listener receives the stream, so every write and close below goes through it.
      m_tl = new TextWriterTraceListener(m_fs);
    }

    public override void Close()
    {
      m_tl.Close();
    }

    public override void Fail(string message)
    {
      m_tl.Fail(message);
    }

    public override void Fail(string message, string detailMessage)
    {
      m_tl.Fail(message, detailMessage);
    }

    protected override void Dispose( bool disposing )
    {
      m_tl.Dispose();
    }

    public override void Flush()
    {
      m_tl.Flush();
    }

    public override string ToString()
    {
      return m_tl.ToString();
    }

    public override object InitializeLifetimeService()
    {
      return m_tl.InitializeLifetimeService();
    }

    /// <summary>
    /// The name lives on the inner listener, not on this wrapper's base.
    /// </summary>
    public override string Name
    {
      get
      {
        return m_tl.Name;
      }
      set
      {
        m_tl.Name = value;
      }
    }

    public override void Write(object o)
    {
      m_tl.Write(o);
    }

    public override void Write(object o, string category)
    {
      m_tl.Write(o, category);
    }

    public override void Write(string message, string category)
    {
      m_tl.Write(message, category);
    }


    public override void WriteLine(object o)
    {
      m_tl.WriteLine(o);
    }

    public override void WriteLine(object o, string category)
    {
      m_tl.WriteLine(o, category);
    }

    public override void WriteLine(string message)
    {
      m_tl.WriteLine(message);
    }

    public override void WriteLine(string message, string category)
    {
      m_tl.WriteLine(message, category);
    }

    public override System.Runtime.Remoting.ObjRef CreateObjRef(Type requestedType)
    {
      return m_tl.CreateObjRef(requestedType);
    }

    public override void Write(string message)
    {
      m_tl.Write(message);
    }
  }

}
