/*
 * Keeps the truck's three ramps and, per track, its parked ATVs, its ATVs to unload and its drop
 * points. RampControl shows only the current mission's ramp and, in a Load mission, only the drop
 * point at dropPointIndex on that track. It reads the mission from GamePlay.instance, so GamePlay
 * and its missions must be set up before it runs.
 */
using UnityEngine;

public class TruckController : MonoBehaviour
{
    public static TruckController ins;

    public GameObject ramp1;
    public GameObject ramp2;
    public GameObject ramp3;

    [Header("Parked ATVs")]
    public GameObject[] dumyATVsFirstRamp;
    public GameObject[] dumyATVsSecondRamp;
    public GameObject[] dumyATVs3rdRamp;

    [Header("ATVs to unload")]
    public GameObject[] ATVsFirstRamp;
    public GameObject[] ATVsSecondRamp;
    public GameObject[] ATVs3rdRamp;

    [Header("Drop points")]
    public GameObject[] firstTrackDropPoints;
    public GameObject[] secondTrackDropPoints;
    public GameObject[] thirdTrackDropPoints;
    public int dropPointIndex;

    private void Awake()
    {
        ins = this;
    }

    public void RampControl()
    {
        // levelNo is 1-based: level 1 reads _Missions[0].
        GamePlay.Missions mission = GamePlay.instance._Missions[GamePlay.instance.levelNo - 1];
        // The mission's track is the first ramp it flags, in GamePlay.ATVUnload's order.
        int track = mission.ramp1 ? 0 : mission.ramp2 ? 1 : 2;
        GameObject[] ramps = { ramp1, ramp2, ramp3 };
        GameObject[][] dropPoints = { firstTrackDropPoints, secondTrackDropPoints, thirdTrackDropPoints };
        for (int i = 0; i < ramps.Length; i++)
        {
            if (ramps[i] != null)
            {
                ramps[i].SetActive(i == track);
            }
            for (int j = 0; j < dropPoints[i].Length; j++)
            {
                // Level 2 (track index 1) with dropPointIndex 1 shows secondTrackDropPoints[1]
                // alone. Outside Load missions every drop point is hidden, and the drop points of
                // a missing ramp are still set.
                dropPoints[i][j].SetActive(GamePlay.instance.atvLoad && i == track && j == dropPointIndex);
            }
        }
    }
}
