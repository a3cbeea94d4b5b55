// Stand-in for ALinq's SQL provider (ALinq, a commercial ORM, is not available here): it loads a
// table's mapped columns with one Select, runs commands with {n} parameters in the context's
// Transaction, writes both to the context's Log, and runs LINQ queries in memory over the loaded
// rows, where an association property finds its rows by ThisKey/OtherKey as a join would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using ALinq.Mapping;

namespace ALinq.SqlClient
{
    public abstract class SqlProvider
    {
        internal abstract DbConnection CreateConnection(string connection);

        internal IQueryProvider CreateQueryProvider(DataContext context)
        {
            return new QueryProvider(context, this);
        }

        internal int ExecuteCommand(DataContext context, string text, object[] parameters)
        {
            var command = CreateCommand(context, Regex.Replace(text, @"\{(\d+)\}", "@p$1"));
            for (int i = 0; i < parameters.Length; i++)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = parameters[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return Run(context, command, command.ExecuteNonQuery);
        }

        internal IList Load(DataContext context, Type type)
        {
            var metaType = context.Mapping.GetMetaType(type);
            var columns = metaType.DataMembers.Where(m => !m.IsAssociation).ToArray();
            var command = CreateCommand(context, "Select " + string.Join(", ", columns.Select(c => c.MappedName).ToArray()) + " From " + metaType.Table.TableName);
            var rows = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            return Run(context, command, () =>
            {
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        var row = Activator.CreateInstance(type);
                        for (int i = 0; i < columns.Length; i++)
                            if (!reader.IsDBNull(i))
                                columns[i].SetValue(row, Convert.ChangeType(reader.GetValue(i), Nullable.GetUnderlyingType(columns[i].Type) ?? columns[i].Type));
                        rows.Add(row);
                    }
                return rows;
            });
        }

        static DbCommand CreateCommand(DataContext context, string text)
        {
            var command = context.Connection.CreateCommand();
            command.Transaction = context.Transaction;
            command.CommandText = text;
            return command;
        }

        static T Run<T>(DataContext context, DbCommand command, Func<T> run)
        {
            if (context.Log != null)
            {
                context.Log.WriteLine(command.CommandText);
                foreach (DbParameter parameter in command.Parameters)
                    context.Log.WriteLine("-- {0}: [{1}]", parameter.ParameterName, parameter.Value);
            }
            bool close = context.Connection.State == ConnectionState.Closed;
            if (close)
                context.Connection.Open();
            try
            {
                return run();
            }
            finally
            {
                if (close)
                    context.Connection.Close();
            }
        }

        sealed class QueryProvider : IQueryProvider
        {
            readonly DataContext context;
            readonly SqlProvider provider;

            internal QueryProvider(DataContext context, SqlProvider provider)
            {
                this.context = context;
                this.provider = provider;
            }

            public IQueryable CreateQuery(Expression expression)
            {
                var type = typeof(DataQuery<>).MakeGenericType(expression.Type.GetGenericArguments()[0]);
                return (IQueryable)Activator.CreateInstance(type, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { this, expression }, null);
            }

            public IQueryable<T> CreateQuery<T>(Expression expression)
            {
                return new DataQuery<T>(this, expression);
            }

            public object Execute(Expression expression)
            {
                var body = new Rewriter(context, provider).Visit(expression);
                return Expression.Lambda<Func<object>>(Expression.Convert(body, typeof(object))).Compile()();
            }

            public T Execute<T>(Expression expression)
            {
                return (T)Execute(expression);
            }
        }

        // Puts the loaded rows in place of each table and a lookup in place of each association property.
        sealed class Rewriter : ExpressionVisitor
        {
            readonly DataContext context;
            readonly SqlProvider provider;
            readonly Dictionary<Type, IList> tables = new Dictionary<Type, IList>();

            internal Rewriter(DataContext context, SqlProvider provider)
            {
                this.context = context;
                this.provider = provider;
            }

            IList Rows(Type type)
            {
                IList rows;
                if (!tables.TryGetValue(type, out rows))
                    tables[type] = rows = provider.Load(context, type);
                return rows;
            }

            protected override Expression VisitConstant(ConstantExpression node)
            {
                if (node.Type.IsGenericType && node.Type.GetGenericTypeDefinition() == typeof(Table<>))
                    return Expression.Constant(Rows(node.Type.GetGenericArguments()[0]).AsQueryable());
                return node;
            }

            protected override Expression VisitMember(MemberExpression node)
            {
                var expression = Visit(node.Expression);
                if (node.Member.IsDefined(typeof(AssociationAttribute), true))
                {
                    var association = context.Mapping.GetMetaType(node.Member.DeclaringType).GetDataMember(node.Member).Association;
                    var lookup = node.Type == association.OtherType ? "One" : "Many";
                    var method = typeof(Rewriter).GetMethod(lookup, BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(association.OtherType);
                    return Expression.Call(method, expression, Expression.Constant(association), Expression.Constant(Rows(association.OtherType)));
                }
                var call = expression as MethodCallExpression;
                if (call != null && call.Method.Name == "One")
                    // a column of a missing related row reads as its default, where a SQL outer join gives null
                    return Expression.Condition(Expression.Equal(call, Expression.Constant(null, call.Type)), Expression.Default(node.Type), node.Update(call));
                return node.Update(expression);
            }

            static T One<T>(object entity, MetaAssociation association, List<T> rows)
            {
                return rows.FirstOrDefault(row => entity != null && association.Joins(entity, row));
            }

            static EntitySet<T> Many<T>(object entity, MetaAssociation association, List<T> rows) where T : class
            {
                var set = new EntitySet<T>();
                set.Assign(rows.Where(row => entity != null && association.Joins(entity, row)));
                return set;
            }
        }
    }
}
