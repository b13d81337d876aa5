/*
 * A three-part rocket whose parts are indices into sprite arrays, used both as a template and as a
 * shooting rocket. Its methods set parts relative to another rocket (copy, differ in one part,
 * differ in all), compare rockets, and switch between silhouette and full color. Once shot, its 2D
 * physics either collides with another shot rocket, deflecting both, or enters a trigger, where it
 * explodes and calls Hitted on whoToDamage. The deflected flag, cleared only by Shoot, gates both
 * outcomes. ContextMenu entries run the same operations against anotherDebug from the inspector.
 */
using UnityEngine;

public class RKRocket : MonoBehaviour
{
    public Sprite[] tops, middles, bottoms;
    public int topNum, middleNum, bottomNum;
    public SpriteRenderer topPart, middlePart, bottomPart;
    public Animation bounceAnimation;
    [Space(16)]
    public RKRocket anotherDebug;
    [Space(16)]
    public RKPlayer whoToDamage;
    public FXAnimation whichEffect, whichEffectBeam, deflectEffect;

    private CircleCollider2D cc2d;
    private float shootForce = 800, spinForce = 70;
    private Color silhouette = new Color(0, 0, 0, 0.8f);
    /// <summary>
    /// Starts true, so a rocket that hasn't been shot reacts to neither collisions nor triggers.
    /// </summary>
    private bool deflected = true;
    
    public void Start()
    {
        cc2d = GetComponent<CircleCollider2D>();
    }

    [ContextMenu("Randomize")]
    public void Randomize()
    {
        // Random.Range(0, 5) yields 0 to 4, so each sprite array needs at least five entries.
        topNum = Random.Range(0, 5);
        middleNum = Random.Range(0, 5);
        bottomNum = Random.Range(0, 5);
        UpdatePart();
    }

    [ContextMenu("RandomizeAvoid")]
    public void RandomizeAvoidDB()
    {
        RandomizeAvoid(anotherDebug);
    }

    public void RandomizeAvoid(RKRocket anotherRocket)
    {
        topNum = RandFiveNotSame(anotherRocket.topNum);
        middleNum = RandFiveNotSame(anotherRocket.middleNum);
        bottomNum = RandFiveNotSame(anotherRocket.bottomNum);
        UpdatePart();
    }

    [ContextMenu("Match")]
    public void MatchDB()
    {
        Match(anotherDebug);
    }

    public void Match(RKRocket anotherRocket)
    {
        // When anotherDebug is assigned, it replaces the argument.
        if (anotherDebug != null) anotherRocket = anotherDebug;

        topNum = anotherRocket.topNum;
        middleNum = anotherRocket.middleNum;
        bottomNum = anotherRocket.bottomNum;
        UpdatePart();
    }

    [ContextMenu("RandomizeSimilar")]
    public void RandomizeSimilarDB()
    {
        RandomizeSimilar(anotherDebug);
    }

    public void RandomizeSimilar(RKRocket anotherRocket)
    {
        if (anotherDebug != null) anotherRocket = anotherDebug;

        // About 30% of the time the bottom part differs, and otherwise the top part does. The
        // middle always matches, which is what IsSimilar requires.
        if (Random.value > 0.7f)
        {
            topNum = anotherRocket.topNum;
            middleNum = anotherRocket.middleNum;
            bottomNum = RandFiveNotSame(anotherRocket.bottomNum);
        }
        else
        {
            topNum = RandFiveNotSame(anotherRocket.topNum);
            middleNum = anotherRocket.middleNum;
            bottomNum = anotherRocket.bottomNum;
        }
        UpdatePart();
    }

    private void UpdatePart()
    {
        topPart.sprite = tops[topNum];
        middlePart.sprite = middles[middleNum];
        bottomPart.sprite = bottoms[bottomNum];
    }

    /// <summary>
    /// Adds an offset of 1 to 4 modulo 5, so the result never equals the input. For example, input
    /// 3 with offset 4 gives 7 % 5 = 2. Input is expected to be in 0..4.
    /// </summary>
    private int RandFiveNotSame(int input)
    {
        int i = Random.Range(1, 5); //1 to 4
        return (input + i) % 5;
    }

    [ContextMenu("MakeSilhouette")]
    public void MakeSilhouette()
    {
        topPart.color = silhouette;
        middlePart.color = silhouette;
        bottomPart.color = silhouette;
    }

    [ContextMenu("MakeColor")]
    public void MakeColor()
    {
        topPart.color = Color.white;
        middlePart.color = Color.white;
        bottomPart.color = Color.white;
    }

    public bool CompareRocket(RKRocket anotherRocket)
    {
        if (topNum == anotherRocket.topNum &&
            middleNum == anotherRocket.middleNum &&
            bottomNum == anotherRocket.bottomNum)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the middle matches and at least one other part matches. An exact match also
    /// counts, so callers test CompareRocket first.
    /// </summary>
    public bool IsSimilar(RKRocket anotherRocket)
    {
        if (middleNum == anotherRocket.middleNum)
        {
            if (topNum == anotherRocket.topNum || bottomNum == anotherRocket.bottomNum)
                return true;
        } return false;
    }
    public void Bounce()
    {
        bounceAnimation.Play();
    }

    [ContextMenu("Shoot")]
    public void Shoot()
    {
        deflected = false;
        cc2d.enabled = true;
        whichEffectBeam.Play();
        // A single impulse along the rocket's local up axis; after this, the physics engine moves
        // the rocket.
        GetComponent<Rigidbody2D>().AddRelativeForce(Vector2.up * shootForce);
    }

    [ContextMenu("Deflect")]
    public void Deflect()
    {
        deflected = true;
        cc2d.enabled = false;
        Rigidbody2D rb2d = GetComponent<Rigidbody2D>();
        rb2d.velocity = Vector2.zero;
        // Zeroes the velocity, then pushes the rocket roughly diagonally down along its local axes
        // with a little randomness, and spins it.
        rb2d.AddRelativeForce(new Vector2(Random.Range(0.9f, 1.1f), Random.Range(-0.9f, -1.1f)) * shootForce);
        rb2d.AddTorque(spinForce);
    }

    public void RemoveSpeed()
    {
        Rigidbody2D rb2d = GetComponent<Rigidbody2D>();
        rb2d.velocity = Vector2.zero;
        rb2d.angularVelocity = 0;
        transform.localRotation = Quaternion.identity;
    }

    public void Hide()
    {
        cc2d.enabled = false;
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        // The first rocket's call deflects both, so the other one's call does nothing.
        if (deflected) return;
        Deflect();
        coll.gameObject.GetComponent<RKRocket>().Deflect();
        // The effect appears at the first contact point of the collision.
        deflectEffect.Play(coll.contacts[0].point);
        SoundEffectPlayer.Instance.PlaySwipeBomb1();
        SoundEffectPlayer.Instance.PlayOrchestralHit();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // A deflected rocket deals no damage.
        if (deflected) return;
        SoundEffectPlayer.Instance.PlayBomb();
        CameraControl.Instance.FlashOnce(0.8f);
        CameraControl.Instance.Shake(0.2f, 0.5f);
        Hide();
        whichEffect.Play();
        whoToDamage.Hitted();
    }
}
