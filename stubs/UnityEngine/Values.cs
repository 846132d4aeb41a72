// Stand-in for the Unity engine: vectors, camera, screen, time, input, sound and 2D physics.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 forward => new(0, 0, 1);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : default;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Vector2
{
    public float x, y;

    public static Vector2 up => new() { y = 1 };
    public static Vector2 down => new() { y = -1 };
    public static Vector2 left => new() { x = -1 };
    public static Vector2 right => new() { x = 1 };
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

// Orthographic: the screen's height spans twice orthographicSize world units.
public class Camera : Behaviour
{
    public float orthographicSize = 5;
    public int pixelWidth => Screen.width;
    public int pixelHeight => Screen.height;

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float unit = 2 * orthographicSize / pixelHeight;
        return transform.position + new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, position.z);
    }
}

public static class Screen
{
    public static int width = 1920, height = 1080;
    internal static (int, int) next = (width, height);

    // Applies when the frame ends.
    public static void SetResolution(int width, int height, bool fullscreen) => next = (width, height);
}

public static class Time
{
    /// <summary>
    /// Fixed at a sixtieth of a second in this stub, whereas Unity reports the real length of the
    /// last frame.
    /// </summary>
    public static float deltaTime => 1f / 60;
    public static float time { get; internal set; }
}

public static class Random
{
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)System.Random.Shared.NextDouble() * (maxInclusive - minInclusive);
}

// The host sets the key pressed and the Horizontal axis for each frame.
public static class Input
{
    public static string keyDown;
    public static float horizontal;

    public static bool GetKeyDown(string name) => name == keyDown;
    public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
}

public enum CursorLockMode
{
    None,
    Locked
}

public static class Cursor
{
    public static CursorLockMode lockState;
}

public static class Application
{
    public static bool quitRequested { get; private set; }

    /// <summary>
    /// Only raises a flag for the host to read, whereas Unity closes the running application.
    /// </summary>
    public static void Quit() => quitRequested = true;
}

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    /// <summary>
    /// Plays no sound here, and isPlaying never turns back to false, whereas Unity clears it when
    /// the clip ends.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class Collision2D
{
    public GameObject gameObject;
}

public struct RaycastHit2D
{
}

public class CircleCollider2D : Behaviour
{
    public float radius = 0.5f;
    public Vector2 offset;

    // The centre in the world; the offset turns with the object.
    internal Vector3 center
    {
        get
        {
            Vector3 at = transform.position, up = transform.up;
            return new Vector3(at.x + up.y * offset.x + up.x * offset.y, at.y - up.x * offset.x + up.y * offset.y, 0);
        }
    }

    // Counts the other active colliders met when moved up to distance along direction, at most results.Length.
    public int Cast(Vector2 direction, RaycastHit2D[] results, float distance, bool ignoreSiblingColliders)
    {
        Vector3 from = center, along = new Vector3(direction.x, direction.y, 0).normalized;
        // Unlike Unity, this stub writes nothing into results and ignores ignoreSiblingColliders;
        // only the count comes back.
        int count = 0;
        foreach (var other in Engine.Active<CircleCollider2D>())
        {
            // The point of the path nearest to the other's centre.
            Vector3 to = other.center - from;
            float nearest = Math.Clamp(to.x * along.x + to.y * along.y, 0, distance);
            if (other != this && count < results.Length && (from + along * nearest - other.center).magnitude < radius + other.radius)
            {
                count++;
            }
        }
        return count;
    }
}
