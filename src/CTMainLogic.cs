using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The cookie tap game: from "Go" the shooters fire cookies across the screen and a tap on a cookie
/// explodes it. The pieces of a normal cookie fall to the lower catcher, those of a special cookie
/// to the upper one, and each catching area scores its side. A side that has lit its last candle
/// ends the game.
/// </summary>
public class CTMainLogic : MonoBehaviour {
    public enum LogicState {
        Tutorial, Play, Result
    }

    //The live cookies that a tap is tested against. The shooters add them and CTDestroyer removes
    //the ones that leave the screen.
    public static List<CTCookie> objs = new List<CTCookie>();

    public CTCookieShooter[] shooters;
    public CTCatcher[] catchers;

    //Shooting schedule: every shootInterval seconds one shooter, picked at random, fires a super
    //pair with the chance superCookieChance, else a normal or a special cookie.
    public float shootInterval;
    public float shootForce;
    public float shootWiggle;
    public float superCookieChance;

    private LogicState state = LogicState.Tutorial;

    void Awake () {
        // The list is static, so the cookies of an earlier game are dropped here.
        objs.Clear();
    }

    // A touch that begins on cookies explodes them.
    void Update () {
        if (state != LogicState.Play)
            return;
        // Each point lights one candle of its side: P1's the lower row, P2's the upper one.
        CTCandleCollection candles = CTCandleCollection.Instance;
        if (ScoreManager.Instance.ScoreP1 >= candles.belows.Length
            || ScoreManager.Instance.ScoreP2 >= candles.aboves.Length) {
            StartCoroutine(Finish());
            return;
        }
        foreach (TouchInfo touch in InputUtility.GetListTouchInfoAnywhere()) {
            if (touch.touchState != TouchState.Begin)
                continue;
            Vector3 position = InputUtility.ConvertScreenToWorldPoint(touch.touchPos);
            // The cookies' bounds are flat, so z must be theirs.
            position.z = 0f;
            foreach (CTCookie cookie in objs) {
                if (cookie.IsInCookie(position)) {
                    cookie.Explode();
                }
            }
        }
    }

    IEnumerator ShootingRoutine () {
        while (state == LogicState.Play) {
            CTCookieShooter shooter = shooters[Random.Range(0, shooters.Length)];
            if (Random.value < superCookieChance) {
                shooter.ShootSuperCookie();
            } else if (Random.value > 0.5f) {
                shooter.ShootNormalCookie(shootForce, shootWiggle);
            } else {
                shooter.ShootSpecialCookie(shootForce, shootWiggle);
            }
            yield return new WaitForSeconds(shootInterval);
        }
    }

    IEnumerator Finish () {
        // Result stops the shooting and the taps; with the catching areas off, the pieces still
        // falling score nothing more.
        state = LogicState.Result;
        foreach (CTCatchingArea area in FindObjectsOfType<CTCatchingArea>()) {
            area.enabled = false;
        }
        // A catcher chases the pieces of its side while any are left, so it is sent to the centre
        // once they have all left the screen.
        while (CTSmallCookie.AllSmallCookies.Count > 0)
            yield return null;
        foreach (CTCatcher catcher in catchers) {
            catcher.GoToCenter();
        }

        yield return new WaitForSeconds(1.25f);
        CameraControl.Instance.GameSet();
        // A catcher left running would switch its pose back every frame.
        foreach (CTCatcher catcher in catchers) {
            catcher.enabled = false;
            catcher.EndPose();
        }
        CTCandleCollection.Instance.GoHome();
        yield return new WaitForSeconds(2.0f);
        SceneTransitionManager.GoToResultScreen(ScoreManager.Instance.ScoreP1, ScoreManager.Instance.ScoreP2, ScoreManager.Instance.Judgment(), false);
    }

    /// <summary>
    /// The catchers hold their starting pose until the game starts.
    /// </summary>
    public void SetTutorialState () {
        state = LogicState.Tutorial;
        foreach (CTCatcher catcher in catchers) {
            catcher.enabled = false;
            catcher.Ready();
        }
    }

    public void SetPlayState () {
        state = LogicState.Play;
        foreach (CTCatcher catcher in catchers) {
            catcher.enabled = true;
        }
        StartCoroutine(ShootingRoutine());
    }
}
