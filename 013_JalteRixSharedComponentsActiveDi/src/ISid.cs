namespace JalteRix.SharedComponents.ActiveDirectory
{
    /// <summary>
    /// Identifies a certain Active Directory Object to be resolvable by its SDDL.
    /// </summary>
    internal interface ISid
    {
        /// <summary>
        /// Gets the SDDL of the object.
        /// </summary>
        /// <value>
        /// The SDDL.
        /// </value>
        string SDDL { get; }
    }
}
