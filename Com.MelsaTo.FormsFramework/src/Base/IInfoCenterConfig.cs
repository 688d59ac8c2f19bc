namespace Com.MelsaTo.FormsFramework.Base
{
    /// <summary>
    /// A plugin's info center tab pages, made when it registers.
    /// </summary>
    public interface IInfoCenterConfig
    {
        void CreateInfoCenterPages();
    }
}
