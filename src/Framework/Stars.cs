using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The star display of the current interaction: Star(n) shows it with the first n stars lit.
/// </summary>
public class Stars : MonoBehaviour
{
    static Stars Instance;

    public List<GameObject> stars = new List<GameObject>();

    public void Awake()
    {
        Instance = this;
    }

    public static void Star(int count)
    {
        if (Instance == null) { return; }
        Instance.gameObject.SetActive(true);
        for (int i = 0; i < Instance.stars.Count; i++)
        {
            Instance.stars[i].SetActive(i < count);
        }
    }

    public static void Hide()
    {
        if (Instance == null) { return; }
        Instance.gameObject.SetActive(false);
    }
}
