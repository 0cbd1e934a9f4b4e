-- The Advocate database: every table the program reads and writes, in a form that both SQL Server
-- and SQLite read.
CREATE TABLE casestatus (status varchar(50));
CREATE TABLE AreasofPractice (AreaofPractice varchar(100));
CREATE TABLE causeofaction (causeofAction varchar(100));
CREATE TABLE NewCaseWizard (Id int, [First Party] varchar(100), [Second Party] varchar(100),
  [Client Role] varchar(20), [Counter Claim] bit, [Area Of Practice] varchar(100),
  [Cause Of Action] varchar(100), [Client Matter] varchar(100), [Case No] varchar(50));
CREATE TABLE CauseSetup (Id int, [Case No] varchar(50), [Case Status] varchar(50), [Date Created] datetime,
  [Client Matter] varchar(100), [Case Style] varchar(210), [Area Of Practice] varchar(100),
  [Cause Of Action] varchar(100), [Date Of Incident] datetime, [Client is] varchar(20), Member bit,
  [Counter Claim] bit, [Other Party] varchar(100));
CREATE TABLE Firm (OrganizationName varchar(100), Address varchar(200), City varchar(50), State varchar(50),
  PostalCode varchar(20), Country varchar(50));
CREATE TABLE BillingSetup ([Case No] varchar(50), Signed bit, [AC No] varchar(50), [Basis of Fee] varchar(100),
  [Initial Retainer] varchar(50), [Payment Terms] varchar(100), Referrer varchar(100), [Referral Fee] varchar(50),
  [Bill to] varchar(100), [Names] varchar(100), Street varchar(100), City varchar(50), State varchar(50),
  Zip varchar(20), Country varchar(50), [Physical Address] varchar(200));
CREATE TABLE JurisSetup (CaseNo varchar(50), Court varchar(100), [Room No] varchar(20), Venue varchar(100),
  [Juris Title] varchar(100), [Docket No] varchar(50), [Data Field] varchar(100), [Judge Name] varchar(100),
  [Magistrate Name] varchar(100));
CREATE TABLE ContactsSetup ([Case No] varchar(50), Category varchar(50), Title varchar(20), [First Name] varchar(50),
  [Middle Name] varchar(50), [Last Name] varchar(50), [Home Phone] varchar(30), [Home Fax] varchar(30),
  [Home Street] varchar(100), [Home City] varchar(50), [Home St] varchar(50), [Home Zip] varchar(20),
  [Home Country] varchar(50), [Comp Address] varchar(200), [Comp street] varchar(100), [Comp City] varchar(50),
  [Comp St] varchar(50), [Comp Zip] varchar(20));
CREATE TABLE DiscoverySetup ([Case No] varchar(50), [Discovery Type] varchar(100), [Discovery Details] varchar(500));
CREATE TABLE DocumentSetup ([Case No] varchar(50), [Document Type] varchar(100), [Document Details] varchar(500));

INSERT INTO casestatus (status) VALUES ('Open'), ('Pending'), ('Closed');
INSERT INTO Firm (OrganizationName, Address, City, State, PostalCode, Country) VALUES ('Your Firm', '', '', '', '', '');
