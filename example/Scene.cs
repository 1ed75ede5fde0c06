// The gameplay scene ("MainScene"): the objects that its scene file would hold, each named after
// the field that holds it, wired to GamePlay, TruckController and LevelManger.
using System.Numerics;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scene
{
    // Per level: L(oad), U(nload) or T(ransport), and the one track that the mission flags.
    const string types = "LLTULTUUTL";
    /// <summary>
    /// Index i is mission i+1: index 2 is T on track 2, and index 3 is U on track 1.
    /// </summary>
    const string tracks = "1221312331";

    public static GamePlay Load()
    {
        // This must come first, because LoadScene empties Host's objects and pending calls, so
        // everything built below belongs to the fresh scene. It also sets Host.loading, which is
        // cleared at the end.
        SceneManager.LoadScene("MainScene");
        // AddComponent runs no Awake or Start. Those wait for Host.Play's next frame, so every
        // field wired below is in place before GamePlay first runs.
        GamePlay game = Add<GamePlay>("GamePlay", true);
        game.gameObject.AddComponent<AudioSource>();
        // Public fields only. Each GameObject field gets its own empty object of that name, all
        // inactive except OnPlay_pnl. Text and Button fields get active objects.
        foreach (FieldInfo field in typeof(GamePlay).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(game, New(field.Name, field.Name == "OnPlay_pnl"));
            }
            else if (field.FieldType == typeof(Text))
            {
                field.SetValue(game, Add<Text>(field.Name, true));
            }
            else if (field.FieldType == typeof(Button))
            {
                field.SetValue(game, Add<Button>(field.Name, true));
            }
        }
        game.volumeBtn.gameObject.AddComponent<Image>();
        // Index 0 is the muted sprite and index 1 the sound-on one; the sound test reads these
        // names.
        game.volImg = new[] { new Sprite { name = "Mute" }, new Sprite { name = "Volume" } };
        game.tracks = new[] { new AudioClip { name = "Track1" }, new AudioClip { name = "Track2" }, new AudioClip { name = "Track3" } };
        game.PlayerCars = new[] { Vehicle("Truck"), Vehicle("UpgradedTruck") };
        game.PlayerCars[0].AddComponent<RCC_CarControllerV3>();
        game.PlayerCars[1].AddComponent<RCC_CarControllerV3>();
        game.playerCam = Add<RCC_Camera>("playerCam", true);
        game.bikeCam = Add<BikeCamera>("bikeCam", false);
        game.playerMiniMapTarget = Add<bl_MiniMap>("playerMiniMapTarget", true);

        TruckController truck = Add<TruckController>("TruckController", true);
        truck.ramp1 = New("ramp1", true);
        truck.ramp2 = New("ramp2", true);
        truck.ramp3 = New("ramp3", true);
        // Every GameObject[] field gets three inactive, frozen bodies. The array is assigned
        // before the name check in the same pass, so the three DropPoints arrays receive their
        // DropPoint components.
        foreach (FieldInfo field in typeof(TruckController).GetFields())
        {
            if (field.FieldType == typeof(GameObject[]))
            {
                field.SetValue(truck, Vehicles(field.Name, 3));
            }
            if (field.Name.EndsWith("DropPoints"))
            {
                foreach (GameObject dropPoint in (GameObject[])field.GetValue(truck))
                {
                    dropPoint.AddComponent<DropPoint>();
                }
            }
        }
        Add<LevelManger>("LevelManger", true);

        game._Missions = new GamePlay.Missions[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            string level = "Mission" + (i + 1) + ".";
            GamePlay.Missions mission = game._Missions[i] = new GamePlay.Missions();
            mission.missionType = types[i] == 'L' ? GamePlay.MissionType.Load : types[i] == 'U' ? GamePlay.MissionType.Unload : GamePlay.MissionType.Transport;
            mission.levelToActivate = New(level + "levelToActivate", false);
            if (types[i] != 'L')
            {
                // Where the ATVs are unloaded to, or the truck is driven to.
                mission.levelToActivate.AddComponent<DropPoint>();
            }
            mission.playerPosition = New(level + "playerPosition", true).transform;
            // Missions stand 100 apart along x. The yaw is i in radians, so index 2 stands at
            // (200, 0, 50) turned 2 rad.
            mission.playerPosition.position = new Vector3(100 * i, 0, 50);
            mission.playerPosition.rotation = Quaternion.CreateFromYawPitchRoll(i, 0, 0);
            mission.myTimer = 90;
            // Only Load missions carry ATVs of their own, two each. Unload missions use the
            // truck's ATV arrays instead.
            mission.ATVs = Vehicles(level + "ATVs", types[i] == 'L' ? 2 : 0);
            // Exactly one flag is set per mission, since every digit of tracks is 1, 2 or 3.
            mission.ramp1 = tracks[i] == '1';
            mission.ramp2 = tracks[i] == '2';
            mission.ramp3 = tracks[i] == '3';
        }
        // Host.Play plays no frame while a scene load is pending, and the host program would
        // otherwise rebuild the scene again.
        Host.loading = null;
        return game;
    }

    static GameObject New(string name, bool active)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        return gameObject;
    }

    static T Add<T>(string name, bool active) where T : Component, new()
    {
        return New(name, active).AddComponent<T>();
    }

    // An inactive, frozen body: a truck, an ATV, or a drop point of the truck.
    static GameObject Vehicle(string name)
    {
        GameObject vehicle = New(name, false);
        vehicle.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        vehicle.AddComponent<Collider>();
        return vehicle;
    }

    /// <summary>
    /// Names come out as "Mission1.ATVs[0]" or "firstTrackDropPoints[2]", which is the name the
    /// drop command matches.
    /// </summary>
    static GameObject[] Vehicles(string name, int count)
    {
        GameObject[] vehicles = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            vehicles[i] = Vehicle(name + "[" + i + "]");
        }
        return vehicles;
    }
}
