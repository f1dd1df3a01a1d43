CREATE TABLE ImageTables (Id integer PRIMARY KEY, Title text, Price real, Discription text, Catagory text, Imageurl text);
CREATE TABLE Registers (Id integer PRIMARY KEY, Name text, Email text, Password text);
CREATE TABLE Admins (Id integer PRIMARY KEY, Name text, Password text);
INSERT INTO Admins (Name, Password) VALUES ('admin', 'admin123');
