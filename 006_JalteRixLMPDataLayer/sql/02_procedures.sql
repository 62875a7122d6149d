-- Schema of the SQL backend, PostgreSQL dialect: the stored procedures that SQLServerOperations
-- calls, as functions with the procedures' parameters. Identifiers that the code sends as text
-- are converted here, an empty one matching nothing.

-- Access accounts
CREATE OR REPLACE FUNCTION getallaccessaccounts() RETURNS SETOF "AccessAccount" LANGUAGE sql AS $$
  SELECT * FROM "AccessAccount" $$;
CREATE OR REPLACE FUNCTION getaccessaccount(identifier text) RETURNS SETOF "AccessAccount" LANGUAGE sql AS $$
  SELECT * FROM "AccessAccount" WHERE "AccountID" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getaccessaccountidentifierbyname(name text) RETURNS TABLE ("AccountID" integer) LANGUAGE sql AS $$
  SELECT "AccountID" FROM "AccessAccount" WHERE lower("DisplayName") = lower(name) $$;
CREATE OR REPLACE FUNCTION deleteaccessaccount(identifier text) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "AccessAccount" WHERE "AccountID" = NULLIF(identifier, '')::integer $$;

-- AD groups and users, departments
CREATE OR REPLACE FUNCTION getadgroup(name text, domain text) RETURNS SETOF "ADGroup" LANGUAGE sql AS $$
  SELECT * FROM "ADGroup" WHERE lower("GroupName") = lower(name) AND lower("Domain") = lower(domain) $$;
CREATE OR REPLACE FUNCTION getaduser(name text, domain text) RETURNS SETOF "ADUser" LANGUAGE sql AS $$
  SELECT * FROM "ADUser" WHERE lower("UserName") = lower(name) AND lower("Domain") = lower(domain) $$;
CREATE OR REPLACE FUNCTION getdepartmentadgroups(departmentid text) RETURNS SETOF "ADGroup" LANGUAGE sql AS $$
  SELECT g.* FROM "ADGroup" g JOIN "DepartmentADGroup" d ON d."GroupID" = g."GroupID"
  WHERE d."DepartmentID" = departmentid::uuid $$;
CREATE OR REPLACE FUNCTION checkdepartmentadgroup(groupid uuid, departmentid uuid) RETURNS SETOF "DepartmentADGroup" LANGUAGE sql AS $$
  SELECT * FROM "DepartmentADGroup" WHERE "GroupID" = groupid AND "DepartmentID" = departmentid $$;
