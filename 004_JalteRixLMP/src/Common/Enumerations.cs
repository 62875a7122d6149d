/*
 * Shared enumerations for analysis modes, change-log event keys, backend kinds and auto-logon
 * categories.
 */
namespace JalteRix.LMP.Common
{
    /// <summary>
    /// Complete is 1, AvailabilityAndErrorState is 2 and ReadPermissions is 3.
    /// </summary>
    public enum AnalyseTypes
    {
        None = 0,
        Complete,
        AvailabilityAndErrorState,
        ReadPermissions
    }
    /// <summary>
    /// Members after None take 1, 2, 3 and so on in declaration order, so CreatePrintserver is 1
    /// and DeletePrintserver is 4. Inserting a key anywhere but at the end renumbers every key
    /// after it.
    /// </summary>
    public enum ChangeLogKeys
    {
        None = 0,
        CreatePrintserver,
        RenamePrintserver,
        ChangePrintserver,
        DeletePrintserver,
        CreateInfrastructureObject,
        RenameInfrastructureObject,
        ChangeInfrastructureObject,
        DeleteInfrastructureObject,
        MoveInfrastructureObject,
        CreateFavoriteList,
        RenameFavoriteList,
        ChangeFavoriteList,
        DeleteFavoriteList,
        CopyFavoriteList,
        MoveFavoriteList,
        CreatePrinter,
        ChangePrinter,
        DeletePrinter,
        AssignPrinter2Infrastructure,
        UnAssignPrinterFromInfrastructure,
        AssignPrinter2FavoriteList,
        UnAssignPrinterFromFavoriteList,
        SetPrinterAsDefaultInFavoriteList,
        CreateAccessAccount,
        RenameAccessAccount,
        ChangeAccessAccount,
        DeleteAccessAccount,
        CreateProgramUser,
        ChangeProgramUser,
        RenameProgramUser,
        DeleteProgramUser,
        ChangeProgramSetting,
        DeleteProgramSetting,
        CreateProgramSetting,
        CreateDepartment,
        ChangeDepartment,
        DeleteDepartment,
        CreateComputer,
        ChangeComputer,
        DeleteComputer,
        StartReadPrintserver,
        StartReadPrinterPermissions,
        CompleteReadPrintserver,
        CompleteReadPrinterPermissions,
        ErrorOccurred,
        PrinterDriverInstalled
    }
    /// <summary>
    /// Numbered from 1 with no zero member, so default(BackendTypes) is 0, which matches no named
    /// backend.
    /// </summary>
    public enum BackendTypes
    {
        FileSystem = 1,
        SQLServerDatabase = 2,
        WCFService = 3
    }
    /// <summary>
    /// Departments is 1, Computer 2, ProgramUser 3 and PrivateList 4; None is 0.
    /// </summary>
    public enum AutoLogonCategories
    {
        None = 0,
        Departments,
        Computer,
        ProgramUser,
        PrivateList
    }
}
