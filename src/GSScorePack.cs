using UnityEngine;

public class GSScorePack : MonoBehaviour 
{
    public UISprite[] scores;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    /// <summary>
    /// Lights the first score pips, with one per point, and dims the rest; a score above the pip
    /// count lights them all.
    /// </summary>
    public void SetScore(int score)
    {
        for (int a = 0; a < scores.Length; a++)
        {
            if (a < score)
                scores[a].color = new Color(1f, 1f, 1f, 1f);
            else
                scores[a].color = new Color(0, 0, 0, 190 / 255f);
        }
    }
}
