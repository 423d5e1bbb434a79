/*
 * Gives a MonoBehaviour type T a static accessor that finds its instance in the scene on first use
 * and caches it.
 */
using UnityEngine;

namespace ZenraNia
{
    public class Singleton <T> : MonoBehaviour where T : MonoBehaviour
    {
        protected static T m_instance;
        public static T instance
        {
            get
            {
                // Unity's overloaded null check treats a destroyed object as null, so a cached
                // instance that was destroyed triggers a fresh FindObjectOfType search.
                if (m_instance == null)
                {
                    m_instance = FindObjectOfType<T>();
                    if (m_instance == null)
                    {
                        // With no object of type T, null is returned and every later access
                        // searches again.
                        Debug.LogError("An instance of " + typeof(T) +
                           " is needed in the scene, but there is none.");
                    }
                }
                return m_instance;
            }
        }
        /// <summary>
        /// Short alias for instance, with the same lookup.
        /// </summary>
        public static T I { get { return instance; } }
    }
}
