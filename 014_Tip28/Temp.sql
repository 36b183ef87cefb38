CREATE TABLE Person (Name nvarchar(50) NOT NULL, Age int NOT NULL);
