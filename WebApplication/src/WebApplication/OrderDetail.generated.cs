/*
 * Maps the bracket-quoted OrderDetails table, one row per order and product pair, with
 * pass-through column properties. It has no collections, only two foreign-key references, one to
 * the Order and one to the Product, each resolved from this row's key columns.
 */
using System.Linq.Expressions;
using ALinq;
using ALinq.Mapping;

namespace WebApplication {
	[global::ALinq.Mapping.TableAttribute(Name="[OrderDetails]")]
	public class OrderDetail {
		
		private ALinq.EntityRef<Order> _Order;
		
		private ALinq.EntityRef<Product> _Product;

		private int _OrderID;

		private int _ProductID;

		private float _UnitPrice;

		private short _Quantity;

		private float _Discount;
		
    public OrderDetail() {
			this._Order = default(ALinq.EntityRef<Order>);
			this._Product = default(ALinq.EntityRef<Product>);
		}
		
		/// <summary>
		/// OrderID and ProductID are both marked primary key, so together they form a composite
		/// key. That allows at most one row per pair, for example (10248, 11), so a product appears
		/// once per order.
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
		
		[global::ALinq.Mapping.ColumnAttribute(Name="ProductID", UpdateCheck = UpdateCheck.Never, DbType="int", IsPrimaryKey=true)]
		public int ProductID {
			get {
				return this._ProductID;
			}
			set {
				this._ProductID = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="UnitPrice", UpdateCheck = UpdateCheck.Never, DbType="real")]
		public float UnitPrice {
			get {
				return this._UnitPrice;
			}
			set {
				this._UnitPrice = value;
			}
		}
		
		/// <summary>
		/// Stored as smallint in a short, so quantities above 32767 cannot be represented.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="Quantity", UpdateCheck = UpdateCheck.Never, DbType="smallint")]
		public short Quantity {
			get {
				return this._Quantity;
			}
			set {
				this._Quantity = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Discount", UpdateCheck = UpdateCheck.Never, DbType="real")]
		public float Discount {
			get {
				return this._Discount;
			}
			set {
				this._Discount = value;
			}
		}
		
		/// <summary>
		/// Both references use the key columns as ThisKey, so a detail's order and product come
		/// from the same values that form its primary key.
		/// </summary>
		[global::ALinq.Mapping.AssociationAttribute(Name="Order_OrderDetail", Storage="_Order", ThisKey="OrderID", OtherKey="OrderID", IsForeignKey = true)]
		public Order Order {
			get {
				return this._Order.Entity;
			}
			set {
				this._Order.Entity = value;
			}
		}
		
		[global::ALinq.Mapping.AssociationAttribute(Name="Product_OrderDetail", Storage="_Product", ThisKey="ProductID", OtherKey="ProductID", IsForeignKey = true)]
		public Product Product {
			get {
				return this._Product.Entity;
			}
			set {
				this._Product.Entity = value;
			}
		}
	}
}
