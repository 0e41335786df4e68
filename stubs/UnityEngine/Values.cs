// A stand-in for the Unity engine (not Unity itself): the value types that the game's scripts use.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    // Held as Euler angles in degrees: enough for Euler, eulerAngles and Rotate.
    public struct Quaternion
    {
        /// <summary>
        /// Unity's Quaternion keeps x, y, z and w and computes eulerAngles from them. This stub
        /// keeps only the wrapped angles and has no components or quaternion multiplication.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }
        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }
        static float Wrap(float angle) { return (angle % 360 + 360) % 360; }
        public override string ToString() { return eulerAngles.ToString(); }
    }

    public struct Matrix4x4
    {
        N.Matrix4x4 m;

        /// <summary>
        /// Unity's Matrix4x4.TRS is public, but this stub makes it internal.
        /// </summary>
        internal static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            Vector3 radians = rotation.eulerAngles * (float)(Math.PI / 180);
            return new Matrix4x4
            {
                m = N.Matrix4x4.CreateScale(scale.x, scale.y, scale.z)
                    * N.Matrix4x4.CreateFromYawPitchRoll(radians.y, radians.x, radians.z)
                    * N.Matrix4x4.CreateTranslation(position.x, position.y, position.z)
            };
        }

        public Vector3 MultiplyPoint3x4(Vector3 point)
        {
            N.Vector3 v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), m);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }
}
