// A stand-in for Microsoft Excel, a host program that can't be had here: the types and members
// of its object model that ExcelAgent calls. NPOI does the file work, so opening reads a real
// .xls and saving writes one. In place of a printer, printing writes each sheet's rows to
// standard output, one line a row, its cells split by tabs.
using System;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks;
        public Workbook ActiveWorkbook;
        public bool Visible;
        public bool DisplayAlerts = true;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public void Quit()
        {
            ActiveWorkbook = null;
        }
    }

    public class Workbooks
    {
        readonly Application app;

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public Workbook Open(string Filename)
        {
            using (FileStream stream = File.OpenRead(Filename))
            {
                return Add(new HSSFWorkbook(stream), Filename);
            }
        }

        internal Workbook Add(HSSFWorkbook book, string fullName)
        {
            Workbook workbook = new Workbook(this, book) { FullName = fullName };
            app.ActiveWorkbook = workbook;
            return workbook;
        }
    }

    public class Workbook
    {
        internal readonly Workbooks owner;
        internal readonly HSSFWorkbook book;
        internal string FullName;
        public Sheets Worksheets;

        internal Workbook(Workbooks owner, HSSFWorkbook book)
        {
            this.owner = owner;
            this.book = book;
            Worksheets = new Sheets(this);
        }

        public void SaveAs(string Filename)
        {
            FullName = Filename;
            Save();
        }

        public void Save()
        {
            using (FileStream stream = File.Create(FullName))
            {
                book.Write(stream);
            }
        }

        public void PrintOut()
        {
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                foreach (IRow row in book.GetSheetAt(i))
                {
                    Console.WriteLine(string.Join("\t", row.Cells.Select(cell => cell.ToString())));
                }
            }
        }
    }

    public class Sheets
    {
        readonly Workbook workbook;

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>A sheet by its name or by its number, counted from 1.</summary>
        public Worksheet this[object index]
        {
            get
            {
                ISheet sheet = index is string ? workbook.book.GetSheet((string)index) : workbook.book.GetSheetAt((int)index - 1);
                return new Worksheet(workbook, (HSSFSheet)sheet);
            }
        }
    }

    public class Worksheet
    {
        readonly Workbook workbook;
        internal readonly HSSFSheet sheet;

        internal Worksheet(Workbook workbook, HSSFSheet sheet)
        {
            this.workbook = workbook;
            this.sheet = sheet;
        }

        public string Name
        {
            set { workbook.book.SetSheetName(workbook.book.GetSheetIndex(sheet), value); }
        }

        public Range Cells { get { return new Range(this, 0, 0); } }

        /// <summary>Copies the sheet into a new workbook, which becomes the active one.</summary>
        public void Copy()
        {
            HSSFWorkbook book = new HSSFWorkbook();
            sheet.CopyTo(book, sheet.SheetName, true, true);
            workbook.owner.Add(book, null);
        }
    }

    public class Range
    {
        readonly Worksheet worksheet;
        readonly int row;
        readonly int column;

        internal Range(Worksheet worksheet, int row, int column)
        {
            this.worksheet = worksheet;
            this.row = row;
            this.column = column;
        }

        /// <summary>The cell at row and column, counted from 1.</summary>
        public Range this[int row, int column]
        {
            get { return new Range(worksheet, row, column); }
        }

        /// <summary>Numbers are written as numbers, everything else as text.</summary>
        public object Value2
        {
            set
            {
                IRow sheetRow = worksheet.sheet.GetRow(row - 1) ?? worksheet.sheet.CreateRow(row - 1);
                ICell cell = sheetRow.GetCell(column - 1) ?? sheetRow.CreateCell(column - 1);
                if (value is string || value is DBNull || value == null) cell.SetCellValue(Convert.ToString(value));
                else cell.SetCellValue(Convert.ToDouble(value));
            }
        }
    }
}
