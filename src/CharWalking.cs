/*
 * Holds a walking character's Spine skeleton and renderer: sets its draw order and picks one of
 * two skins, then loops "WaitForAbove" on track 0.
 */
using UnityEngine;

public class CharWalking : MonoBehaviour 
{
	public Animation jumpAnim;
	public MeshRenderer mesh;
	public SkeletonAnimation spine;

	void Start () {}

	void Update () {}

	public void SetDepth(int depth)
	{
		mesh.sortingOrder = depth;
	}

	public void SetCharacter(bool ladybomb)
	{
		if (ladybomb)
		{
			spine.skeleton.SetSkin("Ladybomb");	
		}
		else
		{
			spine.skeleton.SetSkin("Bomberjack");
		}
		spine.state.SetAnimation(0, "WaitForAbove", true);
	}
}
