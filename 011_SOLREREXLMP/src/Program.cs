/*
 * Prints what SetSpell returns for the text following a "/EC:" marker found in the command-line
 * arguments.
 */
using System;

namespace SOLREREX.LMP
{
    class Program
    {
        static void Main(string[] args)
        {
            if (Environment.GetCommandLineArgs() != null)
            {
                //Recorremos la lista de los parámetros
                foreach (string ct in Environment.GetCommandLineArgs())
                {
                    //Si enviamos por parámetro el /EC:WORD
                    int index = ct.ToUpper().IndexOf("/EC:");
                    // Matching ignores case and the marker may appear mid-argument; only the first
                    // match is printed before returning.
                    if (index >= 0)
                    {
                        Console.Write(JalteRix.SharedComponents.Security.ASSpellCheck.SetSpell(ct.Substring(index + 4).Trim()));
                        return;
                    }
                }
            }
        }
    }
}
