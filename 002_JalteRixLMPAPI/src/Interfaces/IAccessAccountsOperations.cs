/*
 * Declares the contract for managing access accounts: lookup by identifier or by domain and user
 * name, listing, single and bulk saves, deletes, and a name check, with error detail left to the
 * inherited IOperations members.
 */
using System.Collections.Generic;

namespace JalteRix.LMP.API.Interfaces
{
  public interface IAccessAccountsOperations : JalteRix.LMP.API.Interfaces.IOperations
  {
    /// <summary>
    /// The ref DisplayName lets the implementation hand the deleted account's display name back to
    /// the caller.
    /// </summary>
    bool DeleteAccessAccount(string AccountIdentifier, ref string DisplayName);
    bool DeleteAccessAccount(JalteRix.LMP.Classes.AccessAccount AccountObject);
    JalteRix.LMP.Classes.AccessAccount GetAccessAccount(string AccountIdentifier);
    /// <summary>
    /// Domain comes before UserName here, while several ProgramUser lookups elsewhere take the user
    /// name first.
    /// </summary>
    JalteRix.LMP.Classes.AccessAccount GetAccessAccount(string Domain, string UserName);
    List<JalteRix.LMP.Classes.AccessAccount> GetAllAccessAccounts();
    bool NameExists(string Identifier, string Name);
    bool SetAccessAccount(JalteRix.LMP.Classes.AccessAccount AccountObject);
    bool SetAccessAccounts(List<JalteRix.LMP.Classes.AccessAccount> Accounts);
  }
}
