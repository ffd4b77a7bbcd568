using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    public GameTests() => StandIn.Reset();

    static string Play(string scene, string input)
    {
        var output = new StringWriter();
        Program.Play(scene, new StringReader(input), output);
        return output.ToString();
    }

    [Fact]
    public void StartBuildsEitherSceneAndPlaysTypedKeys()
    {
        var main = Play("Scene", "RightArrow 30\n");
        Assert.Contains("Player at (41.", main);
        foreach (var text in new[] { "Rupees: 0", "Keys: 0", "Bombs: 0", "Health: 5", "Not Cheating", "Alt: None(Z)" })
            Assert.Contains(text, main);

        var custom = Play("Custom", "RightArrow 30\n");
        Assert.Contains("CustomPlayer at (4.", custom);
        Assert.Contains("HealthText: 10", custom);
    }
}
