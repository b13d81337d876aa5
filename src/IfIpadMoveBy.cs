/*
 * Shifts the object right in world units by a share of moveByMaximum, chosen from the screen
 * aspect (width/height).
 */
using UnityEngine;

public class IfIpadMoveBy : MonoBehaviour
{
    public float moveByMaximum;

    const float iPadRes = 3f / 4f;

    const float iPhone5Res = 9f / 16f;

    // Use this for initialization
    void Start()
    {
        Debug.Log(Camera.main.aspect);
        Debug.Log(Screen.width + " " + Screen.height);
        float aspect = (float)Screen.width / (float)Screen.height;

        Vector3 loc = transform.position;
        loc = Camera.main.WorldToScreenPoint(loc);
        Debug.Log(iPhone5Res + " " + iPadRes + " " + aspect);
        // InverseLerp clamps to 0..1: aspect 9/16 gives 0, 3/4 gives 1, and 0.65625 gives 0.5,
        // which moves the object half of moveByMaximum.
        float percentage = Mathf.InverseLerp(iPhone5Res, iPadRes, aspect);
        Debug.Log(percentage);
        loc = Camera.main.ScreenToWorldPoint(loc);
        loc.x += moveByMaximum * percentage;

        transform.position = loc;
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // Shows the full possible offset while the object is selected.
        Gizmos.DrawLine(transform.position, transform.position + new Vector3(moveByMaximum, 0, 0));
    }
}
