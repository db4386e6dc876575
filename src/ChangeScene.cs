/*
 * Static scene navigation with a back stack and a loading screen driven by a bit mask.
 * ChangeProcess holds bit 1 for the scene load and bit 2 for scene object creation, and Update
 * shows the loading UI while any bit is set. The static ui is assigned only once an instance's
 * Start has run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ChangeScene:MonoBehaviour
{
   
    public LoadingUI UI;
    public static LoadingUI ui;
    static AsyncOperation async;
    public static Stack sceneStack = new Stack();
    static int process = 0;

    public static int ChangeProcess
    {
        get
        {
            return process;
        }
        set
        {
            process = value;
        }

  }

    [System.Serializable]
    public class ProcessMask
    {
        public const int ChangeSceneID = 1;        
        public const int ScenCreateID = 2;

        public bool ChangeScene = true;
        public bool ScenCreate = true;

        /// <summary>
        /// Both flags true gives 1 | 2 = 3. Only ScenCreate gives 2.
        /// </summary>
        public int ToMask(){
            int mask = 0;
            mask |= ChangeScene ? ChangeSceneID : 0;
            mask |= ScenCreate ? ScenCreateID : 0;
            return mask;
        }

    }

    void Start()
    {
        ui = UI;
        
    }

    
    void Update()
    {
        if (ChangeProcess != 0 )
        {
            ui.gameObject.SetActive(true);
        }            
        else
        {            
            ui.gameObject.SetActive(false);
        }
    }

    public static DateTime AnimTime = DateTime.Now;
    public static void ChangeToSceneAsync(string sceneName,bool canBack = false)
    {

        // canBack marks a return trip. Only forward moves record the current scene, so ChangeBack
        // can return to it.
        if (!canBack)
        {
            sceneStack.Push(Application.loadedLevelName);
        }
        AnimTime = DateTime.Now;
        async = Application.LoadLevelAsync(sceneName);
        // With activation held back, progress stops at 0.9 until it is allowed, so the 0.85
        // threshold below is reached.
        async.allowSceneActivation = false;
        Assets.Tools.Script.Caller.FrameCall.Call(() => 
        {
            ui.CurrentProcess = async.progress*100;
            ui.MaxProcess = 100;
            // AnimTime plus zero seconds is passed as soon as the clock moves, so activation
            // effectively waits only for progress above 0.85.
            if (AnimTime + TimeSpan.FromSeconds(0) < DateTime.Now && async.progress > 0.85f)
            {
                // Clearing bit 1 turns mask 3 into 2, so the loading UI stays up until the scene
                // creator clears bit 2.
                ChangeProcess &= ~ProcessMask.ChangeSceneID;
                Debug.Log(async.progress);
                async.allowSceneActivation = true;

            }            

            if (async.isDone)
            {
                ChangeProcess &= ~ProcessMask.ChangeSceneID;
                Debug.Log(async.progress);
                async.allowSceneActivation = true;
                // Returns false once loading is done and true on every earlier call.
                return false;
            }

            return true;
        });
    }

    public static void ChangeToSceneAsyncUI(string sceneName,int ProcessMask, bool canBack = false)
    {
        ChangeProcess = ProcessMask;        
        ChangeToSceneAsync(sceneName, canBack);        
    }

    public static void ChangeToScene(string sceneName,bool canBack = false)
    {

        if (!canBack)
        {
            sceneStack.Push(Application.loadedLevelName);
        }

        DebugConsole.Log("[ChangeToScene] From" + Application.loadedLevelName + " To " + sceneName + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt")); 
        Application.LoadLevel(sceneName);
    }

    public static void ChangeBack()
    {
        // The stack must be non-empty, because Stack.Pop throws otherwise.
        ChangeToScene(sceneStack.Pop() as string, true);
    }
}
