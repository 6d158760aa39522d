// Stand-in for the Kingsoft WPS spreadsheet COM interop (namespace ET), written for this build
// because WPS cannot be had here. It has only the members ClsFileOPControl.ExportWPSET calls and
// shares the NPOI back end of the Excel stand-in (stubs/Excel/SheetBook.cs).
using System;
using BRATENO.Stubs;

namespace ET
{
    /// <summary>
    /// Same values as Excel's XlBordersIndex, which SheetData.SetBorder takes.
    /// </summary>
    public enum ETBorderIndex
    {
        etEdgeLeft = 7,
        etEdgeTop = 8,
        etEdgeBottom = 9,
        etEdgeRight = 10,
        etInsideVertical = 11,
        etInsideHorizontal = 12
    }

    public enum ETLineStyle
    {
        etContinuous = 1
    }

    public enum ETSaveAsAccessMode
    {
        etShared = 2
    }

    /// <summary>
    /// The WPS spreadsheet application.
    /// </summary>
    public class Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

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
        /// The code passes no template, which gives the default new workbook of three sheets.
        /// </summary>
        public Workbook Add(object Template)
        {
            return new Workbook(new SheetBook(3));
        }
    }

    public class Workbook
    {
        private readonly SheetBook book;
        private readonly Worksheets sheets;

        internal Workbook(SheetBook book)
        {
            this.book = book;
            sheets = new Worksheets(book);
        }

        public Worksheets Worksheets
        {
            get { return sheets; }
        }

        /// <summary>
        /// Writes the file; only Filename is used (.xlsx as Excel 2007, anything else as .xls).
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, ETSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout)
        {
            book.Save((string)Filename);
        }
    }

    public class Worksheets
    {
        private readonly SheetBook book;

        internal Worksheets(SheetBook book)
        {
            this.book = book;
        }

        /// <summary>
        /// The worksheet at a 1-based index, as object like the COM collection.
        /// </summary>
        public object this[object Index]
        {
            get { return new Worksheet(book.Sheets[Convert.ToInt32(Index) - 1]); }
        }
    }

    public class Worksheet
    {
        private readonly SheetData sheet;

        internal Worksheet(SheetData sheet)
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

        /// <summary>
        /// The Excel stand-in's Border: etContinuous, the only style used, draws a thin line.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Border this[ETBorderIndex Index]
        {
            get { return new Microsoft.Office.Interop.Excel.Border(sheet, area, (int)Index); }
        }
    }
}
