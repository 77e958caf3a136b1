// Plain stand-in for the Unity engine: value types, input, sound, pictures and the player's services.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static readonly Vector3 one = new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    /// <summary>Rotations kept as Euler angles (the scripts only turn around z).</summary>
    public struct Quaternion
    {
        public float x, y, z;
        public static readonly Quaternion identity = new Quaternion();
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { x = x % 360, y = y % 360, z = z % 360 }; }
        /// <summary>
        /// Returns the angles as Euler stored them, so Euler(0, 0, -90) gives z = -90, where Unity
        /// gives angles from 0 to 360 (here 270).
        /// </summary>
        public Vector3 eulerAngles { get { return new Vector3(x, y, z); } }
        public override string ToString() { return eulerAngles.ToString(); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static bool operator ==(Color x, Color y) { return x.Equals(y); }
        public static bool operator !=(Color x, Color y) { return !x.Equals(y); }
        public override bool Equals(object o) { return o is Color c && (Color32)c is Color32 a && a.Equals((Color32)this); }
        public override int GetHashCode() { return ((Color32)this).GetHashCode(); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
        public static implicit operator Color32(Color c)
        {
            return new Color32(To(c.r), To(c.g), To(c.b), To(c.a));
        }
        private static byte To(float v) { return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f); }
        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public static class Random
    {
        private static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// Never reaches max, because NextDouble stays below 1, and value below never reaches 1.
        /// Unity's float Range includes max, and Unity's value can be 1.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, Tab, KeypadEnter, Minus, Plus, Equals, KeypadPlus, UpArrow, DownArrow, LeftArrow, RightArrow,
        B, C, G, H, M, N, P, R
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        /// <summary>
        /// An unknown name gives false in this stub, where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key); }
    }

    public static class Debug
    {
        /// <summary>The scripts' print output goes to standard error, so the host's screen stays readable.</summary>
        private static readonly TextWriter output = Console.Error;
        public static bool quiet;
        public static void Log(object message) { if (!quiet) output.WriteLine(message); }
        public static void LogException(Exception e) { output.WriteLine(e); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// This stub always reports a local network, whatever the machine's connection. Unity
        /// reports the real state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static void OpenURL(string url) { Engine.events.Add("URL abierta: " + url); }
        public static void Quit() { Engine.events.Add("Aplicación cerrada"); Engine.quit = true; }
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920×1080 in this stub, and SetResolution below changes nothing, unlike Unity.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class SystemInfo
    {
        /// <summary>A stable id of this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
            }
        }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    /// <summary>Pictures are art: a sprite is a blank placeholder with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>Sound is a device: playing records that this source's clip played.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float panStereo;
        public void Play() { Engine.events.Add("Sonido: " + gameObject.name); }
    }

    public class Animation : Behaviour
    {
        public void Play() { Engine.events.Add("Animación: " + gameObject.name); }
        /// <summary>
        /// Always returns true here. Unity's Animation.Play returns false when no clip of that name
        /// can be played.
        /// </summary>
        public bool Play(string clip) { Engine.events.Add("Animación: " + clip); return true; }
    }

    /// <summary>2D physics is engine work and is not rebuilt: colliders only hold their switch.</summary>
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.SceneManagement { internal static class SceneManagementNamespace { } }
namespace UnityEngine.Video { internal static class VideoNamespace { } }
namespace UnityEngine.Events { internal static class EventsNamespace { } }
namespace UnityEngine.Windows { internal static class WindowsNamespace { } }

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position; }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
