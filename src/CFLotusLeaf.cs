/*
 * Holds the frogs of one leaf. Spawn scatters frog sprites as children of the leaf sprite, and
 * MoveFrogsToPlayer turns each one toward a player's eat zone and slides it there. Frogs are found
 * again as leaf children tagged Respawn, and the counts CFLogic polls come from that same search.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CFLotusLeaf : MonoBehaviour
{
    public int maxFrog;

    public SpriteRenderer leaf;

    public SpriteRenderer frogPrefab;

    public float minRadiusPercent;
    public float maxRadiusPercent;
    public float shiftPercent;

    public Animation leafAnim;
    public float offsetAnim;

    // Use this for initialization
    private void Start() {
        
        // Setting the clip time after Play starts the spin at offsetAnim seconds, so leaves with
        // different offsets turn out of step.
        leafAnim.Play("LeafSpin");
        leafAnim["LeafSpin"].time = offsetAnim;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void Spawn(int amount)
    {
        float ang = UnityEngine.Random.Range(0, 360);
        // Integer division: with 7 frogs the gap is 51 degrees, spacing frogs around the leaf from
        // a random start angle.
        float angleGap = 360 / amount;

        // World width of the leaf sprite, so the radius percentages follow the leaf's x scale.
        float size = leaf.sprite.bounds.size.x * leaf.transform.localScale.x;
        float minRadius = size * minRadiusPercent / 100;
        float maxRadius = size * maxRadiusPercent / 100;

        for (int i = 0; i < amount; i++)
        {
            float frogAngle = ang + angleGap * i;

            // The first frog keeps the base angle exactly, and the others get up to shiftPercent
            // degrees of jitter either way.
            if (i > 0)
            {
                frogAngle += UnityEngine.Random.Range(-shiftPercent, shiftPercent);
            }

            float angRad = Mathf.Deg2Rad * frogAngle;

            float radius = UnityEngine.Random.Range(minRadius, maxRadius);

            Vector3 pos = Vector3.zero;

            float x = Mathf.Cos(angRad) * radius;
            float y = Mathf.Sin(angRad) * radius;
            float z = 0f;

            pos = new Vector3(x, y, z);

            Transform frog = (UnityEngine.Object.Instantiate(frogPrefab, Vector3.zero, Quaternion.identity) as SpriteRenderer).transform;
            // The frog still sits at the origin, so rotating it around pos only gives it a random
            // facing; its position is overwritten below.
            frog.RotateAround(pos, Vector3.forward, UnityEngine.Random.Range(0, 360));
            frog.name = "Frog" + i;
            // Parenting makes the frog turn with the spinning leaf and lets GetChildFrogs find it.
            frog.parent = leaf.transform;

            frog.localPosition = pos;
        }
    }

    /// <summary>
    /// Quadratic ease-in, b plus c times (t/d) squared: with b 0, c 1 and d 1, a t of 0.5 gives
    /// 0.25.
    /// </summary>
    private float EaseInQuad(float t, float b, float c, float d)
    {
        t /= d;
        return c * t * t + b;
    }

    /// <summary>
    /// Turns the frog toward target in 0.25 seconds, then accelerates it there in 0.5 seconds.
    /// Subtracting 90 degrees aims the sprite's up axis at the target. Vector3.Lerp clamps, so the
    /// frog then rests on target, and the loop ends only once the frog is destroyed.
    /// </summary>
    private IEnumerator RotateThenMoveFrog(Transform frog, Vector3 target)
    {
        Vector3 startPos = frog.position;
        Quaternion startRot = frog.rotation;

        Vector3 targetDirection = new Vector3(target.x, target.y, 0) - new Vector3(frog.position.x, frog.position.y, 0);

        float targetAngle = Mathf.Atan2(targetDirection.y, targetDirection.x) * Mathf.Rad2Deg;

        Quaternion targetRot = Quaternion.AngleAxis(targetAngle - 90, Vector3.forward);

        float dt = 0;
        while (true)
        {
            dt += Time.deltaTime * 4;

            frog.rotation = Quaternion.Slerp(startRot, targetRot, dt);

            if (dt > 1)
            {
                break;
            }

            yield return null;
        }

        float uniformSpeed = 2f;

        dt = 0;
        while (true)
        {
            if (frog == null)
            {
                break;
            }

            dt += Time.deltaTime * uniformSpeed;

            frog.position = Vector3.Lerp(startPos, target, EaseInQuad(dt, 0, 1, 1));

            yield return null;
        }
    }

    /// <summary>
    /// Starts one move per frog present now, then waits until the leaf has no frogs left.
    /// </summary>
    private IEnumerator MovingFrogs(Vector2 pos)
    {
        List<Transform> frogs = GetChildFrogs();

        foreach (Transform t in frogs)
        {
            StartCoroutine(RotateThenMoveFrog(t, pos));
        }

        while (true)
        {
            frogs = GetChildFrogs();
            if (frogs.Count == 0)
            {
                yield break;
            }
            yield return null;
        }
    }

    public void MoveFrogsToPlayer(CFPlayer player)
    {
        // The eat zone position is read once, so frogs head to where it stood at this call.
        StartCoroutine(MovingFrogs(player.eatZone.transform.position));
    }

    public int GetCurrentFrogs()
    {
        return GetChildFrogs().Count;
    }

    public void RemoveFrog(GameObject frog)
    {
        Destroy(frog);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so GetCurrentFrogs still counts these frogs
    /// until then.
    /// </summary>
    public void ClearFrog()
    {
        List<Transform> frogs = GetChildFrogs();
        foreach (Transform f in frogs)
        {
            Destroy(f.gameObject);
        }
    }

    /// <summary>
    /// Only children tagged Respawn count as frogs; any other child of the leaf sprite is ignored.
    /// </summary>
    private List<Transform> GetChildFrogs()
    {
        List<Transform> children = new List<Transform>();

        foreach (Transform t in leaf.transform)
        {
            if (t.CompareTag("Respawn"))
            {
                children.Add(t);
            }
        }

        return children;
    }
}
