// Stands in for the Unity engine: logging, the data folder, JSON, input, camera and line drawing.
using System;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>From the environment variable PERSISTENT_DATA_PATH, else the user's local data folder.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/unity-game";
    }

    public static class JsonUtility
    {
        /// <summary>
        /// IncludeFields adds public fields to the public properties that System.Text.Json already
        /// writes. As a result, properties and dictionaries are serialized here, unlike Unity's
        /// JsonUtility, which skips both.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e) {
                throw new ArgumentException(e.Message);
            }
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
    }

    public class Camera : Component
    {
        public static Camera main;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Shader
    {
        /// <summary>
        /// Always returns a shader, even for an unknown name, unlike Unity, which returns null.
        /// </summary>
        public static Shader Find(string name) => new Shader();
    }

    public class Material
    {
        public Color color;
        public Material(Shader shader) { }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public Color startColor, endColor;
        public Material material;
        public int sortingOrder;
        public string sortingLayerName;
        public bool useWorldSpace;
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) => positions[index];
    }
}
