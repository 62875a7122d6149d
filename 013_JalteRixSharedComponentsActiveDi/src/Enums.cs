namespace JalteRix.SharedComponents.ActiveDirectory
{
    using System;
    using System.DirectoryServices;
    using System.Management;
    using System.Security.Principal;

    /// <summary>
    /// Represents an ADobject filter for searching in Active Directory Structures
    /// </summary>
    public enum ADCategory
    {
        /// <summary>
        /// Failsafe category
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Person category
        /// </summary>
        Person = 1,
        /// <summary>
        /// Group category
        /// </summary>
        Group = 2,
        /// <summary>
        /// OU category
        /// </summary>
        OrganizationalUnit = 3,
        /// <summary>
        /// Computer category
        /// </summary>
        Computer = 4,
        /// <summary>
        /// Printer category
        /// </summary>
        Printer = 5,
        /// <summary>
        /// <term>Container</term>
        /// <description>Container category. May not work as intended</description>
        /// </summary>
        Container = 6,
        /// <summary>
        /// Domain category
        /// </summary>
        Domain = 7,
        /// <summary>
        /// <term>ForeignSecurityPrincipal</term>
        /// <description>ForeignSecurityPrincipal-Objects are unresolvable objects from other domains.</description>
        /// </summary>
        ForeignSecurityPrincipal = 8,
        
        /// <summary>
        /// Used to represent the builtin domain
        /// </summary>
        BuiltinDomain,
        
        /// <summary>
        /// A marker category for classes that do not point do an actual AD-Object
        /// </summary>
        Dummy
    }

    /// <summary>
    /// Represents the scope of a search in Active Directory Structures.
    /// </summary>
    public enum ADSearchScope
    {
        /// <summary>
        /// Represents a Base search scope.
        /// </summary>
        Base,
        /// <summary>
        /// Represents an OneLevel search scope.
        /// </summary>
        OneLevel,
        /// <summary>
        /// Represents a SubTree search scope.
        /// </summary>
        SubTree
    }

    /// <summary>
    /// Represents the access rights of a Windows printer.
    /// </summary>
    public enum PrinterAccessMask
    {
        /// <summary>
        /// The values match the nested PrinterSecurity.PrinterAccessMask, but the two are separate
        /// types and need a cast between them.
        /// </summary>
        ReadPermissions = 131072,
        Print = 131080,
        ChangePermissions = 262144,
        TakeOwnership = 524288,
        ManagePrinters = 983052,
        ManageDocuments = 983088,
    }
}
