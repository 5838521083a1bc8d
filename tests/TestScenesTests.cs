/*
 * Runs the two test scenes and checks what they print to the console. The test scene must report
 * one wave, start five enemies with one at the upper left, and after 2.5 more seconds have each
 * enemy at the last point of a path for level 26, wave 1. The testmove scene's 60 printed height
 * pairs must each fall by 0.05 from one line to the next.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TestScenesTests : TestGame
{
    [Fact]
    public void TestSceneLoadsLevel26AndFliesWave1()
    {
        string log = Logged(() => Launch(2.5f, "test"));
        Assert.Contains("max wave la : 1", log);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Enemy").Length);
        // At least one enemy starts at x below -1 and y above 3.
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
        string log = Logged(() => Launch(1f, "testmove"));
        List<float[]> ys = Regex.Matches(log, @"obj1Y : (\S+)/\s+obj2Y : (\S+) ")
            .Select(m => new[] { float.Parse(m.Groups[1].Value, CultureInfo.CurrentCulture), float.Parse(m.Groups[2].Value, CultureInfo.CurrentCulture) })
            .ToList();
        // Both objects' heights must drop 0.05 per printed pair, compared to three decimals.
        Assert.Equal(60, ys.Count);
        for (int i = 1; i < ys.Count; i++)
        {
            Assert.Equal(-0.05f, ys[i][0] - ys[i - 1][0], 3);
            Assert.Equal(-0.05f, ys[i][1] - ys[i - 1][1], 3);
        }
        Assert.Equal(0, Engine.exceptionCount);
    }
}
