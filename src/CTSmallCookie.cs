using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A small piece thrown out by an exploding cookie. The catchers chase the pieces of their side and
/// the catching areas score them.
/// </summary>
public class CTSmallCookie : MonoBehaviour {

    //Every piece alive, for the catchers and the catching areas
    public static List<CTSmallCookie> AllSmallCookies = new List<CTSmallCookie>();

    //Set on the pieces of special cookies, which fall toward the upper side
    public bool reversedSide;

    void Awake () {
        AllSmallCookies.Add(this);
    }

    void OnDestroy () {
        AllSmallCookies.Remove(this);
    }

    /// <summary>
    /// Called by a catching area inside its loop over AllSmallCookies: the piece leaves the list
    /// only when it is destroyed at the end of the frame, so the loop goes on safely.
    /// </summary>
    public void Dest () {
        Destroy(gameObject);
    }
}
