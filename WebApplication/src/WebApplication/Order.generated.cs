/*
 * Maps the bracket-quoted Orders table to an entity with one pass-through property per column and
 * three associations. OrderDetails is the one-to-many end toward OrderDetail rows that share this
 * OrderID. Employee and Customer are foreign-key ends resolved from this row's EmployeeID and
 * CustomerID. Every column is marked UpdateCheck.Never, the detail set is created in the
 * constructor and refilled through Assign, and the two references start at their default values.
 */
using System;
using System.Linq.Expressions;
using ALinq;
using ALinq.Mapping;

namespace WebApplication {
	/// <summary>
	/// The name is written in square brackets, so the table identifier is given in quoted form
	/// rather than bare.
	/// </summary>
	[global::ALinq.Mapping.TableAttribute(Name="[Orders]")]
	public class Order {
		
		/// <summary>
		/// Line items of this order, matched on OrderID on the OrderDetail side.
		/// </summary>
		private ALinq.EntitySet<OrderDetail> _OrderDetails;
		
		private ALinq.EntityRef<Employee> _Employee;
		
		private ALinq.EntityRef<Customer> _Customer;

		private int _OrderID;

		private string _CustomerID;

		private int _EmployeeID;

		private System.Nullable<System.DateTime> _OrderDate;

		private System.Nullable<System.DateTime> _RequiredDate;

		private System.Nullable<System.DateTime> _ShippedDate;

		private System.Nullable<int> _ShipVia;

		private System.Nullable<float> _Freight;

		private string _ShipName;

		private string _ShipAddress;

		private string _ShipCity;

		private string _ShipRegion;

		private string _ShipPostalCode;

		private string _ShipCountry;
		
    /// <summary>
    /// Creating the set here keeps OrderDetails non-null and gives its setter an instance to Assign
    /// into.
    /// </summary>
    public Order() {
			this._OrderDetails = new ALinq.EntitySet<OrderDetail>();
			this._Employee = default(ALinq.EntityRef<Employee>);
			this._Customer = default(ALinq.EntityRef<Customer>);
		}
		
		/// <summary>
		/// A primary key without IsDbGenerated, unlike the keys of Employee, Product and Category.
		/// The value set on the object, 0 if never set, is the key written on insert. It is also
		/// one half of OrderDetail's composite key.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="OrderID", UpdateCheck = UpdateCheck.Never, DbType="int", IsPrimaryKey=true)]
		public int OrderID {
			get {
				return this._OrderID;
			}
			set {
				this._OrderID = value;
			}
		}
		
		/// <summary>
		/// A string key of up to 5 characters according to its DbType; it is ThisKey of the
		/// Customer association, so it selects the related Customer.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="CustomerID", UpdateCheck = UpdateCheck.Never, DbType="varchar(5)")]
		public string CustomerID {
			get {
				return this._CustomerID;
			}
			set {
				this._CustomerID = value;
			}
		}
		
		/// <summary>
		/// Non-nullable, so every order carries an EmployeeID, 0 if never set; it resolves the
		/// Employee reference below.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="EmployeeID", UpdateCheck = UpdateCheck.Never, DbType="int")]
		public int EmployeeID {
			get {
				return this._EmployeeID;
			}
			set {
				this._EmployeeID = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="OrderDate", UpdateCheck = UpdateCheck.Never, DbType="datetime")]
		public System.Nullable<System.DateTime> OrderDate {
			get {
				return this._OrderDate;
			}
			set {
				this._OrderDate = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="RequiredDate", UpdateCheck = UpdateCheck.Never, DbType="datetime")]
		public System.Nullable<System.DateTime> RequiredDate {
			get {
				return this._RequiredDate;
			}
			set {
				this._RequiredDate = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ShippedDate", UpdateCheck = UpdateCheck.Never, DbType="datetime")]
		public System.Nullable<System.DateTime> ShippedDate {
			get {
				return this._ShippedDate;
			}
			set {
				this._ShippedDate = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ShipVia", UpdateCheck = UpdateCheck.Never, DbType="int")]
		public System.Nullable<int> ShipVia {
			get {
				return this._ShipVia;
			}
			set {
				this._ShipVia = value;
			}
		}
		
		/// <summary>
		/// A nullable float stored as real, so an order can have no freight value at all, as
		/// distinct from 0.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="Freight", UpdateCheck = UpdateCheck.Never, DbType="real")]
		public System.Nullable<float> Freight {
			get {
				return this._Freight;
			}
			set {
				this._Freight = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ShipName", UpdateCheck = UpdateCheck.Never, DbType="varchar(40)")]
		public string ShipName {
			get {
				return this._ShipName;
			}
			set {
				this._ShipName = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ShipAddress", UpdateCheck = UpdateCheck.Never, DbType="varchar(60)")]
		public string ShipAddress {
			get {
				return this._ShipAddress;
			}
			set {
				this._ShipAddress = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ShipCity", UpdateCheck = UpdateCheck.Never, DbType="varchar(15)")]
		public string ShipCity {
			get {
				return this._ShipCity;
			}
			set {
				this._ShipCity = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ShipRegion", UpdateCheck = UpdateCheck.Never, DbType="varchar(15)")]
		public string ShipRegion {
			get {
				return this._ShipRegion;
			}
			set {
				this._ShipRegion = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ShipPostalCode", UpdateCheck = UpdateCheck.Never, DbType="varchar(10)")]
		public string ShipPostalCode {
			get {
				return this._ShipPostalCode;
			}
			set {
				this._ShipPostalCode = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ShipCountry", UpdateCheck = UpdateCheck.Never, DbType="varchar(15)")]
		public string ShipCountry {
			get {
				return this._ShipCountry;
			}
			set {
				this._ShipCountry = value;
			}
		}
		
		/// <summary>
		/// One-to-many end of Order_OrderDetail; OrderDetail.Order is the matching foreign-key end.
		/// </summary>
		[global::ALinq.Mapping.AssociationAttribute(Name="Order_OrderDetail", Storage="_OrderDetails", ThisKey="OrderID", OtherKey="OrderID", IsForeignKey = false)]
		public ALinq.EntitySet<OrderDetail> OrderDetails {
			get {
				return this._OrderDetails;
			}
			set {
				this._OrderDetails.Assign(value);
			}
		}
		
		/// <summary>
		/// Foreign-key end of Employee_Order: EmployeeID here matches Employee.EmployeeID, and the
		/// order appears in that employee's Orders set.
		/// </summary>
		[global::ALinq.Mapping.AssociationAttribute(Name="Employee_Order", Storage="_Employee", ThisKey="EmployeeID", OtherKey="EmployeeID", IsForeignKey = true)]
		public Employee Employee {
			get {
				return this._Employee.Entity;
			}
			// Only the held reference changes; EmployeeID keeps its value unless it is set through
			// its own property.
			set {
				this._Employee.Entity = value;
			}
		}
		
		[global::ALinq.Mapping.AssociationAttribute(Name="Customer_Order", Storage="_Customer", ThisKey="CustomerID", OtherKey="CustomerID", IsForeignKey = true)]
		public Customer Customer {
			get {
				return this._Customer.Entity;
			}
			set {
				this._Customer.Entity = value;
			}
		}
	}
}
