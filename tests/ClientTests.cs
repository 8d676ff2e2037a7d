/*
 * Tests Client by driving the script API's static state: the constructor resets the player, the
 * recorded native calls and the camera rotation; Run then holds a set of controls and raises
 * ticks; each test checks the ped's properties, console output or recorded calls.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using RDR2;
using RDR2.Math;
using RDR2.Native;
using RocketMode;
using Xunit;

public class ClientTests
{
    private readonly Client client = new Client();
    private Ped Ped => Game.Player.Character;

    public ClientTests()
    {
        // Game.Player is static, so each test needs a new Player whose Ped starts with gravity on.
        Game.Player = new Player();
        Function.Calls.Clear();
        Function.GameplayCamRot = Vector3.Zero;
    }

    // Holds the given controls (and no others) for a number of ticks.
    private void Run(int ticks, params int[] held)
    {
        // Clearing first keeps controls held by an earlier Run from leaking into this one.
        Game.HeldControls.Clear();
        foreach (var id in held) Game.HeldControls.Add((Control)id);
        for (var i = 0; i < ticks; i++) client.RaiseTick();
    }

    [Fact]
    public void EitherRocketPairFlipsRocketModeOncePerPress()
    {
        Run(3, -620139643);
        Assert.True(Ped.HasGravity);
        Run(4, -620139643, -640622144);
        Assert.False(Ped.HasGravity);
        // A tick with nothing held releases the first pair, so the second pair counts as a new
        // press.
        Run(1);
        Run(4, -513041747, -455946723);
        Assert.True(Ped.HasGravity);
    }

    [Fact]
    public void EitherInvincibilityPairFlipsItAndShowsItFor200Ticks()
    {
        var screen = new StringWriter();
        // Draw writes captions to standard output, so redirecting it captures what is shown.
        Console.SetOut(screen);
        Run(250, -640622144, 613911080);
        Assert.True(Ped.IsInvincible);
        Assert.Equal(200, Regex.Matches(screen.ToString(), "Player is Invincible: True").Count);
        Run(1);
        Run(1, -455946723, -403992187);
        Assert.False(Ped.IsInvincible);
        Assert.Contains("Player is Invincible: False", screen.ToString());
    }

    [Fact]
    public void FlightFollowsTheCameraAtTheHeldSpeed()
    {
        var ragdollHash = unchecked((Hash)(-5865380420870110134L));
        Run(1, -620139643, -640622144);
        Assert.Equal(0, Ped.Velocity.X, 3);
        Assert.Equal(10, Ped.Velocity.Y, 3);
        Assert.Equal(0, Ped.Velocity.Z, 3);
        Assert.Contains(Function.Calls, c => c.Hash == (Hash)3633413840029605738L);
        Assert.Contains(Function.Calls, c => c.Hash == ragdollHash && c.Arguments[0] == Ped);

        Function.GameplayCamRot = new Vector3(30, 0, 90);
        // unchecked is needed because 0x8FD015D8 is above int.MaxValue.
        Run(1, unchecked((int)0x8FD015D8), -763919645, 130948705);
        var v = Ped.Velocity;
        Assert.Equal(1000, Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z), 2);
        // With pitch 30 and speed 1000, Z is 1000 × sin 30° = 500.
        Assert.Equal(500, v.Z, 2);
        Assert.Equal(Function.GameplayCamRot, Ped.Rotation);

        Function.Calls.Clear();
        Ped.IsRagdoll = true;
        Run(1);
        Assert.DoesNotContain(Function.Calls, c => c.Hash == ragdollHash);
    }
}
