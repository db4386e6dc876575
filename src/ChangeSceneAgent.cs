/*
 * Instance wrappers that expose ChangeScene's static navigation to UI events, using the scene name
 * and process mask set in the inspector.
 */
using UnityEngine;

public class ChangeSceneAgent : MonoBehaviour
{

    public string SceneName = string.Empty;

    [SerializeField]
    public ChangeScene.ProcessMask processMask;

    public void ChangeTo()
    {
        ChangeScene.ChangeToScene(SceneName);
    }

    public void ChangeToSceneAsyncUI()
    {
        ChangeScene.ChangeToSceneAsyncUI(SceneName,processMask.ToMask());        
    }


    public void ChangeBack()
    {
        // Unlike ChangeScene.ChangeBack, an empty stack or an empty popped name does nothing.
        string sceneName = ChangeScene.sceneStack.Count > 0 ? ChangeScene.sceneStack.Pop() as string : null;
        if (!string.IsNullOrEmpty(sceneName))
        {
            ChangeScene.ChangeToScene(sceneName, true);
        }
    }
}
