// Stand-in for the Rooster library's script bases: MonoBase and SingletonGame<T>.
using UnityEngine;

namespace Rooster
{
    public class MonoBase : MonoBehaviour
    {
        public Transform trans;

        public virtual void Awake()
        {
            trans = transform;
        }

        public virtual void OnTriggerEnter2D(Collider2D col)
        {
        }

        public virtual void OnTriggerExit2D(Collider2D col)
        {
        }

        public virtual void OnCollisionEnter2D(Collision2D col)
        {
        }

        public virtual void OnCollisionExit2D(Collision2D col)
        {
        }
    }

    /// <summary>Instance is the scene's T: set in Awake; when asked before, found, or made on a new object.</summary>
    public class SingletonGame<T> : MonoBase where T : MonoBase, new()
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = Object.FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }

        public override void Awake()
        {
            base.Awake();
            instance = this as T;
        }
    }
}
