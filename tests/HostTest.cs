// The base of the tests that play the game through the host: each test starts the game on a fresh
// save folder and types commands as a player would.
using System;
using System.IO;
using System.Text;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest : IDisposable
{
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "hosttest-" + Guid.NewGuid().ToString("N"));

    protected HostTest()
    {
        Program.Boot(dir);
    }

    /// <summary>Runs each line; returns all that was printed.</summary>
    protected string Run(params string[] lines)
    {
        StringBuilder sb = new StringBuilder();
        foreach (string line in lines)
            sb.Append(Program.Run(line));
        return sb.ToString();
    }

    /// <summary>Starts the game again on the same save folder, as the next run would.</summary>
    protected void Reboot()
    {
        Program.Boot(dir);
    }

    public virtual void Dispose()
    {
        try
        {
            Directory.Delete(dir, true);
        }
        catch (IOException)
        {
        }
    }
}
