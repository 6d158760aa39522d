// Stand-in for the Microsoft.Office.Interop.Excel COM interop, written for this build because
// Excel cannot be had here. It has only the members the export code calls (ClsASSETFileOPControl,
// ClsASSET3FileOPControl, ClsEVRARAFileOPControl, ClsS7433ToolFileOPControl, ClsFileOPControl)
// and writes the workbook through NPOI (see SheetBook.cs) instead of driving Excel.
using System;
using BRATENO.Stubs;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167
    }

    public enum XlBordersIndex
    {
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
        xlInsideVertical = 11,
        xlInsideHorizontal = 12
    }

    public enum XlLineStyle
    {
        xlContinuous = 1
    }

    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }

    /// <summary>
    /// The Excel application.
    /// </summary>
    public class Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        /// <summary>
        /// Kept only; there are no prompts to show.
        /// </summary>
        public bool DisplayAlerts { get; set; }

        /// <summary>
        /// Nothing to shut down; workbooks not saved are dropped.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        /// <summary>
        /// xlWBATWorksheet gives a workbook with one worksheet; a missing template gives Excel's
        /// default new workbook of three.
        /// </summary>
        public Workbook Add(object Template)
        {
            return new Workbook(new SheetBook(Template is XlWBATemplate ? 1 : 3));
        }
    }

    public class _Workbook
    {
        private readonly SheetBook book;
        private readonly Sheets sheets;

        internal _Workbook(SheetBook book)
        {
            this.book = book;
            sheets = new Sheets(book);
        }

        public Sheets Worksheets
        {
            get { return sheets; }
        }

        /// <summary>
        /// Writes the file; only Filename is used (.xlsx as Excel 2007, anything else as .xls).
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout)
        {
            book.Save((string)Filename);
        }

        public void _SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout)
        {
            book.Save((string)Filename);
        }
    }

    public class Workbook : _Workbook
    {
        internal Workbook(SheetBook book) : base(book)
        {
        }
    }

    public class Sheets
    {
        private readonly SheetBook book;

        internal Sheets(SheetBook book)
        {
            this.book = book;
        }

        /// <summary>
        /// The worksheet at a 1-based index, as object like the COM collection. The indexer is
        /// renamed so that get_Item can be a method, as in the interop assembly.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[object Index]
        {
            get { return get_Item(Index); }
        }

        public object get_Item(object Index)
        {
            return new Worksheet(book.Sheets[Convert.ToInt32(Index) - 1]);
        }
    }

    public class _Worksheet
    {
        private readonly SheetData sheet;

        internal _Worksheet(SheetData sheet)
        {
            this.sheet = sheet;
        }

        public Range Cells
        {
            get { return new Range(sheet, new SheetArea { Row1 = 1, Col1 = 1, Row2 = 1048576, Col2 = 16384 }); }
        }

        /// <summary>
        /// Cell1 is "A1:C5" (Cell2 missing) or one corner, with the other corner in Cell2.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            return new Range(sheet, SheetArea.Parse(Cell1, Cell2));
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(SheetData sheet) : base(sheet)
        {
        }
    }

    public class Range
    {
        private readonly SheetData sheet;
        private readonly SheetArea area;

        internal Range(SheetData sheet, SheetArea area)
        {
            this.sheet = sheet;
            this.area = area;
        }

        /// <summary>
        /// Sets the value of the cell at the 1-based row and column, counted from the range's
        /// top-left cell.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            set { sheet.SetValue(area.Row1 + Convert.ToInt32(RowIndex) - 1, area.Col1 + Convert.ToInt32(ColumnIndex) - 1, Convert.ToString(value)); }
        }

        public object NumberFormat
        {
            set { sheet.SetNumberFormat(area, (string)value); }
        }

        public object ColumnWidth
        {
            set { sheet.SetColumnWidth(area, Convert.ToDouble(value)); }
        }

        public Borders Borders
        {
            get { return new Borders(sheet, area); }
        }
    }

    public class Borders
    {
        private readonly SheetData sheet;
        private readonly SheetArea area;

        internal Borders(SheetData sheet, SheetArea area)
        {
            this.sheet = sheet;
            this.area = area;
        }

        public Border this[XlBordersIndex Index]
        {
            get { return new Border(sheet, area, (int)Index); }
        }
    }

    public class Border
    {
        private readonly SheetData sheet;
        private readonly SheetArea area;
        private readonly int edge;

        internal Border(SheetData sheet, SheetArea area, int edge)
        {
            this.sheet = sheet;
            this.area = area;
            this.edge = edge;
        }

        /// <summary>
        /// xlContinuous, the only style used, draws a thin line.
        /// </summary>
        public object LineStyle
        {
            set { sheet.SetBorder(area, edge); }
        }
    }
}
