/*
 * Checks the connection-string classes and the database helpers built on them. Each IDbString kind
 * is printed, then parsed back both by ConnectionStringUtility and by its own Parse. The result is
 * compared by text, type, equality and hash, and a theory pins how other key spellings are mapped.
 * A named connection list is written, loaded through SqlConnectionList and rewritten to identical
 * text. The last test runs parameterised statements and a rolled-back transaction against a live
 * database over ODBC, configured from environment variables with defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using SELMERIA.Systems.Util.Data;
using SELMERIA.Systems.Util.Data.Config;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    public class UtilDataTests
    {
        [Fact]
        public void StringOfEachKindIsBuiltAndParsedBack()
        {
            IDbString[] lStrings =
            {
                new MsSqlDbString("h", "d", "u", "p"),
                new MySqlDbString("h", "d", "u", "p"),
                new OdbcDbString("MariaDB Unicode", "h", "d", "u", "p"),
                new OleDbString("SQLOLEDB", "h", "d", "u", "p"),
                new AccessDbString("f.mdb", "u", "p")
            };
            // The general parser must recover the exact class from the text alone and print it
            // identically, so output and parser stay in step for every kind.
            foreach (IDbString lString in lStrings)
            {
                IDbString lParsed = ConnectionStringUtility.ParseConnectionString(lString.ToString());
                Assert.Equal(lString.GetType(), lParsed.GetType());
                Assert.Equal(lString.ToString(), lParsed.ToString());
            }
            // Each class's own Parse must round-trip its printed form as well.
            Assert.Equal(lStrings[0].ToString(), MsSqlDbString.Parse(lStrings[0].ToString()).ToString());
            Assert.Equal(lStrings[1].ToString(), MySqlDbString.Parse(lStrings[1].ToString()).ToString());
            Assert.Equal(lStrings[2].ToString(), OdbcDbString.Parse(lStrings[2].ToString()).ToString());
            Assert.Equal(lStrings[3].ToString(), OleDbString.Parse(lStrings[3].ToString()).ToString());
            Assert.Equal(lStrings[4].ToString(), AccessDbString.Parse(lStrings[4].ToString()).ToString());

            // Oracle strings are OLE DB provider strings to the general parser.
            OraDbString lOracle = new OraDbString("orcl", "u", "p");
            Assert.Equal(lOracle, OraDbString.Parse(lOracle.ToString()));
            // The general parser keeps the Oracle provider and prints an empty Initial Catalog,
            // since the Oracle string carries no catalog.
            Assert.Equal("Provider=MSDAORA.1; Data Source=orcl; Initial Catalog=; User ID=u; Password=p;",
                ConnectionStringUtility.ParseConnectionString(lOracle.ToString()).ToString());

            // A trusted login with a timeout is a string SqlConnection accepts, and it parses back trusted.
            MsSqlDbString lTrusted = new MsSqlDbString("h", "d", "u", true, 30);
            // A trusted login prints Trusted_Connection=Yes where the password would go, and the
            // timeout is appended after it without a separating space.
            Assert.Equal("Server=h; Database=d; Uid=u; Trusted_Connection=Yes;Connect Timeout=30;", lTrusted.ToString());
            // GetManager is checked through both overloads: the IDbString one picks the SQL
            // manager, and the string one picks ODBC for a Driver= string.
            Assert.IsType<SqlConnectionManager>(ConnectionStringUtility.GetManager((IDbString)lTrusted));
            Assert.True(MsSqlDbString.Parse(lTrusted.ToString()).Trusted);
            Assert.IsType<OdbcConnectionManager>(ConnectionStringUtility.GetManager(lStrings[2].ToString()));

            // An OLE DB data source is the server or file; the catalog goes as Initial Catalog.
            Assert.Equal("Provider=SQLOLEDB; Data Source=h; Initial Catalog=d; User ID=; Password=;",
                OleDbString.Parse("Provider=SQLOLEDB;Data Source=h;Initial Catalog=d").ToString());

            // A value may hold '=', and strings parsed without some keys compare and hash.
            Func<string, IDbString>[] lParsers = { s => MsSqlDbString.Parse(s), s => MySqlDbString.Parse(s),
                s => OdbcDbString.Parse(s), s => OleDbString.Parse(s), s => OraDbString.Parse(s), s => AccessDbString.Parse(s) };
            // Every parser gets the same string whose password holds '=' and lacks most keys.
            foreach (Func<string, IDbString> lParse in lParsers)
            {
                IDbString lFirst = lParse("Server=h;Pwd=a=b"), lSecond = lParse("Server=h;Pwd=a=b");
                // Appending ';' lets the check match whether or not ToString ends with a
                // semicolon.
                Assert.Contains("=a=b;", lFirst + ";");
                // The type name is the failure message, identifying which parser broke equality.
                Assert.True(lFirst.Equals(lSecond), lFirst.GetType().Name);
                Assert.Equal(lFirst.GetHashCode(), lSecond.GetHashCode());
            }
            MsSqlDbString lNoUser = MsSqlDbString.Parse("Server=h;Pwd=p");
            // Exercises the == and != operators, not only Equals, on strings parsed without
            // Database or Uid.
            Assert.True(lNoUser == MsSqlDbString.Parse("Server=h;Pwd=p") && !(lNoUser != MsSqlDbString.Parse("Server=h;Pwd=p")));
        }

        /// <summary>
        /// Each case fixes the class the general parser picks and its printed text. Key aliases
        /// such as Data Source, Catalog and Username map to the class's own keys, and case or
        /// spaces around keys are ignored. The Jet provider is printed in canonical case with
        /// Database Password as Password, and a provider version suffix is dropped. An Access ODBC
        /// driver with Dbq becomes a Jet string, while Dbq beside another driver is not printed.
        /// </summary>
        [Theory]
        [InlineData("Data Source=h; Initial Catalog=d; USER ID =u; Password=p;", "MsSqlDbString", "Server=h; Database=d; Uid=u; Pwd=p;")]
        [InlineData("Server=h;Uid=u;Pwd=a=b", "MsSqlDbString", "Server=h; Database=; Uid=u; Pwd=a=b;")]
        [InlineData("Provider=SQLOLEDB;Server=h;Catalog=d;Username=u;Pwd=p", "OleDbString", "Provider=SQLOLEDB; Data Source=h; Initial Catalog=d; User ID=u; Password=p;")]
        [InlineData("Provider=microsoft.jet.oledb.4.0;Data Source=f.mdb;Database Password=p", "AccessDbString", "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=f.mdb;Password=p;")]
        [InlineData("Provider=MySQLProv.3.9;Host=h;Database=d;User=u;Password=p", "MySqlDbString", "Provider=MySQLProv; Data Source=d; Host=h; User ID=u; Password=p; Command Logging=false")]
        [InlineData("Driver={Microsoft Access Driver (*.mdb)};Dbq=f.mdb", "AccessDbString", "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=f.mdb;")]
        [InlineData("Dbq=f.mdb;Driver={MariaDB Unicode};Server=h", "OdbcDbString", "Driver={MariaDB Unicode}; Server=h; Database=; Uid=; Pwd=")]
        public void ParseConnectionStringRules(string aString, string aKind, string aResult)
        {
            IDbString lParsed = ConnectionStringUtility.ParseConnectionString(aString);
            Assert.Equal(aKind, lParsed.GetType().Name);
            Assert.Equal(aResult, lParsed.ToString());
        }

        [Fact]
        public void NamedConnectionsAreWrittenAndLoadedBack()
        {
            // Each string differs in kind (trusted SQL, Jet, ODBC) so the loaded list must keep
            // the kind apart per entry.
            string[] lStrings =
            {
                "Server=h; Database=d; Uid=u; Trusted_Connection=Yes;",
                "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=f.mdb;",
                "Driver={MariaDB Unicode}; Server=h; Database=d; Uid=u; Pwd=p"
            };
            DbConnectionList lList = new DbConnectionList();
            lList.NamedConnections = new NamedConnections();
            lList.NamedConnections.DbConnections = new DbConnection[lStrings.Length];
            lList.Connections = new Connections();
            lList.Connections.ConnectionInfos = new ConnectionInfo[lStrings.Length];
            // Entry i of ConnectionInfos is named info i, and DbConnection name i points at it
            // through ConnectionName.
            for (int i = 0; i < lStrings.Length; i++)
            {
                lList.Connections.ConnectionInfos[i] = ConnectionInfo.Parse(lStrings[i]);
                lList.Connections.ConnectionInfos[i].Name = "info" + i;
                lList.NamedConnections.DbConnections[i] = new DbConnection();
                lList.NamedConnections.DbConnections[i].Name = "name" + i;
                lList.NamedConnections.DbConnections[i].ConnectionName = "info" + i;
            }
            string lFile = Path.GetTempFileName();
            try
            {
                Assert.True(DbConnectionListSerializer.WriteFile(lFile, lList));
                // WriteFile returns true on success; the list is then loaded back from the same
                // file.
                SqlConnectionList lLoaded = new SqlConnectionList(lFile);
                for (int i = 0; i < lStrings.Length; i++)
                {
                    // Lookup goes by the DbConnection name and resolves through ConnectionName to
                    // the stored string, which must come back unchanged.
                    Assert.Equal(lStrings[i], lLoaded.GetConnectionString("name" + i).ToString());
                }
                // ConnectionInfo names are not lookup keys, so info0 yields null.
                Assert.Null(lLoaded.GetConnectionString("info0"));
                Assert.IsType<OdbcConnectionManager>(lLoaded.GetConnection("name2"));

                string lWritten = File.ReadAllText(lFile);
                // Writing the loaded list again must reproduce the first file's text, proving load
                // and write lose nothing.
                Assert.True(DbConnectionListSerializer.WriteFile(lFile, lLoaded.Connections));
                Assert.Equal(lWritten, File.ReadAllText(lFile));
            }
            finally
            {
                File.Delete(lFile);
            }
        }

        /// <summary>
        /// The database that .ci/database starts; the UTILDATA_* variables override its settings.
        /// </summary>
        private static string DatabaseConnectionString()
        {
            // An unset variable falls back to the default given beside it.
            Func<string, string, string> lSetting = (n, d) => Environment.GetEnvironmentVariable(n) ?? d;
            OdbcDbString lOdbc = new OdbcDbString(lSetting("UTILDATA_ODBC_DRIVER", "MariaDB Unicode"),
                lSetting("UTILDATA_DB_HOST", "127.0.0.1"), lSetting("UTILDATA_DB_NAME", "selmeria_data"),
                lSetting("UTILDATA_DB_USER", "selmeria"), lSetting("UTILDATA_DB_PASSWORD", "selmeria"));
            // Port is appended to the printed ODBC string because the OdbcDbString constructor
            // takes no port.
            return lOdbc + "; Port=" + lSetting("UTILDATA_DB_PORT", "33069");
        }

        [Fact]
        public void OdbcManagerInsertsSelectsAndRollsBackOnTheDatabase()
        {
            // ODBC binds ? markers by position, so parameters are always added in the column order
            // of the statement.
            const string lInsert = "INSERT INTO device (id, name, model) VALUES (?, ?, ?)";
            using (OdbcConnectionManager lManager = new OdbcConnectionManager(DatabaseConnectionString()))
            {
                // Each statement starts with ResetCommand and then adds only its own parameters.
                lManager.ResetCommand();
                lManager.AddParameter("model", "TEST");
                // Leftover TEST rows from an earlier run are removed first so the inserts and the
                // row counts below hold.
                lManager.ExecuteNonQuery("DELETE FROM device WHERE model = ?");

                lManager.ResetCommand();
                lManager.AddParameter("id", 100);
                lManager.AddParameter("name", "Test-100");
                lManager.AddParameter("model", "TEST");
                Assert.Equal(1, lManager.ExecuteNonQuery(lInsert));

                // Row 101 is inserted inside a transaction that is rolled back, so only row 100
                // may remain.
                lManager.BeginTransaction();
                lManager.ResetCommand();
                lManager.AddParameter("id", 101);
                lManager.AddParameter("name", "Test-101");
                lManager.AddParameter("model", "TEST");
                Assert.Equal(1, lManager.ExecuteNonQuery(lInsert));
                lManager.Rollback();

                lManager.ResetCommand();
                lManager.AddParameter("model", "TEST");
                List<string> lRows = new List<string>();
                IDataReader lReader = lManager.ExecuteReader("SELECT id, name FROM device WHERE model = ? ORDER BY id");
                while (lReader.Read())
                {
                    lRows.Add(lReader.GetInt32(0) + " " + lReader.GetString(1));
                }
                // Exactly one row proves both the committed insert and the rollback.
                Assert.Equal(new[] { "100 Test-100" }, lRows);

                lManager.ResetCommand();
                lManager.AddParameter("model", "TEST");
                // The cleanup must delete exactly one row, confirming again that 101 never
                // persisted.
                Assert.Equal(1, lManager.ExecuteNonQuery("DELETE FROM device WHERE model = ?"));
            }
        }
    }
}
