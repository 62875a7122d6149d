// Stands in for Windows PowerShell (not served here): a host that loads a snap-in assembly, takes
// the cmdlets of its snap-in and runs command lines. A line holds statements separated by ';':
// `Verb-Noun -Name value -Switch positional`, `$var = Verb-Noun ...`, `$var.Property = value` and
// `$var.Method()`. Values are words or quoted texts, $true, $false, $null, $var or $var.Property.
// The objects written are printed (each property as `Name : value`), warnings as `WARNING:`,
// errors to the error output; the exit code is 1 when an error was written.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace System.Management.Automation
{
    /// <summary>
    /// Registers the cmdlet types of a snap-in assembly under their Verb-Noun names, then runs each
    /// line: Tokenize splits it into statements, RunStatement assigns or prints, and Invoke binds
    /// parameters and runs a fresh cmdlet. Variables live for the whole session, and errors,
    /// whether thrown or written by a cmdlet, add to the count that sets the exit code.
    /// </summary>
    public static class Program
    {
        private static readonly Dictionary<string, Type> Cmdlets = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, object> Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private static int _errors;

        /// <summary>
        /// LMP.Stubs.PowerShell.exe &lt;snap-in assembly&gt; [command line]: without a command line,
        /// the lines are read from the input, all in one session.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: LMP.Stubs.PowerShell.exe <snap-in assembly> [command line]");
                return 2;
            }
            Assembly snapInAssembly = Assembly.LoadFrom(args[0]);
            if (!snapInAssembly.GetTypes().Any(t => typeof(PSSnapIn).IsAssignableFrom(t) && !t.IsAbstract))
            {
                Console.Error.WriteLine(args[0] + " holds no snap-in.");
                return 2;
            }
            foreach (Type type in snapInAssembly.GetTypes().Where(t => typeof(Cmdlet).IsAssignableFrom(t) && !t.IsAbstract))
                foreach (CmdletAttribute cmdlet in type.GetCustomAttributes(typeof(CmdletAttribute), false))
                    Cmdlets[cmdlet.ToString()] = type;

            if (args.Length > 1)
                RunLine(string.Join(" ", args.Skip(1)));
            else
                for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
                    RunLine(line);
            return _errors > 0 ? 1 : 0;
        }

        private static void RunLine(string line)
        {
            foreach (List<Token> statement in Tokenize(line))
            {
                try
                {
                    RunStatement(statement);
                }
                catch (Exception ex)
                {
                    _errors++;
                    Console.Error.WriteLine((ex is TargetInvocationException ? ex.InnerException : ex).Message);
                }
            }
        }

        private static void RunStatement(List<Token> statement)
        {
            if (statement.Count > 2 && statement[1].Text == "=" && !statement[1].Quoted && statement[0].Text.StartsWith("$"))
            {
                string target = statement[0].Text.Substring(1);
                int dot = target.IndexOf('.');
                if (dot < 0)
                {
                    List<object> output = Invoke(statement.Skip(2).ToList());
                    // Several objects are stored as the List itself and no output as an empty
                    // List, where PowerShell stores an array and null.
                    Variables[target] = output.Count == 1 ? output[0] : output;
                    return;
                }
                object obj = Variables[target.Substring(0, dot)];
                PropertyInfo property = obj.GetType().GetProperty(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                    throw new ArgumentException("The property '" + target.Substring(dot + 1) + "' cannot be found on this object.");
                property.SetValue(obj, Convert(Evaluate(statement[2]), property.PropertyType));
                return;
            }
            foreach (object obj in statement.Count == 1 && statement[0].Text.StartsWith("$") ? new List<object> { Evaluate(statement[0]) } : Invoke(statement))
                Print(obj);
        }

        /// <summary>
        /// Binds the parameters of a cmdlet by name, alias and position and runs it.
        /// </summary>
        private static List<object> Invoke(List<Token> command)
        {
            Type type;
            if (!Cmdlets.TryGetValue(command[0].Text, out type))
                throw new ArgumentException("The term '" + command[0].Text + "' is not recognized as the name of a cmdlet.");
            var cmdlet = (Cmdlet)Activator.CreateInstance(type);
            var parameters = type.GetProperties().Where(p => p.IsDefined(typeof(ParameterAttribute), true)).ToList();
            var bound = new HashSet<PropertyInfo>();
            var positional = new List<Token>();
            for (int i = 1; i < command.Count; i++)
            {
                Token token = command[i];
                if (token.Quoted || !token.Text.StartsWith("-") || token.Text.Length == 1 || char.IsDigit(token.Text[1]))
                {
                    positional.Add(token);
                    continue;
                }
                string name = token.Text.Substring(1);
                if (name.Equals("Verbose", StringComparison.OrdinalIgnoreCase))
                {
                    cmdlet.Verbose = true;
                    continue;
                }
                // Only a full name or an alias matches, case aside; PowerShell also accepts any
                // unambiguous prefix of a parameter name.
                PropertyInfo parameter = parameters.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)
                    || p.GetCustomAttributes(typeof(AliasAttribute), true).Cast<AliasAttribute>().Any(a => a.AliasNames.Contains(name, StringComparer.OrdinalIgnoreCase)));
                if (parameter == null)
                    throw new ArgumentException("A parameter cannot be found that matches parameter name '" + name + "'.");
                // A bool parameter binds true when nothing or another parameter follows, but
                // otherwise takes the next token as its value, where PowerShell requires a value
                // for a bool parameter.
                bool hasValue = i + 1 < command.Count && (command[i + 1].Quoted || !command[i + 1].Text.StartsWith("-"));
                if (!hasValue && parameter.PropertyType != typeof(bool))
                    throw new ArgumentException("Missing an argument for parameter '" + name + "'.");
                Bind(cmdlet, parameter, hasValue ? Evaluate(command[++i]) : true);
                bound.Add(parameter);
            }
            var free = parameters.Where(p => !bound.Contains(p) && Attribute(p).Position != int.MinValue).OrderBy(p => Attribute(p).Position).ToList();
            if (positional.Count > free.Count)
                throw new ArgumentException("A positional parameter cannot be found that accepts argument '" + positional[free.Count].Text + "'.");
            for (int i = 0; i < positional.Count; i++)
            {
                Bind(cmdlet, free[i], Evaluate(positional[i]));
                bound.Add(free[i]);
            }
            var missing = parameters.Where(p => Attribute(p).Mandatory && !bound.Contains(p)).Select(p => p.Name).ToList();
            if (missing.Count > 0)
                throw new ArgumentException("Cannot process command because of one or more missing mandatory parameters: " + string.Join(" ", missing) + ".");

            try
            {
                cmdlet.Invoke();
            }
            finally
            {
                _errors += cmdlet.Errors;
            }
            return cmdlet.Output;
        }

        private static ParameterAttribute Attribute(PropertyInfo parameter)
        {
            return (ParameterAttribute)parameter.GetCustomAttributes(typeof(ParameterAttribute), true)[0];
        }

        private static void Bind(Cmdlet cmdlet, PropertyInfo parameter, object value)
        {
            try
            {
                parameter.SetValue(cmdlet, Convert(value, parameter.PropertyType));
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Cannot bind parameter '" + parameter.Name + "'. " + (ex.InnerException ?? ex).Message);
            }
        }

        private static object Evaluate(Token token)
        {
            if (token.Quoted || !token.Text.StartsWith("$"))
                return token.Text;
            string name = token.Text.Substring(1);
            if (name.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
            if (name.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            if (name.Equals("null", StringComparison.OrdinalIgnoreCase)) return null;
            string[] parts = name.Split('.');
            object obj;
            if (!Variables.TryGetValue(parts[0], out obj))
                return null;
            foreach (string member in parts.Skip(1))
            {
                if (obj == null)
                    return null;
                obj = member.EndsWith("()")
                    ? obj.GetType().GetMethod(member.Substring(0, member.Length - 2), Type.EmptyTypes).Invoke(obj, null)
                    : obj.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(obj);
            }
            return obj;
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            string text = System.Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static void Print(object obj)
        {
            if (obj == null)
                return;
            if (obj is IEnumerable && !(obj is string))
            {
                foreach (object item in (IEnumerable)obj)
                    Print(item);
                return;
            }
            Type type = obj.GetType();
            if (type.IsPrimitive || type.IsEnum || obj is string)
            {
                Console.WriteLine(obj);
                return;
            }
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            int width = properties.Count == 0 ? 0 : properties.Max(p => p.Name.Length);
            foreach (PropertyInfo property in properties)
            {
                object value;
                try
                {
                    value = property.GetValue(obj);
                }
                catch (Exception)
                {
                    value = null;
                }
                Console.WriteLine(property.Name.PadRight(width) + " : " + value);
            }
            Console.WriteLine();
        }

        private class Token
        {
            public string Text;
            public bool Quoted;
        }

        /// <summary>
        /// Splits a line into statements of words and quoted texts ('...' or "...").
        /// </summary>
        private static List<List<Token>> Tokenize(string line)
        {
            var statements = new List<List<Token>> { new List<Token>() };
            int i = 0;
            while (i < line.Length)
            {
                char c = line[i];
                if (char.IsWhiteSpace(c))
                    i++;
                else if (c == ';')
                {
                    statements.Add(new List<Token>());
                    i++;
                }
                else if (c == '\'' || c == '"')
                {
                    int end = line.IndexOf(c, i + 1);
                    if (end < 0)
                        end = line.Length;
                    // Quoted text is taken as it stands, with no escapes and none of the $
                    // expansion that PowerShell does in double quotes, and an unclosed quote runs
                    // to the end of the line.
                    statements[statements.Count - 1].Add(new Token { Text = line.Substring(i + 1, end - i - 1), Quoted = true });
                    i = end + 1;
                }
                else
                {
                    var word = new StringBuilder();
                    while (i < line.Length && !char.IsWhiteSpace(line[i]) && line[i] != ';')
                        word.Append(line[i++]);
                    statements[statements.Count - 1].Add(new Token { Text = word.ToString() });
                }
            }
            return statements.Where(s => s.Count > 0).ToList();
        }
    }
}
