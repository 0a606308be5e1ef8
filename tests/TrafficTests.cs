// Jobs 13 to 17: the opponent cars, the waypoint gizmos, the chase camera and the police car.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the opponent cars, waypoint gizmos, chase camera and police car in the HighWay01 scene.
/// Each test sets prefs, loads the scene, moves objects with "set" commands, steps frames, then
/// asserts on wheel colliders, the static waypoint, lap and ring counters, recorded gizmos and
/// transforms. Loading must come before any "set", because the scene's objects only exist after the
/// load. The counters on CarPlay_01 and CarPlay_02 are static and outlive a test, so some checks
/// compare against a value read first.
/// </summary>
public class TrafficTests : Session
{
    /// <summary>Puts the car at the origin, facing +z, and a point at that bearing (its sine) and distance.</summary>
    private void Place(string car, string point, float sine, float distance)
    {
        // Derives the cosine so the point lies exactly at that distance. For sine 0.6 and distance
        // 5, the cosine is 0.8 and the point is at (3,0,4). The sine must stay within -1 to 1, or
        // the cosine is NaN.
        float cosine = (float)Math.Sqrt(1 - sine * sine);
        Do("set " + car + " Transform.position 0,0,0",
            FormattableString.Invariant($"set Way_Points_For_Opp_1/{point} Transform.position {sine * distance},0,{cosine * distance}"));
    }

    [Fact]
    public void OpponentOne_SteersBrakesAndFollowsItsPoints()
    {
        Do("pref SoundOff 1", "load HighWay01");
        Place("Opp1", "point1", 0.6f, 5);
        Do("set Opp1 Rigidbody.velocity 15,0,0", "frames 1");
        CarPlay_01 car = Get<CarPlay_01>("Opp1");
        Assert.Equal(18f, Get<WheelCollider>("Opp1/WheelFL").steerAngle, 3);
        Assert.True(car.brakeApply);
        Assert.Equal(20f, Get<WheelCollider>("Opp1/WheelRR").motorTorque);
        // Euler angles read from 0 to 360, so a small negative roll shows as a z above 180.
        Assert.True(Host.Find("Opp1").transform.eulerAngles.z > 180);
        Assert.False(Get<AudioSource>("Opp1").isPlaying);
        // A point 1.5 straight ahead counts as reached, moving the index from 0 to 1.
        Place("Opp1", "point1", 0, 1.5f);
        Do("frames 1");
        Assert.Equal(1, car.currentWaypoint);
        Do("set Opp1 CarPlay_01.currentWaypoint 11");
        // With the index at 11, reaching point12 wraps Opp1's index to 1 rather than 12.
        Place("Opp1", "point12", 0, 1.5f);
        Do("frames 1");
        Assert.Equal(1, car.currentWaypoint);
        // CollNo is static and may carry a count from earlier tests, so only the increase is
        // checked.
        int rings = CarPlay_01.CollNo;
        Do("trigger Opp1 finishLine", "trigger Opp1 ring");
        Assert.Equal(1, CarPlay_01.laps);
        Assert.Equal(rings + 1, CarPlay_01.CollNo);
        Do("set Opp1 Rigidbody.angularVelocity 1,2,3", "collide Opp1 Mesh");
        Assert.Equal(0f, Get<Rigidbody>("Opp1").angularVelocity.magnitude);
        Assert.Equal(0f, Get<WheelCollider>("Opp1/WheelRR").motorTorque);
    }

    [Fact]
    public void OpponentTwo_StartsAtPointSixAndWrapsToFour()
    {
        Do("load HighWay01");
        // A sine of -0.6 puts the point at (-3,0,4), to the left, which mirrors the steering of
        // the first test to -18.
        Place("Opp2", "point6", -0.6f, 5);
        Do("set Opp2 Rigidbody.velocity 25,0,0", "frames 1");
        Assert.Equal(5, CarPlay_02.currentWaypoint);
        Assert.True(Get<AudioSource>("Opp2").isPlaying);
        Assert.Equal(-18f, Get<WheelCollider>("Opp2/WheelFL").steerAngle, 3);
        Assert.Equal(10f, Get<WheelCollider>("Opp2/WheelRR").motorTorque);
        Do("set Opp2 CarPlay_02.currentWaypoint 11");
        Place("Opp2", "point12", 0, 1.5f);
        Do("frames 1");
        // Opp2 wraps to index 3 where Opp1 wraps to 1.
        Assert.Equal(3, CarPlay_02.currentWaypoint);
        Do("trigger Opp2 finishLine");
        Assert.Equal(1, CarPlay_02.laps);
    }

