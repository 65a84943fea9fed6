using UnityEngine;

//  ===================================================================
//  One of the twelve line select keys (LSK) beside the FMC screen.
//  A click hands its side over to the input processor, which works out the rest.

public class FMCLRButton : MonoBehaviour
{
    public enum FMCLRSide { L1, L2, L3, L4, L5, L6, R1, R2, R3, R4, R5, R6 }

    //  The data channel an LSK writes into, by the page it sits on. None: no channel.
    public enum FmcFunc
    {
        None,
        Set_Departure_Arrival, Set_CoRoute, Set_ALTN_CORTE, Set_FlightNumber, Set_AlternateAirport,
        Set_CostIndex, Set_Cruise_Temp, Set_CRZ_Alt, Set_TROPO, Set_GroundTemp,
        Set_Taxi_Fuel, Set_Trip_Time, Set_ALTN_Time, Set_FINAL_Time, Set_MIN_DEST_FOB,
        Set_ZFW_ZFWCG, Set_Block_Fuel, Set_TRIP_WIND,
        Set_V1, Set_Vr, Set_V2, Set_TransitionAltitude, Set_Flaps_THS, Set_FlexTemp, Set_EngineOutACC,
        Set_Runway, Set_DEP_SID, Set_DEP_SID_TRANS
    }

    [SerializeField] FMCLRSide buttonSide;

    public void OnClick()
    {
        FMCInputProcessor.ProcessInput(buttonSide);
    }
}
