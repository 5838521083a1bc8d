/*
 * Checks that SaveData's stored save loads back over a changed value, and that an altered stored
 * md5 makes LoadData start a new save with no coins.
 */
using UnityEngine;
using Xunit;

public class SaveTests : TestGame
{
    [Fact]
    public void SaveLoadsBackAndAlteredHashStartsANewSave()
    {
        Launch();
        GameManager.dataSave.coin = new SafeInt(4321);
        GameManager.SaveData();
        GameManager.dataSave.coin = new SafeInt(1);

        GameManager.LoadData();
        Assert.Equal(4321, GameManager.dataSave.coin.GetValue());

        // As at a launch: no save in memory yet.
        GameManager.dataSave = null;
        // Prefixing one character is enough to make the stored hash differ.
        PlayerPrefs.SetString("md5", "0" + PlayerPrefs.GetString("md5", ""));
        GameManager.LoadData();
        Assert.Equal(0, GameManager.dataSave.coin.GetValue());
        Assert.Equal(0, Engine.exceptionCount);
    }
}
