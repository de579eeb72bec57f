// A stand-in for the Unity engine: the value types and the maths that the game's scripts use.
using System;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;

        public Vector2 (float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator * (Vector2 v, float d) => new Vector2 (v.x * d, v.y * d);
        public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
        public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
    }

    /// <summary>
    /// In Unity, == on Vector3 and Vector2 allows a small tolerance; this stub defines no == at
    /// all, so value checks fall back to the exact field-by-field Equals of a struct.
    /// </summary>
    public struct Vector3 {
        public float x, y, z;

        public Vector3 (float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion (float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion (0, 0, 0, 1);

        public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        /// <summary>Degrees about z, then x, then y, as the engine turns them.</summary>
        public static Quaternion Euler (float x, float y, float z) => Axis (0, 1, 0, y) * Axis (1, 0, 0, x) * Axis (0, 0, 1, z);

        static Quaternion Axis (float ax, float ay, float az, float degrees) {
            float half = degrees * MathF.PI / 360;
            float s = MathF.Sin (half);
            return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (half));
        }
    }

    /// <summary>Components are stored as given, as in the engine: nothing clamps them.</summary>
    public struct Color {
        public float r, g, b, a;

        public Color (float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf {
        public static float Abs (float f) => Math.Abs (f);
    }
}
