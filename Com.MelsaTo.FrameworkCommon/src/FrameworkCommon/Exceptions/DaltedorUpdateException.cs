using System;

namespace Com.MelsaTo.FrameworkCommon.Exceptions
{
    /// <summary>
    /// File Write Permission denied exception
    /// </summary>
    public class DaltedorWritePermissionDeniedException : DaltedorUpdateException
    {
        /// <summary>
        /// Exception for write permission denied
        /// </summary>
        /// <param name="message"></param>
        public DaltedorWritePermissionDeniedException(string message)
            : base(message)
        { }
    }

    ///<summary>
    /// Automatic backup error, copy of file or ata folderfailed
    /// </summary>
    public class DaltedorBackupException : DaltedorUpdateException
    {
        /// <summary>
        /// exception for backup failed
        /// </summary>
        /// <param name="message"></param>
        public DaltedorBackupException(string message)
            : base(message)
        { }
    }

    /// <summary>
    /// Delete file or folder failed
    /// </summary>
    public class DaltedorDeleteFileOrFolderException : DaltedorUpdateException
    {
        /// <summary>
        /// exception to delete file or folder
        /// </summary>
        /// <param name="message"></param>
        public DaltedorDeleteFileOrFolderException(string message)
            : base(message)
        { }
    }

    /// <summary>
    /// Base-Updateexception
    /// </summary>
    public abstract class DaltedorUpdateException : DaltedorException
    {
        /// <summary>
        /// Update Exception
        /// </summary>
        /// <param name="message"></param>
        public DaltedorUpdateException(string message)
            : base(message)
        { }
    }

    /// <summary>
    /// updateInstallException
    /// </summary>
    public class DaltedorUpdateInstallException : DaltedorUpdateException
    {
        /// <summary>
        /// exception for update install failed
        /// </summary>
        /// <param name="message"></param>
        public DaltedorUpdateInstallException(string message)
            : base(message)
        { }
    }

    /// <summary>
    /// File in Use exception
    /// </summary>
    public class DaltedorFileInUseException : DaltedorUpdateException
    {
        /// <summary>
        /// Exception for file, that is in use
        /// </summary>
        /// <param name="message"></param>
        public DaltedorFileInUseException(string message)
            : base(message)
        { }
    }

}
