// The scenes, built in code: the scripts of src/ on their objects, with what the scenes' inspector
// would set. All art is blank placeholder textures.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// HighWay01 and City01 share Race, so both names build the same layout.
    /// </summary>
    public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        ["MainMenu"] = Garage,
        ["Showroom"] = Showroom,
        ["HighWay01"] = Race,
        ["City01"] = Race,
    };

    private static GameObject Make(string name, GameObject parent = null, Vector3 position = default)
    {
        GameObject made = new GameObject(name);
        // A null parent leaves the object at the top level.
        made.transform.parent = parent ? parent.transform : null;
        made.transform.position = position;
        return made;
    }

    /// <summary>Missing art: a blank placeholder.</summary>
    private static Texture2D Art(string name)
    {
        // A new texture on each call. Its name is what GUI.Drawn and Show print in place of a
        // picture.
        return new Texture2D { name = name };
    }

    /// <summary>Adds a script with its art: each texture field, and each style's picture, named after the field.</summary>
    private static T Add<T>(GameObject target) where T : Component, new()
    {
        // Only single Texture2D fields are filled here. Arrays such as parking are not filled,
        // which is why Race fills that one by hand.
        T component = target.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(Texture2D))
                field.SetValue(component, Art(field.Name));
            if (field.FieldType == typeof(GUIStyle))
                ((GUIStyle)field.GetValue(component)).normal.background = Art(field.Name);
        }
        return component;
    }

    private static void Garage()
    {
        Lock_Unlock_Cars garage = Add<Lock_Unlock_Cars>(Make("Garage"));
        garage.cars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            garage.cars[i] = Make("Car" + i);
            // Only Car0 starts active; the other four cars are built inactive.
            garage.cars[i].SetActive(i == 0);
            Add<VehicleRotation>(garage.cars[i]);
        }
        // The slots that the labels read: car 1 -> 3, 2 -> 4, -1 -> 2, -2 -> 1, as in the showroom.
        garage.price = new[] { 0, 600, 500, 300, 400 };
    }

    private static void Showroom()
    {
        VehicleProperties room = Add<VehicleProperties>(Make("Showroom"));
        room.vehicle0 = Make("vehicle0");
        room.vehicle1 = Make("vehicle1");
        room.vehicle2 = Make("vehicle2");
        room.vehicle3 = Make("vehicle3");
        room.vehicle4 = Make("vehicle4");
    }

    private static void Race()
    {
        Make("centre");
        Make("Left");
        Make("Right");
        // The three paths have 12, 4 and 4 points, on circles of radius 40, 30 and 20.
        Add<DrawWayPointsGizmos>(Path("Way_Points_For_Opp_1", 12, 40));
        Add<DrawWayPointsGizmos1>(Path("Way_Points_For_Opp_2", 4, 30));
        Add<DrawWaypointGizmos_Script>(Path("Way_Points_For_Police", 4, 20));
        GameObject camera = Make("Main Camera", null, new Vector3(0, 5, -60));
        SmoothFollow follow = Add<SmoothFollow>(camera);
        // The position is in screen fractions: (0.5, 0.5) anchors this text at x 640 and y 360 on
        // the host's 1280 by 720 screen.
        GUIText text = Add<GUIText>(Make("text", null, new Vector3(0.5f, 0.5f, 0)));
        GUIText timeText = Add<GUIText>(Make("timeText", null, new Vector3(0.5f, 0.9f, 0)));
        // timeText starts inactive, so Live and ShowScreen skip it until it is activated.
        timeText.gameObject.SetActive(false);

        // Car0..Car4 stand for SelectedCar 0, 1, 2, -1 and -2.
        int[] selectedAs = { 0, 1, 2, -1, -2 };
        Transform[] cars = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject car = Make("Car" + i, null, new Vector3(0, 0, -40));
            // With no pref set, GetInt gives 0 and Car0 is active. A value outside 0, 1, 2, -1 and
            // -2, such as 3, leaves all five cars inactive.
            car.SetActive(selectedAs[i] == PlayerPrefs.GetInt("SelectedCar"));
            car.AddComponent<Rigidbody>();
            car.AddComponent<Animation>();
            Racing_Car_01 drive = Add<Racing_Car_01>(car);
            drive.Body = car;
            drive.health = 100;
            drive.mainCamera = camera;
            drive.text = text;
            drive.timeText = timeText;
            Wheels(drive, car);
            drive.WheelFL_2 = Make("WheelFL_2", car).transform;
            drive.WheelFR_2 = Make("WheelFR_2", car).transform;
            drive.WheelRL_2 = Make("WheelRL_2", car).transform;
            drive.WheelRR_2 = Make("WheelRR_2", car).transform;
            drive.leftindicator = Lamp("leftindicator", car);
            drive.rightindicator = Lamp("rightindicator", car);
            drive.indiL = Make("indiL", car).AddComponent<Light>();
            drive.indiR = Make("indiR", car).AddComponent<Light>();
            // Both indicator lights start switched off.
            drive.indiL.enabled = drive.indiR.enabled = false;
            drive.CarSound = Make("CarSound", car).AddComponent<AudioSource>();
            drive.CarCollideSound = Make("CarCollideSound", car).AddComponent<AudioSource>();
            drive.parking = new[] { Art("parking0"), Art("parking1"), Art("parking2"), Art("parking3"), Art("parking4") };
            cars[i] = car.transform;
        }
        // The camera gets all five cars, whichever of them is active.
        follow.car0o = cars[0];
        follow.car1o = cars[1];
        follow.car2o = cars[2];
        follow.car3o = cars[3];
        follow.car4o = cars[4];

        Opponent(Add<CarPlay_01>(Make("Opp1", null, new Vector3(0, 0, 30))));
        Opponent(Add<CarPlay_02>(Make("Opp2", null, new Vector3(-30, 0, 0))));

        GameObject police = Make("Police", null, new Vector3(10, 0, -30));
        // SelectedCar -1 gives index 3, so the police target Car3. A value not in selectedAs gives
        // -1 and a null target.
        int selected = Array.IndexOf(selectedAs, PlayerPrefs.GetInt("SelectedCar"));
        Add<PoliceCar>(police).Target00 = selected < 0 ? null : cars[selected];
        // The police object carries its own leftindicator and rightindicator under the same names
        // as each car's.
        LightsController lights = Add<LightsController>(police);
        lights.leftindicator = Lamp("leftindicator", police);
        lights.rightindicator = Lamp("rightindicator", police);

        Add<CoinAct>(Make("HUD"));
        // These bare objects all sit at the origin. Each has a Collider, which Engine.Collide and
        // Engine.Trigger pass on as the other collider.
        foreach (string name in new[] { "stay1", "B1", "Concrete_Barrier_029", "1", "2", "3", "BL1", "GameObject", "finishLine", "ring", "Mesh" })
            Make(name).AddComponent<Collider>();
    }

    /// <summary>A path root with children point1..pointN round a loop.</summary>
    private static GameObject Path(string name, int points, float radius)
    {
        GameObject root = Make(name);
        for (int i = 1; i <= points; i++)
        {
            // With 4 points and radius 20, point1 lies at (20, 0, 0) and point4, at a full turn,
            // at (0, 0, 20). Going round runs from +x back to +z.
            double angle = 2 * Math.PI * i / points;
            Make("point" + i, root, new Vector3((float)(radius * Math.Sin(angle)), 0, (float)(radius * Math.Cos(angle))));
        }
        return root;
    }

    /// <summary>Four grounded wheels, under the field names that every car script uses.</summary>
    private static void Wheels(dynamic script, GameObject car)
    {
        // The script is dynamic, so these field names are checked only when each assignment runs;
        // any script passed in needs all four.
        script.WheelFL = Wheel(car, "WheelFL");
        script.WheelFR = Wheel(car, "WheelFR");
        script.WheelRL = Wheel(car, "WheelRL");
        script.WheelRR = Wheel(car, "WheelRR");
    }

    private static WheelCollider Wheel(GameObject car, string name)
    {
        WheelCollider wheel = Make(name, car).AddComponent<WheelCollider>();
        // Set true, so every wheel built here starts grounded.
        wheel.isGrounded = true;
        return wheel;
    }

    private static GameObject Lamp(string name, GameObject car)
    {
        GameObject lamp = Make(name, car);
        // Both Racing_Car_01 and LightsController get lamp objects built this way, each with a
        // Renderer.
        lamp.AddComponent<Renderer>();
        return lamp;
    }

    /// <summary>The parts that both opponent cars have under the same names.</summary>
    private static void Opponent(dynamic car)
    {
        // Each opponent gets a rigidbody, an audio source, four wheels and four tire meshes, all
        // under its own object.
        GameObject body = car.gameObject;
        body.AddComponent<Rigidbody>();
        body.AddComponent<AudioSource>();
        Wheels(car, body);
        car.TireFrontLeftMesh = Make("TireFrontLeftMesh", body).transform;
        car.TireFrontRightMesh = Make("TireFrontRightMesh", body).transform;
        car.TireRareLeftMesh = Make("TireRareLeftMesh", body).transform;
        car.TireRareRightMesh = Make("TireRareRightMesh", body).transform;
    }
}
