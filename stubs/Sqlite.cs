// Stand-in for an Entity Framework 6 provider for SQLite, over Mono.Data.Sqlite: SQL for just
// the site's queries and saves, values as parameters; SQLite takes any type, so EF's SQL Server store types serve.
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace Mono.Data.Sqlite.Entity
{
    public class SqliteConfiguration : DbConfiguration
    {
        public SqliteConfiguration()
        {
            SetProviderFactory("Mono.Data.Sqlite", SqliteFactory.Instance);
            SetProviderServices("Mono.Data.Sqlite", new SqliteProviderServices());
        }
    }

    public class SqliteProviderServices : DbProviderServices
    {
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree)
        {
            return CreateCommandDefinition(new SqliteSql(tree).Command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // A fixed token, unlike a real provider, which derives it from the open connection.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }
    }

    public class SqliteSql
    {
        public SqliteCommand Command = new SqliteCommand();
        private string target;

        public SqliteSql(DbCommandTree tree)
        {
            foreach (var p in tree.Parameters)
                Parameter(p.Key, null);
            Command.CommandText = Text(tree);
        }

        private string Text(DbCommandTree tree)
        {
            dynamic t = tree;
            if (tree is DbQueryCommandTree)
                return Sql(t.Query);
            target = t.Target.VariableName;
            string table = t.Target.Expression.Target.Table;
            if (tree is DbDeleteCommandTree)
                return "DELETE FROM " + table + " WHERE " + Sql(t.Predicate);
            string set = "", row = "";
            foreach (DbSetClause c in t.SetClauses)
            {
                set += ", " + Sql(c.Property);
                row += ", " + Sql(c.Value);
            }
            set = " (" + set.Substring(2) + ") ";
            row = " (" + row.Substring(2) + ")";
            if (tree is DbInsertCommandTree)
                return "INSERT INTO " + table + set + "VALUES" + row + " RETURNING " + Sql(t.Returning);
            return "UPDATE " + table + " SET" + set + "=" + row + " WHERE " + Sql(t.Predicate);
        }

        private string Parameter(string name, object value)
        {
            Command.Parameters.Add(new SqliteParameter(name, value));
            return "@" + name;
        }

        private string From(DbExpressionBinding input)
        {
            return " FROM (" + Sql(input.Expression) + ") AS " + input.VariableName;
        }

        private string Sql(DbExpression e)
        {
            dynamic d = e;
            DbExpressionKind kind = e.ExpressionKind;
            if (e is DbBinaryExpression)
                return "(" + Sql(d.Left) + (kind == DbExpressionKind.Equals ? " = " : " " + kind.ToString().ToUpper() + " ") + Sql(d.Right) + ")";
            switch (kind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + d.Target.Table;
                case DbExpressionKind.Filter:
                    return "SELECT *" + From(d.Input) + " WHERE " + Sql(d.Predicate);
                case DbExpressionKind.Project:
                    return "SELECT " + Sql(d.Projection) + From(d.Input);
                case DbExpressionKind.Limit:
                    return "SELECT * FROM (" + Sql(d.Argument) + ") LIMIT " + Sql(d.Limit);
                case DbExpressionKind.NewInstance:
                    var columns = ((RowType)e.ResultType.EdmType).Properties;
                    return string.Join(", ", ((DbNewInstanceExpression)e).Arguments.Select((a, i) => Sql(a) + " AS " + columns[i].Name));
                case DbExpressionKind.Property:
                    return Sql(d.Instance) + d.Property.Name;
                case DbExpressionKind.VariableReference:
                    return d.VariableName == target ? "" : d.VariableName + ".";
                case DbExpressionKind.ParameterReference:
                    return "@" + d.ParameterName;
                case DbExpressionKind.Constant:
                    return Parameter("c" + Command.Parameters.Count, d.Value);
                case DbExpressionKind.IsNull:
                    return "(" + Sql(d.Argument) + " IS NULL)";
            }
            // Every expression kind not handled above throws here, whereas a full provider
            // translates the whole command tree language.
            throw new NotSupportedException(kind.ToString());
        }
    }
}
