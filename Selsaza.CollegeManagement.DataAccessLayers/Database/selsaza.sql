-- Database of the college-management application: tables, the stored procedures that the data
-- layer calls (parameter names as the C# sends them, without '@'; result columns as it reads
-- them) and seed rows. Written for MariaDB, where the SQL Server stand-in runs every call.
-- Inside a procedure a bare name is its parameter; columns are always qualified.

CREATE TABLE Country (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(45) NOT NULL,
  Code VARCHAR(10),
  Flag TINYINT UNSIGNED NOT NULL DEFAULT 0
);

CREATE TABLE State (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(45) NOT NULL,
  CountryId INT NOT NULL,
  FOREIGN KEY (CountryId) REFERENCES Country (Id)
);

CREATE TABLE City (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(45) NOT NULL,
  StateId INT NOT NULL,
  FOREIGN KEY (StateId) REFERENCES State (Id)
);

CREATE TABLE Address (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(45) NOT NULL,
  Address1 VARCHAR(45) NOT NULL,
  Address2 VARCHAR(45),
  CityId INT NOT NULL,
  Zip VARCHAR(10) NOT NULL,
  Phone VARCHAR(20),
  Cell VARCHAR(10) NOT NULL,
  Fax VARCHAR(20),
  Email VARCHAR(25) NOT NULL,
  Website VARCHAR(45),
  FOREIGN KEY (CityId) REFERENCES City (Id)
);

CREATE TABLE Organization (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(45) NOT NULL,
  OwnerName VARCHAR(45) NOT NULL,
  AddressId INT,
  FOREIGN KEY (AddressId) REFERENCES Address (Id)
);

CREATE TABLE Roles (
  RoleId INT PRIMARY KEY,
  RoleName VARCHAR(45) NOT NULL
);

CREATE TABLE Users (
  UserId INT AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(45) NOT NULL,
  Email VARCHAR(45) NOT NULL,
  UserType INT NOT NULL,
  RegistrationDate DATETIME NOT NULL,
  RegistrationIp VARCHAR(45),
  IsActive BOOLEAN NOT NULL DEFAULT TRUE,
  SchoolId INT,
  FOREIGN KEY (UserType) REFERENCES Roles (RoleId)
);

DELIMITER //

CREATE PROCEDURE Organization_Select()
BEGIN
  SELECT o.Id AS OrgId, o.Name AS OrgName, o.OwnerName, a.Id AS AddrId, a.Name AS AddrName, a.Address1, a.Address2,
         a.CityId, a.Zip, a.Phone, a.Cell, a.Fax, a.Email, a.Website
  FROM Organization o LEFT JOIN Address a ON a.Id = o.AddressId
  ORDER BY o.Id;
END //

CREATE PROCEDURE Country_Select(IN Id INT)
BEGIN
  SELECT c.Id, c.Name, c.Code FROM Country c WHERE c.Id = Id;
END //

CREATE PROCEDURE Country_SelectAll()
BEGIN
  SELECT c.Id, c.Name, c.Code FROM Country c ORDER BY c.Name;
END //

CREATE PROCEDURE Country_Insert(OUT Id INT, IN Name VARCHAR(45), IN Code VARCHAR(10), IN Flag VARCHAR(10))
BEGIN
  INSERT INTO Country (Name, Code, Flag) VALUES (Name, Code, Flag);
  SET Id = LAST_INSERT_ID();
END //

CREATE PROCEDURE Country_Update(IN Id INT, IN Name VARCHAR(45), IN Code VARCHAR(10), IN Flag VARCHAR(10))
BEGIN
  UPDATE Country c SET c.Name = Name, c.Code = Code, c.Flag = Flag WHERE c.Id = Id;
  SELECT IF(ROW_COUNT() > 0, Id, 0) AS Id;
END //

CREATE PROCEDURE Country_Delete(IN Id INT)
BEGIN
  DELETE FROM Country WHERE Country.Id = Id;
  SELECT IF(ROW_COUNT() > 0, Id, 0) AS Id;
