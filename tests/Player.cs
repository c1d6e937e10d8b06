using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the built console player as a user does: a command script on standard input, saves in a
/// folder of the test's own; a second run over the same folder is a restart.
/// </summary>
internal sealed class Player
{
    public readonly string DataPath = Directory.CreateTempSubdirectory("santa-test").FullName;

    /// <summary>
    /// What the player printed, standard error after standard output.
    /// </summary>
    public string Play(string scene, string commands, string lang = "en_US.UTF-8")
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        if (scene != null)
        {
            info.ArgumentList.Add(scene);
        }
        info.Environment["PERSISTENT_DATA_PATH"] = DataPath;
        info.Environment["LANG"] = lang;
        info.Environment.Remove("LC_ALL");
        using (Process process = Process.Start(info))
        {
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(commands.Replace(';', '\n') + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output + error.Result;
        }
    }
}
