namespace Lanvoza.TransferManager
{
    /// <summary>
    /// A program products are moved from or to: its name ("Lanvoza", "淘宝助理", "拍拍助理") and version.
    /// </summary>
    public abstract class Target
    {
        private string name;
        private string version;

        protected Target(string name, string version)
        {
            this.name = name;
            this.version = version;
        }

        public string Name
        {
            get { return this.name; }
        }

        public string Version
        {
            get { return this.version; }
        }
    }

    /// <summary>
    /// This shop, in the given version.
    /// </summary>
    public class LanvozaTarget : Target
    {
        public LanvozaTarget(string version)
            : base("Lanvoza", version)
        {
        }
    }

    /// <summary>
    /// Another program, named with its version.
    /// </summary>
    public class NamedTarget : Target
    {
        public NamedTarget(string name, string version)
            : base(name, version)
        {
        }
    }
}
