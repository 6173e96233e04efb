using System;
using System.Text.Json;
using FPVWebsite;
using RaceLib;

// A round with one race: two pilots on two channels, a detection and a lap each, sent as JSON.
var channels = new[] { new RaceLib.Channel { Band = Band.Fatshark, Number = 2 }, new RaceLib.Channel { Band = Band.Raceband, Number = 5 } };
var race = new RaceLib.Race { Round = new RaceLib.Round { RoundNumber = 1 }, RaceNumber = 4, Start = DateTime.Now };
foreach (var channel in channels)
{
    var pilot = new Pilot();
    race.PilotChannels.Add(new() { Pilot = pilot, Channel = channel });
    race.Detections.Add(new() { Pilot = pilot, Time = race.Start.AddSeconds(40) });
    race.Laps.Add(new() { Number = 1, Length = TimeSpan.FromSeconds(40) });
}
// The website round is built from the RaceLib round together with its races, so one JSON document
// carries both.
var json = JsonSerializer.Serialize(new FPVWebsite.Round(race.Round, new[] { race }));
Console.WriteLine(json);

// Read back into a fresh database that holds the channels, and an event manager.
var database = new MemoryDatabase();
// Conversion matches each pilot's band and number against channels already in the database, so
// they are stored before converting.
foreach (var channel in channels)
    database.Upsert(channel);
var eventManager = new EventManager();
var webRound = JsonSerializer.Deserialize<FPVWebsite.Round>(json);
// The round is converted first because the race conversion takes it as an argument.
var converted = webRound.Races[0].Convert(webRound.ConvertRound(database, eventManager), database, eventManager);
Console.WriteLine($"Race {converted.RaceNumber}");
foreach (var pc in converted.PilotChannels)
    Console.WriteLine($"  pilot {pc.Pilot.ID}: {pc.Channel.Band} {pc.Channel.Number}");

// Releases.
Console.WriteLine(JsonSerializer.Serialize(new ReleaseRequest(converted.PilotChannels.Count)));
// FileVersions is read from the installer file names, so this yields 2.0.41.3.
var response = JsonSerializer.Deserialize<ReleaseResponse>("{\"Items\":[{\"Version\":\"2.0.41.3\",\"Installers\":{\"Windows\":[\"FPVTrackside-2.0.41.3.exe\"]}}]}");
foreach (var release in response.Items)
    Console.WriteLine($"Release {release.Version}: files {string.Join(", ", release.FileVersions)}");
