using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Every 30 seconds, starting 30 seconds after Start, checks whether the lock has been on for
/// longer than the set minutes since the last reset. If so, it shows the ChildLock panel; unlocking
/// the panel restarts the timer.
/// </summary>
public class LockUpdate : MonoBehaviour {

    public DateTime start;
    public ChildLock ChildLock;

    void Start()
    {

        start = DateTime.Now;
        ChildLock.OnUnlock = () => { start = DateTime.Now; };
        InvokeRepeating("Check",30,30);

    }

    void Check()
    {
        // While the lock is off the timer keeps resetting, so switching the lock on starts a full
        // period.
        if (!UserAccount.Instance.account.LockActive)
        {
            start = DateTime.Now;
            return;
        }
        if (start + TimeSpan.FromMinutes(UserAccount.Instance.account.LockTime) < DateTime.Now)
        {
            start = DateTime.Now;
            ChildLock.gameObject.SetActive(true);
        }
    }
}
