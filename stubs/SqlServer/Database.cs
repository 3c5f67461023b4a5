// Stand-in for Microsoft SQL Server: the SQLite side. Carries the T-SQL the project sends as SQLite SQL
// (TOP n becomes LIMIT n), fills IDENTITY columns, compares uniqueidentifier and nvarchar columns
// case-insensitively, and types each result column from its declared type.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    enum ColumnType { Text, Guid, Int, BigInt, Bit, DateTime, Decimal, Float }

    class Column
    {
        public string Name;
        public ColumnType Type;
        public int Precision = 18, Scale = 2;
    }

    class Result
    {
        public List<Column> Columns;
        public List<object[]> Rows;
        public long RowsAffected;
    }

    class Database : IDisposable
    {
        static readonly Regex Top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
        static readonly Regex Go = new Regex(@"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        static readonly Regex DeclaredSize = new Regex(@"\(\s*(\d+)\s*,\s*(\d+)\s*\)");

        readonly SqliteConnection connection;

        public Database(string dataFile)
        {
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dataFile, Pooling = false }.ToString());
            connection.Open();
            Execute("PRAGMA busy_timeout = 30000; PRAGMA journal_mode = WAL; PRAGMA foreign_keys = ON;", new Dictionary<string, object>());
        }

        public void Dispose()
        {
            connection.Dispose();
        }

        bool InTransaction { get { return raw.sqlite3_get_autocommit(connection.Handle) == 0; } }

        public void Begin() { Execute("BEGIN", new Dictionary<string, object>()); }
        public void Commit() { if (InTransaction) Execute("COMMIT", new Dictionary<string, object>()); }
        public void Rollback() { if (InTransaction) Execute("ROLLBACK", new Dictionary<string, object>()); }
        /// <summary>A pooled connection taken again: nothing of the last user's transaction stays.</summary>
        public void Reset() { Rollback(); }

        /// <summary>Runs a GO-separated T-SQL script: tables with IDENTITY columns get a trigger that fills them.</summary>
        public static void RunScript(string dataFile, string script)
        {
            string building = dataFile + ".new";
            File.Delete(building);
            using (var db = new Database(building))
            {
                db.Execute("CREATE TABLE __identity (t nvarchar(128) PRIMARY KEY, v bigint NOT NULL)", new Dictionary<string, object>());
                foreach (string part in Go.Split(script))
                {
                    if (part.Trim().Length == 0) continue;
                    db.Execute(TranslateCreate(part), new Dictionary<string, object>());
                }
                db.Execute("PRAGMA journal_mode = DELETE", new Dictionary<string, object>());
            }
            File.Move(building, dataFile);
        }

        static string TranslateCreate(string sql)
        {
            Match table = Regex.Match(sql, @"\bCREATE\s+TABLE\s+\[?(\w+)\]?", RegexOptions.IgnoreCase);
            if (!table.Success) return sql;
            string name = table.Groups[1].Value;
            // SQLite's NOCASE folds only ASCII letters, so non-ASCII text compares
            // case-sensitively here, unlike under a case-insensitive SQL Server collation; char,
            // nchar and text columns do not get NOCASE.
            sql = Regex.Replace(sql, @"\b(uniqueidentifier|n?varchar\s*\(\s*(\d+|max)\s*\))", "$1 COLLATE NOCASE", RegexOptions.IgnoreCase);
            // Only int IDENTITY(1,1) is recognised; another seed or increment, or a bigint
            // identity, gets no trigger, whereas SQL Server honours them all.
            Match identity = Regex.Match(sql, @"\[?(\w+)\]?\s+int\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)(\s+NOT\s+NULL)?", RegexOptions.IgnoreCase);
            if (!identity.Success) return sql;
            string column = identity.Groups[1].Value;
            // The column becomes a plain nullable int, so an insert that supplies a value keeps it
            // and the counter does not advance; SQL Server instead rejects an explicit identity
            // value unless IDENTITY_INSERT is on.
            sql = sql.Remove(identity.Index, identity.Length).Insert(identity.Index, column + " int");
            return string.Format(
                "{0};\nINSERT INTO __identity (t, v) VALUES ('{1}', 0);\n" +
                "CREATE TRIGGER {1}_identity AFTER INSERT ON {1} WHEN NEW.{2} IS NULL BEGIN\n" +
                " UPDATE __identity SET v = v + 1 WHERE t = '{1}';\n" +
                " UPDATE {1} SET {2} = (SELECT v FROM __identity WHERE t = '{1}') WHERE rowid = NEW.rowid;\nEND",
                sql.TrimEnd().TrimEnd(';'), name, column);
        }

        /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT [DISTINCT] ... LIMIT n at the end of that SELECT.</summary>
        public static string Translate(string sql)
        {
            for (Match m = Top.Match(sql); m.Success; m = Top.Match(sql))
            {
                int end = EndOfSelect(sql, m.Index + m.Length);
                sql = sql.Insert(end, " LIMIT " + m.Groups[2].Value + " ");
                sql = sql.Remove(m.Index, m.Length).Insert(m.Index, "SELECT " + m.Groups[1].Value);
            }
            return sql;
        }

        static int EndOfSelect(string sql, int from)
        {
            int depth = 0;
            for (int i = from; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '[')
                {
                    int close = sql.IndexOf(c == '[' ? ']' : '\'', i + 1);
                    if (close < 0) return sql.Length;
                    i = close;
                }
                else if (c == '(') depth++;
                else if (c == ')')
                {
                    if (depth == 0) return i;
                    depth--;
                }
                else if (c == ';' && depth == 0) return i;
            }
            return sql.Length;
        }

        public List<Result> Execute(string sql, Dictionary<string, object> parameters)
        {
            var results = new List<Result>();
            sqlite3 handle = connection.Handle;
            string rest = Translate(sql);
            while (rest.Trim().Length > 0)
            {
                sqlite3_stmt stmt;
                string tail;
                int rc = raw.sqlite3_prepare_v2(handle, rest, out stmt, out tail);
                if (rc != raw.SQLITE_OK) throw Error(rc);
                rest = tail ?? string.Empty;
                if (stmt == null || stmt.IsInvalid) continue;
                using (stmt)
                {
                    Bind(stmt, parameters);
                    int count = raw.sqlite3_column_count(stmt);
                    var rows = new List<object[]>();
                    while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
                    {
                        object[] row = new object[count];
                        for (int i = 0; i < count; i++) row[i] = Read(stmt, i);
                        rows.Add(row);
                    }
                    if (rc != raw.SQLITE_DONE) throw Error(rc);
                    if (count == 0)
                    {
                        results.Add(new Result { RowsAffected = raw.sqlite3_changes(handle) });
                        continue;
                    }
                    var columns = new List<Column>();
                    for (int i = 0; i < count; i++)
                        columns.Add(Describe(raw.sqlite3_column_name(stmt, i).utf8_to_string(),
                            raw.sqlite3_column_decltype(stmt, i).utf8_to_string(), rows, i));
                    results.Add(new Result { Columns = columns, Rows = rows });
                }
            }
            return results;
        }

        SqliteException Error(int rc)
        {
            return new SqliteException(raw.sqlite3_errmsg(connection.Handle).utf8_to_string(), rc);
        }

        static void Bind(sqlite3_stmt stmt, Dictionary<string, object> parameters)
        {
            int count = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= count; i++)
            {
                string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                object value;
                parameters.TryGetValue(name, out value);
                // A name missing from the dictionary is bound as NULL, whereas SQL Server fails on
                // an undeclared variable; decimal values are sent as double, which loses precision
                // that SQL Server's exact decimal keeps.
                if (value == null) raw.sqlite3_bind_null(stmt, i);
                else if (value is string) raw.sqlite3_bind_text(stmt, i, (string)value);
                else if (value is Guid) raw.sqlite3_bind_text(stmt, i, ((Guid)value).ToString("D"));
                else if (value is DateTime) raw.sqlite3_bind_text(stmt, i, ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                else if (value is bool) raw.sqlite3_bind_int64(stmt, i, (bool)value ? 1 : 0);
                else if (value is byte[]) raw.sqlite3_bind_blob(stmt, i, (byte[])value);
                else if (value is decimal || value is double || value is float) raw.sqlite3_bind_double(stmt, i, Convert.ToDouble(value));
                else raw.sqlite3_bind_int64(stmt, i, Convert.ToInt64(value));
            }
        }

        static object Read(sqlite3_stmt stmt, int i)
        {
            switch (raw.sqlite3_column_type(stmt, i))
            {
                case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(stmt, i);
                case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(stmt, i);
                case raw.SQLITE_TEXT: return raw.sqlite3_column_text(stmt, i).utf8_to_string();
                case raw.SQLITE_BLOB: return raw.sqlite3_column_blob(stmt, i).ToArray();
                default: return null;
            }
        }

        /// <summary>The column's type from its declaration; an expression's from its first value.</summary>
        static Column Describe(string name, string declared, List<object[]> rows, int index)
        {
            var column = new Column { Name = name ?? string.Empty };
            string type = (declared ?? string.Empty).ToLowerInvariant();
            if (type.StartsWith("uniqueidentifier")) column.Type = ColumnType.Guid;
            else if (type.StartsWith("bigint")) column.Type = ColumnType.BigInt;
            else if (type.StartsWith("int") || type.StartsWith("smallint") || type.StartsWith("tinyint")) column.Type = ColumnType.Int;
            else if (type.StartsWith("bit")) column.Type = ColumnType.Bit;
            else if (type.StartsWith("date") || type.StartsWith("smalldatetime")) column.Type = ColumnType.DateTime;
            else if (type.StartsWith("float") || type.StartsWith("real")) column.Type = ColumnType.Float;
            else if (type.StartsWith("decimal") || type.StartsWith("numeric") || type.StartsWith("money"))
            {
                column.Type = ColumnType.Decimal;
                Match size = DeclaredSize.Match(type);
                if (size.Success)
                {
                    column.Precision = int.Parse(size.Groups[1].Value);
                    column.Scale = int.Parse(size.Groups[2].Value);
                }
            }
            else if (type.Length == 0)
            {
                object first = rows.Select(r => r[index]).FirstOrDefault(v => v != null);
                if (first is long) column.Type = rows.All(r => r[index] == null || (long)r[index] == (int)(long)r[index]) ? ColumnType.Int : ColumnType.BigInt;
                else if (first is double) column.Type = ColumnType.Float;
            }
            return column;
        }
    }
}
