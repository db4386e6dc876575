/*
 * Instantiates the prefabs named in ResourcePath one at a time from Resources, parenting each to
 * Root and reporting loaded versus total to the loading UI. Each Update either waits on the
 * pending request, instantiates its result, or starts the next load. Once all are loaded, it
 * finishes only after the scene-change bit of ChangeScene.ChangeProcess is clear. It then clears
 * the creation bit, raises OnFinish and statically batches Root. Context menu commands load the
 * same list synchronously in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneCreater : MonoBehaviour
{

    [System.Serializable]
    public class SceneObject
    {
        public List<string> ResourcePath;
    }
    public SceneObject current;
    [HideInInspector]
    public bool Finish = false;
    public System.Action OnFinish;
        
    public bool UI = true;

    public Transform Root;
    public bool Acitve = true;

    // Use this for initialization
 
	void Start () 
    {
        Resources.UnloadUnusedAssets();
        index = 0;

        // An empty list finishes at once without raising OnFinish or batching Root.
        if (current != null && current.ResourcePath.Count == 0)
        {
            ChangeScene.ChangeProcess &= ~ChangeScene.ProcessMask.ScenCreateID;
            Finish = true;
        }
	}

    int index = 0;

    public int subProgress
    {
        get
        {
            return index;
        }
    }

    ResourceRequest req;



    // Update is called once per frame
	void Update () 
    {

        if (!Acitve)
        {
            return;
        }

        if (Finish)
            return;

        // True only while a request is still loading. After instantiating a finished request it
        // returns false, so the next load starts in the same frame.
        if (CheckLordingProcess ())
            return;        

        CreateProcess();

        if (UI && ChangeScene.ui)
        {
            ChangeScene.ui.CurrentProcess = subProgress;
            // With four paths and two instantiated, the UI shows 2 of 4.
            ChangeScene.ui.MaxProcess = current.ResourcePath.Count;
        }
	}

    bool CheckLordingProcess()
    {
        if (req != null)
        {
            if (!req.isDone)
            {
                return true;
            }

            GameObject go = Instantiate(req.asset) as GameObject;

            go.name = go.name.Replace("(Clone)",string.Empty);
            if (Root)
            {
                go.transform.parent = Root;
            }
            
            // index advances only after the instance exists, so subProgress counts completed
            // objects.
            index++;
            req = null;
        }

        return false;
    }

    void CreateProcess()
    {
            if (current != null)
            {            
                if (index >= current.ResourcePath.Count)
                {

                    // Finishing needs a nonzero mask without bit 1. Mask 2 passes and becomes 0,
                    // and mask 3 waits for the async scene load. Mask 0 never passes, so Update
                    // keeps returning here.
                    if (ChangeScene.ChangeProcess != 0 && (ChangeScene.ChangeProcess & ChangeScene.ProcessMask.ChangeSceneID) == 0)
                    {
                        ChangeScene.ChangeProcess &= ~ChangeScene.ProcessMask.ScenCreateID;

                        Finish = true;

                        if (OnFinish != null)
                        {
                            OnFinish();
                        }

                        if (Root)
                        {
                            StaticBatchingUtility.Combine(Root.gameObject);
                        }
                    }
                    return;
                }
            
                // Setting bit 2 before each load keeps the loading UI visible while objects are
                // created.
                ChangeScene.ChangeProcess |= ChangeScene.ProcessMask.ScenCreateID;                           
                req = Resources.LoadAsync<GameObject>(current.ResourcePath[index]);
            }   
    }

    [ContextMenu("CreateAllInEditor")]
    public void CreateAllInEditor()
    {
        DestroyAllInEditor ();

        if (current != null)
        {
            foreach (string item in current.ResourcePath)
            {
                GameObject go = Resources.Load<GameObject>(item);
                // Editor copies are not parented to Root. AllInEditor tracks them so
                // DestroyAllInEditor can remove them.
                GameObject newGo = Instantiate(go);
                newGo.name = newGo.name.Replace("(Clone)", string.Empty);
                AllInEditor.Add(newGo);
            }
        }
    }

    [ContextMenu("DestroyAllInEditor")]
    public void DestroyAllInEditor()
    {

        foreach (GameObject item in AllInEditor)
        {
            DestroyImmediate(item);
        }
        AllInEditor.Clear();
    }

    public List<GameObject> AllInEditor = new List<GameObject>();
}
