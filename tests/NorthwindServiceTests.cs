/*
 * Tests NorthwindService both by direct calls and over HTTP. Query methods take skip, take,
 * sorting, filter, selector, retrieveTotalRowCount and totalRowCount, in that order, as Query
 * spells them out for the web calls. Write methods take name/value dictionaries built by Item and
 * answer AffectedRowCount, Message and Members. Field reads the anonymous or generated result
 * types by reflection. Call posts JSON to the running site and unwraps the answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Dynamic.Core.Exceptions;
using System.Net;
using System.Web.Script.Serialization;
using WebApplication;
using Xunit;

namespace Tests
{
    // Runs on the rows of WebApplication/App_Data/Northwind.sql, which `./run test` loads afresh;
    // the HTTP tests call the site that it starts at NORTHWIND_URL.
    public class NorthwindServiceTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own service, and the
        /// Log set in one test reaches no other.
        /// </summary>
        readonly NorthwindService service = new NorthwindService();

        /// <summary>
        /// Tries a property first and then a public field; a name that is neither makes GetField
        /// return null, and the call then throws NullReferenceException.
        /// </summary>
        static object Field(object item, string name)
        {
            var property = item.GetType().GetProperty(name);
            return property != null ? property.GetValue(item) : item.GetType().GetField(name).GetValue(item);
        }

        /// <summary>
        /// Takes alternating names and values, so Item("A", 1, "B", 2) gives {A: 1, B: 2}; a
        /// repeated name keeps its last value, and an odd count throws IndexOutOfRangeException.
        /// </summary>
        static Dictionary<string, object> Item(params object[] pairs)
        {
            var item = new Dictionary<string, object>();
            for (int i = 0; i < pairs.Length; i += 2)
                item[(string)pairs[i]] = pairs[i + 1];
            return item;
        }

        [Fact]
        public void QueryFiltersSortsPagesSelectsAndCounts()
        {
            // Three of Suyama's orders match. Sorting by OrderID descending and then skipping 1
            // and taking 1 leaves the second highest, 10254. Total counts the filtered rows before
            // paging.
            var result = service.GetOrders(1, 1, "OrderID desc", "Employee.LastName == \"Suyama\"", "OrderID, ShipCity", true, -1);
            Assert.Equal(3, result.Total);
            var order = Assert.Single(result.Items);
            Assert.Equal(10254, Field(order, "OrderID"));
            Assert.Equal("Reims", Field(order, "ShipCity"));
            // The selector builds a type with only OrderID and ShipCity, so any other column is
            // absent.
            Assert.Null(order.GetType().GetProperty("ShipName"));

            // With take 0 the test expects every matching row, and with retrieveTotalRowCount
            // false it expects Total to come back as the -1 passed in.
            var products = service.GetProducts(0, 0, "ProductName desc", "CategoryID == 1", "", false, -1);
            Assert.Equal(-1, products.Total);
            Assert.Equal(new[] { "Chang", "Chai" }, products.Items.Cast<Product>().Select(p => p.ProductName));
        }

        [Fact]
        public void UpdateWritesTheRowAndItsNestedAssociations()
        {
            var result = service.UpdateOrder(Item("OrderID", 10250, "ShipCity", "Puebla",
                "OrderDetails", new object[] { Item("OrderID", 10250, "ProductID", 4, "Quantity", 36) }));
            // Two rows: the order itself and its one nested detail.
            Assert.Equal(2, result.AffectedRowCount);
            Assert.Equal("Puebla", ((Order)service.GetOrders(0, 0, null, "OrderID == 10250", null, false, -1).Items.Single()).ShipCity);
            var details = service.GetOrderDetails(0, 0, "ProductID", "OrderID == 10250", null, false, -1).Items.Cast<OrderDetail>();
            // Details are sorted by ProductID. The test expects the detail for product 4 to now
            // hold 36 and the other detail to keep 10.
            Assert.Equal(new short[] { 10, 36 }, details.Select(d => d.Quantity));
        }

        [Fact]
        public void DeleteRemovesTheRowOfBothKeys()
        {
            // The OrderID and ProductID together name one row, so exactly one is deleted and only
            // product 1 remains for order 10248.
            Assert.Equal(1, service.DeleteOrderDetail(Item("OrderID", 10248, "ProductID", 2)).AffectedRowCount);
            var details = service.GetOrderDetails(0, 0, null, "OrderID == 10248", null, false, -1).Items.Cast<OrderDetail>();
            Assert.Equal(new[] { 1 }, details.Select(d => d.ProductID));
        }

        [Fact]
        public void InsertAnswersTheGeneratedKey()
        {
            var result = service.InsertCategory(Item("CategoryName", "Seafood", "Description", "Seaweed and fish"));
            Assert.Equal(1, result.AffectedRowCount);
            // Members echoes the inserted item with the key the database generated, which the test
            // then reads back through a filter.
            var id = Field(result.Members, "CategoryID");
            var category = (Category)service.GetCategories(0, 0, null, "CategoryID == " + id, null, false, -1).Items.Single();
            Assert.Equal("Seafood", category.CategoryName);
        }

        [Fact]
        public void UpdateOrderWithValidateAnswersTheFieldMessages()
        {
            // Freight 3 is over the maximum of 2, and "Reims!" is six characters against a limit
            // of 5, so nothing is written and Message holds one text per field.
            var invalid = service.UpdateOrderWithValidate(Item("Freight", 3, "ShipName", "Reims!"));
            Assert.Equal(0, invalid.AffectedRowCount);
            Assert.Equal("Please enter a value less than or equal to 2.", Field(invalid.Message, "Freight"));
            Assert.Equal("Please enter no more than 5 characters.", Field(invalid.Message, "ShipName"));
            // 2.4 is still over 2 and is refused, while 2 and the five-character "Reims" pass.
            Assert.Equal(0, service.UpdateOrderWithValidate(Item("Freight", 2.4, "ShipName", "Reims")).AffectedRowCount);
            Assert.Equal(1, service.UpdateOrderWithValidate(Item("Freight", 2, "ShipName", "Reims")).AffectedRowCount);
        }

        [Fact]
        public void OrderReportCountsTheOrdersOfEachEmployeeByMonth()
        {
            var items = service.GetOrderReport().Items;
            Assert.Equal(5, items.Length);
            var davolio = items.Single(i => (int)Field(i, "EmployeeID") == 1);
            Assert.Equal("Nancy Davolio", Field(davolio, "EmployeeName"));
            var months = new[] { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };
            // Davolio has one order in July and one in September. Each month is its own member,
            // named JAN to DEC.
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 1, 0, 1, 0, 0, 0 }, months.Select(m => (int)Field(davolio, m)));
        }

        [Fact]
        public void EmployeeReportNamesWhomEachReportsTo()
        {
            var items = service.GetEmployeeReport().Items;
            Assert.Equal(new[] { "Andrew Fuller", "Nancy Davolio", "Janet Leverling", "Steven Buchanan", "Michael Suyama" }, items.Select(i => Field(i, "Name")));
            // An employee who reports to no one is expected to show a single space, not null or an
            // empty string.
            Assert.Equal(new[] { " ", "Andrew Fuller", "Andrew Fuller", "Andrew Fuller", "Steven Buchanan" }, items.Select(i => Field(i, "ResponseTo")));
        }

        [Fact]
        public void LogReceivesTheSqlOfAWrite()
        {
            var log = new StringWriter();
            // Run in SqlProvider writes each command's text and then a "-- name: [value]" line per
            // parameter, which is how the phone number reaches the log.
            service.Log = log;
            Assert.Equal(1, service.UpdateCustomer(Item("CustomerID", "ANATR", "Phone", "(5) 555-3932")).AffectedRowCount);
            Assert.Contains("Update Customers", log.ToString());
            Assert.Contains("(5) 555-3932", log.ToString());
        }

        [Fact]
        public void ErrorsAnswerAMessageAndWriteNothing()
        {
            // An unknown field in the filter is expected to throw ParseException rather than
            // answer a message.
            Assert.Throws<ParseException>(() => service.GetOrders(0, 0, null, "NoSuchField == 1", null, false, -1));

            var update = service.UpdateOrder(Item("ShipCity", "Puebla"));
            Assert.Equal(0, update.AffectedRowCount);
            Assert.Equal("The item does not contains 'OrderID' primary key.", update.Message);
            var delete = service.DeleteOrderDetail(Item("OrderID", 10248));
            Assert.Equal(0, delete.AffectedRowCount);
            Assert.Equal("The item does not contains 'ProductID' primary key.", delete.Message);

            // The same detail twice gives two rows with the same OrderID and ProductID pair, so
            // the insert fails. Total 0 shows that the order row is not kept either, even though
            // Members still carries an OrderID.
            var detail = Item("ProductID", 1, "UnitPrice", 18, "Quantity", 1, "Discount", 0);
            var insert = service.InsertOrder(Item("CustomerID", "VINET", "EmployeeID", 3, "OrderDetails", new object[] { detail, detail }));
            Assert.Equal(0, insert.AffectedRowCount);
            Assert.NotNull(insert.Message);
            Assert.Equal(0, service.GetOrders(0, 0, null, "OrderID == " + Field(insert.Members, "OrderID"), null, true, -1).Total);
        }

        static Dictionary<string, object> Call(string method, object parameters)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                var serializer = new JavaScriptSerializer();
                // The anonymous object's property names become the JSON member names that the web
                // method binds to its parameters.
                var answer = client.UploadString(Environment.GetEnvironmentVariable("NORTHWIND_URL") + "/" + method, serializer.Serialize(parameters));
                // ASP.NET script services wrap the result in "d". JavaScriptSerializer gives JSON
                // numbers back as int and arrays as ArrayList, which the assertions below rely on.
                return (Dictionary<string, object>)serializer.Deserialize<Dictionary<string, object>>(answer)["d"];
            }
        }

        static object Query(string filter, string selector)
        {
            return new { skip = 0, take = 0, sorting = "OrderID", filter, selector, retrieveTotalRowCount = true, totalRowCount = -1 };
        }

        [Fact]
        public void InsertOrderOverHttpStoresTheOrderAndItsDetails()
        {
            var details = new[] { new { ProductID = 1, UnitPrice = 18, Quantity = 2 }, new { ProductID = 4, UnitPrice = 9, Quantity = 5 } };
            var result = Call("InsertOrder", new { item = new { CustomerID = "ALFKI", EmployeeID = 2, OrderDetails = details } });
            // Three rows: the order and its two details.
            Assert.Equal(3, result["AffectedRowCount"]);
            var id = ((Dictionary<string, object>)result["Members"])["OrderID"];
            var stored = (ArrayList)Call("GetOrderDetails", Query("OrderID == " + id, "ProductID, Quantity"))["Items"];
            Assert.Equal(new object[] { 1, 4 }, stored.Cast<Dictionary<string, object>>().Select(d => d["ProductID"]));
        }

        [Fact]
        public void DeleteOrderOverHttpRemovesTheOrder()
        {
            Assert.Equal(1, Call("DeleteOrder", new { item = new { OrderID = 10253 } })["AffectedRowCount"]);
            // Total is asked for with retrieveTotalRowCount true, so 0 means no row with that
            // OrderID is left.
            Assert.Equal(0, Call("GetOrders", Query("OrderID == 10253", null))["Total"]);
        }
    }
}
