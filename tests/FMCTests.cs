/*
 * Drives the FMC end to end through FMCHost. The constructor gives each test a freshly booted FMC,
 * and Dispose shuts it down. Each test feeds key lines through Press in order, then checks screen
 * lines, the FMC message and the flight profile. Line indexes the renderer's readers by the side's
 * enum value, so it relies on that list running from L1 to R6.
 */
using System;
using Xunit;
using Side = FMCLRButton.FMCLRSide;

//  Each test boots the FMC as example/ does, presses keys as a pilot would and reads the screen.
//  The FMC's singletons and events are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FMCTests : IDisposable
{
    public FMCTests() { FMCHost.Boot(); }
    public void Dispose() { FMCHost.Shutdown(); }

    static FMCScreenUIElement Line(Side side) { return FMCScreenRenderer.Instance.GetButtonUIReaders()[(int)side]; }
    static string Text(Side side) { return Line(side).subText; }
    static string Message() { return FMCScreenRenderer.Instance.fmcMessage; }
    static FlightplanProfile Profile() { return GlobalFlightData.Instance._flightplanProfile; }
    static void Press(params string[] keyLines) { Array.ForEach(keyLines, FMCHost.Press); }

    [Fact]
    public void BootResetsAndLoadsInitA()
    {
        Assert.Equal("INIT_A", FMCController.Instance.GetCurrentPage().pageName);
        // 36090 is the profile's default tropopause in feet.
        Assert.Equal(("36090", "cyan"), (Text(Side.R5), Line(Side.R5).color));
        Assert.Equal(("----/----", "amber"), (Text(Side.R1), Line(Side.R1).color));
        Assert.Equal("", Text(Side.R2));
    }

    [Fact]
    public void EntriesSurviveAPageChange()
    {
        Press("L3 AIB123");
        Assert.Equal(("AIB123", "cyan", ""), (Text(Side.L3), Line(Side.L3).color, FMCScreenRenderer.Instance.GetKeypadText()));
        Press("PAGE INIT_B", "R5 HD020", "PAGE INIT_A");
        Assert.Equal("AIB123", Text(Side.L3));
        Press("PAGE INIT_B");
        Assert.Equal("HD020", Text(Side.R5));
    }

    [Fact]
    public void PartMatchingNoTypeIsAFormatError()
    {
        // The trailing '/' leaves an empty part, so the whole entry is refused and L5 keeps 45.
        Press("L5 45", "L5 KJFK/");
        Assert.Equal(("FORMAT ERROR", "45"), (Message(), Text(Side.L5)));
    }

    [Fact]
    public void CruiseAltitudeSetsTheIsaTemperature()
    {
        Press("R4 350");
        Assert.Equal(("FL350", 35000), (Text(Side.R4), Profile()._cruiseAltitude));
        Press("PAGE INIT_A");
        // ISA at 35000 ft: 15 - 1.98 × 35 = -54.3, which rounds to -54.
        Assert.Equal("FL350/-54", Text(Side.L6));
        Press("R4 100", "PAGE INIT_A");
        // At 10000 ft: 15 - 19.8 = -4.8, which rounds to -5 and is shown as 05.
        Assert.Equal("FL100/05", Text(Side.L6));
        // R4 is entered again because only SetCruiseFL computes the temperature. With the
        // tropopause at 30000 ft, the altitude is capped there: 15 - 59.4 = -44.4, which rounds to
        // -44.
        Press("R5 30000", "R4 350", "PAGE INIT_A");
        Assert.Equal("FL350/-44", Text(Side.L6));
    }

    [Fact]
    public void CruiseTemperatureSignFollowsTheFlightLevel()
    {
        // The entered sign is replaced: 54 at FL350 is stored as -54, and -10 at FL200 becomes 10.
        Press("L6 FL350/54");
        Assert.Equal(("FL350/-54", -54), (Text(Side.L6), Profile().GetCruiseTemp()));
        Press("L6 FL200/-10");
        Assert.Equal("FL200/10", Text(Side.L6));
        Press("L6 FL520/-60");
        Assert.Equal("TO THE MOON, CAPT?", Message());
    }

    [Fact]
    public void FromToIsVerifiedAndErasesTheRunway()
    {
        Press("R1 KJFK/KZZZ");
        Assert.Equal(("NOT IN DATABASE", "----/----"), (Message(), Text(Side.R1)));
        Press("R1 KJFK/KLAX");
        Assert.Equal(("KJFK/KLAX", "KJFK", "KLAX"), (Text(Side.R1), Profile()._departureAirport, Profile().GetArrivalAirport()));
        // Changing the from/to erases the runway chosen for the old departure.
        Press("PAGE DEPARTURE", "L1 22R", "PAGE INIT_A", "R1 KSFO/KLAX", "PAGE DEPARTURE");
        Assert.Equal("---", Text(Side.L1));
    }

    [Fact]
    public void CompanyRouteMustMatchFromTo()
    {
        Press("R1 KJFK/KLAX", "L1 KJFK/KSFO");
        Assert.Equal("INVALID CO ROUTE.", Message());
        Press("L1 KJFK/KLAX");
        Assert.Equal("KJFKKLAX", Text(Side.L1));
    }

    [Fact]
    public void AlternateRouteMustStartAtTheDestination()
    {
        // The destination is KLAX, so an alternate route starting at KSFO is refused, while the
        // alternate airport stays set.
        Press("R1 KJFK/KLAX", "L4 KSFO", "L2 KSFO/KSFOKSFO");
        Assert.Equal(("KSFO", "DEST/ALTN MISMATCH."), (Text(Side.L4), Message()));
        Press("L2 KSFO/KLAXKSFO");
        Assert.Equal("KSFO/KLAXKSFO", Text(Side.L2));
    }

    [Fact]
    public void RunwayNeedsADepartureThatHasIt()
    {
        Press("PAGE DEPARTURE", "L1 22R");
        Assert.Equal("DEPARTURE AIRPORT NOT SET.", Message());
        // The runway is checked against the departure's runways, so 99X is refused and 22R is
        // accepted.
        Press("PAGE INIT_A", "R1 KJFK/KLAX", "PAGE DEPARTURE", "L1 99X");
        Assert.Equal("NOT IN DATABASE", Message());
        Press("L1 22R");
        Assert.Equal("22R", Text(Side.L1));
    }
}
