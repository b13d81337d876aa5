/*
 * Setup's body is empty, so calling it with any score limit does nothing.
 */
using UnityEngine;

public class ScoreGauge : MonoBehaviour
{
    const float spacings = 20.0f;
    public Sprite scoreSprite = null;
    public Sprite remainSprite = null;

    
    public void Setup( int scoreLimit = 0 )
    {
    }
}
