/*
 * Copies a FastWpfGrid model into a ClosedXML workbook, then writes that workbook either as an
 * Excel file or as CSV. ExportToWorkbook is the shared step. Row headers go to column 1, column
 * headers go to row 1, and model cell (r, c) goes to sheet row r+2, column c+2, so cell A1 is
 * never written. The CSV path reads that worksheet back rather than the model, so both formats
 * share the same layout and number parsing.
 */
using ClosedXML.Excel;
using CsvHelper;
using CsvHelper.Configuration;
using FastWpfGrid;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Lorvenex.Instruments.Diagnostics.Common.Services
{
    public class FastGridExcelExporter
    {
        public void ExportToExcelOrCsv(IFastGridModel model, string sheetName, string file)
        {
            // File.Create creates or truncates the file. The stream is disposed only when this
            // method returns, after the exporter has finished writing.
            using var stream = File.Create(file);
            // The comparison is case-sensitive, so a ".CSV" file name falls through to the Excel
            // branch.
            if (Path.GetExtension(file) == ".csv")
            {
                // CsvHelper takes its formatting from this culture, including its default
                // delimiter, so the separator follows the current UI culture rather than being a
                // fixed comma.
                ExportToCsv(model, sheetName, stream, new CsvConfiguration(CultureInfo.CurrentUICulture));
            }
            else
            {
                ExportToExcel(model, sheetName, stream);
            }
        }

        public void ExportToCsv(IFastGridModel model, string sheetName, Stream stream, CsvConfiguration configuration)
        {
            var excelWorkbook = ExportToWorkbook(model, sheetName);

            // leaveOpen keeps the caller's stream usable after the writers are disposed. In
            // ExportToExcelOrCsv the outer using statement closes it.
            using var writer = new StreamWriter(stream, leaveOpen: true);
            using var csvWriter = new CsvWriter(writer, configuration);

            var worksheet = excelWorkbook.Worksheets.First();
            // RangeUsed is null for a sheet with no values, for example a model with zero rows and
            // zero columns. In that case no records are written.
            var usedRange = worksheet.RangeUsed();
            if (usedRange == null)
            {
                return;
            }

            var lastUsedCell = usedRange.LastCell().Address;
            // Iterating from row 1 and column 1 up to the last used cell produces a rectangle, so
            // every record has the same field count. For example, a model with 2 rows and 3
            // columns gives 3 records of 4 fields each, and the first field of the header record
            // is empty.
            foreach (var row in worksheet.Rows(1, lastUsedCell.RowNumber))
            {
                foreach (var cell in row.Cells(1, lastUsedCell.ColumnNumber))
                {
                    csvWriter.WriteField(cell.GetValue<string>());
                }

                csvWriter.NextRecord();
            }
        }

        public void ExportToExcel(IFastGridModel model, string sheetName, Stream stream)
        {
            var excelWorkbook = ExportToWorkbook(model, sheetName);
            excelWorkbook.SaveAs(stream);
        }

        public XLWorkbook ExportToWorkbook(IFastGridModel model, string sheetName)
        {
            var workbook = new XLWorkbook();
            var worksheet = workbook.Worksheets.Add(sheetName);

            for (var rowIndex = 0; rowIndex < model.RowCount; ++rowIndex)
            {
                // Only the text of block 0 of each header cell is exported. Any other blocks are
                // dropped.
                var rowHeaderCell = model.GetRowHeader(null, rowIndex);
                if (rowHeaderCell != null)
                {
                    worksheet.Cell(rowIndex + 2, 1).Value = rowHeaderCell.GetBlock(0)?.TextData;
                }
            }

            for (var columnIndex = 0; columnIndex < model.ColumnCount; ++columnIndex)
            {
                var columnHeaderCell = model.GetColumnHeader(null, columnIndex);
                if (columnHeaderCell != null)
                {
                    worksheet.Cell(1, columnIndex + 2).Value = columnHeaderCell.GetBlock(0)?.TextData;
                }

                for (var rowIndex = 0; rowIndex < model.RowCount; ++rowIndex)
                {
                    var cellText = model.GetCell(null, rowIndex, columnIndex)?.GetBlock(0)?.TextData;
                    // double.TryParse uses the current culture, so "12.5" is stored as the number
                    // 12.5 only where "." is the decimal separator. Text that fails to parse,
                    // including null, is stored as text instead.
                    if (double.TryParse(cellText, out var d))
                    {
                        worksheet.Cell(rowIndex + 2, columnIndex + 2).Value = d;
                    }
                    else
                    {
                        worksheet.Cell(rowIndex + 2, columnIndex + 2).Value = model.GetCell(null, rowIndex, columnIndex)?.GetBlock(0)?.TextData;
                    }
                }
            }

            return workbook;
        }
    }
}
