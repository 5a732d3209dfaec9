using System;

namespace Host
{
    /// <summary>
    /// Loads the scene named on the command line (else scene 0), then runs each line of standard input.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var runner = new CommandRunner(args.Length > 0 ? args[0] : "0");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                runner.Execute(line);
            }
        }
    }
}
