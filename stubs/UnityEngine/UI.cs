// Stand-in for Unity's UI (UnityEngine.UI) and SceneManagement: state only, no drawing.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public Font font;
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] float m_FillAmount = 1;
        public Sprite sprite;
        /// <summary>Clamped to 0..1, as in Unity.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Toggle : Behaviour
    {
        [SerializeField] bool m_IsOn = true;
        ToggleGroup m_Group;
        /// <summary>Turning this toggle on turns the group's other toggles off.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                // Any toggle can be turned off here, even a group's last one on; Unity's group
                // keeps that one on unless allowSwitchOff is set.
                m_IsOn = value;
                if (value && m_Group)
                    foreach (Toggle other in m_Group.toggles)
                        if (other != this) other.m_IsOn = false;
            }
        }
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group) m_Group.toggles.Remove(this);
                m_Group = value;
                if (value) value.toggles.Add(this);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Button : Behaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class InputField : Behaviour
    {
        [SerializeField] string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return Engine.SceneName(buildIndex); } }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
        /// <summary>Loads at the end of this frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(Engine.SceneIndex(sceneName)); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
        /// <summary>Progress advances over the next frames, then the scene loads.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestLoadAsync(Engine.SceneIndex(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.RequestLoadAsync(sceneBuildIndex); }
    }
}
