/*
 * Instantiates the global prefab on the first Awake only; the static reference stops later
 * creators from making another copy while that one exists.
 */
using UnityEngine;

namespace Assets.Script.Global
{
    public class GlobleCreator : MonoBehaviour
    {
        public  static GameObject globalInstance;
        public GameObject globalPrefab;
        private void Awake()
        {
            if (globalInstance == null)
            {
                globalInstance = Instantiate(globalPrefab);
            }
        }


    }
}
