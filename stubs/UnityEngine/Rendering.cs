// Stand-in for the Unity engine's renderers, camera, canvas, particles and Animator. Nothing is drawn; the state the
// scripts set is kept. An Animator's clip end events (given by a view) send their message when the clip time has passed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        private readonly Vector3[] positions = new Vector3[2];
        /// <summary>
        /// Only two points are kept and there is no positionCount, so an index of 2 or more throws.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { Play(true); }
        /// <summary>
        /// withChildren is ignored; Unity also plays child systems when it is true.
        /// </summary>
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;

        public static Camera main => World.FindAll(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Always maps orthographically and ignores the camera's rotation, where Unity uses
            // perspective when orthographic is false.
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / unit + Screen.width / 2f, (position.y - p.y) / unit + Screen.height / 2f, position.z - p.z);
        }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    [Serializable]
    public class AnimatorClipEvent
    {
        public string trigger;
        public float seconds;
        public string message;
    }

    public class Animator : Behaviour
    {
        public List<AnimatorClipEvent> clips = new List<AnimatorClipEvent>();
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            foreach (AnimatorClipEvent clip in clips.Where(c => c.trigger == name && !string.IsNullOrEmpty(c.message)))
                World.AddTimer(clip.seconds, true, () => { if (this) SendMessage(clip.message); });
        }
    }
}
