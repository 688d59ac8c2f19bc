namespace Com.MelsaTo.FormsFramework.Base
{
    /// <summary>
    /// A plugin's main menu entries, made when it registers and removed when it unregisters.
    /// </summary>
    public interface IMainMenuConfig
    {
        void CreateMenuEntries(Forms.IFormContainer container);
        void RemoveMenuEntries();
    }
}
