/*
 * Keeps the most recently awakened instance in a static field for global access.
 */
using UnityEngine;

public class NewHelp : MonoBehaviour
{
    public static NewHelp Instance;
    public void Awake()
    {
        Instance = this;
    }
}
