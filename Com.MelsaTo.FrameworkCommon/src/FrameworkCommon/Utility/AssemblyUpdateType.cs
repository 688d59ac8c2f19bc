/*
 * Kinds of update target; application and Application are separate members, so name matching must
 * respect case.
 */
namespace Com.MelsaTo.FrameworkCommon.Utility
{
    public enum AssemblyUpdateType
    { 
        plugin,
        application,
        applicationDownload,
        applicationInstall,
        Application,
        Client,
        Server,
        SameAsApplication,
        File,
        Folder
    }
}
