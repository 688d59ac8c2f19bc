namespace Com.MelsaTo.FormsFramework.Base.TopMenu
{
    /// <summary>
    /// A plugin's items in the top menu strip, made each time the plugin becomes active (through
    /// TopMenuManager, with the plugin id as Tag).
    /// </summary>
    public interface ITopMenuConfig
    {
        void CreateMenuEntries();
    }
}
