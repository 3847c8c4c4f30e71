// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour, the scripts' base classes.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                // Only scripts are told of the change. For other Behaviours such as the
                // AudioSource stub, only the flag flips, so disabling one does not stop it playing
                // as it would in Unity.
                MonoBehaviour script = this as MonoBehaviour;
                if (script != null)
                {
                    if (value)
                    {
                        Player.Activate(script);
                    }
                    else
                    {
                        Player.Deactivate(script);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && go.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnabled;

        public void Invoke(string methodName, float time)
        {
            Player.InvokeLater(this, methodName, time);
        }
    }
}
