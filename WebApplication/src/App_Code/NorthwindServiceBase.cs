/*
 * Exposes create, read, update and delete web methods for six entity types over NorthwindDatabase,
 * each a thin virtual wrapper around the generic Query, Update, Delete and Insert helpers
 * inherited from DataContextService. Every Get method passes its paging, sorting, filter and
 * projection arguments through unchanged, and every write method passes the client's field
 * dictionary through. The Insert methods for products, categories and employees also echo the new
 * key back in Members. The methods are virtual so a derived service can replace one operation
 * while keeping the rest.
 */
using System.Web;
using System.Web.Services;
using System.Collections.Generic;
using System.ComponentModel;
using ALinq;
using JData.Services;

namespace WebApplication
{
	/// <summary>
	/// ToolboxItem(false) keeps this base class out of the designer toolbox; the other two
	/// attributes set the service namespace and Basic Profile 1.1 conformance for the generated
	/// contract.
	/// </summary>
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	[WebService(Namespace = "http://tempuri.org/")]
	[ToolboxItem(false)]
	public class NorthwindServiceBase : DataContextService<NorthwindDatabase>
	{
		/// <summary>
		/// Arguments go to Query by position, so their order must match that helper's parameters;
		/// every Get method below repeats this seven-argument shape.
		/// </summary>
		[WebMethod]
		public virtual QueryResult GetOrders(int skip, int take, string sorting, string filter, string selector, bool retrieveTotalRowCount, int totalRowCount)
		{
			return Query<Order>(skip, take, sorting, filter, selector, retrieveTotalRowCount, totalRowCount);
		}

		[WebMethod]
		public virtual ExecuteResult UpdateOrder(Dictionary<string, object> item)
		{
			return Update<Order>(item);
		}
		
		[WebMethod]
		public virtual ExecuteResult DeleteOrder(Dictionary<string, object> item)
		{
			return Delete<Order>(item);
		}

		[WebMethod]
		public virtual ExecuteResult InsertOrder(Dictionary<string, object> item)
		{
			return Insert<Order>(item);
		}

		[WebMethod]
		public virtual QueryResult GetOrderDetails(int skip, int take, string sorting, string filter, string selector, bool retrieveTotalRowCount, int totalRowCount)
		{
			return Query<OrderDetail>(skip, take, sorting, filter, selector, retrieveTotalRowCount, totalRowCount);
		}

		[WebMethod]
		public virtual ExecuteResult UpdateOrderDetail(Dictionary<string, object> item)
		{
			return Update<OrderDetail>(item);
		}
		
		[WebMethod]
		public virtual ExecuteResult DeleteOrderDetail(Dictionary<string, object> item)
		{
			return Delete<OrderDetail>(item);
		}

		[WebMethod]
		public virtual ExecuteResult InsertOrderDetail(Dictionary<string, object> item)
		{
			return Insert<OrderDetail>(item);
		}

		[WebMethod]
		public virtual QueryResult GetProducts(int skip, int take, string sorting, string filter, string selector, bool retrieveTotalRowCount, int totalRowCount)
		{
			return Query<Product>(skip, take, sorting, filter, selector, retrieveTotalRowCount, totalRowCount);
		}

		[WebMethod]
		public virtual ExecuteResult UpdateProduct(Dictionary<string, object> item)
		{
			return Update<Product>(item);
		}
		
		[WebMethod]
		public virtual ExecuteResult DeleteProduct(Dictionary<string, object> item)
		{
			return Delete<Product>(item);
		}

		[WebMethod]
		public virtual ExecuteResult InsertProduct(Dictionary<string, object> item)
		{
			ExecuteResult executeResult = Insert<Product>(item);
			// The key is read from the caller's dictionary only when a row was written; if the
			// dictionary has no ProductID entry, the indexer throws KeyNotFoundException instead
			// of returning a result.
			if (executeResult.AffectedRowCount > 0)
				executeResult.Members = new {ProductID = item["ProductID"]};
			
			return executeResult;
		}
		
		[WebMethod]
		public virtual QueryResult GetCategories(int skip, int take, string sorting, string filter, string selector, bool retrieveTotalRowCount, int totalRowCount)
		{
			return Query<Category>(skip, take, sorting, filter, selector, retrieveTotalRowCount, totalRowCount);
		}

		[WebMethod]
		public virtual ExecuteResult UpdateCategory(Dictionary<string, object> item)
		{
			return Update<Category>(item);
		}
		
		[WebMethod]
		public virtual ExecuteResult DeleteCategory(Dictionary<string, object> item)
		{
			return Delete<Category>(item);
		}

		[WebMethod]
		public virtual ExecuteResult InsertCategory(Dictionary<string, object> item)
		{
			ExecuteResult executeResult = Insert<Category>(item);
			// On a zero-row result, Members stays as the helper left it and CategoryID is never
			// read.
			if (executeResult.AffectedRowCount > 0)
				executeResult.Members = new {CategoryID = item["CategoryID"]};
			
			return executeResult;
		}

		[WebMethod]
		public virtual QueryResult GetEmployees(int skip, int take, string sorting, string filter, string selector, bool retrieveTotalRowCount, int totalRowCount)
		{
			return Query<Employee>(skip, take, sorting, filter, selector, retrieveTotalRowCount, totalRowCount);
		}

		[WebMethod]
		public virtual ExecuteResult UpdateEmployee(Dictionary<string, object> item)
		{
			return Update<Employee>(item);
		}
		
		[WebMethod]
		public virtual ExecuteResult DeleteEmployee(Dictionary<string, object> item)
		{
			return Delete<Employee>(item);
		}

		[WebMethod]
		public virtual ExecuteResult InsertEmployee(Dictionary<string, object> item)
		{
			ExecuteResult executeResult = Insert<Employee>(item);
			// Returns EmployeeID in Members after a successful insert, so the client gets the key
			// without a second query.
			if (executeResult.AffectedRowCount > 0)
				executeResult.Members = new {EmployeeID = item["EmployeeID"]};

			return executeResult;
		}

		[WebMethod]
		public virtual QueryResult GetCustomers(int skip, int take, string sorting, string filter, string selector, bool retrieveTotalRowCount, int totalRowCount)
		{
			return Query<Customer>(skip, take, sorting, filter, selector, retrieveTotalRowCount, totalRowCount);
		}

		[WebMethod]
		public virtual ExecuteResult UpdateCustomer(Dictionary<string, object> item)
		{
			return Update<Customer>(item);
		}
		
		[WebMethod]
		public virtual ExecuteResult DeleteCustomer(Dictionary<string, object> item)
		{
			return Delete<Customer>(item);
		}

		[WebMethod]
		public virtual ExecuteResult InsertCustomer(Dictionary<string, object> item)
		{
			// Customer inserts return the helper's result as is, with no key copied into Members.
			return Insert<Customer>(item);
		}
	}
}
