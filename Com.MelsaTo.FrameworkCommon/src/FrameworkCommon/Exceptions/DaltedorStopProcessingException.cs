namespace Com.MelsaTo.FrameworkCommon.Exceptions
{
    public class DaltedorStopProcessingException : DaltedorException
    {
        /// <summary>
        /// Stopping Method is uesd when, message box was closed manually
        /// </summary>
        public DaltedorStopProcessingException()
            :base(MultiLang.ml.ml_string(2, "Ausführung der Methode unterbrochen."))
        { }
    }
}
