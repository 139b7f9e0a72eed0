/*
 * Tests the database-backed keywording tree provider against a throwaway SQLite file whose path is
 * unique to each test instance and is deleted in Dispose. One test builds the schema from
 * KeywordingTree.sql beside the test assembly and inserts a small tree through parameterized
 * commands. It then checks that GetItems returns only the direct children of a parent id, with
 * null meaning the roots. The other test checks that an unknown provider name surfaces the same
 * exception type that DbProviderFactories.GetFactory throws.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using ECMCommander.Interfaces;
using Xunit;

namespace ECMCommander.Interfaces.Tests
{
    public class KeywordingTreeDBProviderTests : IDisposable
    {
        const string Provider = "Mono.Data.Sqlite";
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, and xUnit creates a new instance per
        /// test, so no two tests share a database file.
        /// </summary>
        readonly string m_database = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");

        public void Dispose()
        {
            // File.Delete does not throw when the file is absent, which is the case after the
            // unknown-provider test, since it never creates the database.
            File.Delete(m_database);
        }

        static void Execute(DbConnection connection, string sql, params string[] values)
        {
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    // The object cast gives ?? a common type, and a null value becomes
                    // DBNull.Value so that root rows store NULL as ParentId; parameter names are
                    // @p0, @p1 and so on, by position in values.
                    parameter.Value = (object)values[i] ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }

        KeywordingTreeDBProvider CreateProvider(string providerName)
        {
            KeywordingTreeDBSettings settings = new KeywordingTreeDBSettings();
            settings.DBSettings.ProviderName = providerName;
            settings.DBSettings.ConnectionString = "Data Source=" + m_database;
            return new KeywordingTreeDBProvider(settings);
        }

        [Fact]
        public void ReadsTheTreeLevelByLevel()
        {
            // This connection is disposed before the provider is created, so the provider works
            // through its own connection to the same file.
            using (DbConnection connection = DbProviderFactories.GetFactory(Provider).CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + m_database;
                connection.Open();
                // The schema script runs as one command with no parameters.
                Execute(connection, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KeywordingTree.sql")));
                string insert = "INSERT INTO KeywordingTree (Id, ParentId, Caption) VALUES (@p0, @p1, @p2)";
                Execute(connection, insert, "1", null, "Invoices");
                Execute(connection, insert, "2", null, "Contracts");
                Execute(connection, insert, "11", "1", "Incoming");
                Execute(connection, insert, "12", "1", "Outgoing");
                Execute(connection, insert, "121", "12", "Reminders");
            }
            KeywordingTreeDBProvider provider = CreateProvider(Provider);

            KeywordingTreeItemCollection top = provider.GetItems(null);
            // Results are sorted before comparing because the order of the query's results is not
            // part of the contract.
            Assert.Equal(new[] { "1:Invoices", "2:Contracts" }, top.Select(i => i.Id + ":" + i.Caption).OrderBy(s => s));
            // Top-level items come back with empty Children even though row 1 has children, so
            // each level needs its own GetItems call.
            Assert.All(top, i => Assert.Empty(i.Children));
            Assert.Equal(new[] { "11:Incoming", "12:Outgoing" }, provider.GetItems("1").Select(i => i.Id + ":" + i.Caption).OrderBy(s => s));
            Assert.Equal("Reminders", provider.GetItems("12").Single().Caption);
            // A parent id with no rows yields an empty collection rather than null or an
            // exception.
            Assert.Empty(provider.GetItems("99"));
        }

        [Fact]
        public void AnUnknownProviderFailsWithTheFactorysError()
        {
            // The expected exception is taken from the factory itself, so the test does not
            // hard-code an exception type.
            Exception expected = Record.Exception(() => DbProviderFactories.GetFactory("No.Such.Provider"));

            Exception actual = Record.Exception(() => CreateProvider("No.Such.Provider").GetItems(null));

            Assert.NotNull(expected);
            // IsType demands the exact type, not a derived one.
            Assert.IsType(expected.GetType(), actual);
        }
    }
}
