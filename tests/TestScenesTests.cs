using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TestScenesTests : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "scenes-" + Guid.NewGuid().ToString("N") + ".prefs");
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    public TestScenesTests()
    {
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    [Fact]
    public void TestSceneLoadsLevel26AndFliesWave1()
    {
        Game.Start(prefs, "test");
        Engine.Run(2.5f);
        Assert.Contains("max wave la : 1", log.ToString());
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Enemy"), e => e.transform.position.x < -1f && e.transform.position.y > 3f);
        Engine.Run(2.5f);
        List<Vector3> ends = GameManager.EnemyDataDict[26][1].Select(e => e.paths[e.paths.Length - 1]).ToList();
        foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Assert.Contains(ends, p => Vector3.Distance(p, e.transform.position) < 0.01f);
        }
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void TestMoveHeightsFallAtTheSameSpeed()
    {
        Game.Start(prefs, "testmove");
        Engine.Run(1f);
        List<float[]> ys = Regex.Matches(log.ToString(), @"obj1Y : (\S+)/\s+obj2Y : (\S+) ")
            .Select(m => new[] { float.Parse(m.Groups[1].Value, CultureInfo.CurrentCulture), float.Parse(m.Groups[2].Value, CultureInfo.CurrentCulture) })
            .ToList();
        Assert.Equal(60, ys.Count);
        for (int i = 1; i < ys.Count; i++)
        {
            Assert.Equal(-0.05f, ys[i][0] - ys[i - 1][0], 3);
            Assert.Equal(-0.05f, ys[i][1] - ys[i - 1][1], 3);
        }
        Assert.Equal(0, Engine.exceptionCount);
    }
}
