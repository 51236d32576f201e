// Stand-in for the Unity engine's built-in components, UI and navigation: no rendering, sound
// device or navmesh, only the state and calls the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.isActiveAndEnabled);

        /// <summary>
        /// A plain perspective projection: 60 degrees of view on 1920 x 1080 pixels.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = 540 / MathF.Tan(30 * Mathf.Deg2Rad);
            return new Vector3(960 + p.x * f / p.z, 540 + p.y * f / p.z, p.z);
        }
    }

    /// <summary>
    /// Parameters only: there are no clips. A trigger reads true until it is reset.
    /// </summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    /// <summary>
    /// There is no sound device: playing prints the clip's name.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            if (clip)
            {
                Debug.Log("sound " + clip.name);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;

        public struct EmissionModule
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float sliderValue;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>
        /// Setting a new value calls the listeners, as moving the handle does.
        /// </summary>
        public float value
        {
            get => sliderValue;
            set
            {
                if (value != sliderValue)
                {
                    sliderValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class SliderEvent
        {
            List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> call) => listeners.Add(call);
            public void Invoke(float value) => listeners.ForEach(l => l(value));
        }
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
        public Sprite overrideSprite;
    }

    public class Button : MonoBehaviour
    {
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// No navmesh: while active and enabled it walks straight to its destination.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null)
            {
                return;
            }
            Vector3 way = destination.Value - transform.position;
            velocity = way.magnitude > speed * Time.deltaTime ? way.normalized * speed : Vector3.zero;
            transform.position = velocity.magnitude > 0 ? transform.position + velocity * Time.deltaTime : destination.Value;
        }
    }
}
