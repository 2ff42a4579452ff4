namespace Eel
{
    /// <summary>
    /// Holds the modules that send and handle the server's messages (see CmdCode).
    /// </summary>
    public class CacheData : SingletonSpawningMonoBehaviour<CacheData>
    {
        public UserModule userModule = new UserModule();
        public RtsFrameSyncFightModule rtsFrameSyncFightModule = new RtsFrameSyncFightModule();
        public SystemModule systemModule = new SystemModule();
        public TemplateModule templateModule = new TemplateModule();
    }
}
