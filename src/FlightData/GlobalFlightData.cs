using UnityEngine;

//  ===================================================================
//  Flight data shared by every system of the aircraft, the flight profile among them.

public class GlobalFlightData : MonoBehaviour
{
    public static GlobalFlightData Instance;
    public FlightplanProfile _flightplanProfile = new FlightplanProfile();

    void Awake() {
        Instance = this; }
}
