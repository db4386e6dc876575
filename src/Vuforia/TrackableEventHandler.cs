/*
 * Loads content the first time the target is found. After registering with the TrackableBehaviour,
 * the first found status creates the prefab from ResourcePath and toggles each OpenCloseUI once.
 * Later finds and all losses only log.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Vuforia
{
    public class TrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        private TrackableBehaviour mTrackableBehaviour;
        public List<OpenCloseUI> OpenClose;
        public string ResourcePath;
        public GameObject prefabInstance;
        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        public void OnTrackableStateChanged(
            TrackableBehaviour.Status previousStatus,
            TrackableBehaviour.Status newStatus)
        {
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }

        private void OnTrackingFound()
        {
            // The null check limits loading to once. A destroyed instance also compares equal to
            // null in Unity, so the prefab would load again.
            if (prefabInstance == null)
            {
                var prefab = Resources.Load<GameObject>(ResourcePath);
                prefabInstance = GameObject.Instantiate(prefab);

                // The OpenCloseUI toggles run only together with the creation, not on every find.
                foreach (var openCloseUi in OpenClose)
                {
                    openCloseUi.OpenClose();
                }

               
            
            }

          
            

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }


        private void OnTrackingLost()
        {

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }
    }
}