END //

CREATE PROCEDURE State_Select(IN Id INT)
BEGIN
  SELECT s.Id, s.Name, s.CountryId FROM State s WHERE s.Id = Id;
END //

CREATE PROCEDURE State_Select_By_CountryId(IN CountryId INT)
BEGIN
  SELECT s.Id, s.Name, s.CountryId FROM State s WHERE s.CountryId = CountryId ORDER BY s.Name;
END //

CREATE PROCEDURE State_SelectAll()
BEGIN
  SELECT s.Id, s.Name, s.CountryId FROM State s ORDER BY s.Name;
END //

CREATE PROCEDURE State_Insert(OUT StateId INT, IN StateName VARCHAR(45), IN CountryId INT)
BEGIN
  INSERT INTO State (Name, CountryId) VALUES (StateName, CountryId);
  SET StateId = LAST_INSERT_ID();
END //

CREATE PROCEDURE State_Update(IN StateId INT, IN StateName VARCHAR(45), IN CountryId INT)
BEGIN
  UPDATE State s SET s.Name = StateName, s.CountryId = CountryId WHERE s.Id = StateId;
  SELECT IF(ROW_COUNT() > 0, StateId, 0) AS StateId;
END //

CREATE PROCEDURE State_Delete(IN StateId INT)
BEGIN
  DELETE FROM State WHERE State.Id = StateId;
  SELECT IF(ROW_COUNT() > 0, StateId, 0) AS StateId;
END //

CREATE PROCEDURE City_Select(IN CityId INT)
BEGIN
  SELECT c.Id, c.Name, c.StateId FROM City c WHERE c.Id = CityId;
END //

CREATE PROCEDURE City_SelectAll()
BEGIN
  SELECT c.Id, c.Name, c.StateId FROM City c ORDER BY c.Name;
END //

CREATE PROCEDURE City_Insert(OUT CityId INT, IN CityName VARCHAR(45), IN StateId INT)
BEGIN
  INSERT INTO City (Name, StateId) VALUES (CityName, StateId);
  SET CityId = LAST_INSERT_ID();
END //

CREATE PROCEDURE City_Update(IN CityId INT, IN CityName VARCHAR(45), IN StateId INT)
BEGIN
  UPDATE City c SET c.Name = CityName, c.StateId = StateId WHERE c.Id = CityId;
  SELECT IF(ROW_COUNT() > 0, CityId, 0) AS CityId;
END //

CREATE PROCEDURE City_Delete(IN CityId INT)
BEGIN
  DELETE FROM City WHERE City.Id = CityId;
  SELECT IF(ROW_COUNT() > 0, CityId, 0) AS CityId;
END //

CREATE PROCEDURE Users_SelectAll(IN PageNumber INT, IN PageSize INT, OUT TotalRowCount INT, IN IsActive BOOLEAN)
BEGIN
  DECLARE skipRows INT DEFAULT (GREATEST(PageNumber, 1) - 1) * PageSize;
  SELECT COUNT(*) INTO TotalRowCount FROM Users u WHERE IsActive IS NULL OR u.IsActive = IsActive;
  SELECT u.UserId, u.UserName, u.Email, u.UserType, u.RegistrationDate, u.RegistrationIp, u.IsActive, u.SchoolId
  FROM Users u WHERE IsActive IS NULL OR u.IsActive = IsActive
  ORDER BY u.UserId LIMIT skipRows, PageSize;
END //

CREATE PROCEDURE User_Select_By_Id(IN UserId INT)
BEGIN
  SELECT u.UserId, u.UserName, u.Email, u.UserType, u.RegistrationDate, u.RegistrationIp, u.IsActive, u.SchoolId
  FROM Users u WHERE u.UserId = UserId;
END //

