/*
 * Takes each processed FMC entry announced through FMCInputProcessor.OnDataProcessComplete and
 * dispatches on its channel. Most entries are written at once to the line's screen reader, to the
 * selected FMC database through FMCDataRelay, and for some channels to the flight plan profile in
 * GlobalFlightData. Entries that name airports are not written directly: they are packed into an
 * FMCQueryRequest and sent to AirportsDB.VerifyData. The outcome returns through
 * AirportsDB.OnFMCQuerySuccess into OnFMCDataInputQuerySuccess, which finishes the alternate
 * company-route write or erases the departure runway. Most direct writes read the raw keypad text
 * from FMCScreenRenderer rather than the processed fragments, so they rely on the keypad still
 * holding the entry when the event fires.
 */
using UnityEngine;
using System.Linq;
using System.Text.RegularExpressions;

//  ..............................................................................................
//  Basically:
//  1. Verify the input coming in from the FMC input processor (validation)
//  2. Write down inputted data in their suitable ways, according to their processed input data

//  This class, is both an input and output medium.
public class FMCDataWriter : MonoBehaviour, IFMCQuerier
{
    /// <summary>
    /// Subscribing here and unsubscribing in OnDestroy ties both static events to this component's
    /// lifetime. Without the removal, a destroyed writer would still be invoked by later entries
    /// and query results.
    /// </summary>
    protected void Start()
    {
        //  For writing to the FMC reader, after validation is complete.
        FMCInputProcessor.OnDataProcessComplete += WriteDataToFlight;
        //  For adding data credentials after the request is authorized.
        AirportsDB.OnFMCQuerySuccess += OnFMCDataInputQuerySuccess;
    }

	void OnDestroy()
	{
        //  For writing to the FMC reader, after validation is complete.
        FMCInputProcessor.OnDataProcessComplete -= WriteDataToFlight;
        //  For adding data credentials after the request is authorized.
        AirportsDB.OnFMCQuerySuccess -= OnFMCDataInputQuerySuccess;
    }

