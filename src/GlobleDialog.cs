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
        foreach (ShowDialog dialog in DialogActions)
        {
            dialog.End();
        }
        // Cleared after the loop, as changing a HashSet while iterating it throws.
        DialogActions.Clear();
    }
}
