using System.Windows.Controls;

namespace Labs.Filtering
{
    /// <summary>
    /// The grid that the documents show their results in.
    /// </summary>
    public class FilteringDataGrid : DataGrid
    {
    }
}
