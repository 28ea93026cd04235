/*
 * Tests for the data layer: expressions are parsed and written back as SQL for two dialects,
 * table, key and value SQL is generated, update statements are built, helper calls run against a
 * temporary SQLite file, connection strings are assembled, schemas are compared and row mappings
 * copy values between tables. Jet is the base SqlDialect and MsSql the derived one, and both are
 * static instances that several tests share. FallTabelle builds a new table on each call, so the
 * schema test can change its copy without affecting any other test. Only the SQLite test touches
 * the disk, and it removes its folder in a finally block.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using Xunit;
using Zalvero.Common;
using Zalvero.Common.Data;
using Zalvero.Common.Data.Expressions;
using Zalvero.Common.Data.RowMapping;
using Zalvero.Common.Data.Schema;
using InvalidExpressionException = Zalvero.Common.Data.Expressions.InvalidExpressionException;

namespace Zalvero.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Base dialect: its output uses Jet type names such as LONG and MEMO and #...# date
        /// literals, as the assertions below show.
        /// </summary>
        private static readonly SqlDialect Jet = new SqlDialect();
        private static readonly SqlDialect MsSql = new MsSqlDialect();

        /// <summary>
        /// Six columns with id as the primary key. name is capped at 40 characters and notiz at
        /// 1000; Jet turns these into TEXT (40) and MEMO, while MsSql writes NVARCHAR (255) for
        /// both.
        /// </summary>
        private static DataTable FallTabelle()
        {
            var table = new DataTable("Fall");
            var id = table.Columns.Add("id", typeof(int));
            table.Columns.Add("name", typeof(string)).MaxLength = 40;
            table.Columns.Add("notiz", typeof(string)).MaxLength = 1000;
            table.Columns.Add("betrag", typeof(double));
            table.Columns.Add("datum", typeof(DateTime));
            table.Columns.Add("aktiv", typeof(bool));
            table.PrimaryKey = new[] { id };
            return table;
        }

        [Fact]
        public void AusdruckWirdGelesenUndAlsSqlGeschrieben()
        {
            // AND terms are grouped from the left, so three terms come back as (a AND b) AND c.
            var ausdruck = Expression.Parse("Verweildauer > 5 AND Alter < 18 AND alter <> 3");
            Assert.Equal("(Verweildauer>5 AND Alter<18) AND alter<>3", ausdruck.ToString(Jet, false));
            // With true as the second argument, MsSql writes each field name upper-cased and in
            // brackets; with false, as in the Jet line above, names keep their spelling.
            Assert.Equal("([VERWEILDAUER]>5 AND [ALTER]<18) AND [ALTER]<>3", ausdruck.ToString(MsSql, true));
            // Three field references give only two names, so "Alter" and "alter" count as one
            // name, and FieldName equality ignores case.
            Assert.Equal(new[] { new FieldName("ALTER"), new FieldName("verweildauer") }, ausdruck.FieldNames());

            // ODER and UND are read as OR and AND. AND binds tighter than OR, so the OR is the
            // top-level split; the explicit brackets in the next line are kept.
            Assert.Equal("a=1 OR (b=2 AND c=3)", Expression.Parse("a = 1 ODER b = 2 UND c = 3").ToString());
            Assert.Equal("(a=1 OR b=2) AND c=3", Expression.Parse("(a = 1 OR b = 2) AND c = 3").ToString());
            Assert.Equal("Name LIKE 'Mei%' OR [Fall].[Ort] IS NULL", Expression.Parse("Name LIKE 'Mei%' OR [Fall].[Ort] IS NULL").ToString());

            // A date literal without a time gets midnight, and a one-digit month or day is padded
            // to two digits. Jet keeps the #MM/dd/yyyy HH:mm:ss# form, while MsSql writes
            // CONVERT(DATETIME, 'yyyy-MM-dd HH:mm:ss', 102).
            var datum = Expression.Parse("Datum >= #12/31/2020# AND Zeit < #1/2/2021 13:04:05#");
            Assert.Equal("Datum>=#12/31/2020 00:00:00# AND Zeit<#01/02/2021 13:04:05#", datum.ToString(Jet, false));
            Assert.Equal("Datum>=CONVERT(DATETIME, '2020-12-31 00:00:00', 102) AND Zeit<CONVERT(DATETIME, '2021-01-02 13:04:05', 102)", datum.ToString(MsSql, false));
        }

        /// <summary>
        /// Each case pairs an input with its expected SQL. Subtraction and division group from the
        /// left ("b - 2 + c" gives "(b-2)+c"), and multiplication groups before addition. A
        /// negative literal after a minus gets brackets, and a negated field becomes -1 times the
        /// field ("-b" gives "(-1*b)"). A leading negative literal stays bare.
        /// </summary>
        [Theory]
        [InlineData("a = 10 - 2", "a=10-2")]
        [InlineData("a = (10 - 2) - 1", "a=(10-2)-1")]
        [InlineData("a = b - 2 + c", "a=(b-2)+c")]
        [InlineData("a = 8 / 4 * 2", "a=(8/4)*2")]
        [InlineData("a = 1 + 2 * b - 3", "a=(1+(2*b))-3")]
        [InlineData("a = b - -2", "a=b-(-2)")]
        [InlineData("a = -2.5 * b", "a=-2.5*b")]
        [InlineData("a = c * -b + 5", "a=(c*(-1*b))+5")]
        public void RechenausdrückeBindenPunktVorStrichUndVonLinks(string eingabe, string sql)
        {
            Assert.Equal(sql, Expression.Parse(eingabe).ToString());
        }

        [Fact]
        public void OderAusdrückeUndDeNormalize()
        {
            // OderAusdrücke distributes the AND over the bracketed OR. x=1 AND (y=2 OR z=3)
            // becomes two conjunctions, each with its OR branch first and x=1 after it. ToString
            // then prints the distributed form.
            var ausdruck = Expression.Parse("x = 1 AND (y = 2 OR z = 3)");
            Assert.Equal(new[] { "(y=2 AND x=1)", "(z=3 AND x=1)" }, ausdruck.OderAusdrücke().Select(e => e.ToString()));
            Assert.Equal("(y=2 AND x=1) OR (z=3 AND x=1)", ausdruck.ToString());

            // DeNormalize returns true here and factors the shared x=1 out of both branches again,
            // putting the OR group first.
            Assert.True(ausdruck.DeNormalize());
            Assert.Equal("(y=2 OR z=3) AND x=1", ausdruck.ToString());
        }

        [Fact]
        public void FehlerhafterAusdruckMeldetSeinenFehler()
        {
            // Each malformed input gives its own ExceptionMessages text: IS followed by something
            // other than NULL, a bracket that is never closed, and two operands with no operator
            // between them. The last case surfaces as InvalidExpressionException rather than
            // FormatException.
            Assert.Equal(ExceptionMessages.ExpressionOperatorIsMustBeBeforeNull, Assert.Throws<FormatException>(() => Expression.Parse("Name IS 5")).Message);
            Assert.Equal(ExceptionMessages.FoundOpenBraceWithoutClosingBrace, Assert.Throws<FormatException>(() => Expression.Parse("(a = 1")).Message);
            Assert.Equal(ExceptionMessages.ExpressionCantBeSimplified, Assert.Throws<InvalidExpressionException>(() => Expression.Parse("a = 1 2")).Message);
        }

        [Fact]
        public void DialekteSchreibenTabellenUndWerte()
        {
            var table = FallTabelle();
            // Jet maps int to LONG, double to DOUBLE, DateTime to DATE and bool to BIT. Only the
            // key column gets NOT NULL.
            Assert.Equal("CREATE TABLE [Fall] ([id] LONG NOT NULL, [name] TEXT (40), [notiz] MEMO, [betrag] DOUBLE, [datum] DATE, [aktiv] BIT);", Jet.CreateTableSql("Fall", table));
            Assert.Equal("CREATE UNIQUE INDEX idxPrimary ON [Fall] ([id]) WITH PRIMARY;", Jet.CreatePrimaryKeySql("Fall", table));
            Assert.Equal("CREATE TABLE [Fall] ([id] INT NOT NULL, [name] NVARCHAR (255), [notiz] NVARCHAR (255), [betrag] FLOAT, [datum] DATETIME, [aktiv] BIT);", MsSql.CreateTableSql("Fall", table));
            Assert.Equal("ALTER TABLE [Fall] ADD CONSTRAINT [PK_Fall] PRIMARY KEY ([id]);", MsSql.CreatePrimaryKeySql("Fall", table));
            // A decimal column keeps its fractional digits (plain NUMERIC has scale 0).
            Assert.Equal("NUMERIC (18,4)", MsSql.TypeName(typeof(decimal)));
            // GetDataType reads the type name back, so decimal survives the round trip through its
            // SQL name.
            Assert.Equal(typeof(decimal), MsSql.GetDataType(MsSql.TypeName(typeof(decimal))));

            var datum = new DateTime(2021, 2, 3, 4, 5, 6);
            // Strings are quoted with inner quotes doubled, a double uses a dot as its decimal
            // separator, DBNull becomes NULL, and dates take each dialect's literal form.
            Assert.Equal("'O''Neil'", SqlValue.Create("O'Neil", Jet).ToString());
            Assert.Equal("1.5", SqlValue.Create(1.5, Jet).ToString());
            Assert.Equal("NULL", SqlValue.Create(DBNull.Value, Jet).ToString());
            Assert.Equal("#02/03/2021 04:05:06#", SqlValue.Create(datum, Jet).ToString());
            Assert.Equal("CONVERT(DATETIME, '2021-02-03 04:05:06', 102)", SqlValue.Create(datum, MsSql).ToString());
        }

        [Fact]
        public void UpdateSqlBuilderSchreibtWerteUndBedingungen()
        {
            var update = new UpdateSqlBuilder { TableName = "Fall" };
            // An update that has only a table name is refused: ToString throws before any value is
            // set.
            Assert.Throws<InvalidOperationException>(() => update.ToString(MsSql));

            update.Values["name"] = "Meier";
            update.Values["datum"] = new DateTime(2021, 2, 3);
            // Each condition is wrapped in brackets and the conditions are joined by AND, so the
            // OR inside the first one keeps its meaning. Values appear in the order they were set
            // and are formatted by the dialect passed to ToString.
            update.Conditions.Add("[id]=1 OR [id]=2");
            update.Conditions.Add("[aktiv]=1");
            Assert.Equal("UPDATE [Fall] SET [name]='Meier', [datum]=CONVERT(DATETIME, '2021-02-03 00:00:00', 102) WHERE ([id]=1 OR [id]=2) AND ([aktiv]=1);", update.ToString(MsSql));
        }

        [Fact]
        public void SqlHelperArbeitetAufEinerDatenbank()
        {
            // A fresh GUID-named folder holds the SQLite file; the finally block deletes it.
            var ordner = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                using (var conn = new SqliteConnection("Data Source=" + Path.Combine(ordner, "test.db") + ";Version=3"))
                {
                    conn.Open();
                    // The CREATE TABLE text is the MsSql one, and the bracketed names pass through
                    // to SQLite.
                    SqlHelper.ExecuteQuery(conn, null, MsSql.CreateTableSql("Fall", FallTabelle()));
                    Assert.True(SqlHelper.TableIsEmpty(conn, "Fall"));
                    // ThrowIfTableIsEmpty is given the bracketed name here, while TableIsEmpty got
                    // the bare one. On an empty table it throws InvalidConstraintException.
                    Assert.Throws<InvalidConstraintException>(() => SqlHelper.ThrowIfTableIsEmpty(conn, "[Fall]"));

                    SqlHelper.ExecuteQuery(conn, null, "INSERT INTO [Fall] ([id], [name], [betrag]) VALUES (1, 'Meier', 2.5);");
                    SqlHelper.ExecuteQuery(conn, null, "INSERT INTO [Fall] ([id], [name]) VALUES (2, 'Schulze');");
                    // A builder with only a table name selects every row, so QueryReturns counts
                    // the two inserted rows.
                    var select = new SelectSqlBuilder { TableName = "Fall" };
                    Assert.False(SqlHelper.TableIsEmpty(conn, "Fall"));
                    Assert.Equal(2, SqlHelper.QueryReturns(conn, select, MsSql));

                    var dataSet = new DataSet();
                    var geladen = dataSet.Tables.Add("Fall");
                    // LoadQuery takes the provider factory along with the open connection to fill
                    // the table. ReadString accepts the column name in brackets, and
                    // ReadNullableDouble gives null for the row inserted without betrag.
                    SqlHelper.LoadQuery(SqliteFactory.Instance, conn, geladen, select, MsSql);
                    Assert.Equal(2, geladen.Rows.Count);
                    Assert.Equal("Meier", SqlHelper.ReadString(geladen.Rows[0], "[name]"));
                    Assert.Equal(2.5, SqlHelper.ReadDouble(geladen.Rows[0], "betrag"));
                    Assert.Null(SqlHelper.ReadNullableDouble(geladen.Rows[1], "betrag"));

                    SqlHelper.DeleteAllRows(conn, null, "Fall");
                    Assert.True(SqlHelper.TableIsEmpty(conn, "Fall"));
                }
            }
            finally
            {
                // Pooled connections can keep the database file open and make the folder delete
                // fail, so the pools are cleared first.
                SqliteConnection.ClearAllPools();
                Directory.Delete(ordner, true);
            }
        }

        [Fact]
        public void SqlServerHelperBautVerbindungszeichenfolgen()
        {
            // A user ID with a password gives IntegratedSecurity false. GetConnectionString adds
            // the catalog and, with false as its second argument here, Pooling false.
            var login = SqlServerHelper.Create("Data Source=srv;User ID=benutzer;Password=geheim");
            Assert.False(login.IntegratedSecurity);
            Assert.Equal("benutzer", login.Username);
            var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(login.GetConnectionString("Zalvero", false));
            Assert.Equal(new object[] { "srv", "Zalvero", false, "benutzer", "geheim" }, new object[] { builder.DataSource, builder.InitialCatalog, builder.Pooling, builder.UserID, builder.Password });

            var windows = SqlServerHelper.Create("Data Source=srv;Integrated Security=true");
            Assert.True(windows.IntegratedSecurity);
            // With integrated security there is no user name, so reading Username throws.
            Assert.Throws<InvalidOperationException>(() => windows.Username);
            Assert.True(new System.Data.SqlClient.SqlConnectionStringBuilder(windows.GetConnectionString("Zalvero", true)).IntegratedSecurity);
        }

        /// <summary>
        /// A concrete subclass, so the test can fill a schema by hand through AddTable.
        /// </summary>
        private sealed class LiveSchema : DatabaseSchema
        {
            public LiveSchema() : base("live")
            {
            }
        }

        [Fact]
        public void SchemaVergleichNenntJedeAbweichung()
        {
            // The expected schema holds Fall with its key, plus ICD and OPS with one column each.
            var dataSet = new DataSet("erwartet");
            dataSet.Tables.Add(FallTabelle());
            dataSet.Tables.Add("ICD").Columns.Add("kode", typeof(string));
            dataSet.Tables.Add("OPS").Columns.Add("kode", typeof(string));
            var erwartet = new DataSetSchema(dataSet);

            var live = new LiveSchema();
            var fall = FallTabelle();
            // The live Fall lacks the name column and stores betrag as float instead of double;
            // OPS is never added.
            fall.Columns.Remove("name");
            fall.Columns["betrag"].DataType = typeof(float);
            live.AddTable(fall);
            live.AddTable(dataSet.Tables["ICD"]);

            // The messages for Fall come before the missing table OPS. ICD matches and produces no
            // message.
            Assert.Equal(new[]
            {
                "Spalte name in Tabelle Fall fehlt",
                "Fall.betrag - Datentyp: Double erwartet, Single gefunden",
                "Fall mit/ohne Primärschlüssel",
                "Tabelle fehlt: OPS"
            }, live.MatchErrors(erwartet));
            // A schema built from the same data set matches it.
            Assert.True(new DataSetSchema(dataSet).Matches(erwartet));

            // Table names differ in case only: same key, no error.
            var gross = FallTabelle();
            gross.TableName = "FALL";
            // Each side wraps its own new table in a new DataSet.
            Assert.Empty(new DataSetSchema(new DataSet { Tables = { gross } }).MatchErrors(new DataSetSchema(new DataSet { Tables = { FallTabelle() } })));
        }

        [Fact]
        public void DataRowMappingKopiertJedeArtVonSpalte()
        {
            var quelle = new DataTable();
            foreach (var spalte in new[] { "a", "b", "z", "n" })
            {
                quelle.Columns.Add(spalte, typeof(double));
            }
            quelle.Columns.Add("t", typeof(string));
            quelle.Columns.Add("e", typeof(int));
            // The second row tests the edge cases: DBNull in b, zero in n, an empty string in t
            // and 0 in e.
            quelle.Rows.Add(7.0, 2.5, 10.0, 4.0, "True", 1);
            quelle.Rows.Add(8.0, DBNull.Value, 10.0, 0.0, "", 0);

            var mapping = new DataRowMapping();
            // Field names are accepted with or without brackets.
            mapping.ColumnMappings.Add(new DirectColumnMapping("[ziel]", "[a]"));
            mapping.ColumnMappings.Add(new MultiplicationColumnMapping { TargetFieldName = "produkt", Multiplier1 = "b", Multiplier2 = "[z]" });
            mapping.ColumnMappings.Add(new QuotientColumnMapping { TargetFieldName = "quotient", ZählerFieldName = "z", NennerFieldName = "n" });
            mapping.ColumnMappings.Add(new TrueFalseToBooleanColumnMapping("wahr", "t"));
            mapping.ColumnMappings.Add(new ZeroOneToBooleanColumnMapping("eins", "e"));

            var ziel = new DataTable();
            foreach (var spalte in new[] { "ziel", "produkt", "quotient" })
            {
                ziel.Columns.Add(spalte, typeof(double));
            }
            ziel.Columns.Add("wahr", typeof(bool));
            ziel.Columns.Add("eins", typeof(bool));
            // Each source row is copied twice, once from the DataRow and once through a data
            // reader, so both CopyValues overloads must give the same result.
            foreach (DataRow row in quelle.Rows)
            {
                var neu = ziel.Rows.Add();
                mapping.CopyValues(row, neu);
            }
            using (var reader = quelle.CreateDataReader())
            {
                while (reader.Read())
                {
                    mapping.CopyValues(reader, ziel.Rows.Add());
                }
            }

            // Row one gives 7, 2.5*10=25, 10/4=2.5, "True" as true and 1 as true. In row two, a
            // null b gives a DBNull product, dividing by a zero n gives 0.0, the empty text gives
            // DBNull, and 0 gives false. The reader copies must repeat these results.
            var erwartet = new[] { new object[] { 7.0, 25.0, 2.5, true, true }, new object[] { 8.0, DBNull.Value, 0.0, DBNull.Value, false } };
            Assert.Equal(erwartet.Concat(erwartet), ziel.Rows.Cast<DataRow>().Select(r => r.ItemArray));
        }
    }
}
