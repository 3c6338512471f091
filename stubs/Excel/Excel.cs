// Stand-in for Microsoft Excel and its interop assembly (Microsoft.Office.Interop.Excel), which
// can't be had here. It holds only the members that Datagridview.eg_export_dgv_toxls uses. The
// sheet keeps the cells it is given; when the application is made visible, where Excel would
// show the sheet, it is written as CSV to <temp>/robot-relances/excel.csv (/tmp on Linux).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSheetType
    {
        xlWorksheet = -4167
    }

    public class Application
    {
        private bool visible;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; private set; }

        public Worksheet ActiveSheet { get; internal set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (visible && ActiveSheet != null)
                {
                    string path = Path.Combine(Path.GetTempPath(), "robot-relances", "excel.csv");
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllText(path, ActiveSheet.ToCsv(), Encoding.UTF8);
                }
            }
        }
    }

    public class Workbooks
    {
        private readonly Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// This stub ignores the template argument, which in Excel decides what the new workbook is
        /// based on.
        /// </summary>
        public Workbook Add(object template)
        {
            Workbook workbook = new Workbook();
            application.ActiveSheet = workbook.Sheet;
            return workbook;
        }
    }

    public class Workbook
    {
        internal readonly Worksheet Sheet = new Worksheet();
    }

    public class Worksheet
    {
        public Worksheet()
        {
            Cells = new Range();
        }

        public Range Cells { get; private set; }

        internal string ToCsv()
        {
            StringBuilder csv = new StringBuilder();
            int rows = Cells.Values.Keys.Select(k => k.Key).DefaultIfEmpty().Max();
            int columns = Cells.Values.Keys.Select(k => k.Value).DefaultIfEmpty().Max();
            for (int row = 1; row <= rows; row++)
            {
                IEnumerable<string> line = Enumerable.Range(1, columns).Select(column => Quote(Cells[row, column]));
                csv.Append(string.Join(",", line)).Append("\n");
            }
            return csv.ToString();
        }

        private static string Quote(object value)
        {
            string text = value == null ? "" : value.ToString();
            if (text.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0)
            {
                return text;
            }
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }

    public class Range
    {
        internal readonly Dictionary<KeyValuePair<int, int>, object> Values = new Dictionary<KeyValuePair<int, int>, object>();

        public object this[int row, int column]
        {
            // Reading gives the stored value itself, or null for a cell never set; in Excel this
            // indexer gives a Range for the cell.
            get
            {
                object value;
                Values.TryGetValue(new KeyValuePair<int, int>(row, column), out value);
                return value;
            }
            set { Values[new KeyValuePair<int, int>(row, column)] = value; }
        }
    }
}
