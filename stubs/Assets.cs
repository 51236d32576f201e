// Small working replacements for the bought assets the scripts call: Unity's Standard Assets
// (SmoothFollow, cross-platform input, third-person character, aeroplane), CN Controls' input,
// the minimap (bl_MiniMap, bl_MiniMapItem) and the car controller's camera and car (RCC).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Keeps its camera behind the target's facing and above it, looking at it.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float distance = 10, height = 5;

        public void SetTarget(Transform t) => target = t;

        public void SetHeight(float distance, float height)
        {
            this.distance = distance;
            this.height = height;
        }

        void LateUpdate()
        {
            if (target)
            {
                transform.position = target.position - target.forward * distance + Vector3.up * height;
                transform.LookAt(target);
            }
        }
    }
}

/// <summary>
/// The car controller's camera follows as SmoothFollow does.
/// </summary>
public class RCC_Camera : UnityStandardAssets.Utility.SmoothFollow
{
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}

/// <summary>
/// The minimap centres on its target.
/// </summary>
public class bl_MiniMap : MonoBehaviour
{
    public GameObject target;
    public void SetTarget(GameObject t) => target = t;
}

/// <summary>
/// An item shows on the minimap while enabled.
/// </summary>
public class bl_MiniMapItem : MonoBehaviour
{
    public void HideItem() => enabled = false;
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// The touch buttons and panels; the host sets what the player touches.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> buttons = new HashSet<string>();
        public static bool GetButton(string name) => buttons.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static void SetButtonDown(string name) => buttons.Add(name);
        public static void SetButtonUp(string name) => buttons.Remove(name);
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}

namespace CnControls
{
    /// <summary>
    /// The joystick; the host sets its axes.
    /// </summary>
    public static class CnInputManager
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonUserControl : MonoBehaviour
    {
        public bool takeHorizontalInput = true;
    }

    public class ThirdPersonCharacter : MonoBehaviour
    {
    }
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneController : MonoBehaviour
    {
    }
}