CREATE OR REPLACE FUNCTION deletedepartmentadgroup(groupid uuid, departmentid uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "DepartmentADGroup" WHERE "GroupID" = groupid AND "DepartmentID" = departmentid $$;
CREATE OR REPLACE FUNCTION getalldepartments() RETURNS SETOF "Department" LANGUAGE sql AS $$
  SELECT * FROM "Department" $$;
CREATE OR REPLACE FUNCTION getdepartment(identifier uuid) RETURNS SETOF "Department" LANGUAGE sql AS $$
  SELECT * FROM "Department" WHERE "DepartmentID" = identifier $$;
CREATE OR REPLACE FUNCTION getdepartmentbyname(departmentname text) RETURNS SETOF "Department" LANGUAGE sql AS $$
  SELECT * FROM "Department" WHERE lower("Department") = lower(departmentname) $$;
CREATE OR REPLACE FUNCTION deletedepartment(identifier uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "DepartmentADGroup" WHERE "DepartmentID" = identifier;
  DELETE FROM "Department" WHERE "DepartmentID" = identifier $$;

-- Computers
CREATE OR REPLACE FUNCTION getallcomputers() RETURNS SETOF "Computer" LANGUAGE sql AS $$
  SELECT * FROM "Computer" $$;
CREATE OR REPLACE FUNCTION getcomputerbyfqdn(computername text) RETURNS SETOF "Computer" LANGUAGE sql AS $$
  SELECT * FROM "Computer" WHERE lower("FQDN") = lower(computername) $$;
CREATE OR REPLACE FUNCTION getcomputerbynetbiosname(computername text) RETURNS SETOF "Computer" LANGUAGE sql AS $$
  SELECT * FROM "Computer" WHERE lower("NetbiosName") = lower(computername) $$;
CREATE OR REPLACE FUNCTION getcomputerbyname(computername text) RETURNS SETOF "Computer" LANGUAGE sql AS $$
  SELECT * FROM "Computer" WHERE lower(computername) IN (lower("NetbiosName"), lower("FQDN")) $$;
CREATE OR REPLACE FUNCTION deletecomputer(computerid uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "Computer" WHERE "ComputerID" = computerid $$;

-- Program users ("list owners") and their settings
CREATE OR REPLACE FUNCTION getalllistowner() RETURNS SETOF "ProgramUser" LANGUAGE sql AS $$
  SELECT * FROM "ProgramUser" $$;
CREATE OR REPLACE FUNCTION getlistowner(identifier uuid) RETURNS SETOF "ProgramUser" LANGUAGE sql AS $$
  SELECT * FROM "ProgramUser" WHERE "UserID" = identifier $$;
CREATE OR REPLACE FUNCTION getlistownercount() RETURNS integer LANGUAGE sql AS $$
  SELECT count(*)::integer FROM "ProgramUser" $$;
CREATE OR REPLACE FUNCTION getlistowneridentifier(name text, domain text) RETURNS TABLE ("UserID" uuid) LANGUAGE sql AS $$
  SELECT "UserID" FROM "ProgramUser" WHERE lower("UserName") = lower(name) AND lower("UserDomain") = lower(domain) $$;
CREATE OR REPLACE FUNCTION deletelistowner(identifier uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "ProgramUser" WHERE "UserID" = identifier $$;
CREATE OR REPLACE FUNCTION getglobalprogramsetting(settingid integer) RETURNS SETOF "ProgramSetting" LANGUAGE sql AS $$
  SELECT * FROM "ProgramSetting" WHERE "SettingID" = settingid AND "OwnerID" IS NULL $$;
CREATE OR REPLACE FUNCTION getprogramsetting(settingid integer, ownerid uuid) RETURNS SETOF "ProgramSetting" LANGUAGE sql AS $$
  SELECT * FROM "ProgramSetting" WHERE "SettingID" = settingid AND "OwnerID" IS NOT DISTINCT FROM ownerid $$;
CREATE OR REPLACE FUNCTION getprogramsettings(ownerid uuid) RETURNS SETOF "ProgramSetting" LANGUAGE sql AS $$
  SELECT * FROM "ProgramSetting" WHERE "OwnerID" IS NULL OR "OwnerID" = ownerid ORDER BY "OwnerID" NULLS FIRST $$;
CREATE OR REPLACE FUNCTION deleteprogramsetting(settingid integer, ownerid uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "ProgramSetting" WHERE "SettingID" = settingid AND "OwnerID" = ownerid $$;
CREATE OR REPLACE FUNCTION deleteuserprogramsettings(ownerid uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "ProgramSetting" WHERE "OwnerID" = ownerid $$;

-- Print servers and their analyses
CREATE OR REPLACE FUNCTION getallprintserver() RETURNS SETOF "Printserver" LANGUAGE sql AS $$
  SELECT * FROM "Printserver" $$;
CREATE OR REPLACE FUNCTION getprintserver(identifier uuid) RETURNS SETOF "Printserver" LANGUAGE sql AS $$
  SELECT * FROM "Printserver" WHERE "Identifier" = identifier $$;
CREATE OR REPLACE FUNCTION getprintserver4save(identifier uuid) RETURNS SETOF "Printserver" LANGUAGE sql AS $$
  SELECT * FROM "Printserver" WHERE "Identifier" = identifier $$;
CREATE OR REPLACE FUNCTION getprintserveridentifierbyname(name text) RETURNS TABLE ("Identifier" uuid) LANGUAGE sql AS $$
  SELECT "Identifier" FROM "Printserver" WHERE lower("PrintserverName") = lower(name) $$;
-- A server's printers go with it.
CREATE OR REPLACE FUNCTION deleteprintserver(identifier uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "PrinterPaperFormat" WHERE "PrinterIdentifier" IN
    (SELECT "PrinterIdentifier" FROM "Printer" WHERE "PrintserverIdentifier" = identifier);
  DELETE FROM "Printer" WHERE "PrintserverIdentifier" = identifier;
  DELETE FROM "Printserver" WHERE "Identifier" = identifier $$;
CREATE OR REPLACE FUNCTION setprintserveraccessaccount(serverid uuid, accountid text) RETURNS void LANGUAGE sql AS $$
  UPDATE "Printserver" SET "AccountID" = coalesce(NULLIF(accountid, '')::integer, 0) WHERE "Identifier" = serverid $$;
CREATE OR REPLACE FUNCTION startprintserveranalyse(printserveridentifier uuid, startdate bigint, startedfrom text, type integer,
  INOUT identifier integer DEFAULT NULL) LANGUAGE sql AS $$
  INSERT INTO "PrintserverAnalyse" ("PrintserverIdentifier", "StartDate", "StartedFrom", "Type")
  VALUES (printserveridentifier, startdate, startedfrom, type) RETURNING "Identifier" $$;
CREATE OR REPLACE FUNCTION endprintserveranalyse(identifier text, enddate bigint, result integer, info text) RETURNS void LANGUAGE sql AS $$
  UPDATE "PrintserverAnalyse" SET "EndDate" = enddate, "Result" = result, "Info" = info
  WHERE "Identifier" = NULLIF(identifier, '')::integer $$;

-- Printers
CREATE OR REPLACE FUNCTION getprinter(identifier text) RETURNS SETOF "Printer" LANGUAGE sql AS $$
  SELECT * FROM "Printer" WHERE "PrinterIdentifier" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getprinters() RETURNS SETOF "Printer" LANGUAGE sql AS $$
  SELECT * FROM "Printer" $$;
CREATE OR REPLACE FUNCTION getallprintersfromprintserver(printserveridentifier uuid) RETURNS SETOF "Printer" LANGUAGE sql AS $$
  SELECT * FROM "Printer" WHERE "PrintserverIdentifier" IS NOT DISTINCT FROM printserveridentifier $$;
CREATE OR REPLACE FUNCTION getsavedprinteridentifier(printername text, uncpath text) RETURNS TABLE ("PrinterIdentifier" integer) LANGUAGE sql AS $$
  SELECT "PrinterIdentifier" FROM "Printer" WHERE lower("PrinterName") = lower(printername)
  AND lower(coalesce("UNCPath", '')) = lower(coalesce(uncpath, '')) ORDER BY "PrinterIdentifier" DESC LIMIT 1 $$;
CREATE OR REPLACE FUNCTION getprinteridentifierbyname(name text, printserveridentifier uuid) RETURNS TABLE ("PrinterIdentifier" integer) LANGUAGE sql AS $$
  SELECT "PrinterIdentifier" FROM "Printer"
  WHERE lower("PrinterName") = lower(name) AND (printserveridentifier IS NULL OR "PrintserverIdentifier" = printserveridentifier) $$;
-- Its paper formats and permissions go with it.
CREATE OR REPLACE FUNCTION deleteprinter(identifier text) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "PrinterPaperFormat" WHERE "PrinterIdentifier" = NULLIF(identifier, '')::integer;
  DELETE FROM "PrinterPermission" WHERE "PrinterID" = NULLIF(identifier, '')::integer;
  DELETE FROM "Printer" WHERE "PrinterIdentifier" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION assignprinter2infrastructure(printerid integer, infrastructureid uuid DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  UPDATE "Printer" SET "InfrastructureIdentifier" = infrastructureid WHERE "PrinterIdentifier" = printerid $$;
-- As in the file backend, a check sets the printer's availability and state.
CREATE OR REPLACE FUNCTION setprintermonitoring(printeridentifier text, checked bigint, checkedby text, availability integer,
  state integer, errorstate integer, errordescription text) RETURNS void LANGUAGE sql AS $$
  UPDATE "Printer" SET "Availability" = availability, "State" = state
  WHERE "PrinterIdentifier" = NULLIF(printeridentifier, '')::integer $$;
-- Called with the printer's identifier as text (GetPrinter) and as a number (SavePrinter).
CREATE OR REPLACE FUNCTION getprintersupportedpaperformats(identifier integer) RETURNS SETOF "PrinterPaperFormat" LANGUAGE sql AS $$
  SELECT * FROM "PrinterPaperFormat" WHERE "PrinterIdentifier" = identifier $$;
CREATE OR REPLACE FUNCTION getprintersupportedpaperformats(identifier text) RETURNS SETOF "PrinterPaperFormat" LANGUAGE sql AS $$
  SELECT * FROM getprintersupportedpaperformats(NULLIF(identifier, '')::integer) $$;
CREATE OR REPLACE FUNCTION getsupportedpaperformatsforprintserver(printserveridentifier uuid) RETURNS SETOF "PrinterPaperFormat" LANGUAGE sql AS $$
  SELECT f.* FROM "PrinterPaperFormat" f JOIN "Printer" p ON p."PrinterIdentifier" = f."PrinterIdentifier"
  WHERE p."PrintserverIdentifier" IS NOT DISTINCT FROM printserveridentifier $$;
CREATE OR REPLACE FUNCTION getlocalprinter(userid uuid, listtype integer) RETURNS SETOF "Printer" LANGUAGE sql AS $$
  SELECT p.* FROM "FavoriteList" l JOIN "FavoriteListPrinter" f ON f."ListIdentifier" = l."ListIdentifier"
  JOIN "Printer" p ON p."PrinterIdentifier" = f."PrinterIdentifier" WHERE l."OwnerID" = userid AND l."ListType" = listtype $$;

-- Printer permissions of AD groups and users
CREATE OR REPLACE FUNCTION getprinterpermissions(identifier text, aditem text, type integer) RETURNS SETOF "PrinterPermission" LANGUAGE sql AS $$
  SELECT * FROM "PrinterPermission"
  WHERE "PrinterID" = NULLIF(identifier, '')::integer AND "ADItemID" = NULLIF(aditem, '')::uuid AND "ADItemType" = type $$;
CREATE OR REPLACE FUNCTION deleteprinterpermissions(identifier text) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "PrinterPermission" WHERE "PrinterID" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getprinteradgroupswithprintpermission(identifier text, type integer) RETURNS SETOF "ADGroup" LANGUAGE sql AS $$
  SELECT g.* FROM "ADGroup" g JOIN "PrinterPermission" r ON r."ADItemID" = g."GroupID"
  WHERE r."PrinterID" = NULLIF(identifier, '')::integer AND r."ADItemType" = type AND r."CanPrint" $$;
CREATE OR REPLACE FUNCTION getcanprintprinterids4user(username text, domain text, itemtype integer) RETURNS TABLE ("PrinterID" integer) LANGUAGE sql AS $$
  SELECT DISTINCT r."PrinterID" FROM "ADUser" u JOIN "PrinterPermission" r ON r."ADItemID" = u."UserID"
  WHERE lower(u."UserName") = lower(username) AND lower(u."Domain") = lower(domain) AND r."ADItemType" = itemtype AND r."CanPrint" $$;
-- The user's AD groups are the temp items under the user's key.
CREATE OR REPLACE FUNCTION getcanprintprinterids4groups(userkey uuid, itemtype integer) RETURNS TABLE ("PrinterID" integer) LANGUAGE sql AS $$
  SELECT DISTINCT r."PrinterID" FROM "TempItems" t
  JOIN "ADGroup" g ON lower(g."GroupName") = lower(t."ItemName") AND lower(g."Domain") = lower(t."Domain")
  JOIN "PrinterPermission" r ON r."ADItemID" = g."GroupID"
  WHERE t."UserID" = userkey AND r."ADItemType" = itemtype AND r."CanPrint" $$;
CREATE OR REPLACE FUNCTION getprintersfromprintserver4user(aditemid uuid, itemtype integer, printserverid uuid) RETURNS SETOF "Printer" LANGUAGE sql AS $$
  SELECT * FROM "Printer" WHERE "PrintserverIdentifier" = printserverid AND "PrinterIdentifier" IN
    (SELECT "PrinterID" FROM "PrinterPermission" WHERE "ADItemID" = aditemid AND "ADItemType" = itemtype AND "CanPrint") $$;
CREATE OR REPLACE FUNCTION getprintersfromprintservertemp(userid uuid, printserverid uuid) RETURNS SETOF "Printer" LANGUAGE sql AS $$
  SELECT * FROM "Printer" WHERE "PrintserverIdentifier" = printserverid AND "PrinterIdentifier" IN
    (SELECT r."PrinterID" FROM "TempItems" t
     JOIN "ADGroup" g ON lower(g."GroupName") = lower(t."ItemName") AND lower(g."Domain") = lower(t."Domain")
     JOIN "PrinterPermission" r ON r."ADItemID" = g."GroupID" WHERE t."UserID" = userid AND r."CanPrint") $$;

-- Printer drivers
CREATE OR REPLACE FUNCTION getallprinterdriver() RETURNS SETOF "PrinterDriver" LANGUAGE sql AS $$
  SELECT * FROM "PrinterDriver" $$;
CREATE OR REPLACE FUNCTION getprinterdriver(identifier text) RETURNS SETOF "PrinterDriver" LANGUAGE sql AS $$
  SELECT * FROM "PrinterDriver" WHERE "DriverID" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getprinterdriverbyname(name text) RETURNS SETOF "PrinterDriver" LANGUAGE sql AS $$
  SELECT * FROM "PrinterDriver" WHERE lower("Drivername") = lower(name) $$;

-- Temp items (a user's AD groups while a query runs)
CREATE OR REPLACE FUNCTION gettempitems(userkey uuid) RETURNS SETOF "TempItems" LANGUAGE sql AS $$
  SELECT * FROM "TempItems" WHERE "UserID" = userkey $$;
CREATE OR REPLACE FUNCTION deletetempitems(userkey uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "TempItems" WHERE "UserID" = userkey $$;

-- Favorite lists and their printers
CREATE OR REPLACE FUNCTION getfavoritelists(ownerid uuid DEFAULT NULL) RETURNS SETOF "FavoriteList" LANGUAGE sql AS $$
  SELECT * FROM "FavoriteList" WHERE ownerid IS NULL OR "OwnerID" = ownerid $$;
CREATE OR REPLACE FUNCTION getallfavoritelistsbytype(type integer) RETURNS SETOF "FavoriteList" LANGUAGE sql AS $$
  SELECT * FROM "FavoriteList" WHERE "ListType" = type $$;
CREATE OR REPLACE FUNCTION getfavoritelist(identifier text) RETURNS SETOF "FavoriteList" LANGUAGE sql AS $$
  SELECT * FROM "FavoriteList" WHERE "ListIdentifier" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getfavoritelistlocalprinter(useridentifier uuid, listtype integer) RETURNS SETOF "FavoriteList" LANGUAGE sql AS $$
  SELECT * FROM "FavoriteList" WHERE "OwnerID" = useridentifier AND "ListType" = listtype $$;
CREATE OR REPLACE FUNCTION getfavoritelistidentifierbyname(listname text, ownerid uuid) RETURNS TABLE ("ListIdentifier" integer) LANGUAGE sql AS $$
  SELECT "ListIdentifier" FROM "FavoriteList" WHERE lower("ListName") = lower(listname) AND "OwnerID" = ownerid $$;
CREATE OR REPLACE FUNCTION getlastsavedfavoritelistidentifier(listname text, ownerid uuid) RETURNS TABLE ("ListIdentifier" integer) LANGUAGE sql AS $$
  SELECT "ListIdentifier" FROM "FavoriteList" WHERE lower("ListName") = lower(listname) AND "OwnerID" IS NOT DISTINCT FROM ownerid
  ORDER BY "ListIdentifier" DESC LIMIT 1 $$;
-- A list's printers go with it.
CREATE OR REPLACE FUNCTION deletefavoritelist(identifier text) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "FavoriteListPrinter" WHERE "ListIdentifier" = NULLIF(identifier, '')::integer;
  DELETE FROM "FavoriteList" WHERE "ListIdentifier" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getfavoritelistprinters(listidentifier text) RETURNS SETOF "FavoriteListPrinter" LANGUAGE sql AS $$
  SELECT * FROM "FavoriteListPrinter" WHERE "ListIdentifier" = NULLIF(listidentifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getprinterfromfavoritelist(printerid integer, listid integer) RETURNS SETOF "FavoriteListPrinter" LANGUAGE sql AS $$
  SELECT * FROM "FavoriteListPrinter" WHERE "PrinterIdentifier" = printerid AND "ListIdentifier" = listid $$;
CREATE OR REPLACE FUNCTION cleardefaultprinterinfavoritelist(listid integer) RETURNS void LANGUAGE sql AS $$
  UPDATE "FavoriteListPrinter" SET "IsDefaultPrinter" = false WHERE "ListIdentifier" = listid $$;
CREATE OR REPLACE FUNCTION deletefavoriteprinter(listidentifier integer, printeridentifier integer) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "FavoriteListPrinter" WHERE "ListIdentifier" = listidentifier AND "PrinterIdentifier" = printeridentifier $$;
CREATE OR REPLACE FUNCTION deletefavoriteprinteralllists(printeridentifier text) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "FavoriteListPrinter" WHERE "PrinterIdentifier" = NULLIF(printeridentifier, '')::integer $$;

-- Lists assigned to departments, computers and users for automatic connection
CREATE OR REPLACE FUNCTION getautoconnectassignments(objectidentifier uuid, objecttype integer)
  RETURNS TABLE ("ListIdentifier" integer, "ListName" text) LANGUAGE sql AS $$
  SELECT l."ListIdentifier", l."ListName" FROM "AutoConnectAssignment" a
  JOIN "FavoriteList" l ON l."ListIdentifier" = a."ListIdentifier"
  WHERE a."ObjectIdentifier" = objectidentifier AND a."ObjectType" = objecttype $$;
CREATE OR REPLACE FUNCTION getautoconnectassignment(objectidentifier uuid, listidentifier integer, objecttype integer)
  RETURNS SETOF "AutoConnectAssignment" LANGUAGE sql AS $$
  SELECT * FROM "AutoConnectAssignment"
  WHERE "ObjectIdentifier" = objectidentifier AND "ListIdentifier" = listidentifier AND "ObjectType" = objecttype $$;
CREATE OR REPLACE FUNCTION deleteautoconnectassignment(objectidentifier uuid, listidentifier integer, objecttype integer)
  RETURNS void LANGUAGE sql AS $$
  DELETE FROM "AutoConnectAssignment"
  WHERE "ObjectIdentifier" = objectidentifier AND "ListIdentifier" = listidentifier AND "ObjectType" = objecttype $$;
-- The printers of the lists assigned to the departments that hold one of the user's AD groups
-- (the temp items under the user's key), with their list entries.
CREATE OR REPLACE FUNCTION getprinters4departmentmember(userkey uuid, departmenttype integer) RETURNS TABLE (
  "PrinterIdentifier" integer, "PrinterName" text, "Description" text, "PrinterType" integer, "Availability" integer,
  "State" integer, "CoordinateSystem" integer, "FirstImport" bigint, "DateOfPurchase" bigint, "PrintserverIdentifier" uuid,
  "InfrastructureIdentifier" uuid, "DriverID" integer, "UNCPath" text, "IsLocal" boolean, "IsRemoved" boolean,
  "Manufactor" text, "FaxNumber" text, "ModelName" text, "ModelNumber" text, "SerialNumber" text, "InventoryNumber" text,
  "WebInterfaceUrl" text, "Latitude" text, "Longitude" text, "Custom1" text, "Custom2" text, "Custom3" text,
  "FQDN" text, "IPv4" text, "IPv6" text, "ColorFeature" boolean, "CoverFeature" boolean, "CopyFeature" boolean,
  "BindFeature" boolean, "FaxFeature" boolean, "StaplingFeature" boolean, "PunchFeature" boolean, "DuplexFeature" boolean,
  "CollateFeature" boolean, "ScannerFeature" boolean, "Modified" bigint, "ModifiedBy" text,
  "Identifier" integer, "ListIdentifier" integer, "IsDefaultPrinter" boolean) LANGUAGE sql AS $$
  SELECT DISTINCT p.*, f."Identifier", f."ListIdentifier", f."IsDefaultPrinter" FROM "TempItems" t
  JOIN "ADGroup" g ON lower(g."GroupName") = lower(t."ItemName") AND lower(g."Domain") = lower(t."Domain")
  JOIN "DepartmentADGroup" d ON d."GroupID" = g."GroupID"
  JOIN "AutoConnectAssignment" a ON a."ObjectIdentifier" = d."DepartmentID" AND a."ObjectType" = departmenttype
  JOIN "FavoriteListPrinter" f ON f."ListIdentifier" = a."ListIdentifier"
  JOIN "Printer" p ON p."PrinterIdentifier" = f."PrinterIdentifier" WHERE t."UserID" = userkey $$;

-- Infrastructure (sites, buildings, floors, rooms ...) and its object types
CREATE OR REPLACE FUNCTION getallinfrastructureobjects() RETURNS SETOF "InfrastructureObject" LANGUAGE sql AS $$
  SELECT * FROM "InfrastructureObject" $$;
-- Called with the identifier as a Guid (GetInfrastructureObject) and as text (SaveInfrastructureObject).
CREATE OR REPLACE FUNCTION getinfrastructureobject(identifier uuid) RETURNS SETOF "InfrastructureObject" LANGUAGE sql AS $$
  SELECT * FROM "InfrastructureObject" WHERE "ObjectIdentifier" = identifier $$;
CREATE OR REPLACE FUNCTION getinfrastructureobject(identifier text) RETURNS SETOF "InfrastructureObject" LANGUAGE sql AS $$
  SELECT * FROM getinfrastructureobject(NULLIF(identifier, '')::uuid) $$;
-- Without a parent, objects under any parent match.
CREATE OR REPLACE FUNCTION getinfrastructureidentifierbyname(name text, type integer, parentidentifier uuid DEFAULT NULL)
  RETURNS TABLE ("ObjectIdentifier" uuid) LANGUAGE sql AS $$
  SELECT "ObjectIdentifier" FROM "InfrastructureObject" WHERE lower("ObjectName") = lower(name) AND "ObjectType" = type
  AND (parentidentifier IS NULL OR "ParentID" = parentidentifier) $$;
CREATE OR REPLACE FUNCTION deleteinfrastructureobject(identifier uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "InfrastructureObject" WHERE "ObjectIdentifier" = identifier $$;
CREATE OR REPLACE FUNCTION getinfrastructureobjecttypes() RETURNS SETOF "InfrastructureObjectType" LANGUAGE sql AS $$
  SELECT * FROM "InfrastructureObjectType" $$;
CREATE OR REPLACE FUNCTION getinfrastructureobjecttype(type integer) RETURNS SETOF "InfrastructureObjectType" LANGUAGE sql AS $$
  SELECT * FROM "InfrastructureObjectType" WHERE "TypeID" = type $$;
CREATE OR REPLACE FUNCTION getinfrastructureconfiguration() RETURNS SETOF "InfrastructureConfiguration" LANGUAGE sql AS $$
  SELECT * FROM "InfrastructureConfiguration" $$;

-- Licences
CREATE OR REPLACE FUNCTION getlicenses() RETURNS SETOF "License" LANGUAGE sql AS $$
  SELECT * FROM "License" $$;
CREATE OR REPLACE FUNCTION getlicense(identifier bigint) RETURNS SETOF "License" LANGUAGE sql AS $$
  SELECT * FROM "License" WHERE "LicenseID" = identifier $$;
CREATE OR REPLACE FUNCTION setlicense(identifier bigint, filename text, license text) RETURNS void LANGUAGE sql AS $$
  INSERT INTO "License" VALUES (identifier, filename, license)
  ON CONFLICT ("LicenseID") DO UPDATE SET "Filename" = EXCLUDED."Filename", "License" = EXCLUDED."License" $$;

-- Log
CREATE OR REPLACE FUNCTION getlogentry(identifier text) RETURNS SETOF "LogEntry" LANGUAGE sql AS $$
  SELECT * FROM "LogEntry" WHERE "LogIdentifier" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getlogsbytype(type integer) RETURNS SETOF "LogEntry" LANGUAGE sql AS $$
  SELECT * FROM "LogEntry" WHERE "LogType" = type $$;
CREATE OR REPLACE FUNCTION getlogsfromdate(type integer, date bigint) RETURNS SETOF "LogEntry" LANGUAGE sql AS $$
  SELECT * FROM "LogEntry" WHERE "LogType" = type AND "Logged" >= date $$;
CREATE OR REPLACE FUNCTION getlogstodate(type integer, date bigint) RETURNS SETOF "LogEntry" LANGUAGE sql AS $$
  SELECT * FROM "LogEntry" WHERE "LogType" = type AND "Logged" <= date $$;
CREATE OR REPLACE FUNCTION deletelogentries(date bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "LogEntry" WHERE "Logged" < date $$;
