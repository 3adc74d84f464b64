namespace Lanvoza.SystemServices.Configuration
{
    using System.Xml;

    /// <summary>
    /// A background task; Execute is called on its timer with the job's own node of the configuration file.
    /// </summary>
    public interface IJob
    {
        void Execute(XmlNode node);
    }
}
