// Stand-in for the Unity engine, not the engine itself: the math types that the scripts use. The
// math is handed to System.Numerics, whose rotations turn as the engine's do.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public Vector3 normalized => Normalize(this);

        // As in the engine, a vector too short to normalize gives zero.
        public static Vector3 Normalize(Vector3 v) => ((N.Vector3)v).Length() > 1e-5f ? N.Vector3.Normalize(v) : zero;
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
        public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a, b);

        /// <summary>
        /// The angle in degrees between from and to, negative where the turn from one to the other goes
        /// the other way about axis.
        /// </summary>
        public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
        {
            float angle = MathF.Acos(Math.Clamp(Dot(from.normalized, to.normalized), -1, 1)) * 180 / MathF.PI;
            return Dot(axis, N.Vector3.Cross(from, to)) < 0 ? -angle : angle;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
        public static Vector3 operator -(Vector3 a) => -(N.Vector3)a;
        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => (N.Vector3)a / d;
        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        const float Radians = MathF.PI / 180;
        readonly N.Quaternion q;

        Quaternion(N.Quaternion q) => this.q = q;

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        /// <summary>Degrees about z, then x, then y: roll, pitch and yaw.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians));

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized, angle * Radians));

        public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        /// <summary>The rotation that turns z to forward, with y leaning toward up.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            N.Vector3 z = forward.normalized, x = Vector3.Normalize(N.Vector3.Cross(up, z)), y = N.Vector3.Cross(z, x);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(
                new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));

        /// <summary>b first, then a.</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion rotation, Vector3 v) => N.Vector3.Transform(v, rotation.q);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) => Math.Abs(f);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString() => FormattableString.Invariant($"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})");
    }
}
