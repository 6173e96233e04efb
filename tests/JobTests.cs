/*
 * xUnit tests for converting race-library objects to website objects and back, and for the JSON of
 * release requests and responses. MakeRace, the static channels and the fixed web round supply
 * shared inputs. Conversions back go through a MemoryDatabase and an EventManager, and Assert.Same
 * checks that the results are the instances those stores hold, not new copies.
 */
using System;
using System.Linq;
using System.Text.Json;
using FPVWebsite;
using RaceLib;
using Xunit;

public class JobTests
{
    /// <summary>
    /// These channel instances are shared. RaceFromWebsite upserts these same objects, so
    /// Assert.Same can check that a converted pilot channel points at one of them.
    /// </summary>
    private static RaceLib.Channel[] channels = { new() { Band = Band.Fatshark, Number = 2 }, new() { Band = Band.Raceband, Number = 5 } };

    /// <summary>
    /// Sets SumPointsAfterRound but leaves TimePointsAfterRound unset, which AssertConvertedRound
    /// expects to become a PointSummary and a null TimeSummary.
    /// </summary>
    private static FPVWebsite.Round webRound = new FPVWebsite.Round { ID = Guid.NewGuid(), RoundNumber = 2, EventType = EventTypes.TimeTrial, RoundType = RaceLib.Round.RoundTypes.Final, SumPointsAfterRound = true, LapCountAfterRound = true };

    /// <summary>
    /// Builds race 3 in round 2 with one new pilot per shared channel. That gives two pilot
    /// channels, two valid detections and two laps numbered 1.
    /// </summary>
    private static RaceLib.Race MakeRace()
    {
        var race = new RaceLib.Race { Start = DateTime.Today, End = DateTime.Now, RaceNumber = 3, Valid = true, Round = new RaceLib.Round { RoundNumber = 2 } };
        foreach (var channel in channels)
        {
            var pilot = new Pilot();
            race.PilotChannels.Add(new() { Pilot = pilot, Channel = channel });
            race.Detections.Add(new() { Pilot = pilot, Valid = true });
            race.Laps.Add(new() { Number = 1 });
        }
        return race;
    }

    private static void AssertConvertedRound(RaceLib.Round round)
    {
        Assert.Equal((webRound.ID, 2, EventTypes.TimeTrial, RaceLib.Round.RoundTypes.Final, true, true, false), (round.ID, round.RoundNumber, round.EventType, round.RoundType, round.LapCountAfterRound, round.PointSummary != null, round.TimeSummary != null));
    }

    [Fact]
    public void ReleaseFileVersions()
    {
        // Only the installer name that carries a four-part version yields an entry, and readme.txt
        // adds nothing. A release with no installers gives an empty sequence.
        var release = new Release { Installers = new PlatformInstallers { Windows = new[] { "FPVTrackside-2.0.41.3.exe", "readme.txt" } } };
        Assert.Equal(new[] { new Version(2, 0, 41, 3) }, release.FileVersions);
        Assert.Empty(new Release().FileVersions);
    }

    [Fact]
    public void ReleaseRequestJson()
    {
        var json = JsonSerializer.Serialize(new ReleaseRequest(12));
        Assert.Contains("\"Name\":\"Releases\"", json);
        // Passing MachineName through JsonSerializer gives the expected text the same quoting and
        // escaping as the request.
        Assert.Contains("\"MachineName\":" + JsonSerializer.Serialize(Environment.MachineName), json);
        Assert.Contains("\"Pilots\":12", json);
    }

    [Fact]
    public void ReleaseResponseJson()
    {
        // The second item has only Notes and Disabled. The test expects it to deserialize anyway.
        var json = "{\"Items\":[{\"Version\":\"2.0.41.3\",\"Installers\":{\"Windows\":[\"Setup-2.0.41.3.exe\"]}},{\"Notes\":[\"Fixes\"],\"Disabled\":true}]}";
        var items = JsonSerializer.Deserialize<ReleaseResponse>(json).Items;
        Assert.Equal((new Version(2, 0, 41, 3), new Version(2, 0, 41, 3)), (items[0].Version, items[0].FileVersions.Single()));
        Assert.Equal(("Fixes", true), (items[1].Notes.Single(), items[1].Disabled));
    }