    /// <summary>
    /// Every processed entry reaches this method, whatever its channel; a channel with no case
    /// falls through the switch and nothing is written. Most direct cases follow one pattern: take
    /// the keypad text, show it on the reader that raised the entry with SetSubTextAndClear, and
    /// push it with PushStringDataForced under the same channel, so the screen and the stored value
    /// match.
    /// </summary>
    protected virtual void WriteDataToFlight(FMCProcessedInformation _input)
    {
        FMCLRButton.FmcFunc _channel = _input.GetFMCChannel();
        // Used as requester only by the alternate-airport query; the DEP/ARR case names the flight
        // plan directly, and the ALTN/CO RTE case names this writer.
        IFMCQuerier requester = FMCFlightplan.instance;    //  the common requester is the flightplan, unless overriden.

        switch (_channel) {
            //  ....................................................
            //  Set DEP/ARR IATA
            case FMCLRButton.FmcFunc.Set_Departure_Arrival: 
                // The strings from every fragment of the Airport-typed group are gathered, so all
                // entered airports go out in a single verification request.
                string[] queries = _input.GetGroupByDataType(
                    FMCInputProcessor.FMCDataType.Airport).GetAllStringsFromAllFragments();

                FMCQueryRequest request = new FMCQueryRequest(FMCFlightplan.instance,
                    FMCQuerySettings.GetAirportsInputSettings(), queries);

                // Nothing is displayed or stored here. A successful input-mode result for this
                // channel comes back through OnFMCDataInputQuerySuccess, which erases the saved
                // departure runway.
                AirportsDB.Instance.VerifyData(request);

                Debug.Log($"Verification request sent for DEP/ARR airports...");
                break;

            //  ....................................................
            //  Set Cost Index
            case FMCLRButton.FmcFunc.Set_CostIndex:
                // The first Int fragment is parsed and turned back into text, which drops leading
                // zeros: "045" is parsed to 45, then stored and shown as "45". A non-numeric
                // fragment makes int.Parse throw before anything is stored.
                int costIndex = int.Parse(_input.GetGroupByDataType(
                    FMCInputProcessor.FMCDataType.Int).processedInputs[0]._inputString);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringData(FMCLRButton.FmcFunc.Set_CostIndex, costIndex.ToString());
                _input.GetFMCReader().SetSubTextAndClear(costIndex.ToString());
                Debug.Log("CI set to :" + costIndex.ToString());
                break;

            //  ....................................................
            //  Set Flight Number
            case FMCLRButton.FmcFunc.Set_FlightNumber:
                // The flight number is taken exactly as typed, with no parsing, and goes both to
                // the flight plan profile and to the database.
                string flightNumber = FMCScreenRenderer.Instance.GetKeypadText();
                GlobalFlightData.Instance._flightplanProfile._flightNumber = flightNumber;
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_FlightNumber, flightNumber);
                _input.GetFMCReader().SetSubTextAndClear(flightNumber);
                Debug.Log("FLT NBR SET TO: " + flightNumber);
                break;

            //  ....................................................
            //  Set Cruise ALT
            case FMCLRButton.FmcFunc.Set_CRZ_Alt:
                // The entry is a flight level in hundreds of feet, so "350" becomes 35000 feet;
                // dividing by 100 again gives the "FL350" shown on the line.
                int crzAltitudeFeet = int.Parse(_input.GetImmediateString()) * 100;
                _input.GetFMCReader().SetSubTextAndClear("FL" + (crzAltitudeFeet / 100).ToString());
                // SetCruiseFL runs before GetCruiseTemp below, so the temperature is read after
                // the new level has been stored.
                GlobalFlightData.Instance._flightplanProfile.SetCruiseFL(crzAltitudeFeet);

                //  two versions of cruise temperature (one as calculated by ISA, one input by user)

                //  ...firstly, the ISA one
                string dispTemperatureIsa = "FL" + (crzAltitudeFeet / 100);   //  this string is the format no matter what
                    //  transform the temperature
                int tempAbsVal = Mathf.Abs(GlobalFlightData.Instance._flightplanProfile.GetCruiseTemp());
                string realTemperature = tempAbsVal.ToString();
                // The magnitude is padded to two digits, so 5 gives "FL350/05" and -54 gives
                // "FL350/54". The sign is dropped here and added back below only for high levels.
                dispTemperatureIsa += "/" + ((realTemperature.Length < 2) ? "0" + realTemperature : realTemperature);
                // The test is strictly above 24000 feet, so FL240 itself gets no minus. For a
                // three-digit level, "FL350/" is six characters long, so inserting at index 6 puts
                // the minus right after the slash: "FL350/54" becomes "FL350/-54".
                if (crzAltitudeFeet > 24000)
                {
                    dispTemperatureIsa = dispTemperatureIsa.Insert(6, "-");
                }
                Debug.Log("Update CRZ/TEMP = " + dispTemperatureIsa);
                // The derived text is pushed under the cruise-temperature channel, not this one,
                // so that line shows the new level with its ISA temperature. In this case the
                // altitude itself goes only to the flight plan profile.
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_Cruise_Temp, dispTemperatureIsa);

                break;

            case FMCLRButton.FmcFunc.Set_Cruise_Temp:
                WriteToCruiseFlightlevelAndTemperature(_input);
                break;

            case FMCLRButton.FmcFunc.Set_GroundTemp:
                WriteToGroundTemperature(_input);
                break;

