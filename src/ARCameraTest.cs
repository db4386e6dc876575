/*
 * Once the scene creator finishes, this shows a camera-check notice. After one second it enables
 * the AR object, disables it half a second later, and hands OnFinish to the action player.
 */
using UnityEngine;

public class ARCameraTest : MonoBehaviour {

    public GameObject ArBehaviour;
    public SceneCreater Creater;
    public ActionPlayer player;
    public ActionList OnFinish;

    void Start()
    {
        Creater.OnFinish += Test;
    }


    void Test()
    {        
        GlobleMessage.Instance.ShowNotice("正在进行照相机检查...如果提示打开照相机权限,请选择允许", 1);
        // Invoke finds methods by their string name, so renaming OpenTest or CloseTest silently
        // breaks this chain.
        Invoke("OpenTest", 1.0f);
    }

    public void OpenTest()
    {
        ArBehaviour.SetActive(true);
        
        Invoke("CloseTest", 0.5f);
        
    }

   

    public void CloseTest()
    {
        ArBehaviour.SetActive(false);
       
        player.SetCurrent(OnFinish);
        player.Restart(true);
        
    }
}
