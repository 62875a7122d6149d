/*
 * Serializable data contract carrying an outcome code with error message and stack trace text;
 * construction runs Clear, so new instances start empty.
 */
using System;

namespace JalteRix.LMP.Common
{
  [System.Runtime.Serialization.DataContract]
  public class FunctionResult
  {
    #region Class level fields
    [System.Runtime.Serialization.DataMember]
    public FunctionResults Result;
    [System.Runtime.Serialization.DataMember]
    public string ErrorMessage;
    [System.Runtime.Serialization.DataMember]
    public string ErrorStackTrace;
    #endregion
    #region Constructors

    public FunctionResult()
    {
      Clear();
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Resets every field, letting one instance be reused between calls; strings become empty
    /// rather than null.
    /// </summary>
    public void Clear()
    {
      ErrorMessage = String.Empty;
      ErrorStackTrace = String.Empty;
      Result = FunctionResults.None;
    }


    #endregion
  }
}
