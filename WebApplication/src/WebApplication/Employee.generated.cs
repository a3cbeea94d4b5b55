/*
 * Maps the Employees table to an entity whose column properties each just read or write a backing
 * field, with every column marked UpdateCheck.Never so none takes part in update conflict checks.
 * The class relates to itself through the Employee_Employee association: ReportsTo holds a
 * manager's EmployeeID, Employee1 is that manager, and Employees is the set of rows whose
 * ReportsTo equals this EmployeeID. Orders links to Order rows that share this EmployeeID. Both
 * collections are created in the constructor, and their setters copy into the existing set through
 * Assign.
 */
using System;
using System.Linq.Expressions;
using ALinq;
using ALinq.Mapping;

namespace WebApplication {
	[global::ALinq.Mapping.TableAttribute(Name="Employees")]
	public class Employee {
		
		/// <summary>
		/// Subordinates: the employees whose ReportsTo equals this EmployeeID, exposed through
		/// Employees.
		/// </summary>
		private ALinq.EntitySet<Employee> _Employees;
		
		private ALinq.EntitySet<Order> _Orders;
		
		/// <summary>
		/// Manager reference for the ReportsTo key; it backs Employee1 and is the Storage named in
		/// that association.
		/// </summary>
		private ALinq.EntityRef<Employee> _Employee1;

		private int _EmployeeID;

		private string _LastName;

		private string _FirstName;

		private string _Title;

		private string _TitleOfCourtesy;

		private System.Nullable<System.DateTime> _BirthDate;

		private System.Nullable<System.DateTime> _HireDate;

		private string _Address;

		private string _City;

		private string _Region;

		private string _PostalCode;

		private string _Country;

		private string _HomePhone;

		private string _Extension;

		private byte[] _Photo;

		private string _Notes;

		/// <summary>
		/// Nullable because an employee may report to no one; when null, Employee1 has no row to
		/// match.
		/// </summary>
		private System.Nullable<int> _ReportsTo;

		private string _PhotoPath;
		
    /// <summary>
    /// Both sets are built up front so Employees and Orders never return null and their setters can
    /// call Assign on an existing instance; the manager reference starts at its default, with no
    /// entity assigned.
    /// </summary>
    public Employee() {
			this._Employees = new ALinq.EntitySet<Employee>();
			this._Orders = new ALinq.EntitySet<Order>();
			this._Employee1 = default(ALinq.EntityRef<Employee>);
		}
		
