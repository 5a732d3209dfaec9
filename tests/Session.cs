using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The host in this process: a fresh engine on a scene, then command lines and what they print.
    /// PlayerPrefs go to a temporary file, emptied unless kept.
    /// </summary>
    public class Session
    {
        private static readonly string prefsFile = Path.GetTempFileName();
        private readonly StringWriter output = new StringWriter();
        private readonly CommandRunner runner;

        public Session(string scene, bool keepPrefs = false)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
            if (!keepPrefs) File.Delete(prefsFile);
            Console.SetOut(output);
            runner = new CommandRunner(scene);
        }

        /// <summary>
        /// Runs the lines and returns what they printed.
        /// </summary>
        public string Run(params string[] lines)
        {
            int start = output.GetStringBuilder().Length;
            foreach (string line in lines) runner.Execute(line);
            return output.ToString().Substring(start);
        }

        public GameObject Find(string path)
        {
            return CommandRunner.Find(path);
        }

        public T Get<T>(string path)
        {
            return Find(path).GetComponent<T>();
        }
    }
}
