// Stand-in for the Unity engine's components and assets (Camera, Animator, AudioSource,
// AudioListener, SpriteRenderer, CanvasGroup, AudioClip, Sprite, Texture2D, GUIStyle) and the
// attributes the scripts carry: data holders that keep what they are told. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float aspect = 9f / 16f;

        /// <summary>
        /// Perspective projection from the camera's transform: (0, 0) is the screen's bottom left,
        /// (1, 1) its top right, z the distance along the view.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Vector3(0.5f + local.x / (local.z * tan * aspect) / 2f, 0.5f + local.y / (local.z * tan) / 2f, local.z);
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// What it was last told to play: the last trigger, or the last state set on.
        /// </summary>
        public string Playing;

        public void SetBool(string name, bool value)
        {
            if (value)
            {
                Playing = name;
            }
        }

        public void SetTrigger(string name)
        {
            Playing = name;
        }
    }

    public class AudioSource : Behaviour
    {
        private static readonly List<string> _played = new List<string>();

        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// The player: the sounds played since the last call, with the listener's volume then.
        /// </summary>
        public static List<string> TakePlayed()
        {
            List<string> played = new List<string>(_played);
            _played.Clear();
            return played;
        }

        private static void Played(AudioClip sound)
        {
            _played.Add((sound == null ? "-" : sound.name) + (AudioListener.volume > 0f ? "" : " (volume 0)"));
        }

        public void PlayOneShot(AudioClip sound) => Played(sound);

        public void Play()
        {
            isPlaying = true;
            Played(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class GUIStyle
    {
        public string name;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
