using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the scripts, each on a fresh example scene played from the player's commands.
/// </summary>
public class Jobs
{
    readonly StringWriter output = new StringWriter();

    public Jobs()
    {
        Scene.Build();
        Console.SetOut(output);
    }

    /// <summary>
    /// Plays the commands and returns all that was printed so far.
    /// </summary>
    string Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Do(command);
        }
        return output.ToString();
    }

    static GameObject O(string name) => Scene.objects[name];
    static T C<T>(string name) => Scene.objects[name].GetComponent<T>();
    static int Copies(string name) => Engine.objects.Count(o => o.name == name && o.activeInHierarchy);

    [Fact]
    public void Job14_LevelEndScreens()
    {
        Play("run 0.1", "click UI GameClick 4");
        Assert.True(O("LevelComplete").activeSelf);
        Assert.False(O("LevelFailed").activeSelf);
        Play("click UI GameClick 5", "click UI ShowRewardedScreen");
        Assert.True(O("LevelFailed").activeSelf);
        Assert.True(O("RewardedScreen").activeSelf);
    }
}
