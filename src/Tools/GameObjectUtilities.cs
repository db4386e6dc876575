using UnityEngine;

namespace Assets.Tools.Script.Helper
{
    public static class GameObjectUtilities
    {
        /// <summary>
        /// Instantiates the prefab under the parent, keeping the prefab's local transform.
        /// </summary>
        public static GameObject AddInstantiate(GameObject parent, GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab);
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = prefab.transform.localPosition;
            t.localRotation = prefab.transform.localRotation;
            t.localScale = prefab.transform.localScale;
            return go;
        }
    }
}
