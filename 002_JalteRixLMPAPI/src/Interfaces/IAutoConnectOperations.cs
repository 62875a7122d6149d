/*
 * Declares the operations behind automatic printer connection. These cover departments and their
 * group links, computers, program users with their temporary items, and list assignments that tie
 * a list to an object of a given item type. GetAssignedPrinters, GetPrinters4DepartmentUser and
 * GetPrinterIDsCanPrint4Groups take a list of ADGroup objects as a parameter, so the caller has to
 * gather group membership before calling them. The interface extends IOperations, so an
 * implementation also exposes Initialize, MasterClass and GetLastError for the bool results
 * declared here.
 */
using System;
using System.Collections.Generic;
using JalteRix.LMP.Classes;

namespace JalteRix.LMP.API.Interfaces
{
  public interface IAutoConnectOperations : JalteRix.LMP.API.Interfaces.IOperations
  {
    //Department functions
    bool DeleteDepartment(Department Department);
    /// <summary>
    /// Unlinks a group from a department by both identifiers; SaveDepartmentGroup takes the same
    /// pair to create the link.
    /// </summary>
    bool DeleteDepartmentGroup(string DepartmentID, string GroupID);
    Department GetDepartment(string DepartmentID);
    Department GetDepartmentByName(string DepartmentName);
    List<Department> GetAllDepartments(bool AllData);
    List<ADGroup> GetDepartmentGroups(string GroupIdentifier);
    List<FavoritePrinter> GetPrinters4DepartmentUser(List<ADGroup> Groups, string UserIdentifier);
    bool SaveDepartment(Department Department);
    bool SaveDepartments(List<Department> Departments);
    bool SaveDepartmentGroup(string DepartmentID, string GroupID);

    //Computer functions
    bool DeleteComputer(Computer Machine);
    List<Computer> GetAllComputers(bool AllData);
    /// <summary>
    /// Takes the object's own Identifier along with both name forms, so an implementation can
    /// exclude that object from the clash check when an existing computer is renamed.
    /// </summary>
    bool ComputerNameExists(string Identifier, string FQDN, string NetbiosName);
    Computer GetComputer(string ComputerID);
    /// <summary>
    /// Takes both the FQDN and the NetBIOS name; GetComputerByFQDN and GetComputerByNetbiosName
    /// search by one form only.
    /// </summary>
    Computer GetComputerByName(string FQDN, string NetbiosName);
    Computer GetComputerByFQDN(string FQDN);
    Computer GetComputerByNetbiosName(string NetbiosName);
    bool SaveComputer(Computer Machine);
    bool SaveComputers(List<Computer> Machines);

    //ProgramUser functions
    bool DeleteProgramUser(string UserID, ref string Username);
    bool DeleteProgramUser(JalteRix.LMP.Classes.ProgramUser User);
    bool DeleteUserTempItems(Guid Key);
    List<JalteRix.LMP.Classes.ProgramUser> GetAllProgramUsers();
    int GetProgrammUserCount();
    List<string> GetPrinterIDsCanPrint4Groups(List<ADGroup> ADGroups, ProgramUser User);
    /// <summary>
    /// Domain is the first argument here, but GetProgramUser and GetProgramUserID take Username
    /// first, so swapping strings between these calls changes the meaning silently.
    /// </summary>
    List<string> GetPrinterIDsCanPrint4User(string Domain, string UserName);
    JalteRix.LMP.Classes.ProgramUser GetProgramUser(string UserID);
    JalteRix.LMP.Classes.ProgramUser GetProgramUser(string Username, string Domain);
    /// <summary>
    /// Adds a DontCreate flag to the two-string lookup; the two-argument overload has no such flag.
    /// </summary>
    JalteRix.LMP.Classes.ProgramUser GetProgramUser(string Username, string Domain, bool DontCreate);
    string GetCurrentProgramUserID();
    string GetProgramUserID(string Username, string Domain);
    /// <summary>
    /// Temporary user items are addressed by one Guid Key in the set, timestamp-read and delete
    /// calls, and their timestamps travel as long values.
    /// </summary>
    long GetUserTempItemsTimeStamp(Guid Key);
    bool ProgramUserNameExists(string UserID, string Username, string Domain);
    /// <summary>
    /// The ref OldUsername receives the name the user had before the rename.
    /// </summary>
    bool RenameProgramUser(string UserID, string NewUsername, ref string OldUsername);
    bool SetCurrentProgramUser(ProgramUser UserClass);
    bool SetProgramUser(JalteRix.LMP.Classes.ProgramUser UserClass);
    bool SaveProgramUserList(List<ProgramUser> UserList);
    bool SetUserTempItem(Guid Key, string Domain, string ItemName, long TimeStamp);

    //List Assignments
    bool DeleteListAssignment(string ListID, JalteRix.LMP.Common.ItemTypes ObjectType, string ObjectID);
    /// <summary>
    /// A SortedList keyed by int returns printers in ascending key order and can't hold two
    /// printers under the same key.
    /// </summary>
    SortedList<int, JalteRix.LMP.Classes.PrinterObject> GetAssignedPrinters(string UserName, string UserDomain, List<ADGroup> ADGroups, string Computername);
    List<BaseObjectClass> GetListAssignments(JalteRix.LMP.Common.ItemTypes ObjectType, string ObjectID);
    /// <summary>
    /// Saving takes a Modifier string, while DeleteListAssignment has no such argument.
    /// </summary>
    bool SaveListAssignment(string ListID, JalteRix.LMP.Common.ItemTypes ObjectType, string ObjectID, string Modifier);

  }
}
