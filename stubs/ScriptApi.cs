// Stand-in of the game's script API: not the real one. It holds the state that the game would,
// with only the members Client calls and the few that the host uses to drive it.
using System;
using System.Collections.Generic;
using System.Drawing;
using RDR2.Math;

namespace RDR2
{
    public enum Control { }

    public class Script
    {
        public event EventHandler Tick;
        public int Interval { get; set; }

        // The host calls this once a frame.
        public void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);
    }

    public class Ped
    {
        public bool HasGravity { get; set; } = true;
        public bool IsInvincible { get; set; }
        public bool IsRagdoll { get; set; }
        public Vector3 Velocity { get; set; }
        public Vector3 Rotation { get; set; }
    }

    public class Player
    {
        public Ped Character { get; } = new Ped();
    }

    public static class Game
    {
        public static Player Player = new Player();

        // The controls that the host says are held now.
        public static readonly HashSet<Control> HeldControls = new HashSet<Control>();

        public static bool IsControlPressed(int padIndex, Control control) => HeldControls.Contains(control);
    }
}

namespace RDR2.Native
{
    public enum Hash : ulong { GET_GAMEPLAY_CAM_ROT }

    public static class Function
    {
        public static Vector3 GameplayCamRot = Vector3.Zero;
        public static readonly List<(Hash Hash, object[] Arguments)> Calls = new List<(Hash, object[])>();

        public static void Call(Hash hash, params object[] arguments) => Calls.Add((hash, arguments));

        public static T Call<T>(Hash hash, params object[] arguments) =>
            hash == Hash.GET_GAMEPLAY_CAM_ROT ? (T)(object)GameplayCamRot : throw new NotImplementedException(hash.ToString());
    }
}

namespace RDR2.Math
{
    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 Zero => new Vector3();

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.X * f, v.Y * f, v.Z * f);
    }
}

namespace RDR2.UI
{
    public class TextElement
    {
        private readonly string caption;

        public TextElement(string caption, PointF position, float scale) { this.caption = caption; }

        // The stand-in's screen is standard output.
        public void Draw() => Console.WriteLine(caption);
    }
}
