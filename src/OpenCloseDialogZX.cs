/*
 * Z opens and X closes the panel, each subject to V2Panel's own guards.
 */
using UnityEngine;

public class OpenCloseDialogZX : MonoBehaviour {

    public V2Panel panel;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
            panel.ShowPanel();

        if (Input.GetKeyDown(KeyCode.X))
            panel.HidePanel();
    }
}
