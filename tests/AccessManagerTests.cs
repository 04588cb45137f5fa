/*
 * Checks AccessManager against a throwaway SQLite database file: a query's row count, finding a
 * row by column value, and fetching a row by position.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;
using hu.lornetec.libraries.access;

namespace hu.lornetec.libraries.tests
{
    public class AccessManagerTests
    {
        [Fact]
        public void ReadsQueryAndPicksRows()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // The connection is disposed before Connect so the file exists and is written, since
            // Connect opens it without creating one.
            using (var connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE people (name TEXT, age INTEGER); INSERT INTO people VALUES ('Ann', 41), ('Bob', 35);";
                command.ExecuteNonQuery();
            }

            var access = new AccessManager();
            access.Connect(path);
            var table = access.ReadTable("SELECT name, age FROM people ORDER BY age");
            Assert.Equal(2, table.Rows.Count);
            // Ann's age comes back as a long because SQLite reads INTEGER as Int64.
            Assert.Equal(41L, AccessManager.Find(table, "name", "Ann")["age"]);
            Assert.Null(AccessManager.Find(table, "city", "Ann"));
            Assert.Equal("Bob", AccessManager.Get(table, 0)["name"]);
        }
    }
}
