-- Schema of the SQL backend, PostgreSQL dialect: the stored procedures that SQLServerOperations
-- calls, as functions with the procedures' parameters. Identifiers that the code sends as text
-- are converted here, an empty one matching nothing.

-- Access accounts
CREATE OR REPLACE FUNCTION getallaccessaccounts() RETURNS SETOF "AccessAccount" LANGUAGE sql AS $$
  SELECT * FROM "AccessAccount" $$;
CREATE OR REPLACE FUNCTION getaccessaccount(identifier text) RETURNS SETOF "AccessAccount" LANGUAGE sql AS $$
  SELECT * FROM "AccessAccount" WHERE "AccountID" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getaccessaccountidentifierbyname(name text) RETURNS SETOF integer LANGUAGE sql AS $$
  SELECT "AccountID" FROM "AccessAccount" WHERE "DisplayName" = name $$;
CREATE OR REPLACE FUNCTION deleteaccessaccount(identifier text) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "AccessAccount" WHERE "AccountID" = NULLIF(identifier, '')::integer $$;

-- AD groups and users, departments
CREATE OR REPLACE FUNCTION getadgroup(name text, domain text) RETURNS SETOF "ADGroup" LANGUAGE sql AS $$
  SELECT * FROM "ADGroup" WHERE "GroupName" = name AND "Domain" = domain $$;
CREATE OR REPLACE FUNCTION getaduser(name text, domain text) RETURNS SETOF "ADUser" LANGUAGE sql AS $$
  SELECT * FROM "ADUser" WHERE "UserName" = name AND "Domain" = domain $$;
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
  SELECT * FROM "Department" WHERE "Department" = departmentname $$;
