/*
 * Logs the name of each collider that stays inside this object's trigger, once per physics step
 * for as long as it stays.
 */
using UnityEngine;

public class ColliderTriger : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        Debug.Log("OnTriggerStay" + other.gameObject.name);
    }
}
