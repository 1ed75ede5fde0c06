// Stand-ins for the asset-store scripts that the game calls: the car controller (RCC_*), the bike
// camera and the minimap. They only keep what they are told; nothing drives, films or draws.
using UnityEngine;

public class RCC_Settings
{
    static RCC_Settings instance;
    public static RCC_Settings Instance => instance ??= new RCC_Settings();

    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;

    public void SetPlayerCar(GameObject player)
    {
        playerCar = player;
    }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
    public bool engineRunning;

    public void StartEngine()
    {
        engineRunning = true;
    }

    public void KillEngine()
    {
        engineRunning = false;
    }
}

public class BikeCamera : MonoBehaviour
{
    public Transform target;
}

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
