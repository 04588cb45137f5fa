/*
 * Builds temporary workbooks with EPPlus and checks how ExcelManager lists sheets, loads one by
 * index or name, turns it into a DataTable with or without a header row, locates columns by
 * header, switches files and creates new workbooks.
 */
using System;
using System.IO;
using OfficeOpenXml;
using Xunit;
using hu.lornetec.libraries.excel;

namespace hu.lornetec.libraries.tests
{
    // Every test that uses EPPlus stays in this class: the licence context is static, and xunit
    // runs test classes in parallel.
    public class ExcelManagerTests
    {
        // Each sheet holds the header Name, Age and one person named after the sheet.
        static string Book(params string[] sheetNames)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            new ExcelManager(path, false); // sets the library's licence context
            using var package = new ExcelPackage();
            foreach (var name in sheetNames)
            {
                var sheet = package.Workbook.Worksheets.Add(name);
                sheet.Cells["A1"].LoadFromArrays(new[] { new object[] { "Name", "Age" }, new object[] { name, 30 } });
            }
            package.SaveAs(new FileInfo(path));
            return path;
        }

        [Fact]
        public void OpensWorkbookAndReadsSheetByIndex()
        {
            var excel = new ExcelManager(Book("Info", "Data"));
            Assert.Equal(new[] { "Info", "Data" }, excel.workSheetList);

            excel.LoadExcel(1);
            var table = excel.GetDataTable();
            Assert.Equal("Age", table.Columns[1].ColumnName);
            // With the header on, the first row becomes the column names, leaving one data row.
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal("Data", table.Rows[0]["Name"]);

            // Passing false keeps the header as data, so both rows come back under generated names
            // such as Column 1.
            table = excel.GetDataTable(false);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Name", table.Rows[0]["Column 1"]);

            // Index 2 is past the two sheets, which leaves workSheet null rather than throwing.
            excel.LoadExcel(2);
            Assert.Null(excel.workSheet);
        }

        [Fact]
        public void ChoosesSheetByName()
        {
            var excel = new ExcelManager(Book("Info", "Data"));
            excel.LoadExcel("Info");
            Assert.Equal("Info", excel.GetDataTable().Rows[0]["Name"]);

            // An unknown name also leaves workSheet null.
            excel.LoadExcel("Missing");
            Assert.Null(excel.workSheet);
        }

        [Fact]
        public void FindsColumnByHeader()
        {
            var excel = new ExcelManager(Book("Info"));
            excel.LoadExcel(0);
            var row = excel.GetDataTable().Rows[0];
            Assert.Equal(0, excel.GetColumnByHeader("Name"));
            Assert.Equal(1, excel.GetColumnByHeader("Age"));
            // The age written as the number 30 reads back as the string "30".
            Assert.Equal("30", row[excel.GetColumnByHeader("Age")]);
        }

        [Fact]
        public void SetExcelFileLocationReloadsOnlyWhatWasLoaded()
        {
            string first = Book("Info", "Data"), other = Book("Other");
            var excel = new ExcelManager(first, false);
            // The manager was built with false and never loaded, so switching files leaves the
            // sheet list null; after LoadExcel, switching back re-reads the list.
            excel.SetExcelFileLocation(other);
            Assert.Equal(other, excel.GetExcelFileLocation());
            Assert.Null(excel.workSheetList);

            excel.LoadExcel();
            excel.SetExcelFileLocation(first);
            Assert.Equal(new[] { "Info", "Data" }, excel.workSheetList);
        }

        [Fact]
        public void CreateWritesNewWorkbook()
        {
            // Clearing the licence context shows that Create sets it up without an earlier
            // constructor call.
            ExcelPackage.LicenseContext = null;
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            var excel = ExcelManager.Create(path);
            Assert.True(File.Exists(path));
            Assert.Equal(new[] { "Sheet1" }, excel.workSheetList);

            // A path inside a directory that does not exist makes Create return null.
            Assert.Null(ExcelManager.Create(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "new.xlsx")));
        }
    }
}
