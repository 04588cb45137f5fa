/*
 * Wraps an EPPlus package for one workbook file. It loads the file from fileLoc, lists its sheet
 * names, selects a worksheet and turns that sheet into a DataTable whose header texts can later be
 * looked up by position. State lives in the fields: LoadExcel must run with a worksheet id before
 * GetDataTable, and GetDataTable must run with a header before GetColumnByHeader. UnloadExcel
 * disposes the package and clears that state, and ReloadExcel pairs it with a fresh load.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OfficeOpenXml;

namespace hu.lornetec.libraries.excel
{
    public class ExcelManager
    {
        public string fileLoc;
        public ExcelWorksheet workSheet;
        ExcelWorkbook workBook;
        ExcelPackage xlPackage = null;

        public String[] workSheetList;
        public String[] header = null;

        /// <summary>
        /// With loadExcel true the workbook and sheet list are loaded at once, but no worksheet is
        /// selected, because PreLoadExcel passes no id.
        /// </summary>
        public ExcelManager(string fileLoc, bool loadExcel = true)
        {
            ExcelPackage.LicenseContext = LicenseContext.Commercial;
            this.fileLoc = fileLoc;
            if (loadExcel) PreLoadExcel();
        }
        public static ExcelManager Create(string fileLoc)
        {
            try
            {
                // Create runs before any constructor, so it sets the license context itself.
                ExcelPackage.LicenseContext = LicenseContext.Commercial;
                using ExcelPackage pck = new ExcelPackage();
                ExcelWorkbook wb = pck.Workbook;
                // EPPlus saves no workbook without a worksheet, so the new one gets Sheet1. It is
                // written to disk first. The constructor below then reopens and loads it from that
                // path. Any failure returns null instead of throwing.
                wb.Worksheets.Add("Sheet1");
                pck.SaveAs(new FileInfo(fileLoc));
                return new ExcelManager(fileLoc);
            } 
            catch(Exception)
            {
                return null;
            }
        }
        public void SetExcelFileLocation(String fileLoc)
        {
            this.fileLoc = fileLoc;
            // Reloads only when something was loaded, so a manager built with loadExcel false just
            // stores the new path.
            if (workBook != null || workSheet != null) ReloadExcel();
        }

        public string GetExcelFileLocation()
        {
            return fileLoc;
        }

        public void ReloadExcel()
        {
            UnloadExcel();
            LoadExcel();
        }

        public void PreLoadExcel()
        {
            LoadExcel();
        }

        public void LoadExcel(object workSheetId = null)
        {
            xlPackage = new ExcelPackage(new FileInfo(fileLoc));
            workBook = xlPackage.Workbook;

            // The name array is rebuilt on every load. Without a workSheetId the workSheet field
            // is not touched, so after ReloadExcel it stays null.
            workSheetList = workBook.Worksheets.Select(x => x.Name).ToArray();

            if(workSheetId != null) try
            {
                int index;
                // A numeric id is used as an index, any other id as a name. An index that throws
                // falls back to the lookup by name.
                if(int.TryParse(workSheetId.ToString(), out index))
                {
                    Console.WriteLine(index);
                    workSheet = workBook.Worksheets[index];
                }
                else workSheet = FindWorkSheetByName(workSheetId.ToString());
            }
            catch(Exception)
            {
                Console.WriteLine(workSheetId);
                workSheet = FindWorkSheetByName(workSheetId.ToString());
            }
        }

        public void UnloadExcel()
        {
            if (xlPackage != null) xlPackage.Dispose();
            this.xlPackage = null;
            this.workSheet = null;
            this.workBook = null;
            this.header = null;
        }

        private ExcelWorksheet FindWorkSheetByName(string workSheetName)
        {
            try
            {
                // A name that matches no sheet gives null, and LoadExcel stores that null as the
                // worksheet.
                return workBook.Worksheets.Where(x => x.Name == workSheetName).FirstOrDefault();
            }catch(Exception)
            {
                throw;
            }
        }

        public int GetColumnByHeader(string header)
        {
            try
            {
                // Positions are zero-based: with header Name, Age the text Age gives 1. A text
                // that is not found yields the default pair with key 0, the same as the first
                // column. A null header array throws, and the result is then 1.
                KeyValuePair<int, string> r = this.header.Select((x, i) => new KeyValuePair<int, string>(i, x)).Where(x => x.Value == header).FirstOrDefault();
                return r.Key;
            }catch(Exception)
            {
                return 1;
            }
        }

        public DataTable GetDataTable(bool hasHeader = true)
        {
            DataTable tbl = new DataTable();
            foreach (var firstRowCell in workSheet.Cells[1, 1, 1, workSheet.Dimension.End.Column])
            {
                // Without a header the names come from sheet column numbers, such as Column 1. Two
                // equal header texts make Columns.Add throw.
                tbl.Columns.Add(hasHeader ? firstRowCell.Text : string.Format("Column {0}", firstRowCell.Start.Column));
            }
            // The header texts are kept in column order for GetColumnByHeader.
            if (hasHeader) header = tbl.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
            var startRow = hasHeader ? 2 : 1;
            for (int rowNum = startRow; rowNum <= workSheet.Dimension.End.Row; rowNum++)
            {
                var wsRow = workSheet.Cells[rowNum, 1, rowNum, workSheet.Dimension.End.Column];
                DataRow row = tbl.Rows.Add();
                foreach (var cell in wsRow)
                {
                    // Sheet columns start at 1 and DataTable columns at 0, so the cell in sheet
                    // column 3 fills table column 2.
                    row[cell.Start.Column - 1] = cell.Text;
                }
            }
            return tbl;
        }
    }
}
