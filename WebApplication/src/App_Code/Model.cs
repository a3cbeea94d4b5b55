/*
 * Declares the typed data context that the services query: each property returns the ALinq table
 * for one entity type, and the class-level provider attribute makes queries target a Jet OLE DB
 * Access database.
 */
using System.Data.OleDb;
using System.Data.Common;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.ComponentModel;

namespace WebApplication
{
	[ALinq.Mapping.ProviderAttribute(typeof(ALinq.Access.AccessDbProvider))]
	public class NorthwindDatabase : ALinq.DataContext
	{
		/// <summary>
		/// Opens Northwind.mdb under |DataDirectory|, which ADO.NET expands to the application's
		/// data folder; the second constructor accepts any other connection string.
		/// </summary>
		public NorthwindDatabase() : 
				base("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\Northwind.mdb;Persist Security Info=True")
		{
		}
		
		public NorthwindDatabase(string connection) : 
				base(connection)
		{
		}
		
		public ALinq.Table<Order> Orders
		{
			get
			{
				return this.GetTable<Order>();
			}
		}
		
		public ALinq.Table<OrderDetail> OrderDetails
		{
			get
			{
				return this.GetTable<OrderDetail>();
			}
		}
		
		public ALinq.Table<Product> Products
		{
			get
			{
				return this.GetTable<Product>();
			}
		}
		
		public ALinq.Table<Category> Categories
		{
			get
			{
				return this.GetTable<Category>();
			}
		}
		
		public ALinq.Table<Employee> Employees
		{
			get
			{
				return this.GetTable<Employee>();
			}
		}
		
		public ALinq.Table<Customer> Customers
		{
			get
			{
				return this.GetTable<Customer>();
			}
		}
	}
}
