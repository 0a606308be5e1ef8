// Jobs 4 to 12: the player car's race, from the countdown to the result screens.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Session
{
    /// <summary>
    /// Looked up afresh on each use, so after a restart or reload it gives the new scene's Car0.
    /// </summary>
    private static Racing_Car_01 Car
    {
        get { return Get<Racing_Car_01>("Car0"); }
    }

    private static float[] Torques(string kind)
    {
        // Wheels in the order front left, front right, rear left, rear right; any kind other than
        // motor gives brake torque.
        return new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" }
            .Select(w => Get<WheelCollider>("Car0/" + w))
            .Select(w => kind == "motor" ? w.motorTorque : w.brakeTorque).ToArray();
    }

    [Fact]
    public void Countdown_ShowsOneTwoThreeGoThenHides()
    {
        Do("load HighWay01");
        List<string> shown = new List<string>();
        // Racing_Car_01.start is static and may still be set from an earlier race, so the first
        // pass always runs a frame; after that the loop stops at the frame that sets start, or
        // after 200.
        for (int i = 0; i < 200 && (i == 0 || !Racing_Car_01.start); i++)
        {
            Do("frames 1");
            // A text is recorded only when it changes, so the four steps must each appear once, in
            // order.
            if (shown.LastOrDefault() != Get<GUIText>("text").text)
                shown.Add(Get<GUIText>("text").text);
        }
        Assert.Equal(new[] { "1", "2", "3", "Go!" }, shown);
        Do("frames 45");
        Assert.True(Host.Find("text").activeSelf);
        Do("frames 10");
        Assert.False(Host.Find("text").activeSelf);
    }

    [Fact]
    public void Driving_TorqueSteeringLeanFuelAndWheels()
    {
        RaceToGo();
        Do("key up", "frames 1");
        // Throttle from rest gives 15 on each wheel and burns 0.01 fuel in a frame, from 100 to
        // 99.99; at a velocity of 8 it gives 30, and with no throttle the torque is 0 and no fuel
        // burns.
        Assert.Equal(new[] { 15f, 15f, 15f, 15f }, Torques("motor"));
        Assert.Equal(99.99f, Car.fuel, 3);
        Do("set Car0 Rigidbody.velocity 8,0,0", "frames 1");
        Assert.Equal(new[] { 30f, 30f, 30f, 30f }, Torques("motor"));
        float fuel = Car.fuel;
        Do("release up", "frames 1");
        Assert.Equal(new[] { 0f, 0f, 0f, 0f }, Torques("motor"));
        Assert.Equal(fuel, Car.fuel);
        Do("axis Horizontal 0.5", "set Car0/WheelFL WheelCollider.rpm 60", "frames 1");
        // Half the Horizontal axis gives 10.5 degrees of steer, which is 21 per unit.
        Assert.Equal(10.5f, Get<WheelCollider>("Car0/WheelFL").steerAngle, 3);
        Assert.Equal("LWTLA", Get<Animation>("Car0").playing);
        Assert.True(Host.Find("Car0").transform.eulerAngles.z > 180);
        // A wheel rpm of 60 is 360 degrees a second, and the 7.2 degrees the wheel mesh turns in
        // one frame is a fiftieth of that.
        Assert.Equal(7.2f, Host.Find("Car0/WheelFL_2").transform.eulerAngles.x, 2);
        Do("axis Horizontal -0.5", "frames 1");
        Assert.Equal("RWTLA", Get<Animation>("Car0").playing);
    }

    [Fact]
    public void Driving_ReverseBrakeTiltAndSpeedPenalty()
    {
        Do("pref ScorePrefs 100");
        RaceToGo();
        Do("key down", "frames 1");
        // Reverse gives -25 on each wheel, the touch at 1100,100 drives like the up key with 15,
        // and with neither input all four wheels brake at 25.
        Assert.Equal(new[] { -25f, -25f, -25f, -25f }, Torques("motor"));
        Do("release down", "touch 1100 100", "frames 1");
        Assert.Equal(new[] { 15f, 15f, 15f, 15f }, Torques("motor"));
        Do("untouch", "frames 1");
        Assert.Equal(new[] { 25f, 25f, 25f, 25f }, Torques("brake"));
        // One wheel at 900 rpm drops the motor torque to 0 on all four.
        Do("set Car0/WheelRR WheelCollider.rpm 900", "frames 1");
        Assert.Equal(new[] { 0f, 0f, 0f, 0f }, Torques("motor"));
        // With editor 0 the expected 12.6 is not the 18.9 an axis of 0.9 gives at 21 per unit, so
        // steering here does not follow the axis as above; at a velocity of 16 the angle falls to
        // 5.6 within two frames.
        Do("editor 0", "tilt 0.5", "axis Horizontal 0.9", "frames 1");
        Assert.Equal(12.6f, Get<WheelCollider>("Car0/WheelFR").steerAngle, 3);
        Do("set Car0 Rigidbody.velocity 0,0,16", "frames 2");
        Assert.Equal(5.6f, Get<WheelCollider>("Car0/WheelFR").steerAngle, 3);
        int points = Racing_Car_01.scoring;
        // At a velocity of 6 the score falls one point a frame, 5 over five frames.
        Do("set Car0 Rigidbody.velocity 0,0,6", "frames 5");
        Assert.Equal(points - 5, Racing_Car_01.scoring);
    }

    [Fact]
    public void Indicators_FlashEveryHalfSecondOnOneSide()
    {
        RaceToGo();
        // Key U lights the left lamp and its light; they stay lit for 25 frames and go dark on the
        // 26th, which is half a second at the fifty frames a second seen in the wheel check.
        Do("key U", "frames 1");
        Assert.True(Get<Renderer>("Car0/leftindicator").enabled);
        Assert.True(Get<Light>("Car0/indiL").enabled);
        Do("frames 24");
        Assert.True(Get<Renderer>("Car0/leftindicator").enabled);
        Do("frames 1");
        Assert.False(Get<Renderer>("Car0/leftindicator").enabled);
        Assert.False(Get<Light>("Car0/indiL").enabled);
        Do("release U", "key I", "frames 1");
        Assert.False(Car.leftIndicatorEnabled);
        Assert.True(Get<Renderer>("Car0/rightindicator").enabled);
        Do("frames 50");
        Assert.False(Get<Renderer>("Car0/leftindicator").enabled);
        // A touch at 500,130, held two frames and then lifted, switches back to the left side.
        Do("touch 500 130", "frames 2", "untouch", "frames 1");
        Assert.True(Car.leftIndicatorEnabled);
        Assert.False(Car.rightIndicatorEnabled);
        Assert.True(Get<Renderer>("Car0/leftindicator").enabled);
        // After two separate U presses the left lamp is dark for 25 frames and lit again on the
        // 26th.
        Do("key U", "frames 1", "release U", "key U", "frames 1");
        Assert.False(Get<Renderer>("Car0/leftindicator").enabled);
        Do("frames 24");
        Assert.False(Get<Renderer>("Car0/leftindicator").enabled);
        Do("frames 1");
        Assert.True(Get<Renderer>("Car0/leftindicator").enabled);
    }

    [Fact]
    public void LightsController_FlashesThePoliceIndicators()
    {
        Do("load HighWay01", "frames 1");
        Assert.False(Get<Renderer>("Police/leftindicator").enabled);
        Do("key U", "frames 1");
        Assert.True(Get<Renderer>("Police/leftindicator").enabled);
        Do("frames 25");
        Assert.False(Get<Renderer>("Police/leftindicator").enabled);
        Do("release U", "key I", "frames 1");
        Assert.False(Get<LightsController>("Police").leftIndicatorEnabled);
        Assert.True(Get<Renderer>("Police/rightindicator").enabled);
        Do("release I", "key I", "frames 1", "release I", "key I", "frames 1");
        Assert.False(Get<Renderer>("Police/rightindicator").enabled);
        Do("frames 24");
        Assert.False(Get<Renderer>("Police/rightindicator").enabled);
        Do("frames 1");
        Assert.True(Get<Renderer>("Police/rightindicator").enabled);
    }

    [Fact]
    public void Parking_DamageThenScoreByHealth()
    {
        Do("pref SoundSLC 1", "pref ScorePrefs 100");
        RaceToGo();
        Assert.False(Get<AudioSource>("Car0/CarCollideSound").isPlaying);
        // Together the eight hits take health from 100 to 30 and, with SoundSLC at 1, start the
        // crash sound.
        foreach (string obstacle in new[] { "B1", "Concrete_Barrier_029", "1", "2", "3", "BL1", "GameObject", "Mesh" })
            Do("collide Car0 " + obstacle);
        Assert.Equal(30, Car.health);
        Assert.True(Get<AudioSource>("Car0/CarCollideSound").isPlaying);
        // Reaching stay1 at health 90 adds 750 to the 100 points, sets park1 and stops time:
        // timeScale is 0 and Time.time holds across frames.
        Do("set Car0 Racing_Car_01.health 90", "collide Car0 stay1");
        Assert.Equal(850, PlayerPrefs.GetInt("ScorePrefs"));
        Assert.True(Car.park1);
        Assert.Equal(0f, Time.timeScale);
        float frozen = Time.time;
        Do("frames 3");
        Assert.Equal(frozen, Time.time);
    }

    [Theory]
    [InlineData(100, 1000, "park")]
    [InlineData(60, 500, "park2")]
    [InlineData(30, 0, "noPts")]
    [InlineData(0, -100, "gmaeOVer")]
    public void Parking_HealthBands(int health, int points, string flag)
    {
        RaceToGo();
        Do("set Car0 Racing_Car_01.health " + health, "collide Car0 stay1");
        Assert.Equal(points, PlayerPrefs.GetInt("ScorePrefs"));
        // Exactly one of the five flags must be set, the one given for the band; each is read by
        // reflection from the public field of that name.
        Assert.Equal(new[] { flag }, new[] { "park", "park1", "park2", "noPts", "gmaeOVer" }.Where(f => (bool)typeof(Racing_Car_01).GetField(f).GetValue(Car)));
    }

    [Fact]
    public void GameOver_BelowZeroHealthOrNoFuel()
    {
        Do("pref ScorePrefs 150");
        RaceToGo();
        // A hit at health 10 ends the game, costs 100 points (150 to 50) and stops time; an empty
        // tank does the same, and the next frame draws parking4.
        Do("set Car0 Racing_Car_01.health 10", "collide Car0 B1");
        Assert.True(Car.gmaeOVer);
        Assert.Equal(50, PlayerPrefs.GetInt("ScorePrefs"));
        Assert.Equal(0f, Time.timeScale);
        Do("frames 1");
        Click("RestartBtn");
        RaceToGo();
        Do("set Car0 Racing_Car_01.fuel 0", "frames 1");
        Assert.True(Car.gmaeOVer);
        Assert.Equal(0f, Time.timeScale);
        Do("frames 1");
        Assert.Contains("parking4", Drawn("texture"));
    }

    [Fact]
    public void Hud_AndResultScreenButtons()
    {
        Do("pref ScorePrefs 50");
        RaceToGo();
        // At a velocity of 5 the HUD shows speed 40, with fuel to two decimals; reaching stay1 at
        // full health draws parking0.
        Do("set Car0 Rigidbody.velocity 0,0,5", "frames 1");
        Assert.Equal(new[] { "PointsBtn", "HealthBtn", "SpeedBtn", "FuelBtn" }, Drawn("texture"));
        Assert.Equal(new[] { "50", "100", "40", "100.00" }, Drawn("label"));
        Do("collide Car0 stay1", "frames 1");
        Assert.Contains("parking0", Drawn("texture"));
        Do("pref World 1");
        Click("RestartBtn");
        Assert.Equal("City01", host.Scene);
        Assert.Equal(1f, Time.timeScale);
        RaceToGo();
        Do("collide Car0 stay1", "frames 1");
        Click("MainMenuBtn");
        Assert.Equal("MainMenu", host.Scene);
    }

    [Fact]
    public void Pause_FreezesThenResumes()
    {
        RaceToGo();
        // Pausing freezes time, fuel and score and stops the engine sound; the stub's UnPause
        // restarts only a sound held by Pause, so the sound playing after Resume shows it was
        // playing before.
        Do("key up", "set Car0 Rigidbody.velocity 8,0,0", "frames 1");
        Click("Paus");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Pause", Racing_Car_01.race_mode);
        float frozen = Time.time, fuel = Car.fuel;
        int points = Racing_Car_01.scoring;
        Do("frames 2");
        Assert.Equal(frozen, Time.time);
        Assert.Equal(fuel, Car.fuel);
        Assert.Equal(points, Racing_Car_01.scoring);
        Assert.False(Get<AudioSource>("Car0/CarSound").isPlaying);
        Assert.Contains("pauseDialogue", Drawn("texture"));
        Click("ResumeBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Idle", Racing_Car_01.race_mode);
        Assert.True(Get<AudioSource>("Car0/CarSound").isPlaying);
        Do("frames 1");
        Assert.DoesNotContain("pauseDialogue", Drawn("texture"));
    }

    [Fact]
    public void Pause_RestartAndMainMenu()
    {
        RaceToGo();
        Click("Paus");
        // Restart from the pause screen reloads HighWay01 with timeScale at 1; Main Menu loads the
        // menu, where one frame turns Car0 by the turntable's 0.35 degrees.
        Click("RestartBtn");
        Assert.Equal("HighWay01", host.Scene);
        Assert.Equal(1f, Time.timeScale);
        RaceToGo();
        Click("Paus");
        Click("MainMenuBtn");
        Assert.Equal("MainMenu", host.Scene);
        Do("frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.35f, Host.Find("Car0").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void KnockoutTwo_ShowsTheTimeLeft()
    {
        Do("pref Knockout 2");
        RaceToGo();
        // With Knockout at 2, after 62 frames the time text is shown and reads 0:2:7.
        Do("frames 62");
        Assert.True(Host.Find("timeText").activeSelf);
        Assert.Equal("0:2:7", Get<GUIText>("timeText").text);
    }

    [Fact]
    public void TouchControls_DrawnOnlyWhileRacing()
    {
        RaceToGo();
        // The first drawn button is skipped, and the four touch controls follow in this order; a
        // font size of 20 becomes 36.
        Assert.Equal(new[] { "BrakerStyle", "BoosterStyle", "indicatorL", "indicatorB" }, Drawn("button").Skip(1));
        Assert.Equal(1088f, Button("BoosterStyle").x, 2);
        Assert.Equal(528f, Button("BoosterStyle").y, 2);
        Assert.Equal(440f, Button("indicatorL").x, 2);
        Assert.Equal(36, Get<CoinAct>("HUD").GetFontSize(20));
        // The touch controls vanish while paused, return one frame after Resume and vanish again
        // once stay1 ends the race.
        Click("Paus");
        Assert.DoesNotContain("BoosterStyle", Drawn("button"));
        Click("ResumeBtn");
        Do("frames 1");
        Assert.Contains("BoosterStyle", Drawn("button"));
        Do("collide Car0 stay1", "frames 2");
        Assert.DoesNotContain("BoosterStyle", Drawn("button"));
    }
}
