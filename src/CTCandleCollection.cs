using UnityEngine;

/// <summary>
/// Two queues of candles, one per side, revealed in order as that side scores.
/// </summary>
public class CTCandleCollection : SingletonMonobehaviour<CTCandleCollection> {

    //Holds all CTCandleKuns on hold
    public CTCandleKun[] aboves;
    public CTCandleKun[] belows;
    int aboveCounter = 0;
    int belowCounter = 0;

    //Called in the middle of game when CTCatchingArea catches the smallCookie; false once that side's candles are all lit
    public bool Spawn(bool top){
        if(top ? aboveCounter >= aboves.Length : belowCounter >= belows.Length)
            return false;
        if(top){
            aboves[aboveCounter].Begin();
            aboveCounter++;
        } else {
            belows[belowCounter].Begin();
            belowCounter++;
        }
        return true;
    }

    //Called in the middle of game to speed up CTCandleKuns
    public void SpeedUp() {
        foreach(CTCandleKun c in aboves) {
            c.SpeedUp();
        }
        foreach(CTCandleKun c in belows) {
            c.SpeedUp();
        }
    }

    //Called to replace candleKuns back to home after finishing game
    public void GoHome() {
        foreach(CTCandleKun c in aboves) {
            c.GoHome();
        }
        foreach(CTCandleKun c in belows) {
            c.GoHome();
        }
    }


}
