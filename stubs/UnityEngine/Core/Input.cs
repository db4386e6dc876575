// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool button, down, up;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) { return button == 0 && Input.button; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }
}
