using System;
using System.IO;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// Starts a program's Main in this process with the given input on standard input and returns
    /// what it printed (the "frame N: ..." lines). Settings are passed as environment variables.
    /// </summary>
    public static class ProgramRunner
    {
        public static string Run(Assembly program, string input, params (string Name, string Value)[] settings)
        {
            return Run(program, new StringReader(input), settings);
        }

        public static string Run(Assembly program, TextReader input, params (string Name, string Value)[] settings)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            foreach (var setting in settings)
                Environment.SetEnvironmentVariable(setting.Name, setting.Value);
            try
            {
                Console.SetIn(input);
                Console.SetOut(output);
                program.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                foreach (var setting in settings)
                    Environment.SetEnvironmentVariable(setting.Name, null);
            }
            return output.ToString();
        }
    }
}