    [Fact]
    public void OpponentTwo_KeepsItsAnimWhileTurningGentlyRight()
    {
        Do("load HighWay01");
        Place("Opp2", "point6", 0.2f, 10);
        // The flag is checked on each of three frames, not only the last.
        for (int i = 0; i < 3; i++)
        {
            Do("frames 1");
            Assert.True(Get<CarPlay_02>("Opp2").anim);
        }
    }

    /// <summary>
    /// The braking bearing depends on level and knockout. Level 1 brakes at a sine of 0.2, level 2
    /// only at 0.4, level 1 with knockout not at 0.4, and level 3 at 0.5.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 0.2f, true)]
    [InlineData(2, 0, 0.2f, false)]
    [InlineData(2, 0, 0.4f, true)]
    [InlineData(1, 1, 0.4f, false)]
    [InlineData(3, 0, 0.5f, true)]
    public void Opponents_BrakePastTheirLevelsBearing(int level, int knockout, float sine, bool brakes)
    {
        Do("pref Level0Selected " + level, "pref Knockout " + knockout, "load HighWay01");
        Place("Opp1", "point1", sine, 10);
        Place("Opp2", "point6", sine, 10);
        Do("frames 1");
        Assert.Equal(brakes, Get<CarPlay_01>("Opp1").brakeApply);
        Assert.Equal(brakes, Get<CarPlay_02>("Opp2").brakeApply);
    }

    [Fact]
    public void Gizmos_LinkEachPathInHierarchyOrder()
    {
        Do("load HighWay01", "frames 2");
        foreach ((string path, Color color) in new[] { ("Way_Points_For_Opp_1", Color.blue), ("Way_Points_For_Opp_2", Color.red), ("Way_Points_For_Police", Color.green) })
        {
            // GetComponentsInChildren includes the container's own Transform, so it is the first
            // point. Each line ends at the next point, and every line after the first starts at
            // the point before.
            Vector3[] points = Host.Find(path).GetComponentsInChildren(typeof(Transform)).Select(t => t.transform.position).ToArray();
            List<Gizmos.Drawn> lines = Gizmos.drawn.Where(d => d.kind == "line" && d.color.Equals(color)).ToList();
            Assert.Equal(points, lines.Select(l => l.to));
            Assert.Equal(points.Take(points.Length - 1), lines.Skip(1).Select(l => l.from));
            Assert.Subset(Gizmos.drawn.Where(d => d.kind == "sphere").Select(d => d.from).ToHashSet(), points.ToHashSet());
        }
    }

    [Fact]
    public void Camera_FollowsTheSelectedCar()
    {
        // The camera is expected 0.2 higher after one frame, and after 200 frames settles 5 above
        // and 10 behind the car at (20,2,0), looking at it.
        Do("pref SelectedCar -1", "load HighWay01", "set Car3 Transform.position 20,2,0", "frames 1");
        Transform camera = Host.Find("Main Camera").transform;
        Assert.Equal(5.2f, camera.position.y, 3);
        Do("frames 200");
        Assert.Equal(20f, camera.position.x, 2);
        Assert.Equal(7f, camera.position.y, 2);
        Assert.Equal(-10f, camera.position.z, 2);
        Assert.True(Vector3.Angle(camera.rotation * Vector3.forward, new Vector3(20, 2, 0) - camera.position) < 0.01f);
    }

    [Theory]
    [InlineData(0, "Car0")]
    [InlineData(1, "Car1")]
    [InlineData(2, "Car2")]
    [InlineData(-2, "Car4")]
    [InlineData(3, null)]
    public void Camera_ChoosesItsCarBySelectedCar(int selected, string car)
    {
        // SelectedCar -1 chose Car3 above and -2 chooses Car4. A value of 3 leaves the camera with
        // no target, still at (0,5,-60).
        Do("pref SelectedCar " + selected, "load HighWay01", "frames 1");
        SmoothFollow follow = Get<SmoothFollow>("Main Camera");
        Assert.Equal(car, follow.target ? follow.target.name : null);
        if (car == null)
            Assert.Equal(new Vector3(0, 5, -60), follow.transform.position);
    }

    [Fact]
    public void PoliceCar_FacesItsTarget()
    {
        Do("load HighWay01", "set Car0 Transform.position 10,0,0", "frames 1");
        Transform police = Host.Find("Police").transform;
        Assert.True(Vector3.Angle(police.rotation * Vector3.forward, Vector3.forward) < 0.01f);
        Do("set Car0 Transform.position 40,3,-30", "frames 1");
        // Both checks fit a police car at (10,0,-30). Car0 at (10,0,0) lies along +z from it, and
        // at (40,3,-30) the offset is (30,3,0).
        Assert.True(Vector3.Angle(police.rotation * Vector3.forward, new Vector3(30, 3, 0)) < 0.01f);
    }
}
