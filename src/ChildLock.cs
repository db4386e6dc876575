/*
 * A lock panel that shows a random multiplication and collects the digits typed on the number
 * buttons into a label. On Enter, it hides itself and calls OnUnlock if the digits equal the
 * product; otherwise it shows a notice for 0.5 seconds.
 */
using System;
using UnityEngine;

public class ChildLock : MonoBehaviour {

    public UILabel UiLabelInput;
    public UILabel UiLabel4Check;
    public int number;

    public Action OnUnlock;
    public void OnEnable()
    {
        // Integer Random.Range excludes its upper bound, so a is 1 to 99, b is 1 to 9, and the
        // product is at most 891, e.g. 42 x 7 = 294.
        int a = UnityEngine.Random.Range(1, 100);
        int b = UnityEngine.Random.Range(1, 10);
        number = a * b;
        UiLabel4Check.text = a + " x " + b +"=";
    }

    public void Enter()
    {
        if (UiLabelInput.text.IsNOTNullOrEmpty() && Convert.ToInt32(UiLabelInput.text) == number)
        {
            gameObject.SetActive(false);
            if (OnUnlock != null) OnUnlock();
        }
        else
        {
            GlobleMessage.Instance.ShowNotice("验证错误",0.5f);
        }
        // The entry is cleared after every attempt, whether the answer was right or wrong.
        UiLabelInput.text = string.Empty;
    }

    public void Update()
    {
        // More than five characters clears the entry; the largest possible answer has three
        // digits.
        if (UiLabelInput.text.Length > 5)
        {
            UiLabelInput.text = string.Empty;
        }
    }

    public void Zero()
    {
        UiLabelInput.text += "0";
    }

    public void One()
    {
        UiLabelInput.text += "1";
    }

    public void Two()
    {
        UiLabelInput.text += "2";
    }

    public void Three()
    {
        UiLabelInput.text += "3";
    }

    public void Four()
    {
        UiLabelInput.text += "4";
    }
    
    public void Five()
    {
        UiLabelInput.text += "5";
    }

    public void Six()
    {
        UiLabelInput.text += "6";
    }

    public void Seven()
    {
        UiLabelInput.text += "7";
    }
    
    public void Eight()
    {
        UiLabelInput.text += "8";
    }

    public void Night()
    {
        UiLabelInput.text += "9";
    }

}
