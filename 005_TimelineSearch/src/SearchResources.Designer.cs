namespace TimelineSearch
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to SearchResources.resx: the grid's images, the column headers and the
    /// format of the status text.
    /// </summary>
    internal class SearchResources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("TimelineSearch.SearchResources", typeof(SearchResources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap Expand { get { return (Bitmap)ResourceManager.GetObject("Expand"); } }
        internal static Bitmap Collapse { get { return (Bitmap)ResourceManager.GetObject("Collapse"); } }
        internal static Bitmap Empty { get { return (Bitmap)ResourceManager.GetObject("Empty"); } }
        internal static Bitmap restore { get { return (Bitmap)ResourceManager.GetObject("restore"); } }
        internal static Bitmap Zentavel { get { return (Bitmap)ResourceManager.GetObject("Zentavel"); } }

        /// <summary>The status text: {0} rows found, {1} seconds, {2} milliseconds.</summary>
        internal static string _Result { get { return ResourceManager.GetString("_Result"); } }
        internal static string _CHName { get { return ResourceManager.GetString("_CHName"); } }
        internal static string _CHDateModified { get { return ResourceManager.GetString("_CHDateModified"); } }
        internal static string _CHSize { get { return ResourceManager.GetString("_CHSize"); } }
        internal static string _CHFilePath { get { return ResourceManager.GetString("_CHFilePath"); } }
    }
}
