/*
 * Runs Program.Main by reflection with a string as standard input, and returns everything it wrote
 * to standard output. Console.In, Console.Out and the current directory are shared by the whole
 * process, so the assembly attribute turns off parallel tests.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConsoleApp1.Tests
{
    // Starts Program.Main as the console does, with the given lines as standard input, and
    // returns what it printed.
    static class ProgramRunner
    {
        public static string RunMain(string[] args, string input)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                // Main is found as a non-public static method; its string[] goes inside the object
                // array as the single argument.
                MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                // Restored in finally, so a failing Main does not leave the console redirected for
                // later tests.
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }
    }
}
