// Jobs 1 to 3: the garage, the showroom and the turntable.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Session
{
    /// <summary>
    /// Checks prefix0 to prefix4 in index order and keeps the names of those whose own active flag
    /// is set, so a one-name array means exactly one of the five is shown.
    /// </summary>
    private static string[] ShownCars(string prefix)
    {
        return Enumerable.Range(0, 5).Select(i => Host.Find(prefix + i)).Where(o => o.activeSelf).Select(o => o.name).ToArray();
    }

    [Fact]
    public void Garage_BrowseBuySelect()
    {
        Do("pref ScorePrefs 1000", "load MainMenu", "frames 1");
        Assert.Contains("You have 1000 Points", Drawn("label"));
        // From 1000 points, one right click shows Car1 at 300 and three leave the count at 2, so
        // the right button stops there; one left click returns to Car1, and buying it leaves 1000
        // - 300 = 700 with car 1 marked bought and selected.
        Click("btnTextureR");
        Assert.Equal(new[] { "Car1" }, ShownCars("Car"));
        Assert.Contains("300 Points", Drawn("label"));
        Click("btnTextureR");
        Click("btnTextureR");
        Assert.Equal(2, Get<Lock_Unlock_Cars>("Garage").count);
        Click("btnTextureL");
        Click("BuyBtn");
        Assert.Equal(700, PlayerPrefs.GetInt("ScorePrefs"));
        Assert.Equal(1, PlayerPrefs.GetInt("purschased1"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
        Do("frames 1");
        Assert.Contains("You have 700 Points", Drawn("label"));
        // A bought car has no buy button, and with World at 1, selecting it loads City01.
        Assert.DoesNotContain("BuyBtn", Drawn("button"));
        Do("pref World 1");
        Click("SelectBtn");
        Assert.Equal("City01", host.Scene);
    }

    [Fact]
    public void Garage_RefusesWhatThePointsDoNotCover()
    {
        Do("pref ScorePrefs 200", "load MainMenu", "frames 1");
        // Three left clicks stop at count -2, which shows Car4 at 600; with 200 points the buy is
        // refused and leaves them, and selecting the locked car keeps the menu scene.
        for (int i = 0; i < 3; i++)
            Click("btnTextureL");
        Assert.Equal(-2, Get<Lock_Unlock_Cars>("Garage").count);
        Assert.Equal(new[] { "Car4" }, ShownCars("Car"));
        Assert.Contains("600 Points", Drawn("label"));
        Click("BuyBtn");
        Do("frames 1");
        Assert.Contains("You have Not enough Points", Drawn("label"));
        Assert.Equal(200, PlayerPrefs.GetInt("ScorePrefs"));
        Click("SelectBtn");
        Assert.Equal("MainMenu", host.Scene);
        // Two right clicks from -2 reach count 0, and Car0 is selectable without buying; with
        // World not set to 1 here, it loads HighWay01.
        Click("btnTextureR");
        Assert.DoesNotContain("You have Not enough Points", Drawn("label"));
        Click("btnTextureR");
        Click("SelectBtn");
        Assert.Equal("HighWay01", host.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCar"));
    }

    [Fact]
    public void Showroom_BrowseAndBuy()
    {
        Do("pref ScorePrefs 500", "load Showroom", "frames 1");
        Assert.Contains("Dollers are : 500", Drawn("label"));
        Assert.Equal(new[] { "vehicle0" }, ShownCars("vehicle"));
        Click("Next");
        Assert.Equal(new[] { "vehicle1" }, ShownCars("vehicle"));
        Assert.Contains("Price : 300$", Drawn("label"));
        Assert.Contains("Locked", Drawn("label"));
        Click("SelectedCarButton");
        Assert.Contains("Unlock", Drawn("label"));
        Assert.Equal(200, PlayerPrefs.GetInt("ScorePrefs"));
    }

    [Fact]
    public void Showroom_ExactPriceBuysOnlyTheLastCar()
    {
        Do("pref ScorePrefs 300", "load Showroom", "frames 1");
        Click("Next");
        // With exactly 300 for the 300-dollar car the buy is refused and the points stay, while
        // further down an exact 600 for the 600-dollar car does buy, leaving 0.
        Click("SelectedCarButton");
        Assert.Contains("Lock", Drawn("label"));
        Assert.Equal(300, PlayerPrefs.GetInt("ScorePrefs"));
        Do("pref ScorePrefs 600");
        // From count 1, the four Prev clicks go 0, -1, -2 and then stay at -2.
        for (int i = 0; i < 4; i++)
            Click("Prev");
        Assert.Equal(-2, Get<VehicleProperties>("Showroom").Count);
        Assert.Contains("Price : 600$", Drawn("label"));
        Click("SelectedCarButton");
        Assert.Contains("Unlock", Drawn("label"));
        Assert.Equal(0, PlayerPrefs.GetInt("ScorePrefs"));
    }

    [Fact]
    public void Turntable_TurnsTheShownCarEachFixedStep()
    {
        Do("load MainMenu", "frames 10");
        // Ten frames turn the shown Car0 by 3.5 degrees, which is 0.35 a frame; the hidden Car1
        // does not turn.
        Assert.Equal(3.5f, Host.Find("Car0").transform.eulerAngles.y, 3);
        Assert.Equal(0f, Host.Find("Car1").transform.eulerAngles.y);
    }
}
