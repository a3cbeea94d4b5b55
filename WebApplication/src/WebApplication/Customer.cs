/*
 * Maps the Customers table to a Customer entity for ALinq, with string columns and a one-to-many
 * link to Order rows through CustomerID. The Orders set is created once in the constructor, and
 * the setter copies into it rather than replacing it.
 */
using System.Data;
using System.Linq.Expressions;
using ALinq;
using ALinq.Mapping;

namespace WebApplication
{
    [Table(Name = "Customers")]
    public class Customer
    {
        /// <summary>
        /// Backing field named by the association's Storage setting, so ALinq reads and fills this
        /// field directly.
        /// </summary>
        private EntitySet<Order> _Orders;

        public Customer()
        {
            // Created up front so Orders never returns null and the setter's Assign always has a
            // target.
            _Orders = new EntitySet<Order>();
        }

        /// <summary>
        /// UpdateCheck.Never on this and the other columns leaves them out of concurrency conflict
        /// checks when changes are submitted.
        /// </summary>
        [Column(Name = "CustomerID", UpdateCheck = UpdateCheck.Never, DbType = "WChar(5)", IsPrimaryKey = true)]
        public string CustomerID { get; set; }

        [Column(Name = "CompanyName", UpdateCheck = UpdateCheck.Never, DbType = "WChar(40)")]
        public string CompanyName { get; set; }

        [Column(Name = "ContactName", UpdateCheck = UpdateCheck.Never, DbType = "WChar(30)")]
        public string ContactName { get; set; }

        [Column(Name = "ContactTitle", UpdateCheck = UpdateCheck.Never, DbType = "WChar(30)")]
        public string ContactTitle { get; set; }

        [Column(Name = "Address", UpdateCheck = UpdateCheck.Never, DbType = "WChar(60)")]
        public string Address { get; set; }

        [Column(Name = "City", UpdateCheck = UpdateCheck.Never, DbType = "WChar(15)")]
        public string City { get; set; }

        [Column(Name = "Region", UpdateCheck = UpdateCheck.Never, DbType = "WChar(15)")]
        public string Region { get; set; }

        [Column(Name = "PostalCode", UpdateCheck = UpdateCheck.Never, DbType = "WChar(10)")]
        public string PostalCode { get; set; }

        [Column(Name = "Country", UpdateCheck = UpdateCheck.Never, DbType = "WChar(15)")]
        public string Country { get; set; }

        [Column(Name = "Phone", UpdateCheck = UpdateCheck.Never, DbType = "WChar(24)")]
        public string Phone { get; set; }

        [Column(Name = "Fax", UpdateCheck = UpdateCheck.Never, DbType = "WChar(24)")]
        public string Fax { get; set; }

        /// <summary>
        /// IsForeignKey false marks Customer as the parent side; an order belongs here when its
        /// CustomerID equals this CustomerID.
        /// </summary>
        [Association(Name = "Customer_Order", Storage = "_Orders", ThisKey = "CustomerID", OtherKey = "CustomerID", IsForeignKey = false)]
        public EntitySet<Order> Orders
        {
            get { return _Orders; }
            // Assign replaces the set's contents, so the same set instance is kept.
            set { _Orders.Assign(value); }
        }
    }
}
