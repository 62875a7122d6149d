/*
 * Command-line check against Active Directory that reports through its exit code whether a domain,
 * user or group exists, or whether a user belongs to a group. Main first reads every argument for
 * /O=, /U=, /D= and /G= values, then runs the one check that the /O= letter selects, but only if
 * the values that check needs were given. A passing check writes "true" to standard output and
 * returns 0. A failed check, a missing value, an unknown option or any exception returns 1, and an
 * exception also prints its message.
 */
using JalteRix.SharedComponents.ActiveDirectory;
using System;
using System.Linq;

namespace ADCheck
{
    /// <summary>
    /// Selects the check to run; Unknown is the default and matches no branch, so it ends in exit
    /// code 1.
    /// </summary>
    enum eOption
    {
        Unknown, DomainExists, GroupExists, UserExists, IsMemberOf

    }
    class Program
    {
        static int Main(string[] args)
        {
            string strUser = null;
            string strDomainName = null;
            string strGroupName = null;
            string strDomain = null;

            string strOption = null;            
            eOption eOption = eOption.Unknown;

            // An argument may set several values, and a later argument overwrites an earlier one
            // of the same kind.
            foreach (string strArg in args)
            {
                if (strArg.Contains("/O="))
                {
                    // Everything after the first three characters is taken as the value, so "/O=m"
                    // gives "m".
                    strOption = strArg.Substring(3);
                    switch (strOption)
                    {
                        case "d":
                            eOption = eOption.DomainExists;
                            break;
                        case "u":
                            eOption = eOption.UserExists;
                            break;
                        case "g":
                            eOption = eOption.GroupExists;
                            break;                            
                        case "m":
                            eOption = eOption.IsMemberOf;
                            break;
                        default:
                            eOption = eOption.Unknown;
                            break;

                    }
                }
                if (strArg.Contains("/U="))
                {
                    strUser = strArg.Substring(3);
                    strUser = strUser.Replace("\"", "");
                    if (strUser.Contains("\\"))
                    {
                        string[] s = strUser.Split('\\');
                        if (s.Length > 1)
                        {
                            strUser = s[1];
                            strDomain = s[0];
                        }
                    }

                }
                if (strArg.Contains("/D="))
                {
                    strDomainName = strArg.Substring(3);
                    strDomainName = strDomainName.Replace("\"", "");
                }
                if (strArg.Contains("/G="))
                {
                    strGroupName = strArg.Substring(3);
                    strGroupName = strGroupName.Replace("\"", "");

                }


            }

            try
            {
                // A domain counts as existing when GetDomain returns a non-null object for the /D=
                // name.
                if (eOption == eOption.DomainExists && strDomainName != null)
                {
                    ADDomain objDomain = ADDomain.GetDomain(strDomainName);
                    if (objDomain != null)
                    {
                        Console.Write("true");
                        return 0;
                    }
                    else { return 1; }
                }
                else if (eOption == eOption.UserExists && strDomain != null && strUser != null)
                {
                    // The user is looked up only in the domain taken from the /U= prefix, not in
                    // the /D= domain.
                    ADDomain objDomain = ADDomain.GetDomain(strDomain);
                    if (objDomain != null)
                    {
                        ADUser objUser = objDomain.FindUser(strUser);
                        if (objUser != null)
                        {
                            Console.Write("true");
                            return 0;
                        }
                    }
                    return 1;
                }
                else if (eOption == eOption.IsMemberOf && strUser != null && strDomainName != null && strGroupName != null && strDomain != null)
                {
                    // The user is resolved in the /U= prefix domain and the group in the /D=
                    // domain, so membership can be tested across two domains. All four lookups
                    // must succeed before IsMemberOf is called.
                    ADDomain objGroupDomain = ADDomain.GetDomain(strDomain);
                    ADDomain objDomian = ADDomain.GetDomain(strDomainName);
                    ADUser objUser = objGroupDomain != null ? objGroupDomain.FindUser(strUser) : null;
                    ADGroup objGroup = objDomian != null ? objDomian.FindGroup(strGroupName) : null;
                    if (objGroupDomain != null && objDomian != null && objUser != null && objGroup != null)
                    {
                        if (objUser.IsMemberOf(objGroup))
                        {
                            Console.Write("true");
                            return 0;
                        }
                        else return 1;
                    }

                    else return 1;
                }
                else if (eOption == eOption.GroupExists && strDomainName != null && strGroupName != null)
                {
                    // Group existence is delegated to ADFunctions, which takes the /D= domain name
                    // and the /G= group name.
                    if (ADFunctions.GroupExists(strDomainName, strGroupName))
                    {
                        Console.Write("true");
                        return 0;
                    }
                    else { return 1; }
                }
                // Reached when no branch's option and required values matched.
                return 1;
            }
            
            catch (Exception ex)
            {
                // The message goes to standard output, the same stream as "true", so callers
                // should rely on the exit code.
                Console.WriteLine(ex.Message);
                return 1;
            }
            
            
        }
    }
}
