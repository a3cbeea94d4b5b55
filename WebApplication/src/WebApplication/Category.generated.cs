/*
 * Maps the Categories table to an entity through ALinq mapping attributes, with each column
 * property only reading or writing its backing field. Products is the one-to-many end of the
 * Category_Product association, matching this CategoryID against Product.CategoryID;
 * Product.Category is the other end of that pair.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using ALinq;
using ALinq.Mapping;

namespace WebApplication {
	[global::ALinq.Mapping.TableAttribute(Name="Categories")]
	public class Category {
		
		private ALinq.EntitySet<Product> _Products;

		private int _CategoryID;

		private string _CategoryName;

		private string _Description;

		private byte[] _Picture;
		
    public Category() {
			// Created here so Products is never null on a new instance, and so its setter has a
			// set to call Assign on.
			this._Products = new ALinq.EntitySet<Product>();
		}
		
		/// <summary>
		/// Marked both primary key and database-generated, so a new category's value is expected to
		/// come from the database on insert.
		/// </summary>
		[global::ALinq.Mapping.ColumnAttribute(Name="CategoryID", UpdateCheck = UpdateCheck.Never, DbType="Integer", IsPrimaryKey=true, IsDbGenerated=true)]
		public int CategoryID {
			get {
				return this._CategoryID;
			}
			set {
				this._CategoryID = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="CategoryName", UpdateCheck = UpdateCheck.Never, DbType="WChar(15)")]
		public string CategoryName {
			get {
				return this._CategoryName;
			}
			set {
				this._CategoryName = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Description", UpdateCheck = UpdateCheck.Never, DbType="WChar")]
		public string Description {
			get {
				return this._Description;
			}
			set {
				this._Description = value;
			}
		}
		
		[global::ALinq.Mapping.ColumnAttribute(Name="Picture", UpdateCheck = UpdateCheck.Never, DbType="Binary")]
		public byte[] Picture {
			get {
				return this._Picture;
			}
			set {
				this._Picture = value;
			}
		}
		
		[global::ALinq.Mapping.AssociationAttribute(Name="Category_Product", Storage="_Products", ThisKey="CategoryID", OtherKey="CategoryID", IsForeignKey = false)]
		public ALinq.EntitySet<Product> Products {
			get {
				return this._Products;
			}
			set {
				// The field keeps the same set instance and the new entities go through Assign;
				// the field itself is never replaced.
				this._Products.Assign(value);
			}
		}
	}
}
