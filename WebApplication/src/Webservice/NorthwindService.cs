/*
 * Adds to the base service a validation-only order update, key assignment for new orders, and two
 * read-only reports that flatten employee and order data into row objects. The reports create
 * their own NorthwindDatabase with the default connection, while InsertOrder uses
 * CreateDataContext from the base class. DeleteOrder and DeleteEmployee only forward to the base.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Collections.Generic;
using System.Linq;
using ALinq;
using JData.Services;

namespace WebApplication
{
	public class NorthwindService : NorthwindServiceBase
	{
		[WebMethod]
		public ExecuteResult UpdateOrderWithValidate(Dictionary<string, object> item)
		{
			string freightError = null;
			string shipNameError = null;
			
			float freight = Convert.ToSingle(item["Freight"]);
			string shipName = Convert.ToString(item["ShipName"]);

			// Nothing is saved here; for example, Freight 3.5 with ShipName ABCDEF fails both
			// rules and returns 0 rows with a message keyed by each field name.
			if (freight > 2)
				freightError = "Please enter a value less than or equal to 2.";
			
			if (shipName == null || shipName.Length > 5)
				shipNameError = "Please enter no more than 5 characters.";
				
			if (freightError != null || shipNameError != null)
				return new ExecuteResult {AffectedRowCount = 0, Message = new {Freight = freightError, ShipName = shipNameError}};
			else
				return new ExecuteResult {AffectedRowCount = 1};
		}
		
		[WebMethod]
		public override ExecuteResult InsertOrder(Dictionary<string, object> item)
		{
			NorthwindDatabase dataContext = CreateDataContext();
			// The new key is the current maximum plus one, so 11077 becomes 11078. It is written
			// into the dictionary before the base insert so the row carries it, and Members is
			// then set whether or not a row was affected.
			item["OrderID"] = dataContext.Orders.Max(o => o.OrderID) + 1;
			ExecuteResult executeResult = base.InsertOrder(item);
			executeResult.Members = new {OrderID = item["OrderID"]};

			return executeResult;
		}
		
		/// <summary>
		/// Each month field name must match its string in monthFields, because GetOrderReport fills
		/// the fields by reflection and a renamed field makes GetField return null.
		/// </summary>
		class DataItem
		{
			public int EmployeeID;
			public int JAN;
			public int FEB;
			public int MAR;
			public int APR;
			public int MAY;
			public int JUN;
			public int JUL;
			public int AUG;
			public int SEP;
			public int OCT;
			public int NOV;
			public int DEC;
			public string EmployeeName;
			public string ParentName;
		}

		[WebMethod]
		public QueryResult GetOrderReport()
		{
			string[] monthFields = new string[] {"JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC"};

			NorthwindDatabase dataContext = new NorthwindDatabase();

			// Counts orders per employee and calendar month with all years merged, so three March
			// orders from different years give MAR = 3.
			var orders = from o in dataContext.Orders
				where o.OrderDate != null
				group 1 by new {o.EmployeeID, Month = ((DateTime)o.OrderDate).Month} into og
				select new
				{
					EmployeeID = og.Key.EmployeeID,
					Month = og.Key.Month,
					Count = og.Count()
				};
			// Materialising once lets the twelve lookups per employee run in memory; each employee
			// and month key occurs at most once, so SingleOrDefault yields null, and a count of
			// zero, for empty months.
			var orderArray = orders.ToArray();
			
			List<DataItem> dataItems = new List<DataItem>();
			var employees = from o in dataContext.Employees
				select new
				{
					EmployeeID = o.EmployeeID,
					FirstName = o.FirstName,
					LastName = o.LastName
				};

			foreach (var dataRow in employees)
			{
				var dataItem = new DataItem
				{
					EmployeeID = dataRow.EmployeeID,
					EmployeeName = dataRow.FirstName + " " + dataRow.LastName
				};
					
				for (int i = 0; i < monthFields.Length; i++)
				{
					int count = 0;
					var order = orderArray.Where(o => o.EmployeeID == dataItem.EmployeeID && o.Month == i + 1).SingleOrDefault();
					
					if (order != null)
						count = order.Count;
						
					typeof(DataItem).GetField(monthFields[i]).SetValue(dataItem, count);
				}
				
				dataItems.Add(dataItem);
			}
			
			return new QueryResult {Items = dataItems.ToArray()};
		}
		
		[WebMethod]
		public QueryResult GetEmployeeReport()
		{
			NorthwindDatabase dataContext = new NorthwindDatabase();
			var employees = dataContext.Employees.OrderBy(o => o.ReportsTo);
			var reportItems = employees.Select(o => new  
			{
				ResponseTo = o.Employee1 == null ? " " : String.Format("{0} {1}", o.Employee1.FirstName, o.Employee1.LastName),
				EmployeeID = o.EmployeeID,
				Name = o.FirstName + " " + o.LastName,
				HireDate = o.HireDate,
				Region = o.Region,
				Country = o.Country,
				City = o.City
			});
		
			return new QueryResult {Items = reportItems.ToArray()};
		}

		[WebMethod]
		public override ExecuteResult DeleteOrder(Dictionary<string, object> item)
		{
			return base.DeleteOrder(item);
		}
		
		[WebMethod]
		public override ExecuteResult DeleteEmployee(Dictionary<string, object> item)
		{
			return base.DeleteEmployee(item);
		}
	}
}
