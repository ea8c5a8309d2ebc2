// Stand-in for the Unity engine's value types, assets, maths, random numbers and storage that the
// game's scripts use. Unity is not on these machines.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public class Sprite : Object
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : System.Attribute
    {
        public string fileName;
        public string menuName;
    }

    public static class Mathf
    {
        public const float PI = System.MathF.PI;

        public static float Exp(float power) => System.MathF.Exp(power);
        public static float Floor(float f) => System.MathF.Floor(f);
        public static float Pow(float f, float p) => System.MathF.Pow(f, p);
        public static float Cos(float f) => System.MathF.Cos(f);
        public static float Sin(float f) => System.MathF.Sin(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The upper bound is exclusive.
        /// </summary>
        public static int Range(int min, int max) => generator.Next(min, max);

        /// <summary>
        /// Both bounds are inclusive.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * generator.Next((1 << 24) + 1) / (float)(1 << 24);
    }

    /// <summary>
    /// Keeps its keys in a JSON file, so that a save outlives the program: the file that
    /// PLAYERPREFS_FILE names, else PlayerPrefs.json in the working directory.
    /// </summary>
    public static class PlayerPrefs
    {
        static string FilePath => System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json";

        static Dictionary<string, string> Load() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static string GetString(string key) => Load().TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            var keys = Load();
            keys[key] = value;
            // Each set reads and rewrites the whole file at once, so a save is on disk as soon as
            // it is made; Unity keeps changes in memory until PlayerPrefs.Save or a normal quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(keys));
        }
    }

    /// <summary>
    /// Writes and reads an object's public fields as JSON.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// IncludeFields adds public fields to the public properties that System.Text.Json writes
        /// anyway; Unity's JsonUtility writes fields but not properties.
        /// </summary>
        static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), fields);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, fields);
    }
}
