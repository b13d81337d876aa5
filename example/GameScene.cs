// The part that every minigame scene shares: the shared singletons, the score, the tutorial module with its
// pages, characters, titles and Ready/Go, and the scene events that start the game. The pause overlay comes
// with the "AdditiveGameScene" that the tutorial module loads. A minigame's builder calls Build() and wires the
// returned events to its own start methods, as its scene file would.
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Build is the only entry point. It creates and wires every piece in one pass and returns the
	/// tutorial's events. The events' GameObject is a child of the TutorialModule, so a caller
	/// reaches the module with GetComponentInParent.
	/// </summary>
	public static class GameScene
	{
		/// <summary>
		/// pagesPerSide sets how many teach pages each side gets, named from index 0: the default 2
		/// gives PageBelow0, PageBelow1, PageAbove0 and PageAbove1.
		/// </summary>
		public static GenericEvents Build(int pagesPerSide = 2)
		{
			Kit.Common();
			var score = Kit.Obj("ScoreManager").AddComponent<ScoreManager>();
			// The two score number fields are non-public, so they are set by reflection, each with
			// a one-element array holding that player's ScoreNumber.
			SetPrivate(score, "scoreNumberP1", new[] { ScoreNumber("ScoreP1", score.transform) });
			SetPrivate(score, "scoreNumberP2", new[] { ScoreNumber("ScoreP2", score.transform) });

			var tutorial = Kit.Obj("TutorialModule").AddComponent<TutorialModule>();
			var t = tutorial.transform;
			tutorial.events = Kit.Add<GenericEvents>("Events", t);
			tutorial.teachPagesDown = Pages("PageBelow", pagesPerSide, t);
			tutorial.teachPagesUp = Pages("PageAbove", pagesPerSide, t);
			tutorial.ldb = Character("Ladybomb", t);
			tutorial.bbj = Character("Bomberjack", t);
			var camera = Kit.Obj("TutorialCamera", t, new Vector3(0f, 0f, -10f)).AddComponent<Camera>();
			// This is half the screen height in world units, so the camera spans the full height:
			// a 1280-pixel screen at 100 pixels per unit gives 6.4.
			camera.orthographicSize = Screen.height / 2f / Kit.PixelsPerUnit;
			tutorial.tutorialCamera = camera;
			// In every pair, index 0 is the lower player's piece at y 320 and index 1 the upper
			// player's at y 960; the ready signs and image positions below use the same two
			// heights.
			tutorial.ready = Pair<SpriteRenderer>("Ready", t);
			tutorial.go = Pair<SpriteRenderer>("Go", t);
			tutorial.goForces = Pair<FXAnimation>("GoForce", t);
			tutorial.hows = Titles("How", t);
			tutorial.tos = Titles("To", t);
			tutorial.plays = Titles("Play", t);
			tutorial.rims = Pair<Animation>("Rim", t);
			tutorial.bigs = Pair<Animation>("Big", t);
			tutorial.rimColors = Pair<SpriteRenderer>("RimColor", t);
			tutorial.bigColors = Pair<SpriteRenderer>("BigColor", t);
			tutorial.brightRimColors = Pair<SpriteRenderer>("BrightRimColor", t);
			tutorial.stripScrollers = Scrollers("Strip", 2, t);
			tutorial.howToPlayScrollers = Scrollers("HowToPlay", 4, t);
			tutorial.subtitleBelow = Subtitle("SubtitleBelow", t);
			tutorial.subtitleAbove = Subtitle("SubtitleAbove", t);
			tutorial.readyBelow = Kit.Sprite("ReadyBelow", 360, 320, 100f, t).gameObject.AddComponent<TutorialReady>();
			tutorial.readyAbove = Kit.Sprite("ReadyAbove", 360, 960, 100f, t).gameObject.AddComponent<TutorialReady>();
			tutorial.imagePositionBelow = Kit.Obj("ImagePositionBelow", t, Kit.World(360, 320)).transform;
			tutorial.imagePositionAbove = Kit.Obj("ImagePositionAbove", t, Kit.World(360, 960)).transform;
			// Kit.Fill runs after every explicit assignment. blackBG is never assigned in this
			// method yet is used on the next line, so it has to be set by the time Fill returns,
			// or that line throws.
			Kit.Fill(tutorial);
			tutorial.blackBG.AddComponent<SpriteRenderer>();
			// The titles, "Ready", "Go" and the ready signs show only when the tutorial turns them on.
			var titles = tutorial.hows.Concat(tutorial.tos).Concat(tutorial.plays).Select(a => a.GetComponent<SpriteRenderer>());
			// The ready signs' renderers sit on the same objects that carry TutorialReady, so
			// switching them off hides the signs without removing the components.
			var signs = new[] { tutorial.readyBelow.GetComponent<SpriteRenderer>(), tutorial.readyAbove.GetComponent<SpriteRenderer>() };
			foreach (var sr in tutorial.ready.Concat(tutorial.go).Concat(titles).Concat(signs)) sr.enabled = false;
			return tutorial.events;
		}

		/// <summary>
		/// GetField finds only fields declared on the target's own type (a private field of a base
		/// class is not returned) and gives null for a misspelt name; SetValue then throws.
		/// </summary>
		static void SetPrivate(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// The ScoreNumber gets a child "Digits" TextMesh under its own transform.
		/// </summary>
		static ScoreNumber ScoreNumber(string name, Transform parent)
		{
			var number = Kit.Add<ScoreNumber>(name, parent);
			Kit.Add<TextMesh>("Digits", number.transform);
			return number;
		}

		static TeachPage[] Pages(string name, int count, Transform parent)
		{
			var pages = new TeachPage[count];
			for (int i = 0; i < count; i++)
			{
				pages[i] = Kit.Add<TeachPage>(name + i, parent);
				Kit.Add<Animation>("Slide", pages[i].transform);
				// The same label goes into all three languages, so a page shows its own name, such
				// as "PageAbove1", whichever language is chosen.
				pages[i].explainText.englishText = pages[i].explainText.thaiText = pages[i].explainText.japaneseText = name + i;
			}
			return pages;
		}

		static TutorialSpine Character(string name, Transform parent)
		{
			var go = Kit.Sprite(name, 360, 640, 100f, parent).gameObject;
			go.AddComponent<SkeletonAnimation>();
			return go.AddComponent<TutorialSpine>();
		}

		/// <summary>
		/// One new sprite per player, and what comes back depends on T. For SpriteRenderer it is
		/// the sprite itself; for Animation it is the Animation already on the sprite object, found
		/// with GetComponent and so null if there is none; for any other T it is a newly added
		/// component.
		/// </summary>
		static T[] Pair<T>(string name, Transform parent) where T : Component
		{
			var pair = new T[2];
			for (int i = 0; i < 2; i++)
			{
				var sr = Kit.Sprite(name + (i == 0 ? "Below" : "Above"), 360, i == 0 ? 320 : 960, 100f, parent);
				pair[i] = typeof(T) == typeof(SpriteRenderer) ? sr as T : typeof(T) == typeof(Animation) ? sr.GetComponent<T>() : sr.gameObject.AddComponent<T>();
			}
			return pair;
		}

		/// <summary>
		/// Titles are plain Pair&lt;Animation&gt; results; Build turns their sprites off at its
		/// end.
		/// </summary>
		static Animation[] Titles(string name, Transform parent) { return Pair<Animation>(name, parent); }

		static HorizontalScroller[] Scrollers(string name, int count, Transform parent)
		{
			var scrollers = new HorizontalScroller[count];
			for (int i = 0; i < count; i++)
			{
				scrollers[i] = Kit.Add<HorizontalScroller>(name + i, parent);
				// Each scroller spawns at its own transform and scrolls one empty child item, with
				// one child sprite for its effects.
				scrollers[i].spawnPosition = scrollers[i].transform;
				scrollers[i].thingsToScroll = new[] { Kit.Obj(name + "Item" + i, scrollers[i].transform).transform };
				scrollers[i].spritesForEffects = new[] { Kit.Sprite(name + "Sprite" + i, 360, 640, 100f, scrollers[i].transform) };
				Kit.Fill(scrollers[i]);
			}
			return scrollers;
		}

		/// <summary>
		/// One object carries the UI Text, the Animation and the TutorialSubtitle that is returned.
		/// </summary>
		static TutorialSubtitle Subtitle(string name, Transform parent)
		{
			var go = Kit.Obj(name, parent);
			go.AddComponent<UnityEngine.UI.Text>();
			go.AddComponent<Animation>();
			return go.AddComponent<TutorialSubtitle>();
		}
	}
}
