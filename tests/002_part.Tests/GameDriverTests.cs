using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

// The game keeps its state in statics and in the working directory, so the tests run one at a
// time, each on a fresh database made from Game.sql in a folder of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameDriverTests
{
  public GameDriverTests()
  {
    string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(dir);
    Directory.SetCurrentDirectory(dir);
    using (SqliteConnection conn = new SqliteConnection("Data Source=Game.mdb"))
    {
      conn.Open();
      SqliteCommand cmd = conn.CreateCommand();
      cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Game.sql"));
      cmd.ExecuteNonQuery();
    }
    Game.CurrentVendor = null;
    Game.CurrentShopper = null;
  }

  // Types the lines at the game's prompts and returns what it printed.
  private static string Play(params string[] lines)
  {
    StringWriter output = new StringWriter();
    Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
    Console.SetOut(output);
    GameDriver.Main();
    return output.ToString();
  }

  [Fact]
  public void UnknownCommandPrintsHelpAndQuitEnds()
  {
    string output = Play("hello", "quit");
    Assert.Contains("The following commands are available:", output);
    Assert.Contains("product -- product admin", output);
  }
}
