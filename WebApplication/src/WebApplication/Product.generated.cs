/*
 * Maps the Products table to an entity with pass-through column properties, a collection of
 * OrderDetail rows and a reference to its Category. ProductID is generated by the database and is
 * the value that OrderDetail rows store. CategoryID links to Category through the Category_Product
 * association, whose other end is Category.Products. SupplierID is a plain integer column, with no
 * association declared on this class.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using ALinq;
using ALinq.Mapping;

namespace WebApplication {
	[global::ALinq.Mapping.TableAttribute(Name="Products")]
	public class Product {
		
		/// <summary>
		/// Order lines that carry this ProductID; created in the constructor so it is never null.
		/// </summary>
		private ALinq.EntitySet<OrderDetail> _OrderDetails;
		
		private ALinq.EntityRef<Category> _Category;

		private int _ProductID;

		private string _ProductName;

		private int _SupplierID;

		private int _CategoryID;

		private string _QuantityPerUnit;

		private float _UnitPrice;

		private short _UnitsInStock;

		private short _UnitsOnOrder;

		private short _ReorderLevel;

		private bool _Discontinued;
		
    public Product() {
			this._OrderDetails = new ALinq.EntitySet<OrderDetail>();
			this._Category = default(ALinq.EntityRef<Category>);
		}
		
		/// <summary>
		/// Primary key generated by the database, so a new product gets its value on insert;
		/// OrderDetail rows use it as half of their composite key.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="ProductID", UpdateCheck = UpdateCheck.Never, DbType="Integer", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ProductID {
			get {
				return this._ProductID;
			}
			set {
				this._ProductID = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ProductName", UpdateCheck = UpdateCheck.Never, DbType="WChar(40)")]
		public string ProductName {
			get {
				return this._ProductName;
			}
			set {
				this._ProductName = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="SupplierID", UpdateCheck = UpdateCheck.Never, DbType="Integer")]
		public int SupplierID {
			get {
				return this._SupplierID;
			}
			set {
				this._SupplierID = value;
			}
		}
		
		/// <summary>
		/// Non-nullable, so each product carries a category key, 0 if never set; it is ThisKey of
		/// the Category reference.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="CategoryID", UpdateCheck = UpdateCheck.Never, DbType="Integer")]
		public int CategoryID {
			get {
				return this._CategoryID;
			}
			set {
				this._CategoryID = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="QuantityPerUnit", UpdateCheck = UpdateCheck.Never, DbType="WChar(20)")]
		public string QuantityPerUnit {
			get {
				return this._QuantityPerUnit;
			}
			set {
				this._QuantityPerUnit = value;
			}
		}
		
		/// <summary>
		/// Mapped as Single to a float, while OrderDetail.UnitPrice holds its own price for each
		/// order line as real.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="UnitPrice", UpdateCheck = UpdateCheck.Never, DbType="Single")]
		public float UnitPrice {
			get {
				return this._UnitPrice;
			}
			set {
				this._UnitPrice = value;
			}
		}
		
		/// <summary>
		/// Stock counts are shorts mapped to SmallInt, limited to the range -32768 to 32767.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="UnitsInStock", UpdateCheck = UpdateCheck.Never, DbType="SmallInt")]
		public short UnitsInStock {
			get {
				return this._UnitsInStock;
			}
			set {
				this._UnitsInStock = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="UnitsOnOrder", UpdateCheck = UpdateCheck.Never, DbType="SmallInt")]
		public short UnitsOnOrder {
			get {
				return this._UnitsOnOrder;
			}
			set {
				this._UnitsOnOrder = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ReorderLevel", UpdateCheck = UpdateCheck.Never, DbType="SmallInt")]
		public short ReorderLevel {
			get {
				return this._ReorderLevel;
			}
			set {
				this._ReorderLevel = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Discontinued", UpdateCheck = UpdateCheck.Never, DbType="Boolean")]
		public bool Discontinued {
			get {
				return this._Discontinued;
			}
			set {
				this._Discontinued = value;
			}
		}
		
		[global::ALinq.Mapping.AssociationAttribute(Name="Product_OrderDetail", Storage="_OrderDetails", ThisKey="ProductID", OtherKey="ProductID", IsForeignKey = false)]
		public ALinq.EntitySet<OrderDetail> OrderDetails {
			get {
				return this._OrderDetails;
			}
			// Keeps the existing set and hands the new entities to Assign.
			set {
				this._OrderDetails.Assign(value);
			}
		}
		
		[global::ALinq.Mapping.AssociationAttribute(Name="Category_Product", Storage="_Category", ThisKey="CategoryID", OtherKey="CategoryID", IsForeignKey = true)]
		public Category Category {
			get {
				return this._Category.Entity;
			}
			// Sets only the reference; CategoryID is left unchanged by this setter.
			set {
				this._Category.Entity = value;
			}
		}
	}
}
