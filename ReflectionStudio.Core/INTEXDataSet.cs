using System.Data;

namespace ReflectionStudio.Core.Database
{
    /// <summary>
    /// The DataSet that a document shows: the results of its queries are merged into it.
    /// </summary>
    public class INTEXDataSet : DataSet
    {
        public INTEXDataSet()
        {
            Tables.Add("ABPOS");
        }

        public DataTable ABPOS { get { return Tables["ABPOS"]; } }
    }
}
