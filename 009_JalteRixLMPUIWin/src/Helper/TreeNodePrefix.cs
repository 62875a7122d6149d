namespace JalteRix.LMP.Common
{
    /// <summary>
    /// Prefixes of the favourite-list tree's node names and tags, followed by the object's
    /// identifier (or name). Both are three characters long, as the Substring(0, 3) checks of
    /// their callers require, and match UIAPIAgent's LIST_IDENTIFIER and PRINTER_IDENTIFIER.
    /// </summary>
    internal static class TreeNodePrefix
    {
        internal const string FAVORITE_LIST = "LOµ";
        internal const string PRINTER_OBJECT = "POµ";
    }
}
