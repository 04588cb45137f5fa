using System;
using System.Data;
using System.IO;
using System.Linq;
using hu.lornetec.libraries.access;
using hu.lornetec.libraries.excel;

namespace hu.lornetec.libraries.example
{
    class Program
    {
        // example BOOK.xlsx [SHEET]: lists the worksheets, then prints the chosen sheet (index or
        // name, the first by default). example DATABASE "SELECT ...": prints the query's rows.
        static void Main(string[] args)
        {
            DataTable table;
            if (Path.GetExtension(args[0]) == ".xlsx")
            {
                var excel = new ExcelManager(args[0]);
                Console.WriteLine(string.Join(", ", excel.workSheetList));
                excel.LoadExcel(args.Length > 1 ? args[1] : "0");
                table = excel.GetDataTable();
            }
            else
            {
                var access = new AccessManager();
                access.Connect(args[0]);
                table = access.ReadTable(args[1]);
            }
            Console.WriteLine(string.Join("\t", table.Columns.Cast<DataColumn>().Select(x => x.ColumnName)));
            foreach (DataRow row in table.Rows) Console.WriteLine(string.Join("\t", row.ItemArray));
        }
    }
}
