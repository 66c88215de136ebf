create table Customers (CustomerID, CompanyName);
insert into Customers values ('ALFKI', 'Alder Kitchen'), ('BONAP', 'Bon Appetit Foods');
create table Orders (OrderID, CustomerID);
insert into Orders values (10643, 'ALFKI'), (10692, 'ALFKI'), (10331, 'BONAP'), (10702, 'ALFKI');
