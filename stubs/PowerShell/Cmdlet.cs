// Stands in for Windows PowerShell (not served here): the cmdlet base class, its attributes and
// error records of System.Management.Automation that the snap-in 007 uses. The host program
// (Program.cs) binds the parameters and takes what a cmdlet writes.
using System.Collections.Generic;
using System.ComponentModel;

namespace System.Management.Automation
{
    /// <summary>
    /// Cmdlets collect what they write in Output and count written errors for the host, which sets
    /// Verbose and calls Invoke; Invoke runs only ProcessRecord, with none of the BeginProcessing
    /// and EndProcessing steps that PowerShell runs around it.
    /// </summary>
    public abstract class Cmdlet
    {
        internal List<object> Output = new List<object>();
        internal bool Verbose;
        internal int Errors;

        protected virtual void ProcessRecord()
        {
        }

        internal void Invoke()
        {
            ProcessRecord();
        }

        public void WriteObject(object sendToPipeline)
        {
            Output.Add(sendToPipeline);
        }

        public void WriteError(ErrorRecord errorRecord)
        {
            Errors++;
            Console.Error.WriteLine(GetType().GetCustomAttributes(typeof(CmdletAttribute), false)[0] + " : " + errorRecord.Exception.Message);
        }

        public void WriteWarning(string text)
        {
            Console.WriteLine("WARNING: " + text);
        }

        public void WriteVerbose(string text)
        {
            if (Verbose)
                Console.WriteLine("VERBOSE: " + text);
        }
    }

    /// <summary>
    /// The snap-in's installer class: the host takes the cmdlets of the assembly that holds it.
    /// </summary>
    [RunInstaller(true)]
    public abstract class PSSnapIn
    {
        public abstract string Name { get; }

        public abstract string Vendor { get; }

        public abstract string Description { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CmdletAttribute : Attribute
    {
        public CmdletAttribute(string verbName, string nounName)
        {
            VerbName = verbName;
            NounName = nounName;
        }

        public string VerbName { get; private set; }

        public string NounName { get; private set; }

        public override string ToString()
        {
            return VerbName + "-" + NounName;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ParameterAttribute : Attribute
    {
        public ParameterAttribute()
        {
            Position = int.MinValue;
        }

        public int Position { get; set; }

        public bool Mandatory { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AliasAttribute : Attribute
    {
        public AliasAttribute(params string[] aliasNames)
        {
            AliasNames = aliasNames;
        }

        public IList<string> AliasNames { get; private set; }
    }

    public static class VerbsCommon
    {
        public const string Add = "Add";
        public const string Copy = "Copy";
        public const string Get = "Get";
        public const string New = "New";
        public const string Remove = "Remove";
        public const string Rename = "Rename";
        public const string Set = "Set";
        public const string Show = "Show";
    }

    public static class VerbsLifecycle
    {
        public const string Install = "Install";
        public const string Start = "Start";
    }

    public enum ErrorCategory
    {
        NotSpecified = 0,
        InvalidOperation = 8,
        ObjectNotFound = 13,
        WriteError = 23
    }

    public class ErrorRecord
    {
        /// <summary>
        /// Only the exception is kept; the id, category and target object, which PowerShell's
        /// ErrorRecord keeps, are dropped.
        /// </summary>
        public ErrorRecord(Exception exception, string errorId, ErrorCategory errorCategory, object targetObject)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class ItemNotFoundException : Exception
    {
        public ItemNotFoundException(string message) : base(message)
        {
        }
    }
}