CREATE OR REPLACE FUNCTION deletedepartment(identifier uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "DepartmentADGroup" WHERE "DepartmentID" = identifier;
  DELETE FROM "Department" WHERE "DepartmentID" = identifier $$;

-- Computers
CREATE OR REPLACE FUNCTION getallcomputers() RETURNS SETOF "Computer" LANGUAGE sql AS $$
  SELECT * FROM "Computer" $$;
CREATE OR REPLACE FUNCTION getcomputerbyfqdn(computername text) RETURNS SETOF "Computer" LANGUAGE sql AS $$
  SELECT * FROM "Computer" WHERE "FQDN" = computername $$;
CREATE OR REPLACE FUNCTION getcomputerbynetbiosname(computername text) RETURNS SETOF "Computer" LANGUAGE sql AS $$
  SELECT * FROM "Computer" WHERE "NetbiosName" = computername $$;
CREATE OR REPLACE FUNCTION getcomputerbyname(computername text) RETURNS SETOF "Computer" LANGUAGE sql AS $$
  SELECT * FROM "Computer" WHERE "NetbiosName" = computername OR "FQDN" = computername $$;
CREATE OR REPLACE FUNCTION deletecomputer(computerid uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "Computer" WHERE "ComputerID" = computerid $$;

-- Program users ("list owners") and their settings
CREATE OR REPLACE FUNCTION getalllistowner() RETURNS SETOF "ProgramUser" LANGUAGE sql AS $$
  SELECT * FROM "ProgramUser" $$;
CREATE OR REPLACE FUNCTION getlistowner(identifier uuid) RETURNS SETOF "ProgramUser" LANGUAGE sql AS $$
  SELECT * FROM "ProgramUser" WHERE "UserID" = identifier $$;
CREATE OR REPLACE FUNCTION getlistownercount() RETURNS integer LANGUAGE sql AS $$
  SELECT count(*)::integer FROM "ProgramUser" $$;
CREATE OR REPLACE FUNCTION getlistowneridentifier(name text, domain text) RETURNS SETOF uuid LANGUAGE sql AS $$
  SELECT "UserID" FROM "ProgramUser" WHERE "UserName" = name AND "UserDomain" = domain $$;
CREATE OR REPLACE FUNCTION deletelistowner(identifier uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "ProgramUser" WHERE "UserID" = identifier $$;
CREATE OR REPLACE FUNCTION getglobalprogramsetting(settingid integer) RETURNS SETOF "ProgramSetting" LANGUAGE sql AS $$
  SELECT * FROM "ProgramSetting" WHERE "SettingID" = settingid AND "OwnerID" IS NULL $$;
CREATE OR REPLACE FUNCTION getprogramsetting(settingid integer, ownerid uuid) RETURNS SETOF "ProgramSetting" LANGUAGE sql AS $$
  SELECT * FROM "ProgramSetting" WHERE "SettingID" = settingid AND "OwnerID" IS NOT DISTINCT FROM ownerid $$;
CREATE OR REPLACE FUNCTION getprogramsettings(ownerid uuid) RETURNS SETOF "ProgramSetting" LANGUAGE sql AS $$
  SELECT * FROM "ProgramSetting" WHERE "OwnerID" = ownerid $$;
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
CREATE OR REPLACE FUNCTION getprintserveridentifierbyname(name text) RETURNS SETOF uuid LANGUAGE sql AS $$
  SELECT "Identifier" FROM "Printserver" WHERE "PrintserverName" = name $$;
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
  SELECT * FROM "Printer" WHERE "PrintserverIdentifier" = printserveridentifier $$;
CREATE OR REPLACE FUNCTION getsavedprinteridentifier(printername text, uncpath text) RETURNS SETOF integer LANGUAGE sql AS $$
  SELECT "PrinterIdentifier" FROM "Printer" WHERE "PrinterName" = printername
  AND coalesce("UNCPath", '') = coalesce(uncpath, '') ORDER BY "PrinterIdentifier" DESC LIMIT 1 $$;
CREATE OR REPLACE FUNCTION getprinteridentifierbyname(name text, printserveridentifier uuid) RETURNS SETOF integer LANGUAGE sql AS $$
  SELECT "PrinterIdentifier" FROM "Printer"
  WHERE "PrinterName" = name AND "PrintserverIdentifier" IS NOT DISTINCT FROM printserveridentifier $$;
-- Its paper formats and permissions go with it.
CREATE OR REPLACE FUNCTION deleteprinter(identifier text) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "PrinterPaperFormat" WHERE "PrinterIdentifier" = NULLIF(identifier, '')::integer;
  DELETE FROM "PrinterPermission" WHERE "PrinterID" = NULLIF(identifier, '')::integer;
  DELETE FROM "Printer" WHERE "PrinterIdentifier" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION assignprinter2infrastructure(printerid integer, infrastructureid uuid DEFAULT NULL) RETURNS void LANGUAGE sql AS $$
  UPDATE "Printer" SET "InfrastructureIdentifier" = infrastructureid WHERE "PrinterIdentifier" = printerid $$;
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
  WHERE p."PrintserverIdentifier" = printserveridentifier $$;

-- Printer drivers
CREATE OR REPLACE FUNCTION getallprinterdriver() RETURNS SETOF "PrinterDriver" LANGUAGE sql AS $$
  SELECT * FROM "PrinterDriver" $$;
CREATE OR REPLACE FUNCTION getprinterdriver(identifier text) RETURNS SETOF "PrinterDriver" LANGUAGE sql AS $$
  SELECT * FROM "PrinterDriver" WHERE "DriverID" = NULLIF(identifier, '')::integer $$;
CREATE OR REPLACE FUNCTION getprinterdriverbyname(name text) RETURNS SETOF "PrinterDriver" LANGUAGE sql AS $$
  SELECT * FROM "PrinterDriver" WHERE "Drivername" = name $$;

-- Temp items (a user's AD groups while a query runs)
CREATE OR REPLACE FUNCTION gettempitems(userkey uuid) RETURNS SETOF "TempItems" LANGUAGE sql AS $$
  SELECT * FROM "TempItems" WHERE "UserID" = userkey $$;
CREATE OR REPLACE FUNCTION deletetempitems(userkey uuid) RETURNS void LANGUAGE sql AS $$
  DELETE FROM "TempItems" WHERE "UserID" = userkey $$;
