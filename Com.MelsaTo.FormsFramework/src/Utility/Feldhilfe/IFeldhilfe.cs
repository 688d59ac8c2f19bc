namespace Com.MelsaTo.FormsFramework.Utility.Feldhilfe
{
    /// <summary>
    /// A field help: shows the help page of the control that asks for it. FeldhilfeManager keeps
    /// the active one; FeldhilfeAbstract holds the common parts.
    /// </summary>
    public interface IFeldhilfe
    {
        /// <summary>
        /// While true, controls entered do not ask for help (set around grids and select controls,
        /// which ask once for the whole control).
        /// </summary>
        bool SuppressHelpRequest { get; set; }

        /// <summary>
        /// Shows the help of the sender, the control that got the focus.
        /// </summary>
        void HelpRequested(object sender);

        /// <summary>
        /// Clears the help display (on deactivation).
        /// </summary>
        void WriteEmptyPage();
    }
}