CREATE PROCEDURE User_Edit(IN UserId INT, IN UserName VARCHAR(45), IN Email VARCHAR(45), IN UserType INT, IN IsActive BOOLEAN)
BEGIN
  UPDATE Users u SET u.UserName = UserName, u.Email = Email, u.UserType = UserType, u.IsActive = IsActive
  WHERE u.UserId = UserId;
  SELECT u.UserId FROM Users u WHERE u.UserId = UserId;
END //

CREATE PROCEDURE User_Status_Update(IN UserId INT, IN IsActive BOOLEAN)
BEGIN
  UPDATE Users u SET u.IsActive = IsActive WHERE u.UserId = UserId;
  SELECT u.UserId FROM Users u WHERE u.UserId = UserId;
END //

CREATE PROCEDURE Roles_SelectList()
BEGIN
  SELECT r.RoleId, r.RoleName FROM Roles r ORDER BY r.RoleId;
END //

DELIMITER ;

INSERT INTO Country (Id, Name, Code) VALUES (1, 'India', 'IN'), (2, 'United States', 'US'), (3, 'Nepal', 'NP');
INSERT INTO State (Id, Name, CountryId) VALUES (1, 'Gujarat', 1), (2, 'Maharashtra', 1), (3, 'California', 2), (4, 'Texas', 2);
INSERT INTO City (Id, Name, StateId) VALUES (1, 'Ahmedabad', 1), (2, 'Surat', 1), (3, 'Mumbai', 2), (4, 'Pune', 2),
  (5, 'Los Angeles', 3), (6, 'Houston', 4);
INSERT INTO Address (Id, Name, Address1, Address2, CityId, Zip, Phone, Cell, Fax, Email, Website)
  VALUES (1, 'Main Campus', '12 College Road', 'Navrangpura', 1, '380009', '079-26300000', '9876543210', '079-26300001',
          'office@selsaza.edu', 'www.selsaza.edu');
INSERT INTO Organization (Id, Name, OwnerName, AddressId) VALUES (1, 'Selsaza College', 'Selsaza Trust', 1);
INSERT INTO Roles (RoleId, RoleName) VALUES (1, 'Student'), (2, 'Teacher'), (3, 'Parent'), (4, 'Staff'), (5, 'Manager'),
  (6, 'Admin'), (7, 'SuperAdmin');
INSERT INTO Users (UserName, Email, UserType, RegistrationDate, RegistrationIp, IsActive) VALUES
  ('superadmin', 'superadmin@selsaza.edu', 7, '2015-02-01 09:00:00', '127.0.0.1', TRUE),
  ('admin', 'admin@selsaza.edu', 6, '2015-02-02 09:30:00', '127.0.0.1', TRUE),
  ('manager', 'manager@selsaza.edu', 5, '2015-02-03 10:00:00', '127.0.0.1', TRUE),
  ('asha.staff', 'asha@selsaza.edu', 4, '2015-03-01 11:15:00', '127.0.0.1', TRUE),
  ('ravi.teacher', 'ravi@selsaza.edu', 2, '2015-03-02 08:45:00', '127.0.0.1', TRUE),
  ('meena.teacher', 'meena@selsaza.edu', 2, '2015-03-03 12:00:00', '127.0.0.1', FALSE),
  ('kiran.parent', 'kiran@example.com', 3, '2015-04-01 16:20:00', '127.0.0.1', TRUE),
  ('amit.student', 'amit@example.com', 1, '2015-06-10 10:10:00', '127.0.0.1', TRUE),
  ('neha.student', 'neha@example.com', 1, '2015-06-11 10:20:00', '127.0.0.1', TRUE),
  ('rahul.student', 'rahul@example.com', 1, '2015-06-12 10:30:00', '127.0.0.1', FALSE),
  ('pooja.student', 'pooja@example.com', 1, '2015-06-13 10:40:00', '127.0.0.1', TRUE),
  ('vikram.student', 'vikram@example.com', 1, '2015-06-14 10:50:00', '127.0.0.1', FALSE),
  ('sonal.student', 'sonal@example.com', 1, '2015-06-15 11:00:00', '127.0.0.1', TRUE);
