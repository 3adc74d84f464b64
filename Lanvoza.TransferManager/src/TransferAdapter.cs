namespace Lanvoza.TransferManager
{
    /// <summary>
    /// An export or import plug-in: it moves products between Source and Destination. Text is the name
    /// the admin lists show.
    /// </summary>
    public abstract class TransferAdapter
    {
        public abstract Target Source { get; }

        public abstract Target Destination { get; }

        public abstract string Text { get; }
    }

    /// <summary>
    /// Writes the products of this shop in the destination's format and sends the file to the browser.
    /// Built with (DataSet products, bool includeCostPrice, bool includeStock, bool includeImages).
    /// </summary>
    public abstract class ExportAdapter : TransferAdapter
    {
        public abstract void DoExport();
    }

    /// <summary>
    /// Reads a package written by the source program. Its steps take and return object arrays:
    /// PrepareDataFiles(zip file) gives the folder it was unpacked to; ParseIndexes(folder) gives version,
    /// product count, the three include flags and the package's product types XML; CreateMapping(mapping
    /// XmlDocument, folder) gives the type mapping DataSet; ParseProductData(mapping, folder, include flags)
    /// gives the products DataSet, its types mapped to this shop's.
    /// </summary>
    public abstract class ImportAdapter : TransferAdapter
    {
        public abstract string PrepareDataFiles(params object[] args);

        public abstract object[] ParseIndexes(params object[] args);

        public abstract object[] CreateMapping(params object[] args);

        public abstract object[] ParseProductData(params object[] args);
    }
}