		/// <summary>
		/// Primary key generated by the database on insert; it is the value that other rows store
		/// in ReportsTo and in Order.EmployeeID.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="EmployeeID", UpdateCheck = UpdateCheck.Never, DbType="Integer", IsPrimaryKey=true, IsDbGenerated=true)]
		public int EmployeeID {
			get {
				return this._EmployeeID;
			}
			set {
				this._EmployeeID = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="LastName", UpdateCheck = UpdateCheck.Never, DbType="WChar(20)")]
		public string LastName {
			get {
				return this._LastName;
			}
			set {
				this._LastName = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="FirstName", UpdateCheck = UpdateCheck.Never, DbType="WChar(10)")]
		public string FirstName {
			get {
				return this._FirstName;
			}
			set {
				this._FirstName = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Title", UpdateCheck = UpdateCheck.Never, DbType="WChar(30)")]
		public string Title {
			get {
				return this._Title;
			}
			set {
				this._Title = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="TitleOfCourtesy", UpdateCheck = UpdateCheck.Never, DbType="WChar(25)")]
		public string TitleOfCourtesy {
			get {
				return this._TitleOfCourtesy;
			}
			set {
				this._TitleOfCourtesy = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="BirthDate", UpdateCheck = UpdateCheck.Never, DbType="Date")]
		public System.Nullable<System.DateTime> BirthDate {
			get {
				return this._BirthDate;
			}
			set {
				this._BirthDate = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="HireDate", UpdateCheck = UpdateCheck.Never, DbType="Date")]
		public System.Nullable<System.DateTime> HireDate {
			get {
				return this._HireDate;
			}
			set {
				this._HireDate = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Address", UpdateCheck = UpdateCheck.Never, DbType="WChar(60)")]
		public string Address {
			get {
				return this._Address;
			}
			set {
				this._Address = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="City", UpdateCheck = UpdateCheck.Never, DbType="WChar(15)")]
		public string City {
			get {
				return this._City;
			}
			set {
				this._City = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Region", UpdateCheck = UpdateCheck.Never, DbType="WChar(15)")]
		public string Region {
			get {
				return this._Region;
			}
			set {
				this._Region = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="PostalCode", UpdateCheck = UpdateCheck.Never, DbType="WChar(10)")]
		public string PostalCode {
			get {
				return this._PostalCode;
			}
			set {
				this._PostalCode = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Country", UpdateCheck = UpdateCheck.Never, DbType="WChar(15)")]
		public string Country {
			get {
				return this._Country;
			}
			set {
				this._Country = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="HomePhone", UpdateCheck = UpdateCheck.Never, DbType="WChar(24)")]
		public string HomePhone {
			get {
				return this._HomePhone;
			}
			set {
				this._HomePhone = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Extension", UpdateCheck = UpdateCheck.Never, DbType="WChar(4)")]
		public string Extension {
			get {
				return this._Extension;
			}
			set {
				this._Extension = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Photo", UpdateCheck = UpdateCheck.Never, DbType="Binary")]
		public byte[] Photo {
			get {
				return this._Photo;
			}
			set {
				this._Photo = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Notes", UpdateCheck = UpdateCheck.Never, DbType="WChar")]
		public string Notes {
			get {
				return this._Notes;
			}
			set {
				this._Notes = value;
			}
		}
		
		/// <summary>
		/// Foreign key for the self-association: for example, ReportsTo = 2 makes Employee1 the
		/// employee whose EmployeeID is 2, and puts this employee in that employee's Employees set.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="ReportsTo", UpdateCheck = UpdateCheck.Never, DbType="Integer")]
		public System.Nullable<int> ReportsTo {
			get {
				return this._ReportsTo;
			}
			set {
				this._ReportsTo = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="PhotoPath", UpdateCheck = UpdateCheck.Never, DbType="WChar(255)")]
		public string PhotoPath {
			get {
				return this._PhotoPath;
			}
			set {
				this._PhotoPath = value;
			}
		}
		
		/// <summary>
		/// One-to-many end of Employee_Employee (IsForeignKey false): ThisKey EmployeeID is matched
		/// against OtherKey ReportsTo on other Employee rows.
		/// </summary>
		[global::ALinq.Mapping.AssociationAttribute(Name="Employee_Employee", Storage="_Employees", ThisKey="EmployeeID", OtherKey="ReportsTo", IsForeignKey = false)]
		public ALinq.EntitySet<Employee> Employees {
			get {
				return this._Employees;
			}
			// The same set instance is kept and the new entities are passed to Assign; the field
			// is not replaced.
			set {
				this._Employees.Assign(value);
			}
		}
		
		[global::ALinq.Mapping.AssociationAttribute(Name="Employee_Order", Storage="_Orders", ThisKey="EmployeeID", OtherKey="EmployeeID", IsForeignKey = false)]
		public ALinq.EntitySet<Order> Orders {
			get {
				return this._Orders;
			}
			set {
				this._Orders.Assign(value);
			}
		}
		
		/// <summary>
		/// Many-to-one end of the same Employee_Employee association, and the end that owns the
		/// foreign key: ThisKey ReportsTo points at OtherKey EmployeeID.
		/// </summary>
		[global::ALinq.Mapping.AssociationAttribute(Name="Employee_Employee", Storage="_Employee1", ThisKey="ReportsTo", OtherKey="EmployeeID", IsForeignKey = true)]
		public Employee Employee1 {
			get {
				return this._Employee1.Entity;
			}
			// Writes only the reference held in _Employee1; the ReportsTo field is not changed by
			// this setter.
			set {
				this._Employee1.Entity = value;
			}
		}
	}
}