            case FMCLRButton.FmcFunc.Set_TROPO:
                // The raw keypad text is shown and stored, while its parsed integer goes to the
                // profile. int.Parse throws on non-numeric text before the reader or database is
                // touched.
                string TROPO_string = FMCScreenRenderer.Instance.GetKeypadText();
                int TROPO_alt = int.Parse(TROPO_string);
                _input.GetFMCReader().SetSubTextAndClear(TROPO_string);

                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_TROPO, TROPO_string);
                GlobalFlightData.Instance._flightplanProfile.SetTropoAltitude(TROPO_alt);
                Debug.Log("TROPO SET TO: " + TROPO_string);
                break;

            case FMCLRButton.FmcFunc.Set_CoRoute:
                WriteToCORoute(_input);
                break;

            case FMCLRButton.FmcFunc.Set_AlternateAirport:
                string alternateAirport = FMCScreenRenderer.Instance.GetKeypadText();

                FMCQuerySettings.QueryType queryType = FMCQuerySettings.QueryType.Airport;
                FMCQuerySettings.QueryMode queryMode = FMCQuerySettings.QueryMode.Input;
                // The query carries this line's channel in Input mode, the two values
                // OnFMCDataInputQuerySuccess switches on.
                FMCQuerySettings querySettings = new FMCQuerySettings(_channel, queryMode, queryType);

                FMCQueryRequest verifyAlternate = new FMCQueryRequest(requester,
                    querySettings, new string[] { alternateAirport });
                AirportsDB.Instance.VerifyData(verifyAlternate);

                break;

            //  ....................................................
            //  Set Alternative CO ROUTE
            case FMCLRButton.FmcFunc.Set_ALTN_CORTE:
                //  sorry about the weird funky way of doing this
                //  regex for: 4-character uppercase-only string (empty whitespace separator)
                string temp_reg = @"[A-Z]{4}";

                /*
                     Getting the whole thing raw as string and storing to regex
                   is STUPID of me, and comes at a serious performance cost! 
                   Seriously, why not just create a custom input processor which extracts
                   the character and lets regex to its work

                   insertedKeypad contains the entire input box
                   
                */
                string insertedKeypad = _input.fmcProcessedInputGroups[0].processedInputs[0]
                    ._ProcessedFragment.insertedKeypad;
                //  Inserted test ----/- preview: ABCDABCDEFGH
                Debug.Log($"ALTN/CO RTE raw: " + insertedKeypad);

                // Regex.Matches finds non-overlapping four-letter uppercase runs from left to
                // right. A typed "BBBBAAAABBBB" yields "BBBB", "AAAA" and "BBBB", and the indexing
                // below needs at least three such runs.
                MatchCollection matches = Regex.Matches(insertedKeypad, temp_reg);
                
                string aptALTN = matches[0].Value;
                Debug.Log($@"ALTN/CO RTE matches: {matches.Count} Airport 1 as: ""{aptALTN}""");
                Debug.Log($@"ALTN/CO RTE matches: {matches.Count} Airport 2 as: ""{matches[1].Value}""");
                Debug.Log($@"ALTN/CO RTE matches: {matches.Count} Airport 3 as: ""{matches[2].Value}""");

                //  terrible way to do it......
                
                string[] sortedAirportStrings = new string[3];
                // The match order is kept. WriteToAlternateCORTE reads index 2 as the alternate,
                // index 1 as the destination, and requires index 0 to equal index 2.
                for (int i = 0; i < sortedAirportStrings.Length; i++)
                {
                    sortedAirportStrings[i] = matches[i].Value;
                }


                foreach(string s in sortedAirportStrings)
                {
                    Debug.Log($"Sorted CO RTE airport string: " + s);
                }


                //  regex for: 8-character uppercase filter qRouteId (empty whitespace separator)
                temp_reg = @"[A-Z]{8}";
                // The eight-letter pattern takes the first run of eight capitals, which for
                // "BBBBAAAABBBB" is "BBBBAAAA". It is only logged and is not part of the request.
                matches = Regex.Matches(insertedKeypad, temp_reg);
                string routeID = matches[0].Value;
                                

                Debug.Log($@"ALTN/CO RTE matches: {matches.Count} ID(s) as: ""{routeID}""");

                FMCQuerySettings querySettings2 = new FMCQuerySettings(_input.GetFMCChannel(),
                    FMCQuerySettings.QueryMode.Input, FMCQuerySettings.QueryType.Airport);

                // This writer is the requester, and the three airport strings become the queried
                // strings that WriteToAlternateCORTE later reads back from the result.
                FMCQueryRequest request2 = new FMCQueryRequest(this, querySettings2,
                    sortedAirportStrings);

                //  Finally: send.
                AirportsDB.Instance.VerifyData(request2);
                break;

            case FMCLRButton.FmcFunc.Set_Block_Fuel:
                // float.Parse throws on non-numeric text, which ends the case before the reader or
                // database changes. What is stored is the raw text, not the parsed number.
                string BLK = FMCScreenRenderer.Instance.GetKeypadText();
                float blockFuel = float.Parse(BLK);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_Block_Fuel, BLK);
                _input.GetFMCReader().SetSubTextAndClear(BLK);
                Debug.Log("BLK SET TO: " + BLK);
                break;

            case FMCLRButton.FmcFunc.Set_ZFW_ZFWCG:
                // ZFW/ZFWCG is stored exactly as typed, with no parsing or format check in this
                // method.
                string ZFWCG_string = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(ZFWCG_string);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_ZFW_ZFWCG, ZFWCG_string);
                Debug.Log("ZFWCG SET TO: " + ZFWCG_string);
                break;

            case FMCLRButton.FmcFunc.Set_Taxi_Fuel:
                string TaxiFuel = FMCScreenRenderer.Instance.GetKeypadText();
                // As with block fuel, the parse only decides whether the case throws; the typed
                // text is what is displayed and stored.
                float fuel = float.Parse(TaxiFuel);
                _input.GetFMCReader().SetSubTextAndClear(TaxiFuel);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_Taxi_Fuel, TaxiFuel);
                Debug.Log("TXFUEL SET TO: " + TaxiFuel);
                break;

            // This case and the following ones through Set_TRIP_WIND store the keypad text without
            // parsing it.
            case FMCLRButton.FmcFunc.Set_ALTN_Time:
                string ALTNTIME = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(ALTNTIME);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_ALTN_Time, ALTNTIME);
                Debug.Log("ALTTIME SET TO: " + ALTNTIME);
                break;

            case FMCLRButton.FmcFunc.Set_FINAL_Time:
                string FINALTIME = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(FINALTIME);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_FINAL_Time, FINALTIME);
                Debug.Log("FINALTIME SET TO: " + FINALTIME);
                break;

            case FMCLRButton.FmcFunc.Set_MIN_DEST_FOB:
                string FOBVal = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(FOBVal);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_MIN_DEST_FOB, FOBVal);
                Debug.Log("MINDESTFOB SET TO: " + FOBVal);
                break;

            case FMCLRButton.FmcFunc.Set_TRIP_WIND:
                string TripWind = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(TripWind);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_TRIP_WIND, TripWind);
                Debug.Log("TRIPWIND SET TO: " + TripWind);
                break;

            case FMCLRButton.FmcFunc.Set_V1:
                string V1 = FMCScreenRenderer.Instance.GetKeypadText();
                // V1, VR and V2 each go through int.Parse, which throws on non-numeric text before
                // anything is written. The raw text is then stored, so "0140" stays "0140".
                int V1value = int.Parse(V1);
                _input.GetFMCReader().SetSubTextAndClear(V1);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_V1, V1);
                Debug.Log("V1 SET TO: " + V1);
                break;

            case FMCLRButton.FmcFunc.Set_Vr:
                string RotationSpd = FMCScreenRenderer.Instance.GetKeypadText();
                int Rotationspeed = int.Parse(RotationSpd);
                _input.GetFMCReader().SetSubTextAndClear(RotationSpd);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_Vr, RotationSpd);
                Debug.Log("VR SET TO: " + RotationSpd);
                break;

            case FMCLRButton.FmcFunc.Set_V2:
                string V2Spd = FMCScreenRenderer.Instance.GetKeypadText();
                int _V2Spd = int.Parse(V2Spd);
                _input.GetFMCReader().SetSubTextAndClear(V2Spd);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_V2, V2Spd);
                Debug.Log("V2 SET TO: " + V2Spd);
                break;

            case FMCLRButton.FmcFunc.Set_TransitionAltitude:
                string TransitionAlt = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(TransitionAlt);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_TransitionAltitude, TransitionAlt);
                Debug.Log("TA SET TO: " + TransitionAlt);
                break;

            case FMCLRButton.FmcFunc.Set_Flaps_THS:
                string FlapsSetting = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(FlapsSetting);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_Flaps_THS, FlapsSetting);
                Debug.Log("FLAPSTHS SET TO: " + FlapsSetting);
                break;

            case FMCLRButton.FmcFunc.Set_FlexTemp:
                string FlexTemp = FMCScreenRenderer.Instance.GetKeypadText();
                // The flex temperature follows the same parse-then-store-raw pattern as the
                // speeds.
                int FlexTempInt = int.Parse(FlexTemp);
                _input.GetFMCReader().SetSubTextAndClear(FlexTemp);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_FlexTemp, FlexTemp);
                Debug.Log("FLXTEMP SET TO: " + FlexTemp);
                break;

            case FMCLRButton.FmcFunc.Set_EngineOutACC:
                string EngineOutAcc = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(EngineOutAcc);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_EngineOutACC, EngineOutAcc);
                Debug.Log("ENGOUTACC SET TO: " + EngineOutAcc);
                break;

            case FMCLRButton.FmcFunc.Set_Runway:
                // The runway is not written here; WriteToDepartureRunway sends it for verification
                // against the departure airport.
                WriteToDepartureRunway(_input);
                break;

            case FMCLRButton.FmcFunc.Set_DEP_SID:
                // The SID and SID transition are stored as typed, without any check against the
                // departure airport or runway in this class.
                string SID = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(SID);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_DEP_SID, SID);
                Debug.Log("DEP_RWY SET TO: " + SID);
                break;

            case FMCLRButton.FmcFunc.Set_DEP_SID_TRANS:
                string SidTransition = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(SidTransition);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_DEP_SID_TRANS, SidTransition);
                Debug.Log("SID_TRANS SET TO: " + SidTransition);
                break;


            case FMCLRButton.FmcFunc.Set_Trip_Time:
                string TripTimeValue = FMCScreenRenderer.Instance.GetKeypadText();
                _input.GetFMCReader().SetSubTextAndClear(TripTimeValue);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_Trip_Time, TripTimeValue);
                Debug.Log("TRIPTIME SET TO: " + TripTimeValue);
                break;
        }
    }


    /// <summary>
    /// A null input is the erase request: the stored CO ROUTE is removed and nothing else happens.
    /// Otherwise the first two strings of the first group must equal the flight plan's departure
    /// and arrival ICAO codes, in that order. With "AAAA" and "CCCC" both matching, the route ID
    /// becomes "AAAACCCC".
    /// </summary>
    protected virtual void WriteToCORoute(FMCProcessedInformation _input)
    {
        if(_input == null) {
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(FMCLRButton.FmcFunc.Set_CoRoute);
            return; }

        string[] allQStrings = _input.fmcProcessedInputGroups[0].GetAllStringsFromAllFragments();
        string dep = FMCFlightplan.instance.GetDepartureAirportICAO();
        string arr = FMCFlightplan.instance.GetArrivalAirportICAO();

        // Both comparisons use ordinal string equality, so case and any extra characters must
        // match exactly.
        bool dep_match = dep == allQStrings[0];
        bool arr_match = arr == allQStrings[1];
        bool matchingRoute = dep_match && arr_match;

        if (matchingRoute)
        {
            Debug.Log($"FMC: VALID CO ROUTE!");

            //  after verification data, we create a CO ROUTE ID to use as the operated key
            string CO_RTE_Id = allQStrings[0] + allQStrings[1];
            //  ...then log, finally.
            Debug.Log($"Set Co-Route ID to: " + CO_RTE_Id + ".");
            Debug.Log($"CO_RTE SET TO: " + CO_RTE_Id);
            GlobalFlightData.Instance._flightplanProfile.SetCoRouteID(CO_RTE_Id,
                allQStrings[0], allQStrings[1]);
            _input.GetFMCReader().SetSubTextAndClear(CO_RTE_Id);
            // The database receives the ID read back from the profile after SetCoRouteID, not the
            // local string, so the stored value is whatever the profile kept.
            FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_CoRoute,
                GlobalFlightData.Instance._flightplanProfile.GetCoRouteID());
        }
        else
        {

            // On a mismatch nothing is stored or shown on the line; only the screen error is
            // raised.
            FMCScreenRenderer.Instance.ThrowFMCError($"INVALID CO ROUTE.");
            Debug.LogError($"FMC: **INVALID CO ROUTE INSERTED**");

        }
    }

    /// <summary>
    /// Runs only for a successful input-mode result on the ALTN/CO RTE channel, with the queried
    /// strings from the request built in WriteDataToFlight. With arrival "AAAA" and strings "BBBB",
    /// "AAAA", "BBBB", both checks pass, the ID is "AAAABBBB", and the line shows "BBBB/AAAABBBB".
    /// </summary>
    private void WriteToAlternateCORTE(FMCQueryResult result)
    {
        string[] all_qStrings = result._requestForThisResult.queriedStrings;
        //  0 (-1): Entire ID. 1 (0): DEP. 2 (1): ARR.
        string altCoId = all_qStrings[1] + all_qStrings[2];
        bool altn_mismatch = (all_qStrings[0] != all_qStrings[2]);

        string destination = GlobalFlightData.Instance._flightplanProfile.GetArrivalAirport();
        bool dest_mismatch = (all_qStrings[1] != destination);

        bool mismatch = altn_mismatch || dest_mismatch;

        if(mismatch)
        {
            // On either mismatch the profile, the line and the database all stay unchanged.
            FMCScreenRenderer.Instance.ThrowFMCError("DEST/ALTN MISMATCH.");
            return;
        }

        GlobalFlightData.Instance._flightplanProfile.SetAltCoRouteID(altCoId, all_qStrings[1], all_qStrings[2]);

        // The reader is looked up by channel because this runs from a query result, which does not
        // carry the reader that raised the entry.
        FMCScreenRenderer.Instance.GetButtonUIReader(FMCLRButton.FmcFunc.Set_ALTN_CORTE).SetSubTextAndClear(
            all_qStrings[2] + '/' + altCoId);
        // The stored text is exactly the text displayed on the line.
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_ALTN_CORTE, 
            all_qStrings[2] + '/' + altCoId);

        Debug.Log($"Applied ALT CO RTE. DEP: " + all_qStrings[1] + " ARR: " + all_qStrings[2] +
            ", ID: " + altCoId);
    }

    /// <summary>
    /// A null input erases the stored runway; OnFMCDataInputQuerySuccess uses this to clear it
    /// after a new DEP/ARR is accepted. Otherwise the typed runway is sent to AirportsDB with the
    /// departure airport attached as support string and type, so the runway is checked against that
    /// airport.
    /// </summary>
    protected virtual void WriteToDepartureRunway(FMCProcessedInformation _input)
    {
        if(_input == null) {
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(FMCLRButton.FmcFunc.Set_Runway);
            return; }

        IFMCQuerier requester = FMCFlightplan.instance;
        string runway = FMCScreenRenderer.Instance.GetKeypadText();
        string dep = GlobalFlightData.Instance._flightplanProfile._departureAirport;

        // Without a departure airport no query is sent; only the screen error is shown.
        if (dep != "")
        {
            Debug.Log($"verification request sent for departure runway: " + runway + " from current" +
                $" departure airport: " + dep);

            FMCQueryRequest request_RWY = new FMCQueryRequest(requester,
               FMCQuerySettings.GetDepRunwayInputSettings(FMCLRButton.FmcFunc.Set_Runway), new string[] { runway });
            request_RWY.supportString = dep;
            request_RWY.supportDataType = FMCInputProcessor.FMCDataType.Airport;

            AirportsDB.Instance.VerifyData(request_RWY);
        }
        else
        {
            FMCScreenRenderer.Instance.ThrowFMCError($"DEPARTURE AIRPORT NOT SET.");
        }

    }

    /// <summary>
    /// Reads the whole entry box and pulls the level and temperature out with two patterns. For
    /// "FL350/54", reg_FL gives "FL350", 35000 feet and the log text "35,000"; reg_Temp gives
    /// "/54", parsed as 54. Both patterns need a match, since index 0 is read directly.
    /// </summary>
    protected virtual void WriteToCruiseFlightlevelAndTemperature(FMCProcessedInformation _input)
    {
        string insertedKeypad = _input.fmcProcessedInputGroups[0].processedInputs[0]._ProcessedFragment.insertedKeypad;
        string reg_FL = @"FL[0-9]{3}";
        string FL = "FL---";
        string reg_Temp = @"/-?[0-9]{2}";
        string Temp = "/00";

        //  get flight level/cruise temperature in separated ways
        FL = Regex.Matches(insertedKeypad, reg_FL)[0].Value;
        int hundredsFtValue = int.Parse(FL.Substring(2)) * 100;
        string hundredsFtString = hundredsFtValue.ToString();
        hundredsFtString = hundredsFtString.Insert(2, ",");
        Temp = Regex.Matches(insertedKeypad, reg_Temp)[0].Value;
        int temp = int.Parse(Temp.Substring(1));
        string keypadString = FMCScreenRenderer.Instance.GetKeypadText();

        //  Error check. If the C/T is given at FL240 or higher, remove the minus if there is one
        if (hundredsFtValue > 24000)
        {
            // Above 24000 feet, a nonzero temperature without a minus is made negative and a minus
            // is inserted at index 6 of the keypad text: "FL350/54" gives temp -54 and
            // "FL350/-54". A zero temperature is left as "/00".
            if (!Temp.Contains('-') && temp != 0)
            {
                temp *= -1;
                keypadString = keypadString.Insert(6, "-");
            }
        } else
        {
            //  ...if lower than FL240, C/T does not need a minus sign.
            if (Temp.Contains('-'))
            {
                // At FL240 and below, every minus is removed from the keypad text that is shown
                // and stored.
                keypadString = keypadString.Replace("-", "");
            }
        }

        //  Store the values as integers.
        GlobalFlightData.Instance._flightplanProfile.SetCruiseFL(hundredsFtValue);
        // The level reaches the CRZ ALT line through the profile's formatted value, while the
        // cruise-temperature line gets the adjusted keypad text.
        GlobalFlightData.Instance._flightplanProfile.SetCruiseTemp(temp);

        //  Finally, update up the rest.
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_CRZ_Alt,
            GlobalFlightData.Instance._flightplanProfile.GetCruiseFLFormatted());

        //  ...as for debug logs:
        Debug.Log($"Cruise flight level set as: " + hundredsFtString + "ft.");
        Debug.Log($"Cruise temperature set as {temp}.");

        _input.GetFMCReader().SetSubTextAndClear(keypadString);
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_Cruise_Temp, keypadString);

        // This check comes after every value has been stored, so an entry above 51000 feet is kept
        // and only a screen message is raised.
        if(hundredsFtValue > 51000) { FMCScreenRenderer.Instance.ThrowFMCError("TO THE MOON, CAPT?"); }
    }

    protected virtual void WriteToGroundTemperature(FMCProcessedInformation _input)
    {
        // Guards against a call for another channel, which would otherwise overwrite the ground
        // temperature with that entry's keypad text.
        if(_input.GetFMCChannel() != FMCLRButton.FmcFunc.Set_GroundTemp) {
            Debug.LogError("Attempting to set ground temperature with an incorrect processed input info parameter.");
            return; }

        string result = FMCScreenRenderer.Instance.GetKeypadText();
        // Parsing and reprinting normalizes the text: "07" is shown and stored as "7", and "-07"
        // as "-7".
        int result_int = int.Parse(result);

        //  push data to relay
        _input.GetFMCReader().SetSubTextAndClear(result_int.ToString());
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FMCLRButton.FmcFunc.Set_GroundTemp, result_int.ToString());
        //  ...and to global data
        GlobalFlightData.Instance._flightplanProfile.SetGroundTemp(result_int);

        Debug.Log($"GND_T SET TO: " + result_int.ToString());
    }


    /// <summary>
    /// Receives every AirportsDB query result raised on this event, not only those this writer
    /// sent. Only Success results in Input mode are acted on, and only for the two channels below.
    /// </summary>
    public void OnFMCDataInputQuerySuccess(FMCQueryResult result)
    {
        if (result.result != FMCQueryResult.FMCQueryResultEnum.Success) { return; }

        //  meaning hey we just resolved a "request-validation" type response than other types.
        //  This is what DataWriter is actually gonna write down.
        if(result._requestForThisResult.settings.queryMode == FMCQuerySettings.QueryMode.Input)
        {
            switch (result._requestForThisResult.settings.channel)
            {
                case FMCLRButton.FmcFunc.Set_Departure_Arrival:
                    // A newly accepted DEP/ARR pair leaves the stored runway tied to the old
                    // departure airport, so it is erased through the null path.
                    WriteToDepartureRunway(null);
                    Debug.Log( "Cleared departure runway due to FROM/TO override.");
                    break;

                case FMCLRButton.FmcFunc.Set_ALTN_CORTE:
                    WriteToAlternateCORTE(result);
                    break;
            }
        }
    }

    public void OnNAVAIDQuerySuccessListener(FMCQueryResult result)
    {
    }
}
