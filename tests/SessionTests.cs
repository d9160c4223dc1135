/*
 * Plays the recorded session.txt command script from a fresh menu and checks the combined output.
 */
using System.IO;
using Xunit;

public class SessionTests
{
    [Fact]
    public void SampleSessionWalksMenuTutorialLevelAndBack()
    {
        var play = new Play().Menu();
        string text = play.Run(File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "session.txt")));

        // The word "error" in any letter case anywhere in the output fails the run.
        Assert.DoesNotContain("error", text, System.StringComparison.OrdinalIgnoreCase);
        Assert.Contains("Canvas/FinishScreen/DropsGot: 1", text);
        Assert.Contains("MainMenu/Planets/Planet1/Percent: 100%", text);
        Assert.Contains("Application.Quit", text);
    }
}
