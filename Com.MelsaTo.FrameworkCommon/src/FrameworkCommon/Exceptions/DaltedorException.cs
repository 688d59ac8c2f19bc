using System;
using Com.MelsaTo.FrameworkCommon;
using System.Windows.Forms;

namespace Com.MelsaTo.FrameworkCommon.Exceptions
{
    /// <summary>
    /// Allgemeiner Funktionsfehler - for separate applications only - in plugins use ApplicationException()
    /// </summary>
    [Serializable]
    public abstract class DaltedorException : SystemException
    {
        /// <summary>
        /// Message for traceing
        /// </summary>
        protected string m_TraceErrorMessage;

        /// <summary>
        /// Creates SystemException
        /// </summary>
        /// <param name="message"></param>
        public DaltedorException(string message): base(message)
        {}

        /// <summary>
        /// Schreibt die Exception-Message in das LogFile
        /// </summary>
        protected void WriteExceptionMessage()
        {
            try{
                if (String.IsNullOrEmpty(m_TraceErrorMessage))
                    m_TraceErrorMessage = GetType().Name + ": " + this.Message;

                DaltedorTrace.WriteLineError( this, m_TraceErrorMessage);
            }catch{}
        }
    }
}
