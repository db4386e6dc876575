using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects waiting dialogs and ends them all on one click.
/// </summary>
public class GlobleDialog : MonoBehaviour {

    public HashSet<ShowDialog> DialogActions = new HashSet<ShowDialog>();
   
    public void RegistWaitDialog(ShowDialog dialog)
    {
        DialogActions.Add(dialog);
    }
    

    public void Click()
    {
        // Taken out of the set first: ending a dialog may register the next one.
        List<ShowDialog> dialogs = new List<ShowDialog>(DialogActions);
        DialogActions.Clear();
        foreach (ShowDialog dialog in dialogs)
        {
            dialog.End();
        }
    }
}
