// Stand-in for ALinq's DataContext, Table<T>, EntitySet<T> and EntityRef<T> (ALinq, a commercial
// ORM, is not available here), written from the callers in this project. Queries load the rows of
// their tables and run the LINQ operators on them in memory (see SqlProvider.cs, namespace ALinq.SqlClient).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using ALinq.Mapping;
using ALinq.SqlClient;

namespace ALinq
{
    public class DataContext
    {
        readonly SqlProvider provider;

        public DataContext(string connection)
        {
            var attribute = (ProviderAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ProviderAttribute));
            provider = (SqlProvider)Activator.CreateInstance(attribute.Type);
            Connection = provider.CreateConnection(connection);
            Mapping = new MetaModel(attribute.Type);
        }

        public DbConnection Connection { get; private set; }
        public DbTransaction Transaction { get; set; }
        public TextWriter Log { get; set; }
        public MetaModel Mapping { get; private set; }

        public Table<T> GetTable<T>() where T : class
        {
            return new Table<T>(provider.CreateQueryProvider(this));
        }

        public IQueryable GetTable(Type type)
        {
            return (IQueryable)GetType().GetMethod("GetTable", Type.EmptyTypes).MakeGenericMethod(type).Invoke(this, null);
        }

        public int ExecuteCommand(string command, params object[] parameters)
        {
            return provider.ExecuteCommand(this, command, parameters);
        }
    }

    public class DataQuery<T> : IOrderedQueryable<T>
    {
        internal DataQuery(IQueryProvider provider, Expression expression)
        {
            Provider = provider;
            Expression = expression ?? Expression.Constant(this);
        }

        public Type ElementType { get { return typeof(T); } }
        public Expression Expression { get; private set; }
        public IQueryProvider Provider { get; private set; }

        public IEnumerator<T> GetEnumerator()
        {
            return Provider.Execute<IEnumerable<T>>(Expression).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class Table<T> : DataQuery<T> where T : class
    {
        internal Table(IQueryProvider provider) : base(provider, null)
        {
        }
    }

    public sealed class EntitySet<T> : Collection<T> where T : class
    {
        public void Assign(IEnumerable<T> entities)
        {
            var items = entities.ToArray();
            Clear();
            foreach (var item in items)
                Add(item);
        }
    }

    public struct EntityRef<T> where T : class
    {
        /// <summary>
        /// Entity is a plain stored value in this stub, with no deferred loading, whereas ALinq's
        /// EntityRef, like LINQ to SQL's, can load the referenced entity from the database when it
        /// is first read.
        /// </summary>
        public T Entity { get; set; }
    }
}
