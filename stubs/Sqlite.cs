// Stand-in for an Entity Framework 6 provider for SQLite (none is served here), over Mono.Data.Sqlite.
// It writes SQL for just the query and command trees the site produces, every value sent as a parameter.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;
using Mono.Data.Sqlite;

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
            return "sqlite";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqliteManifest();
        }
    }

    public class SqliteManifest : DbXmlEnabledProviderManifest
    {
        public SqliteManifest()
            : base(XmlReader.Create(new StringReader(
                "<ProviderManifest Namespace='SQLite' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>" +
                "<Type Name='integer' PrimitiveTypeKind='Int32'/><Type Name='real' PrimitiveTypeKind='Single'/>" +
                "<Type Name='text' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength DefaultValue='2147483647' Constant='true'/>" +
                "<Unicode DefaultValue='true' Constant='true'/><FixedLength DefaultValue='false' Constant='true'/></FacetDescriptions></Type></Types></ProviderManifest>")))
        {
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            return null;
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            PrimitiveTypeKind kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            return TypeUsage.CreateDefaultTypeUsage(GetStoreTypes().First(t => t.PrimitiveTypeKind == kind));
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
            dynamic t = tree;
            if (tree is DbQueryCommandTree)
            {
                Command.CommandText = Sql(t.Query);
                return;
            }
            target = t.Target.VariableName;
            string table = Table(t.Target.Expression);
            if (tree is DbDeleteCommandTree)
            {
                Command.CommandText = "DELETE FROM " + table + " WHERE " + Sql(t.Predicate);
                return;
            }
            List<string> columns = new List<string>(), values = new List<string>();
            foreach (DbSetClause c in t.SetClauses)
            {
                columns.Add(Sql(c.Property));
                values.Add(Sql(c.Value));
            }
            string set = "(" + string.Join(", ", columns) + ") ", row = " (" + string.Join(", ", values) + ")";
            if (tree is DbInsertCommandTree)
                Command.CommandText = "INSERT INTO " + table + set + "VALUES" + row + (t.Returning == null ? "" : " RETURNING " + Sql(t.Returning));
            else
                Command.CommandText = "UPDATE " + table + " SET " + set + "=" + row + " WHERE " + Sql(t.Predicate);
        }

        private string Parameter(string name, object value)
        {
            Command.Parameters.Add(new SqliteParameter(name, value));
            return "@" + name;
        }

        private static string Table(DbExpression scan)
        {
            EntitySetBase set = ((DbScanExpression)scan).Target;
            return set.Table ?? set.Name;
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
                    return "SELECT * FROM " + Table(e);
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
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.IsNull:
                    return "(" + Sql(d.Argument) + " IS NULL)";
            }
            throw new NotSupportedException(kind.ToString());
        }
    }
}
