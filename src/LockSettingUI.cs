/*
 * Settings panel for the timed lock. Each frame it mirrors the saved on/off flag into two objects
 * and a label. Its buttons switch the lock on or off or set its time in minutes, and each change
 * is saved.
 */
using System;
using UnityEngine;

public class LockSettingUI : MonoBehaviour {

    public UILabel Show;
    public GameObject off;
    public GameObject on;

    public void Update()
    {
        off.SetActive(!UserAccount.Instance.account.LockActive);
        on.SetActive(UserAccount.Instance.account.LockActive);

        // A stored time of 0 is replaced by 10 and saved, so the label never shows 0min.
        if (UserAccount.Instance.account.LockTime == 0)
        {
            UserAccount.Instance.account.LockTime = 10;
            UserAccount.Instance.Save();
        }
        if (!UserAccount.Instance.account.LockActive)
        {
            Show.text = "----";
        }
        else
        {
            Show.text = UserAccount.Instance.account.LockTime+"min";
        }
    }

    public void ActiveLock()
    {
        UserAccount.Instance.account.LockActive = true;
        UserAccount.Instance.Save();
    }

    public void UnActiveLock()
    {
        UserAccount.Instance.account.LockActive = false;
        UserAccount.Instance.Save();
    }

    public void SetLockTime(GameObject go)
    {
        // The minutes come from the clicked object's name, so a button named "15" sets 15.
        UserAccount.Instance.account.LockTime =  Convert.ToInt32(go.name);
        UserAccount.Instance.Save();
    }
}
