/*
 * Exposes generic query, update, delete and insert operations over a LINQ mapping context as an
 * abstract, script-callable web service that subclasses specialize for one context type. Query
 * builds Dynamic LINQ string expressions for filter, order, paging and projection over the mapped
 * table. Each write method opens a connection and transaction on a new context and passes that
 * context to a worker. The worker builds parameterized SQL from the mapping metadata and an item
 * dictionary keyed by member names. The write method then commits, or it rolls back and returns
 * the exception message. The workers recurse into association members, so nested child rows are
 * written in the same transaction as the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Reflection;
using ALinq;
using ALinq.SqlClient;
using ALinq.Mapping;
using System.IO;
using System.Linq.Dynamic.Core;
using System.Diagnostics;
using System.Data.Common;
using System.Web.Script.Services;


namespace JData.Services
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    public abstract class DataContextService<TDataContext>
        : WebService
        where TDataContext : DataContext
    {
        /// <summary>
        /// Backing field of Log, which is assigned to each context made through CreateDataContext.
        /// </summary>
        TextWriter m_Log;
        /// <summary>
        /// 查询記錄
        /// </summary>
        /// <typeparam name="T">要查询的实体类型</typeparam>
        /// <param name="skip">要跳过的記錄數</param>
        /// <param name="take">要提取的记录数</param>
        /// <param name="sorting">排序</param>
        /// <param name="filter">過濾</param>
        /// <param name="selector">要返回的字段選擇器，如果該參數為null，返回完整的記錄</param>
        /// <param name="retrieveTotalRowCount">提取總記錄數</param>
        /// <param name="totalRowCount">總記錄數</param>
        /// <returns></returns>
        protected QueryResult Query<T>(int skip,
            int take,
            string sorting,
            string filter,
            string selector,
            bool retrieveTotalRowCount,
            int totalRowCount)
        {
            // The context is created directly, so the Log writer is not attached here. The
            // connection is opened explicitly and is closed in finally even when the query throws.
            var db = Activator.CreateInstance<TDataContext>();
            db.Connection.Open();
            try
            {
                // Table as an untyped IQueryable, so the Where, OrderBy and Select calls that
                // follow are the string-based Dynamic LINQ overloads.
                IQueryable q = db.GetTable(typeof(T));
                if (filter != null)
                    q = q.Where(filter);
                if (sorting != null)
                    q = q.OrderBy(sorting);
                // Counts after filtering but before paging. With retrieveTotalRowCount true and
                // totalRowCount -1, the rows are counted; a passed totalRowCount of 50 is reused
                // as is, with no count query.
                int totalCount = retrieveTotalRowCount && totalRowCount < 0 ? q.Count() : totalRowCount;
                // A skip or take of zero or less means no paging, so a take of 0 returns every
                // remaining row.
                if (skip > 0)
                    q = q.Skip(skip);
                if (take > 0)
                    q = q.Take(take);
                if (!string.IsNullOrEmpty(selector))
                {
                    selector = selector.Trim();
                    // A bare field list is wrapped into a projection, so "Id, Name" becomes
                    // "new(Id, Name)".
                    if (!selector.StartsWith("new"))
                        selector = string.Format("new({0})", selector);
                    q = q.Select(selector);
                }
                // ToArray runs the query while the connection is still open.
                return new QueryResult()
                {
                    Items = q.Cast<object>().ToArray(),
                    Total = totalCount
                };
            }
            finally
            {
                db.Connection.Close();
            }
        }

        /// <summary>
        /// 更新數據
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item">要更新的記錄</param>
        /// <returns></returns>
        public ExecuteResult Update<T>(Dictionary<string, object> item)
            where T : class
        {
            // Every nested update shares this context and its transaction, so a failure in any
            // child rolls back all statements.
            TDataContext db = CreateDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            try
            {
                var r = new ExecuteResult
                {
                    AffectedRowCount = Update(db, typeof(T), item)
                };
                db.Transaction.Commit();
                return r;
            }
            catch (Exception ex)
            {
                // Errors reach the caller as Message with zero affected rows instead of as a
                // thrown exception.
                db.Transaction.Rollback();
                return new ExecuteResult()
                {
                    AffectedRowCount = 0,
                    Message = ex.Message
                };
            }
            finally
            {
                db.Connection.Close();
            }
        }
        /// <summary>
        /// Builds one UPDATE for type t from the dictionary and recurses into associations. Child
        /// updates run before this row's own statement because they execute inside the loop.
        /// </summary>
        static int Update(TDataContext db, Type t, Dictionary<string, object> item)
        {
            int totalAffected = 0;
            MetaType mt = db.Mapping.GetMetaType(t);
            // Composite keys are supported. Every key member must be present in item, or the
            // exception aborts the caller's transaction.
            MetaDataMember[] pk = mt.DataMembers.Where(o => o.IsPrimaryKey).ToArray();
            if (pk.Length == 0)
                throw new Exception("The object type does not contains primary key.");
            var members = t.GetMembers();
            for (int i = 0; i < pk.Length; i++)
            {
                var m = pk[i];
                if (!item.Keys.Contains(m.Member.Name))
                    throw new Exception(string.Format("The item does not contains '{0}' primary key.", m.Name));
            }
            List<object> parameters = new List<object>();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Update " + mt.Table.TableName);
            sb.Append("Set ");
            foreach (var key in item.Keys)
            {
                // Keys that name no public member of t are ignored.
                MemberInfo mi = members.SingleOrDefault(o => o.Name == key);
                if (mi == null)
                    continue;
                MetaDataMember member = mt.GetDataMember(mi);
                // Key, database-generated and discriminator columns are never written in the SET
                // list.
                if (member.IsPrimaryKey || member.IsDbGenerated || member.IsDiscriminator)
                {
                    continue;
                }
                var v = item[key];
                if (member.IsAssociation)
                {
                    // A generic association type is treated as a collection, and each element
                    // dictionary is updated against the element type.
                    if (member.Type.IsGenericType)
                    {
                        var types = member.Type.GetGenericArguments();
                        Debug.Assert(types.Length == 1);
                        Debug.Assert(item[key] is Array);
                        foreach (Dictionary<string, object> o in (System.Collections.IEnumerable)item[key])
                            totalAffected += Update(db, types[0], o);
                    }
                    else
                    {
                        // A single-reference association is updated only when a nested dictionary
                        // is supplied.
                        if (v is Dictionary<string, object>)
                            totalAffected += Update(db, member.Type, (Dictionary<string, object>)v);
                    }
                }
                else
                {
                    // A non-null value becomes a numbered placeholder whose index equals its
                    // position in parameters, while null is written as a literal.
                    if (v != null)
                    {
                        sb.Append(member.MappedName + " = {" + parameters.Count + "}");
                        if (v is DateTime)
                            v = ((DateTime)v).ToLocalTime();
                        parameters.Add(v);
                    }
                    else
                    {
                        sb.Append(member.MappedName + " = null");
                    }
                    sb.Append(",");
                }
            }
            // Drops the trailing comma after the last SET clause.
            sb.Remove(sb.Length - 1, 1);
            sb.AppendLine();
            // Key placeholders continue the numbering after the SET values. For example, item
            // {Id:5, Name:"x", Age:null} with key Id gives Set Name = {0},Age = null, then Where
            // Id = {1}, with parameters ["x", 5].
            sb.Append("Where " + pk[0].MappedName + " = {" + parameters.Count + "}");
            parameters.Add(item[pk[0].Member.Name]);
            for (int i = 1; i < pk.Length; i++)
            {
                sb.Append(" And " + pk[i].MappedName + " = {" + parameters.Count + "}");
                parameters.Add(item[pk[i].Member.Name]);
            }
            // Returns this row's count plus the counts of all nested updates.
            totalAffected += db.ExecuteCommand(sb.ToString(), parameters.ToArray());
            return totalAffected;
        }

        /// <summary>
        /// 删除數據
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item">要删除的記錄</param>
        /// <returns></returns>
        public ExecuteResult Delete<T>(Dictionary<string, object> item)
            where T : class
        {
            TDataContext db = CreateDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            try
            {
                var r = new ExecuteResult
                {
                    AffectedRowCount = Delete(db, typeof(T), item)
                };
                db.Transaction.Commit();
                return r;
            }
            catch (Exception ex)
            {
                db.Transaction.Rollback();
                return new ExecuteResult()
                {
                    AffectedRowCount = 0,
                    Message = ex.Message
                };
            }
            finally
            {
                db.Connection.Close();
            }
        }
        /// <summary>
        /// Deletes one row by its full primary key. Other keys in item, including association
        /// members, are ignored, so children are not deleted here.
        /// </summary>
        static int Delete(TDataContext db, Type t, Dictionary<string, object> item)
        {
            int totalAffected = 0;
            MetaType mt = db.Mapping.GetMetaType(t);
            MetaDataMember[] pk = mt.DataMembers.Where(o => o.IsPrimaryKey).ToArray();
            if (pk.Length == 0)
                throw new Exception("The object type does not contains primary key.");
            for (int i = 0; i < pk.Length; i++)
            {
                var m = pk[i];
                if (!item.Keys.Contains(m.Member.Name))
                    throw new Exception(string.Format("The item does not contains '{0}' primary key.", m.Name));
            }
            List<object> parameters = new List<object>();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Delete From " + mt.Table.TableName);
            // For a key (A, B) this yields Where A = {0} And B = {1}, with the two key values
            // added in that order.
            sb.Append("Where " + pk[0].MappedName + " = {" + parameters.Count + "}");
            parameters.Add(item[pk[0].Member.Name]);
            for (int i = 1; i < pk.Length; i++)
            {
                sb.Append(" And " + pk[i].MappedName + " = {" + parameters.Count + "}");
                parameters.Add(item[pk[i].Member.Name]);
            }
            totalAffected += db.ExecuteCommand(sb.ToString(), parameters.ToArray());
            return totalAffected;
        }

        /// <summary>
        /// 添加新記錄
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item">要添加的记录</param>
        /// <returns></returns>
        public ExecuteResult Insert<T>(Dictionary<string, object> item)
        {
            TDataContext db = CreateDataContext();
            try
            {
                db.Connection.Open();
                db.Transaction = db.Connection.BeginTransaction();
                int r = Insert(db, typeof(T), item);
                db.Transaction.Commit();
                return new ExecuteResult()
                {
                    AffectedRowCount = r
                };
            }
            catch (Exception ex)
            {
                db.Transaction.Rollback();
                string msg;
                // Uses the inner exception's message when one exists.
                if (ex.InnerException != null)
                    msg = ex.InnerException.Message;
                else
                    msg = ex.Message;
                return new ExecuteResult()
                {
                    AffectedRowCount = 0,
                    Message = msg
                };
            }
            finally
            {
                db.Connection.Close();
            }
        }
        /// <summary>
        /// Inserts one row for type t, reads back its generated key, then inserts collection
        /// children with that key copied in. Returns the number of rows inserted across the whole
        /// tree.
        /// </summary>
        public int Insert(TDataContext db, Type t, Dictionary<string, object> item)
        {
            int totalAffected = 0;
            MetaType mt = db.Mapping.GetMetaType(t);
            var members = t.GetMembers();
            var ps = new List<KeyValuePair<string, object>>();
            foreach (var key in item.Keys)
            {
                MemberInfo mi = members.SingleOrDefault(o => o.Name == key);
                if (mi == null)
                    continue;
                MetaDataMember member = mt.GetDataMember(mi);
                // Associations are handled in the second pass, after the parent row exists.
                if (member.IsAssociation)
                    continue;
                object v = item[key];
                // Null values are left out of the column list, so the column gets whatever the
                // database supplies for an omitted column.
                if (v == null)
                    continue;
                Type vt = member.Type;
                // Nullable<int> is unwrapped to int so that the conversion below targets the
                // underlying type.
                if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    vt = vt.GetGenericArguments()[0];
                }
                if (v is DateTime)
                    v = ((DateTime)v).ToLocalTime();
                // For example, a long 5 from the client bound to an int column becomes int 5. A
                // value that cannot be converted throws, and the caller rolls back.
                if (vt != v.GetType())
                    v = Convert.ChangeType(v, vt);
                ps.Add(new KeyValuePair<string, object>(member.MappedName, v));
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("INSERT INTO " + mt.Table.TableName);
            // Columns and placeholders line up by index: with Name and Age this yields INSERT INTO
            // T (Name,Age) Values({0},{1}).
            sb.AppendLine("      (" + string.Join(",", ps.Select(o => o.Key).ToArray()) + ")");
            sb.Append("Values(");
            for (int i = 0; i < ps.Count; i++)
            {
                sb.Append("{" + i + "}");
                if (i != ps.Count - 1)
                    sb.Append(",");
            }
            sb.Append(")");
            totalAffected += db.ExecuteCommand(sb.ToString(), ps.Select(o => o.Value).ToArray());
            // At most one generated column is allowed. The check runs after the insert, and
            // throwing here undoes that insert through the caller's rollback.
            var generatedColumns = mt.DataMembers.Where(o => o.IsDbGenerated).Select(o => o.MappedName).ToArray();
            if (generatedColumns.Length > 1)
                throw new Exception("The database generated columns is more than 1.");
            if (generatedColumns.Length > 0)
            {
                // Only the Access provider can read back the identity; any other provider with a
                // generated column throws.
                if (db.Mapping.ProviderType.Name == "AccessDbProvider")
                {
                    DbCommand identityCommand = db.Connection.CreateCommand();
                    // Enlisted in the current transaction so that it runs on the same connection
                    // as the insert.
                    identityCommand.Transaction = db.Transaction;
                    identityCommand.CommandText = "Select @@IDENTITY From " + mt.Table.TableName;
                    object id = identityCommand.ExecuteScalar();
                    Debug.Assert(id != null);
                    // Writes the identity back into item under the column's mapped name, where the
                    // child-key copy below can read it.
                    item[generatedColumns[0]] = id;
                    
                }
                else
                {
                    throw new NotSupportedException(string.Format("The {0} provider is not supported", db.Mapping.ProviderType.Name));
                }
            }
            foreach (var key in item.Keys)
            {
                MemberInfo mi = members.SingleOrDefault(o => o.Name == key);
                if (mi == null)
                    continue;
                MetaDataMember member = mt.GetDataMember(mi);
                Debug.Assert(member != null);
                // The second pass over item handles only association members.
                if (!member.IsAssociation)
                    continue;
                MetaAssociation a = member.Association;
                // Only collection associations are inserted here; single-reference associations
                // are skipped.
                if (member.Type.IsGenericType)
                {
                    var types = member.Type.GetGenericArguments();
                    Debug.Assert(types.Length == 1);
                    Debug.Assert(item[key] is Array);
                    foreach (Dictionary<string, object> o in (System.Collections.IEnumerable)item[key])
                    {
                        Debug.Assert(a.ThisKey.Count == a.OtherKey.Count);
                        // Copies each parent ThisKey value into the matching child OtherKey
                        // member, so a parent Id of 7 sets the child's foreign key to 7 before the
                        // child is inserted.
                        for (int i = 0; i < a.ThisKey.Count; i++)
                        {
                            object v = item[a.ThisKey[i].Member.Name];
                            Debug.Assert(v != null);
                            o[a.OtherKey[i].Member.Name] = v;
                        }
                        totalAffected += Insert(db, types[0], o);
                    }
                }
            }
            return totalAffected;
        }

        /// <summary>
        /// Makes a context through its public parameterless constructor and attaches the Log
        /// writer. Every write method gets its context here.
        /// </summary>
        protected TDataContext CreateDataContext()
        {
            TDataContext r = Activator.CreateInstance<TDataContext>();
            r.Log = Log;
            return r;
        }

        /// <summary>
        /// Set this before calling the write methods so that each context they create writes its
        /// log to this writer.
        /// </summary>
        public TextWriter Log
        {
            get { return m_Log; }
            set { m_Log = value; }
        }
    }
}
