/*
 * Declares the contract for favorite printer lists: per-user and public lists, an active list,
 * local-printer lists, copy, rename and delete, and XML export and import. Users are named either
 * by an identifier string or by a ProgramUser object, depending on the member.
 */
using System.Collections.Generic;

namespace JalteRix.LMP.API.Interfaces
{
  public interface IFavoriteListsOperations : JalteRix.LMP.API.Interfaces.IOperations
  {
    /// <summary>
    /// The ref CopyListName receives the name given to the new copy.
    /// </summary>
    bool CopyList(string Identifier, JalteRix.LMP.Classes.ProgramUser User, ref string CopyListName);
    bool DeleteList(JalteRix.LMP.Classes.FavoriteList FavoriteListObject);
    bool DeletePrinterInAllLists(string PrinterIdentifier);
    JalteRix.LMP.Classes.FavoriteList GetActiveList(string UserID);
    List<JalteRix.LMP.Classes.FavoriteList> GetAssignedLists(string UserIdentifier);
    /// <summary>
    /// Export returns a string, but ImportFromXml takes an XmlDocument, so a round trip has to load
    /// the exported string into an XmlDocument first.
    /// </summary>
    string GetExportXml(string UserIdentifier);
    List<JalteRix.LMP.Classes.FavoriteList> GetPublicLists();
    JalteRix.LMP.Classes.FavoriteList GetList(string Identifier);
    JalteRix.LMP.Classes.FavoriteList GetListByName(string ListName, string UserID);
    /// <summary>
    /// The two overloads find the same kind of list either by user identifier or by user name plus
    /// domain.
    /// </summary>
    JalteRix.LMP.Classes.FavoriteList GetListLocalPrinters(string UserIdentifier);
    JalteRix.LMP.Classes.FavoriteList GetListLocalPrinters(string Username, string UserDomain);
    List<JalteRix.LMP.Classes.FavoriteList> GetAllList(string UserID);
    List<JalteRix.LMP.Classes.FavoriteList> GetAllList(string Username, string UserDomain);
    List<JalteRix.LMP.Classes.FavoritePrinter> GetListPrinters(string Identifier);
    /// <summary>
    /// OverwriteLists chooses what happens when imported lists meet existing ones, and CurrentUser
    /// supplies the acting user.
    /// </summary>
    bool ImportFromXml(System.Xml.XmlDocument ImportData, bool OverwriteLists, JalteRix.LMP.Classes.ProgramUser CurrentUser);
    bool NameExists(string Identifier, string ListName, string UserID);
    bool RenameList(string Identifier, string NewListName, JalteRix.LMP.Classes.ProgramUser User);
    bool SaveAllList(List<JalteRix.LMP.Classes.FavoriteList> AllList);
    bool SaveAllPublicLists(List<JalteRix.LMP.Classes.FavoriteList> Lists);
    /// <summary>
    /// Unlike SaveAllList, this takes the acting user alongside the changed lists.
    /// </summary>
    bool SaveChangedList(List<JalteRix.LMP.Classes.FavoriteList> ChangedList, JalteRix.LMP.Classes.ProgramUser CurrentUser);
    bool SaveList(JalteRix.LMP.Classes.FavoriteList FavoriteListObject);
    /// <summary>
    /// ComputerName ties the saved local printers to one machine.
    /// </summary>
    bool SaveListLocalPrinter(JalteRix.LMP.Classes.ProgramUser CurrentUser, List<JalteRix.LMP.Classes.PrinterObject> LocalPrinter, string ComputerName);
  }
}
