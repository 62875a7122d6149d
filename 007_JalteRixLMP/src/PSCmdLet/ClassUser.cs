/*
 * Exposes PowerShell cmdlets that read, create, save, rename and delete access accounts,
 * departments and computers through an APIAccess object. Every cmdlet that calls the back end has
 * the same ProcessRecord shape. It obtains an APIAccess from CmdLetHelper.GetApiAccess and returns
 * with no output of its own when that is null. It then calls one operations object,
 * AccessAccountsOperations or AutoConnectOperations, and on a null or false result passes that
 * object's GetLastError to CmdLetHelper.WriteError. Successful reads are wrapped in
 * PowerShell-side types such as UserAccount, Department, Computer and the ListItem types, while
 * saves and deletes emit true. Any exception becomes a non-terminating ErrorRecord, and a finally
 * block disposes the APIAccess, so each pipeline record opens and releases its own access object;
 * the New cmdlets skip the back end and only emit a blank wrapper.
 */
using System;
using System.Linq;

namespace JalteRix.LMP.PSCmdLet
{
    /// <summary>
    /// Provides access to AccessAccounts.
    /// </summary>
    [System.Management.Automation.Cmdlet("Get", "UserAccount")]
    public class GetUserAccount : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// _name and _domain hold the bound parameter values as the two-part key for
        /// GetAccessAccount. The public properties are set-only, so PowerShell can bind them while
        /// only ProcessRecord reads them back. Both are Mandatory, so PowerShell prompts for them
        /// or fails binding before ProcessRecord runs.
        /// </summary>
        private string _name;
        private string _domain;

        /// <summary>
        /// Domain of User Account.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string Domain
        {
            // Position 1, so in Get-UserAccount D1 U1 the first value lands here and the second in
            // UserName.
            set { _domain = value; }
        }

