/*
 * Singleton that holds the account. Awake loads it from PlayerPrefs. Empty or unreadable data is
 * replaced by a new account, which is saved at once.
 */
using System;
using Assets.Tools.Script.Helper;
using UnityEngine;

public class UserAccount : MonoBehaviour
{
    public static UserAccount Instance;
    [SerializeField]
    public Account account;
    public void Awake()
    {
        Instance = this;
        Load();
    }
    public void Load()
    {
        var json = PlayerPrefs.GetString("UserAccount");
        if (json.IsNullOrEmpty())
        {
            NewAccount();
        }
        else
        {
            try
            {
                account = SeralizeHelper.FromByteString<Account>(json);
            }
            catch (Exception)
            {
                NewAccount();
            }
        }
    }
    public void NewAccount()
    {
        account = new Account();
        // If the identifier arrives asynchronously, the Save below runs without it, and the UID is
        // stored only at a later Save.
        OSPNative.GetIdentifier((id) => { account.UID = id; });
        Save();
   }
    public void Save()
    {
        PlayerPrefs.SetString("UserAccount", SeralizeHelper.ToByteString(account));
    }
}
