/*
 * Represents an organizational unit: the constructor takes path and name from a DirectoryEntry and
 * sets HasChildren if at least one child can be enumerated. The remaining methods expose the
 * ADObject base-class searches for OUs, groups, users, computers and printers, forwarding the
 * search text, category and scope unchanged, so all search logic and result keys come from the
 * base class. The overloads without search text pass String.Empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;

namespace JalteRix.SharedComponents.ActiveDirectory
{
    public class ADOu : ADObject
    {
        #region Constructors
        public ADOu(DirectoryEntry theEntry)
            :base(theEntry.Path, theEntry.Name, ADCategory.OrganizationalUnit)
        {
            // Only the first child is enumerated, which is enough to decide HasChildren without
            // loading the rest.
            if (theEntry.Children != null)
            {
                IEnumerator enumChildren = theEntry.Children.GetEnumerator();

                if (enumChildren != null &&
                    enumChildren.MoveNext())
                {
                    this.HasChildren = true;
                }
            }
        }
        #endregion

        #region FindOus
        public Dictionary<string, ADOu> FindOUs(ADSearchScope theScope)
        {
            // String.Empty as the search text hands the base search no name filter, so the scope
            // alone bounds the results.
            return this.FindOUs(String.Empty, theScope);
        }

        public Dictionary<string, ADOu> FindOUs(string theSearch, ADSearchScope theScope)
        {
            return base.FindOUs(theSearch, theScope);
        }

        /// <summary>
        /// Passes a category through to the base search as well, so results can be narrowed to one
        /// object category.
        /// </summary>
        public Dictionary<string, ADOu> FindOUs(string theSearch, ADCategory theCategory, ADSearchScope theScope)
        {
            return base.FindOUs(theSearch, theCategory, theScope);
        }

        /// <summary>
        /// Returns the single OU the base FindOU resolves for the search text and scope.
        /// </summary>
        public ADOu FindOU(string theSearch, ADSearchScope theScope)
        {
            return base.FindOU(theSearch, theScope);
        }
        #endregion

        #region FindGroups
        public Dictionary<string, ADGroup> FindGroups(ADSearchScope theScope)
        {
            return this.FindGroups(String.Empty, theScope);
        }

        public Dictionary<string, ADGroup> FindGroups(string theSearch, ADSearchScope theScope)
        {
            return base.FindGroups(theSearch, theScope);
        }

        public Dictionary<string, ADGroup> FindGroups(string theSearch, ADCategory theCategory, ADSearchScope theScope)
        {
            return base.FindGroups(theSearch, theCategory, theScope);
        }

        /// <summary>
        /// Single-result form of FindGroups, resolved by the base FindGroup.
        /// </summary>
        public ADGroup FindGroup(string theSearch, ADSearchScope theScope)
        {
            return base.FindGroup(theSearch, theScope);
        }
        #endregion

        #region FindUsers
        public Dictionary<string, ADUser> FindUsers(string theSearch, ADSearchScope theScope)
        {
            return base.FindUsers(theSearch, theScope);
        }

        public ADUser FindUser(string theSearch, ADSearchScope theScope)
        {
            return base.FindUser(theSearch, theScope);
        }
        #endregion

        #region FindComputers
        public Dictionary<string, ADComputer> FindComputers(string theSearch, ADSearchScope theScope)
        {
            return base.FindComputers(theSearch, theScope);
        }

        public ADComputer FindComputer(string theSearch, ADSearchScope theScope)
        {
            return base.FindComputer(theSearch, theScope);
        }
        #endregion

        #region FindPrinters
        public Dictionary<string, ADPrintQueue> FindPrinters(string theSearch, ADSearchScope theScope)
        {
            return base.FindPrinters(theSearch, theScope);
        }

        public ADPrintQueue FindPrinter(string theSearch, ADSearchScope theScope)
        {
            return base.FindPrinter(theSearch, theScope);
        }
        #endregion
    }
}