        /// <summary>
        /// User Account Name.
        /// </summary>
        [System.Management.Automation.Alias("Name")]
        [System.Management.Automation.Parameter(Position = 2, Mandatory = true)]
        public string UserName
        {
            // The Name alias lets callers write -Name instead of -UserName; either way the value
            // ends up in _name.
            set { _name = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            // Declared outside the try so the finally block can reach it. It stays null if
            // GetApiAccess throws or returns null, which is why the finally checks it before
            // calling Dispose.
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                // Each ProcessRecord call obtains its own access object, so piping several records
                // in creates and disposes one per record rather than sharing one across the
                // pipeline.
                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    // This cmdlet writes no error of its own here. Returning from inside the try
                    // still runs the finally, where the null check skips Dispose.
                    return;
                }

                // Failure is signalled by a null return rather than an exception; the reason stays
                // on the operations object and is fetched through GetLastError.
                JalteRix.LMP.Classes.AccessAccount account = apiAccess.AccessAccountsOperations.GetAccessAccount(_domain, _name);
                if (account == null)
                {
                    // GetLastError is read from the same AccessAccountsOperations instance that
                    // failed, while still inside the try and so before the finally disposes
                    // apiAccess.
                    CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                }
                else
                {
                    // Pwd is overwritten in place with the result of ASSpellCheck.GetSpell before
                    // wrapping, so the UserAccount built next receives the transformed value
                    // rather than the one returned by GetAccessAccount. SetUserAccount applies
                    // SetSpell on the save path.
                    account.Pwd = JalteRix.SharedComponents.Security.ASSpellCheck.GetSpell(account.Pwd);
                    // Emits a single UserAccount for the bound domain and name. Every failure path
                    // leaves the output stream empty and uses the error stream instead.
                    WriteObject(new UserAccount(account)); // PowerShell pipelining
                }
            }
            catch (Exception exc)
            {
                // Any exception, including one from GetApiAccess or the UserAccount constructor,
                // is reported as a non-terminating error. The full exception text is the error ID
                // and WriteError is the category, so the pipeline moves on to the next record.
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    // Runs on success, on the early return and after a caught exception alike.
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Provides access to AccessAccounts.
    /// </summary>
    [System.Management.Automation.Cmdlet("Get", "UserAccountByID")]
    public class GetUserAccountByID : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Passed unchanged to the one-argument GetAccessAccount overload, which does any parsing
        /// of the identifier; this cmdlet performs no splitting or validation of its own.
        /// </summary>
        private string _Identifier;

        /// <summary>
        /// ID/ "Domain\Name".
        /// </summary>
        [System.Management.Automation.Alias("ID")]
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string AccountID
        {
            // Bindable by position 1, by -AccountID or by its alias -ID.
            set { _Identifier = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                // Same acquisition step as GetUserAccount; a null result ends the record with no
                // output.
                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    return;
                }

                // Only this lookup differs from GetUserAccount. The GetSpell step and the wrapping
                // below are the same, so a change to one flow has a twin here.
                JalteRix.LMP.Classes.AccessAccount account = apiAccess.AccessAccountsOperations.GetAccessAccount(_Identifier);
                if (account == null)
                {
                    // A null account means the identifier was not resolved or the call failed;
                    // GetLastError on the same operations object carries the reason.
                    CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                }
                else
                {
                    // Same in-place Pwd replacement as GetUserAccount. The fetched AccessAccount
                    // is never passed back to the operations object, so the change exists only in
                    // memory for this record.
                    account.Pwd = JalteRix.SharedComponents.Security.ASSpellCheck.GetSpell(account.Pwd);
                    WriteObject(new UserAccount(account)); // PowerShell pipelining
                }
            }
            catch (Exception exc)
            {
                // An exception from any earlier step, including the wrapper constructor, is turned
                // into a non-terminating error record here.
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Creates new AccessAccount.
    /// </summary>
    [System.Management.Automation.Cmdlet("New", "UserAccount")]
    public class NewUserAccount : System.Management.Automation.Cmdlet
    {
        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            // No APIAccess is needed, so there is nothing to dispose and no finally block.
            // Failures can only come from the UserAccount constructor, from SetModifier or from
            // reading CmdLetHelper.CurrentUser.
            try
            {
                base.ProcessRecord();

                UserAccount account = new UserAccount();
                // Records the current user's LogName on the blank wrapper via SetModifier. This
                // cmdlet assigns no ID; if the ID is still empty or whitespace when the object
                // reaches SetUserAccount, that cmdlet marks it IsNew.
                account.SetModifier(CmdLetHelper.CurrentUser.LogName);

                // Emits the unsaved wrapper; this cmdlet writes nothing to the back end.
                WriteObject(account); // PowerShell pipelining
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
        }
    }

    /// <summary>
    /// Removes specific AccessAccounts.
    /// </summary>
    [System.Management.Automation.Cmdlet("Remove", "UserAccount")]
    public class RemoveUserAccount : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Together with _domain selects the account to delete. The account is fetched first, so
        /// DeleteAccessAccount receives the full object returned by the lookup rather than just the
        /// key.
        /// </summary>
        private string _name;
        private string _domain;

        /// <summary>
        /// Domain of User Account.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string Domain
        {
            set { _domain = value; }
        }

        /// <summary>
        /// User Account Name.
        /// </summary>
        [System.Management.Automation.Alias("Name")]
        [System.Management.Automation.Parameter(Position = 2, Mandatory = true)]
        public string UserName
        {
            set { _name = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                // As in the Get cmdlets, a null access object ends this record with no output and
                // no delete.
                if(apiAccess == null)
                {
                    return;
                }

                // A null here means the account was not obtained, and DeleteAccessAccount is never
                // attempted. Lookup failure and delete failure both report through GetLastError,
                // but each reads the error left by a different call.
                JalteRix.LMP.Classes.AccessAccount account = apiAccess.AccessAccountsOperations.GetAccessAccount(_domain, _name);
                if (account == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                }
                else
                {
                    // Deletes the object just fetched. Success writes a bare Boolean true; false
                    // takes the error branch and writes nothing to output.
                    if (apiAccess.AccessAccountsOperations.DeleteAccessAccount(account))
                    {
                        WriteObject(true); // PowerShell pipelining
                    }
                    else
                    {
                        // The delete call's own error replaces any earlier state on the operations
                        // object, so the message shown is about the delete, not the lookup.
                        CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                    }
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Removes specific AccessAccount by ID (Domain\Name).
    /// </summary>
    [System.Management.Automation.Cmdlet("Remove", "UserAccountByID")]
    public class RemoveUserAccountByID : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Same fetch-then-delete sequence as RemoveUserAccount, but keyed by one identifier string
        /// handed to the one-argument GetAccessAccount overload.
        /// </summary>
        private string _Identifier;

        /// <summary>
        /// ID (Domain\Name).
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        [System.Management.Automation.Alias("ID")]
        public string AccountID
        {
            // Declared with the ID alias, so -ID and -AccountID are interchangeable.
            set { _Identifier = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if(apiAccess == null)
                {
                    return;
                }

                // If this lookup returns null, the delete below is skipped and only the lookup
                // error is reported.
                JalteRix.LMP.Classes.AccessAccount account = apiAccess.AccessAccountsOperations.GetAccessAccount(_Identifier);
                if (account == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                }
                else
                {
                    // Receives the complete AccessAccount from the lookup; true is written only
                    // when the operations object reports success.
                    if (apiAccess.AccessAccountsOperations.DeleteAccessAccount(account))
                    {
                        WriteObject(true); // PowerShell pipelining
                    }
                    else
                    {
                        CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                    }
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Renames specific AccessAccounts.
    /// </summary>
    [System.Management.Automation.Cmdlet("Rename", "UserAccount")]
    public class RenameUserAccount : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// _name is the current name used for the lookup, _newName the replacement written to
        /// ItemName, and _domain completes the lookup key.
        /// </summary>
        private string _name;
        private string _newName;
        private string _domain;

        /// <summary>
        /// Domain of User Account.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string Domain
        {
            set { _domain = value; }
        }

        /// <summary>
        /// User Account Name.
        /// </summary>
        [System.Management.Automation.Alias("Name")]
        [System.Management.Automation.Parameter(Position = 2, Mandatory = true)]
        public string UserName
        {
            set { _name = value; }
        }

        /// <summary>
        /// New User Account Name.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 3, Mandatory = true)]
        public string NewName
        {
            // Position 3, so Rename-UserAccount D1 OLD NEW binds domain, current name and new name
            // in that order.
            set { _newName = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if(apiAccess == null)
                {
                    return;
                }
                
                // The rename works on the stored object: it is fetched first so every other field
                // goes back to SetAccessAccount unchanged.
                JalteRix.LMP.Classes.AccessAccount account = apiAccess.AccessAccountsOperations.GetAccessAccount(_domain, _name);
                if (account == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                }
                else
                {
                    // Only ItemName is replaced; Domain and Username keep their fetched values.
                    // SetUserAccount fills ItemName from the wrapper's DisplayName, so this rename
                    // touches that field.
                    account.ItemName = _newName;
                    // The change type travels with the object into SetAccessAccount, the same save
                    // call that SetUserAccount drives with IsNew or IsChanged.
                    account.TypeOfChange = JalteRix.LMP.Common.ChangeTypes.IsRenamed;
                    // ModifiedBy is stamped with the current user's LogName at the moment of the
                    // rename.
                    account.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                    // True goes to output on success; false routes the operations object's last
                    // error to the error stream.
                    if (apiAccess.AccessAccountsOperations.SetAccessAccount(account))
                    {
                        WriteObject(true); // PowerShell pipelining
                    }
                    else
                    {
                        CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                    }
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Renames specific AccessAccount By ID.
    /// </summary>
    [System.Management.Automation.Cmdlet("Rename", "UserAccountByID")]
    public class RenameUserAccountByID : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// _Identifier selects the account through the one-argument GetAccessAccount overload;
        /// _newName is the value written to ItemName.
        /// </summary>
        private string _Identifier;
        private string _newName;

        /// <summary>
        /// ID (Domain\Name).
        /// </summary>
        [System.Management.Automation.Alias("ID")]
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string AccountID
        {
            set { _Identifier = value; }
        }

        /// <summary>
        /// New User Account Name.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 2, Mandatory = true)]
        public string NewName
        {
            // Position 2 here, because the identifier alone takes the place of the domain and name
            // pair used by RenameUserAccount.
            set { _newName = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if(apiAccess == null)
                {
                    return;
                }

                // Lookup by identifier; everything after it matches RenameUserAccount step for
                // step.
                JalteRix.LMP.Classes.AccessAccount account = apiAccess.AccessAccountsOperations.GetAccessAccount(_Identifier);
                if (account == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                }
                else
                {
                    // Same three field changes as RenameUserAccount: ItemName, IsRenamed as the
                    // change type, and the current user as modifier.
                    account.ItemName = _newName;
                    account.TypeOfChange = JalteRix.LMP.Common.ChangeTypes.IsRenamed;
                    account.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                    // Saves the modified stored object; a false result leads to the GetLastError
                    // branch.
                    if (apiAccess.AccessAccountsOperations.SetAccessAccount(account))
                    {
                        WriteObject(true); // PowerShell pipelining
                    }
                    else
                    {
                        CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                    }
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Saves/Edits UserAccount.
    /// </summary>
    [System.Management.Automation.Cmdlet("Set", "UserAccount")]
    public class SetUserAccount : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// The PowerShell-side wrapper to save. Its values are copied field by field into a fresh
        /// AccessAccount; the wrapper itself is not sent to the back end.
        /// </summary>
        private UserAccount _class;

        /// <summary>
        /// Account to edit/Save.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public UserAccount Account
        {
            // Mandatory, so PowerShell rejects a null or missing value during binding before
            // ProcessRecord reads _class.
            set { _class = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    return;
                }

                // A new AccessAccount is built instead of fetching the stored one. Any field not
                // copied below keeps whatever the AccessAccount constructor gives it when
                // SetAccessAccount receives the object.
                JalteRix.LMP.Classes.AccessAccount account = new JalteRix.LMP.Classes.AccessAccount();
                // The wrapper's ID is copied as is, so a new account goes out with a null, empty
                // or whitespace Identifier.
                account.Identifier = _class.ID;
                // DisplayName on the wrapper maps to ItemName, the field the Rename cmdlets change
                // and the Show cmdlet sorts by.
                account.ItemName = _class.DisplayName;
                account.Domain = _class.Domain;
                account.Username = _class.UserName;
                // Get cmdlets apply GetSpell to Pwd when reading; here SetSpell is applied to the
                // value returned by GetPwd before it is stored in Pwd.
                account.Pwd = JalteRix.SharedComponents.Security.ASSpellCheck.SetSpell(_class.GetPwd());
                // ModifiedBy is taken from CmdLetHelper.CurrentUser at save time and is not read
                // from the wrapper.
                account.ModifiedBy = CmdLetHelper.CurrentUser.LogName;
                // The wrapper's ID decides the change type. A null, empty or whitespace value such
                // as "  " gives IsNew, and any other value such as "42" gives IsChanged.
                if (string.IsNullOrWhiteSpace(_class.ID))
                {
                    account.TypeOfChange = JalteRix.LMP.Common.ChangeTypes.IsNew;
                }
                else
                {
                    account.TypeOfChange = JalteRix.LMP.Common.ChangeTypes.IsChanged;
                }

                // SetAccessAccount serves both insert and update, distinguished only by
                // TypeOfChange; true is written on success.
                if (apiAccess.AccessAccountsOperations.SetAccessAccount(account))
                {
                    WriteObject(true); // PowerShell pipelining
                }
                else
                {
                    CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Shows all accounts considering the Department of the current user.
    /// </summary>
    [System.Management.Automation.Cmdlet("Show", "UserAccounts")]
    public class ShowUserAccounts : System.Management.Automation.Cmdlet
    {
        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    return;
                }

                // Fetches every account the operations object returns in one call. A null list
                // counts as failure, while an empty list succeeds and writes an empty list.
                System.Collections.Generic.List<JalteRix.LMP.Classes.AccessAccount> accounts = apiAccess.AccessAccountsOperations.GetAllAccessAccounts();
                if (accounts == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AccessAccountsOperations.GetLastError(), this);
                }
                else
                {
                    System.Collections.Generic.List<ListItemUserAccount> newList = new System.Collections.Generic.List<ListItemUserAccount>();
                    // OrderBy uses the default, culture-sensitive string comparison, and it is
                    // stable for equal names. For ItemNames Beta and alpha the result is alpha
                    // then Beta, where an ordinal comparison would put Beta first; a null ItemName
                    // sorts before all others.
                    foreach (JalteRix.LMP.Classes.AccessAccount ord in accounts.OrderBy(ord => ord.ItemName))
                    {
                        // Each sorted AccessAccount is converted to a ListItemUserAccount, so the
                        // output carries list items rather than full UserAccount wrappers.
                        newList.Add(new ListItemUserAccount(ord));
                    }

                    // WriteObject without enumerateCollection sends the list as one pipeline
                    // object. Downstream commands receive a single List of ListItemUserAccount
                    // rather than one item per account.
                    WriteObject(newList); // PowerShell pipelining
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Creates new Department.
    /// </summary>
    [System.Management.Automation.Cmdlet("New", "Department")]
    public class NewDepartment : System.Management.Automation.Cmdlet
    {
        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            try
            {
                base.ProcessRecord();

                // Emits a blank Department wrapper. Its ID is not set here, and SetDepartment
                // creates a key when the ID is empty or whitespace.
                WriteObject(new Department()); // PowerShell pipelining
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
        }
    }

    /// <summary>
    /// Returns specific Department without an ID.
    /// </summary>
    [System.Management.Automation.Cmdlet("Get", "Department")]
    public class GetDepartment : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Department name used for the lookup; the Name parameter has no alias and binds at
        /// position 1.
        /// </summary>
        private string _name;

        /// <summary>
        /// Department Name.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string Name
        {
            set { _name = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if(apiAccess == null)
                {
                    return;
                }

                // Departments and computers go through AutoConnectOperations, so on failure that
                // object's GetLastError is read, not the one on AccessAccountsOperations.
                JalteRix.LMP.Classes.Department dep = apiAccess.AutoConnectOperations.GetDepartmentByName(_name);
                if (dep == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                }
                else
                {
                    // Wraps the returned department in the PowerShell-side Department type before
                    // writing it.
                    WriteObject(new Department(dep)); // PowerShell pipelining
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Returns specific Department by ID.
    /// </summary>
    [System.Management.Automation.Cmdlet("Get", "DepartmentByID")]
    public class GetDepartmentByID : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Identifier handed unchanged to AutoConnectOperations.GetDepartment; no parsing is done
        /// here.
        /// </summary>
        private string _Identifier;

        /// <summary>
        /// Department ID.
        /// </summary>
        [System.Management.Automation.Alias("ID")]
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string DepartmentID
        {
            set { _Identifier = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    return;
                }

                // Null means no department came back for this identifier, and the operations
                // object's last error is written instead.
                JalteRix.LMP.Classes.Department dep = apiAccess.AutoConnectOperations.GetDepartment(_Identifier);
                if (dep == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                }
                else
                {
                    WriteObject(new Department(dep)); // PowerShell pipelining
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Saves new/edits Department.
    /// </summary>
    [System.Management.Automation.Cmdlet("Set", "Department")]
    public class SetDepartment : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Wrapper bound from the Department parameter; its values are copied into a fresh
        /// department object below.
        /// </summary>
        private Department _dep;

        /// <summary>
        /// Department to edit/save.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public Department Department
        {
            set { _dep = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    return;
                }

                // As in SetUserAccount, a fresh object is filled from the wrapper rather than the
                // stored department being fetched and modified.
                JalteRix.LMP.Classes.Department dep = new JalteRix.LMP.Classes.Department();

                // An empty or whitespace ID makes CreateKey give the department an identifier and
                // marks it IsNew. Otherwise the wrapper's ID is copied and IsChanged is set. For
                // example, ID "" takes the CreateKey path, while ID "7" keeps 7 as the Identifier.
                if (string.IsNullOrWhiteSpace(_dep.ID))
                {
                    dep.CreateKey();
                    dep.TypeOfChange = JalteRix.LMP.Common.ChangeTypes.IsNew;
                }
                else
                {
                    dep.Identifier = _dep.ID;
                    dep.TypeOfChange = JalteRix.LMP.Common.ChangeTypes.IsChanged;
                }

                // Name and Description are copied whichever branch ran, so they overwrite the
                // stored values on an update.
                dep.ItemName = _dep.Name;
                dep.Description = _dep.Description;
                // Modified is set to local time from DateTime.Now when saving; ModifiedBy comes
                // from CmdLetHelper.CurrentUser, not from the wrapper.
                dep.Modified = System.DateTime.Now;
                dep.ModifiedBy = CmdLetHelper.CurrentUser.LogName;

                // SaveDepartment handles both new and changed departments, told apart by
                // TypeOfChange; true is written on success.
                if (apiAccess.AutoConnectOperations.SaveDepartment(dep))
                {
                    WriteObject(true); // PowerShell pipelining
                }
                else
                {
                    CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// removes specific department without ID.
    /// </summary>
    [System.Management.Automation.Cmdlet("Remove", "Department")]
    public class RemoveDepartment : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Department name to delete; it is resolved to a full department object before
        /// DeleteDepartment is called.
        /// </summary>
        private string _name;

        /// <summary>
        /// Department Name.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string Name
        {
            set { _name = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    return;
                }

                // If the name does not resolve, the delete is never attempted and only the lookup
                // error is written.
                JalteRix.LMP.Classes.Department dep = apiAccess.AutoConnectOperations.GetDepartmentByName(_name);
                if (dep == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                }
                else
                {
                    // Deletes the department just fetched; true goes to output on success, and
                    // otherwise the delete's own error is written.
                    if (apiAccess.AutoConnectOperations.DeleteDepartment(dep))
                    {
                        WriteObject(true); // PowerShell pipelining
                    }
                    else
                    {
                        CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                    }
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Removes specific Department by ID.
    /// </summary>
    [System.Management.Automation.Cmdlet("Remove", "DepartmentByID")]
    public class RemoveDepartmentByID : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Identifier of the department to delete, accepted positionally, as -DepartmentID or as
        /// -ID.
        /// </summary>
        private string _Identifier;

        /// <summary>
        /// Department ID.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        [System.Management.Automation.Alias("ID")]
        public string DepartmentID
        {
            set { _Identifier = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    return;
                }

                // Resolved by identifier first, so DeleteDepartment receives the full object
                // returned by GetDepartment.
                JalteRix.LMP.Classes.Department dep = apiAccess.AutoConnectOperations.GetDepartment(_Identifier);
                if (dep == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                }
                else
                {
                    // Same delete-and-report step as RemoveDepartment.
                    if (apiAccess.AutoConnectOperations.DeleteDepartment(dep))
                    {
                        WriteObject(true); // PowerShell pipelining
                    }
                    else
                    {
                        CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                    }
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Shows all departments considering the Department of the current user.
    /// </summary>
    [System.Management.Automation.Cmdlet("Show", "Departments")]
    public class ShowDepartments : System.Management.Automation.Cmdlet
    {
        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    return;
                }

                // Calls GetAllDepartments with false. As with accounts, null is failure and an
                // empty list still produces output.
                System.Collections.Generic.List<JalteRix.LMP.Classes.Department> deps = apiAccess.AutoConnectOperations.GetAllDepartments(false);
                if (deps == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                }
                else
                {
                    System.Collections.Generic.List<ListItemDepartment> newList = new System.Collections.Generic.List<ListItemDepartment>();
                    // Sorted by ItemName with the same culture-sensitive, stable ordering as
                    // ShowUserAccounts.
                    foreach (JalteRix.LMP.Classes.Department ord in deps.OrderBy(ord => ord.ItemName))
                    {
                        newList.Add(new ListItemDepartment(ord));
                    }

                    // The whole list of ListItemDepartment goes out as a single pipeline object,
                    // not one item per department.
                    WriteObject(newList); // PowerShell pipelining
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Creates new Computer.
    /// </summary>
    [System.Management.Automation.Cmdlet("New", "Computer")]
    public class NewComputer : System.Management.Automation.Cmdlet
    {
        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            try
            {
                base.ProcessRecord();

                // Emits a blank Computer wrapper without touching the back end; there is no
                // APIAccess to dispose.
                WriteObject(new Computer()); // PowerShell pipelining
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
        }
    }

    /// <summary>
    /// Returns specific Computer without an ID.
    /// </summary>
    [System.Management.Automation.Cmdlet("Get", "Computer")]
    public class GetComputer : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Computer name bound from the Name parameter at position 1.
        /// </summary>
        private string _name;

        /// <summary>
        /// Computer Name.
        /// </summary>
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string Name
        {
            set { _name = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if(apiAccess == null)
                {
                    return;
                }

                // Lookup by name through AutoConnectOperations; a null result sends that object's
                // last error to the error stream.
                JalteRix.LMP.Classes.Computer comp = apiAccess.AutoConnectOperations.GetComputerByName(_name, _name);
                if (comp == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                }
                else
                {
                    // Wraps the returned computer in the PowerShell-side Computer type before
                    // writing it.
                    WriteObject(new Computer(comp)); // PowerShell pipelining
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Returns specific Computer by ID.
    /// </summary>
    [System.Management.Automation.Cmdlet("Get", "ComputerByID")]
    public class GetComputerByID : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Identifier handed unchanged to AutoConnectOperations.GetComputer; it can be bound as
        /// -ComputerID or -ID.
        /// </summary>
        private string _Identifier;

        /// <summary>
        /// Computer ID.
        /// </summary>
        [System.Management.Automation.Alias("ID")]
        [System.Management.Automation.Parameter(Position = 1, Mandatory = true)]
        public string ComputerID
        {
            set { _Identifier = value; }
        }

        //This will get called for each element in the pipeline
        protected override void ProcessRecord()
        {
            JalteRix.LMP.API.APIAccess apiAccess = null;

            try
            {
                base.ProcessRecord();

                apiAccess = CmdLetHelper.GetApiAccess(this);
                if (apiAccess == null)
                {
                    return;
                }

                // Null means no computer came back, and the operations object's GetLastError is
                // written instead of output.
                JalteRix.LMP.Classes.Computer comp = apiAccess.AutoConnectOperations.GetComputer(_Identifier);
                if (comp == null)
                {
                    CmdLetHelper.WriteError(apiAccess.AutoConnectOperations.GetLastError(), this);
                }
                else
                {
                    // Emits one Computer wrapper per pipeline record; the finally still disposes
                    // the access object afterwards.
                    WriteObject(new Computer(comp)); // PowerShell pipelining
                }
            }
            catch (Exception exc)
            {
                WriteError(new System.Management.Automation.ErrorRecord(exc, exc.ToString(), System.Management.Automation.ErrorCategory.WriteError, this));
            }
            finally
            {
                if (apiAccess != null)
                {
                    apiAccess.Dispose();
                }
            }
        }
    }
}
