namespace JalteRix.LMP.API.Interfaces
{
  /// <summary>
  /// Base contract: Initialize supplies the master class that owns the database connection, and
  /// GetLastError reports the last failure.
  /// </summary>
  public interface IOperations
  {
    /// <summary>
    /// Initializing the class with the master class
    /// </summary>
    /// <param name="MasterClass"></param>
    void Initialize(JalteRix.LMP.API.Objects.MasterFunctions MasterClass);

    /// <summary>
    /// The master class that is handling the database connection as well as other objects/functions.
    /// </summary>
    JalteRix.LMP.API.Objects.MasterFunctions MasterClass { get; set; }

    /// <summary>
    /// Gets the last error occured in the functions.
    /// </summary>
    /// <returns>The last error</returns>
    JalteRix.LMP.Common.FunctionResult GetLastError();
  }

}
