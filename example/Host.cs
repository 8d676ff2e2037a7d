// Does the game host's part: creates Client, then runs one tick per line of standard input.
// A line holds the held controls' ids, and may set the camera rotation with cam=X,Y,Z.
using System;
using System.Linq;
using RDR2;
using RDR2.Math;
using RDR2.Native;
using RocketMode;

var client = new Client();
var ped = Game.Player.Character;
string Show(Vector3 v) => $"({v.X}, {v.Y}, {v.Z})";
string line;
for (var tick = 1; (line = Console.ReadLine()) != null; tick++)
{
    Game.HeldControls.Clear();
    foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        if (word.StartsWith("cam="))
        {
            var r = word.Substring(4).Split(',').Select(float.Parse).ToArray();
            Function.GameplayCamRot = new Vector3(r[0], r[1], r[2]);
        }
        else Game.HeldControls.Add((Control)int.Parse(word));
    }
    client.RaiseTick();
    Console.WriteLine($"tick {tick}: gravity={ped.HasGravity} invincible={ped.IsInvincible} velocity={Show(ped.Velocity)} rotation={Show(ped.Rotation)}");
}