    [Fact]
    public void RaceToWebsite()
    {
        var race = MakeRace();
        var web = new FPVWebsite.Race(race);
        // The expected RoundNumber of 2 is the race's Round.RoundNumber. The sequence checks below
        // also require the order to be kept.
        Assert.Equal((race.ID, race.Start, race.End, 2, 3, true), (web.ID, web.Start, web.End, web.RoundNumber, web.RaceNumber, web.Valid));
        Assert.Equal(race.Laps.Select(l => (l.ID, l.Number)), web.Laps.Select(l => (l.ID, l.Number)));
        Assert.Equal(race.Detections.Select(d => (d.ID, d.Pilot.ID, d.Valid)), web.Detections.Select(d => (d.ID, d.PilotID, d.Valid)));
        Assert.Equal(race.PilotChannels.Select(pc => (pc.Pilot.ID, pc.Channel.Band, pc.Channel.Number)), web.PilotChannels.Select(pc => (pc.PilotID, pc.Band, pc.Channel)));
    }

    [Fact]
    public void RaceFromWebsite()
    {
        var web = new FPVWebsite.Race(MakeRace());
        // Raceband 7 matches neither stored channel, Fatshark 2 or Raceband 5.
        web.PilotChannels[1].Channel = 7;
        var database = new MemoryDatabase();
        foreach (var channel in channels)
            database.Upsert(channel);
        var eventManager = new EventManager();
        // A pilot channel for the first pilot is placed on the managed race beforehand, and the
        // assertions below expect conversion to reuse it.
        var existing = new RaceLib.PilotChannel { Pilot = new Pilot { ID = web.PilotChannels[0].PilotID } };
        eventManager.RaceManager.GetCreateRace(web.ID).PilotChannels.Add(existing);
        var round = new RaceLib.Round();

        var race = web.Convert(round, database, eventManager);

        Assert.Same(eventManager.RaceManager.GetCreateRace(web.ID), race);
        Assert.Equal((web.Start, web.End, 3, round), (race.Start, race.End, race.RaceNumber, race.Round));
        // Both pilots stay in order. The reused object receives the stored Fatshark 2 instance and
        // is the only pilot channel the database ends up holding.
        Assert.Equal(new[] { existing.Pilot.ID, web.PilotChannels[1].PilotID }, race.PilotChannels.Select(pc => pc.Pilot.ID));
        Assert.Same(channels[0], existing.Channel);
        Assert.Same(existing, database.All<RaceLib.PilotChannel>().Single());
    }

    [Fact]
    public void ResultToWebsite()
    {
        var result = new RaceLib.Result { Points = 10, Position = 1, Valid = true, Event = new Event(), Pilot = new Pilot(), ResultType = RaceLib.Result.ResultTypes.RoundRollOver };
        var web = new FPVWebsite.Result(result);
        // With Race and Round unset, RaceId and RoundId are expected to be Guid.Empty. After they
        // are set, the IDs follow them.
        Assert.Equal((result.ID, 10, 1, true, result.Event.ID, result.Pilot.ID, result.ResultType, Guid.Empty, Guid.Empty), (web.ID, web.Points, web.Position, web.Valid, web.EventId, web.PilotId, web.ResultType, web.RaceId, web.RoundId));
        result.Race = new RaceLib.Race();
        result.Round = new RaceLib.Round();
        web = new FPVWebsite.Result(result);
        Assert.Equal((result.Race.ID, result.Round.ID), (web.RaceId, web.RoundId));
    }

    [Fact]
    public void RoundToWebsite()
    {
        var race = MakeRace();
        var round = race.Round;
        round.Order = 4;
        round.PointSummary = new PointSummary();
        var web = new FPVWebsite.Round(round, new[] { race });
        Assert.Equal((round.ID, 2, 4, true, false), (web.ID, web.RoundNumber, web.Order, web.SumPointsAfterRound, web.TimePointsAfterRound));
        Assert.Equal(race.ID, web.Races.Single().ID);
    }

    [Fact]
    public void RoundFromWebsiteIntoDatabase()
    {
        var database = new MemoryDatabase();
        var round = webRound.Convert(database);
        // The stub's GetCreateObject returns whatever is already stored under the ID, so Same
        // proves that Convert stored this round there.
        Assert.Same(database.GetCreateObject<RaceLib.Round>(webRound.ID), round);
        AssertConvertedRound(round);
    }

    [Fact]
    public void RoundFromWebsiteThroughEventManager()
    {
        var eventManager = new EventManager();
        var round = webRound.ConvertRound(new MemoryDatabase(), eventManager);
        // A different, empty database is passed here. The stub RoundManager looks in its own store
        // first, so the same instance comes back.
        Assert.Same(eventManager.RoundManager.GetCreateRound(new MemoryDatabase(), webRound.ID), round);
        AssertConvertedRound(round);
    }
}
