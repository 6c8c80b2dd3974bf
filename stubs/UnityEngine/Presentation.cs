// Stand-in for what the Unity engine draws, animates and plays (Mesh, MeshFilter, Sprite,
// UnityEngine.UI.Image, GUI, Animator, StateMachineBehaviour, AudioClip, AudioSource): nothing is
// drawn or heard; values are kept for the host to print. Only the members that callers use.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Sprite : Object { }

    public static class GUI
    {
        /// <summary>The labels of this frame's OnGUI, for the host to print.</summary>
        public static List<string> labels = new List<string>();
        public static void Label(Rect position, string text) => labels.Add(text);
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Keeps its parameters and current state; the host plays its states.</summary>
    public class Animator : Component
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        public string state;
        public float stateEnteredAt;

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;

        public void Play(string stateName)
        {
            if (state != null && behaviours.TryGetValue(state, out var leaving))
                leaving.ForEach(b => b.OnStateExit(this, new AnimatorStateInfo(), 0));
            state = stateName;
            stateEnteredAt = Time.time;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        private float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
    }
}
