-- Stands in for Northwind.mdb (MariaDB in place of the Access/Jet engine): the six tables as the
-- entity classes map them, a handful of rows each. Loading it starts the database afresh.
DROP DATABASE IF EXISTS Northwind;
CREATE DATABASE Northwind;
USE Northwind;

CREATE TABLE Categories (CategoryID INT AUTO_INCREMENT PRIMARY KEY, CategoryName VARCHAR(15), Description TEXT, Picture BLOB);
CREATE TABLE Customers (CustomerID VARCHAR(5) PRIMARY KEY, CompanyName VARCHAR(40), ContactName VARCHAR(30), ContactTitle VARCHAR(30),
  Address VARCHAR(60), City VARCHAR(15), Region VARCHAR(15), PostalCode VARCHAR(10), Country VARCHAR(15), Phone VARCHAR(24), Fax VARCHAR(24));
CREATE TABLE Employees (EmployeeID INT AUTO_INCREMENT PRIMARY KEY, LastName VARCHAR(20), FirstName VARCHAR(10), Title VARCHAR(30),
  TitleOfCourtesy VARCHAR(25), BirthDate DATETIME, HireDate DATETIME, Address VARCHAR(60), City VARCHAR(15), Region VARCHAR(15),
  PostalCode VARCHAR(10), Country VARCHAR(15), HomePhone VARCHAR(24), Extension VARCHAR(4), Photo BLOB, Notes TEXT, ReportsTo INT, PhotoPath VARCHAR(255));
CREATE TABLE Orders (OrderID INT PRIMARY KEY, CustomerID VARCHAR(5), EmployeeID INT, OrderDate DATETIME, RequiredDate DATETIME,
  ShippedDate DATETIME, ShipVia INT, Freight FLOAT, ShipName VARCHAR(40), ShipAddress VARCHAR(60), ShipCity VARCHAR(15),
  ShipRegion VARCHAR(15), ShipPostalCode VARCHAR(10), ShipCountry VARCHAR(15));
CREATE TABLE OrderDetails (OrderID INT, ProductID INT, UnitPrice FLOAT, Quantity SMALLINT, Discount FLOAT, PRIMARY KEY (OrderID, ProductID));
CREATE TABLE Products (ProductID INT AUTO_INCREMENT PRIMARY KEY, ProductName VARCHAR(40), SupplierID INT, CategoryID INT,
  QuantityPerUnit VARCHAR(20), UnitPrice FLOAT, UnitsInStock SMALLINT, UnitsOnOrder SMALLINT, ReorderLevel SMALLINT, Discontinued BOOLEAN);

INSERT INTO Categories (CategoryID, CategoryName, Description) VALUES
  (1, 'Beverages', 'Soft drinks, coffees, teas, beers, and ales'),
  (2, 'Condiments', 'Sweet and savory sauces, relishes, spreads, and seasonings'),
  (3, 'Confections', 'Desserts, candies, and sweet breads');
INSERT INTO Customers (CustomerID, CompanyName, ContactName, ContactTitle, City, Country, Phone) VALUES
  ('ALFKI', 'Alfreds Futterkiste', 'Maria Anders', 'Sales Representative', 'Berlin', 'Germany', '030-0074321'),
  ('ANATR', 'Ana Trujillo Emparedados y helados', 'Ana Trujillo', 'Owner', 'México D.F.', 'Mexico', '(5) 555-4729'),
  ('VINET', 'Vins et alcools Chevalier', 'Paul Henriot', 'Accounting Manager', 'Reims', 'France', '26.47.15.10');
INSERT INTO Employees (EmployeeID, LastName, FirstName, Title, TitleOfCourtesy, HireDate, City, Region, Country, ReportsTo) VALUES
  (1, 'Davolio', 'Nancy', 'Sales Representative', 'Ms.', '1992-05-01', 'Seattle', 'WA', 'USA', 2),
  (2, 'Fuller', 'Andrew', 'Vice President, Sales', 'Dr.', '1992-08-14', 'Tacoma', 'WA', 'USA', NULL),
  (3, 'Leverling', 'Janet', 'Sales Representative', 'Ms.', '1992-04-01', 'Kirkland', 'WA', 'USA', 2),
  (4, 'Buchanan', 'Steven', 'Sales Manager', 'Mr.', '1993-10-17', 'London', NULL, 'UK', 2),
  (5, 'Suyama', 'Michael', 'Sales Representative', 'Mr.', '1993-10-17', 'London', NULL, 'UK', 4);
INSERT INTO Products (ProductID, ProductName, SupplierID, CategoryID, QuantityPerUnit, UnitPrice, UnitsInStock, UnitsOnOrder, ReorderLevel, Discontinued) VALUES
  (1, 'Chai', 1, 1, '10 boxes x 20 bags', 18, 39, 0, 10, 0),
  (2, 'Chang', 1, 1, '24 - 12 oz bottles', 19, 17, 40, 25, 0),
  (3, 'Aniseed Syrup', 1, 2, '12 - 550 ml bottles', 10, 13, 70, 25, 0),
  (4, 'Teatime Chocolate Biscuits', 8, 3, '10 boxes x 12 pieces', 9.2, 25, 0, 5, 0);
INSERT INTO Orders (OrderID, CustomerID, EmployeeID, OrderDate, Freight, ShipName, ShipCity, ShipCountry) VALUES
  (10248, 'VINET', 5, '1996-07-04', 32.38, 'Vins et alcools Chevalier', 'Reims', 'France'),
  (10249, 'ALFKI', 1, '1996-07-05', 11.61, 'Alfreds Futterkiste', 'Berlin', 'Germany'),
  (10250, 'ANATR', 4, '1996-07-08', 65.83, 'Ana Trujillo Emparedados y helados', 'México D.F.', 'Mexico'),
  (10251, 'VINET', 3, '1996-07-08', 41.34, 'Vins et alcools Chevalier', 'Reims', 'France'),
  (10252, 'ALFKI', 4, '1996-08-09', 51.30, 'Alfreds Futterkiste', 'Berlin', 'Germany'),
  (10253, 'ANATR', 1, NULL, 81.91, 'Ana Trujillo Emparedados y helados', 'México D.F.', 'Mexico'),
  (10254, 'VINET', 5, '1996-08-11', 22.98, 'Vins et alcools Chevalier', 'Reims', 'France'),
  (10255, 'ALFKI', 1, '1996-09-12', 148.33, 'Alfreds Futterkiste', 'Berlin', 'Germany'),
  (10256, 'VINET', 5, '1996-09-15', 13.97, 'Vins et alcools Chevalier', 'Reims', 'France'),
  (10257, 'ANATR', 3, '1996-08-10', 58.17, 'Ana Trujillo Emparedados y helados', 'México D.F.', 'Mexico');
INSERT INTO OrderDetails (OrderID, ProductID, UnitPrice, Quantity, Discount) VALUES
  (10248, 1, 14, 12, 0), (10248, 2, 9.8, 10, 0), (10249, 3, 18.6, 9, 0), (10250, 1, 7.7, 10, 0), (10250, 4, 42.4, 35, 0.15),
  (10251, 2, 16.8, 6, 0.05), (10252, 4, 64.8, 40, 0.05), (10253, 3, 10, 20, 0), (10254, 1, 3.6, 15, 0.15), (10255, 2, 15.2, 20, 0),
  (10256, 4, 26.2, 15, 0), (10257, 3, 17, 5, 0);
