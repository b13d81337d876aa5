// The game's own shared types as the jobs use them: touch states that buttons wait for.
using Example;
using UnityEngine;
using Xunit;

public class OwnTypesTests : GameTest
{
	[Fact]
	public void ATouchDownOnALinkButtonOpensItsLink()
	{
		Host.Build(() =>
		{
			Kit.Common();
			// The sprite is placed at the same screen point that the tap below hits.
			var button = Kit.Sprite("Link", 360, 640).gameObject.AddComponent<LinkButton>();
			Kit.Fill(button).link = "https://example.org/page";
		});

		Host.Tap(360, 640);
		Host.Run(0.5f);

		// Exactly one URL must have opened, so a second open from the same tap fails the
		// comparison.
		Assert.Equal(new[] { "https://example.org/page" }, Host.OpenedUrls);
	}

	[Fact]
	public void AnObjectMovedOnlyOnAnIpadStaysInPlaceOnAPhoneShapedScreen()
	{
		GameObject moved = null;
		Host.Build(() =>
		{
			Kit.MainCamera();
			moved = Kit.Obj("Moved", null, Kit.World(200, 900));
			moved.AddComponent<IfIpadMoveBy>().moveByMaximum = 2f;
		});

		// One frame lets the component act on the built scene before the position is compared.
		Host.Step();

		// The object must still sit where it was built, despite its moveByMaximum of 2.
		Assert.Equal(Kit.World(200, 900), moved.transform.position);
	}
}
