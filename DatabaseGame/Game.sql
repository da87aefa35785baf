-- The game's database: make it with  sqlite3 Game.mdb < DatabaseGame/Game.sql
-- The starting world is the one Game.InitGame in MemoryGame/src/Game.cs lists; every player
-- inactive.
create table Players (Name TEXT primary key, Password TEXT, Balance CURRENCY, Active BIT, RoleId INTEGER);
create table Products (VendorName TEXT, ProductName TEXT, Quantity INTEGER, Price CURRENCY,
  primary key (VendorName, ProductName));
create table Vendors (Name TEXT, Url TEXT);

insert into Products values ('Wholesaler', 'airplane toy', 10000, 10.00);
insert into Products values ('Wholesaler', 'beanie baby', 10000, 15.00);
insert into Products values ('Wholesaler', 'cat carrier', 10000, 25.00);
insert into Products values ('Wholesaler', 'dog bone', 10000, 5.00);
insert into Products values ('Wholesaler', 'elephant gun', 10000, 50.00);
insert into Products values ('Wholesaler', 'fruit basket', 10000, 10.00);

insert into Players values ('Ann', 'aaa', 5000.00, 0, 1);
insert into Players values ('Bob', 'bbb', 5000.00, 0, 1);
insert into Players values ('Carl', 'ccc', 5000.00, 0, 1);

insert into Players values ('Toyland', 'ttt', 15000.00, 0, 2);
insert into Products values ('Toyland', 'airplane toy', 500, 15.00);
insert into Products values ('Toyland', 'beanie baby', 500, 25.00);
insert into Products values ('Toyland', 'elephant gun', 500, 55.00);
insert into Vendors values ('Toyland', 'toyland.com');

insert into Players values ('Petworld', 'ppp', 15000.00, 0, 2);
insert into Products values ('Petworld', 'cat carrier', 500, 35.00);
insert into Products values ('Petworld', 'dog bone', 500, 15.00);
insert into Vendors values ('Petworld', 'petworld.com');

insert into Players values ('Foodstore', 'fff', 15000.00, 0, 2);
insert into Products values ('Foodstore', 'dog bone', 500, 10.00);
insert into Products values ('Foodstore', 'fruit basket', 500, 15.00);
insert into Vendors values ('Foodstore', 'foodstore.com');
