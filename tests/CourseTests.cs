using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The course's pieces, each reached by a shot from the start of hole 1 (README's course table).
public class CourseTests
{
	const string Level = "GameRoot/WorldRoot/GameTransform/LevelsRoot/Level/";

	/// <summary>Hole 1 with the acorn resting at the start; then a shot dragged to (x, y) if given.</summary>
	static Session Hole(int x = 0, int y = 0)
	{
		Session s = Session.Start();
		s.Run("tap GUI/MainMenuFree/Play");
		s.Run("tap GUI/HelpScreen/Back");
		s.Run("wait 7");
		if (x != 0) Shoot(s, x, y);
		return s;
	}

	static string Shoot(Session s, int x, int y)
	{
		return s.Run("drag GameRoot/WorldRoot/GameTransform/BallSelector 320 568 " + x + " " + y);
	}

	static T Piece<T>(string name) where T : Component { return GameObject.Find(Level + name).GetComponent<T>(); }

	static Transform Acorn { get { return GameManager.Instance.Acorn; } }

	/// <summary>Frames until a printed line holds text (at most 10 s); returns the lines printed.</summary>
	static string Until(string text)
	{
		int from = Engine.Log.Count;
		for (int i = 0; i < 300 && !Engine.Log.Skip(from).Any(l => l.Contains(text)); i++) Engine.Step();
		Assert.Contains(Engine.Log.Skip(from), l => l.Contains(text));
		return string.Join("\n", Engine.Log.Skip(from));
	}

	static void Near(Vector3 expected, Vector3 actual, float within = 1f)
	{
		Assert.InRange(Vector3.Distance(new Vector3(expected.x, expected.y), new Vector3(actual.x, actual.y)), 0f, within);
	}

	[Fact]
	public void PuddleSplashesFrustratesAndRespawnsTheAcornCountingTheStroke()
	{
		Session s = Hole(320, 680);
		Assert.Contains("WaterSplash plays Splash", s.Run("wait 2"));
		Assert.False(Acorn.GetComponent<Acorn>().GetVisibility());
		Assert.Contains("Frustrated", s.Run("wait 2"));
		Assert.Equal(Kudos.KudosType.FRUSTRATED, Kudos.Instance.kudosShowing);
		// Still in the water, the stroke not yet counted.
		Assert.InRange(Acorn.position.y, -430f, -350f);
		Assert.Equal("0", GameManager.Instance.StrokeNumber.Text);
		s.Run("wait 2");
		Near(Piece<Transform>("Puddle/RespawnPosition").position, Acorn.position);
		Assert.True(Acorn.GetComponent<Acorn>().GetVisibility());
		Assert.Equal("1", GameManager.Instance.StrokeNumber.Text);
		// One shot, one stroke: the resting acorn does not count it again.
		s.Run("wait 2");
		Assert.Equal("1", GameManager.Instance.StrokeNumber.Text);
	}

	[Fact]
	public void GoldenAcornsChimeBurstForThreeSecondsAndCount()
	{
		Session s = Hole(432, 568);
		Until("GoldenAcornCollect");
		GameObject burst = GameObject.Find("AcornBurst(Clone)");
		Assert.True(burst);
		Assert.Equal(1, GameManager.Instance.goldenAcornsCollected);
		Assert.Null(GameObject.Find(Level + "GoldenAcorn1"));
		s.Run("wait 2.9");
		Assert.True(burst);
		s.Run("wait 0.2");
		Assert.False(burst);
		s.Run("wait 1");
		Assert.Equal(3, GameManager.Instance.goldenAcornsCollected);
		Assert.Equal(3, Engine.Log.Count(l => l.Contains("GoldenAcornCollect")));
	}

	[Fact]
	public void PortalDrawsTheAcornInHidesItAndThrowsItOutOfTheExit()
	{
		Session s = Hole(349, 676);
		Transform look = Acorn.Find("acorn2/Circle_001");
		float size = look.localScale.x;
		Until("PortalIn");
		Assert.True(Acorn.rigidbody.isKinematic);
		for (int i = 0; i < 30 && look.gameObject.activeSelf; i++) Engine.Step();
		Assert.False(look.gameObject.activeSelf);
		Near(Piece<Transform>("Portal").position, Acorn.position);
		Until("PortalOut");
		Transform exit = Piece<Transform>("PortalExit");
		Near(exit.position, Acorn.position);
		Near(exit.TransformDirection(Vector3.up) * 300f, Acorn.rigidbody.velocity, 0.01f);
		Assert.False(Acorn.rigidbody.isKinematic);
		Assert.True(look.gameObject.activeSelf);
		Assert.Equal(size, look.localScale.x, 3);
		Assert.Equal(Color.white, look.GetComponent<MeshRenderer>().sharedMaterial.color);
	}

	[Fact]
	public void BumperBoostsTheAcornAndWallsBeetlesAndGrownMolesSoundOnHit()
	{
		Session s = Hole(287, 444);
		int from = Engine.Log.Count;
		Vector3 prev = Vector3.one, before = Vector3.one;
		for (int i = 0; i < 90 && !Engine.Log.Skip(from).Contains("[sprite] Bumper plays Collision"); i++)
		{
			prev = before;
			before = Acorn.rigidbody.velocity;
			Engine.Step();
		}
		// That frame's change in x and y is the drag of the frame before times the bounce.
		Vector3 after = Acorn.rigidbody.velocity;
		Assert.Equal(1.2f * before.x / prev.x, after.x / before.x, 3);
		Assert.Equal(1.2f * before.y / prev.y, after.y / before.y, 3);

		s = Hole(264, 471);
		Assert.Contains("WallCollide", s.Run("wait 4"));
		s = Hole(241, 489);
		Assert.Contains("Beetle plays BeetleCollide", s.Run("wait 4"));
		s = Hole();
		Mole mole = Piece<Mole>("Mole");
		for (int i = 0; i < 450 && mole.state != Mole.State.GROWN; i++) Engine.Step();
		Shoot(s, 212, 539);
		Assert.Contains("Mole plays MoleCollide", s.Run("wait 3"));
		// It shrinks, and with the acorn beside it gives no further tell, until the acorn leaves.
		Assert.DoesNotContain("Mole plays Tell", s.Run("wait 12"));
		Shoot(s, 428, 568);
		string log = s.Run("wait 12");
		Assert.Contains("Mole plays Tell", log);
		Assert.Contains("Mole plays Grow", log);
	}

	[Fact]
	public void BeaverHoldsItsTailUpWhileTheAcornRestsBeneath()
	{
		Session s = Hole(241, 647);
		Beaver beaver = Piece<Beaver>("Beaver");
		s.Run("wait 6");
		Assert.True(beaver.isAcornUnderTailZone);
		int from = Engine.Log.Count;
		for (int i = 0; i < 180; i++)
		{
			Engine.Step();
			Assert.NotEqual(Beaver.State.TAIL_DOWN, beaver.state);
			Assert.False(beaver.tailCollisionZone.enabled);
		}
		Assert.Contains(Engine.Log.Skip(from), l => l.StartsWith("[sprite] Beaver plays RaisedBlink"));
	}

	[Fact]
	public void GateTurnsItsColliderOffOnlyWhileOpen()
	{
		Hole();
		Gate gate = Piece<Gate>("Gate");
		int changes = 0;
		bool was = gate.isOpen;
		for (int i = 0; i < 300; i++, was = gate.isOpen)
		{
			Engine.Step();
			// The collider is back as soon as the gate starts to close.
			Assert.Equal(!gate.isOpen || gate.PackedGate.playingAnim == "GateClose", gate.collider.enabled);
			if (gate.isOpen != was) changes++;
		}
		Assert.InRange(changes, 4, 5);
	}

	[Fact]
	public void FrogMoleAndMushroomHoldBackOnlyWhileTheAcornIsNear()
	{
		// Each shot rests in one piece's trigger: that piece holds back, the others (and the beaver) cycle on.
		string[] moves = { "Frog plays TongueOut", "Mole plays Grow", "Mushroom plays Grow", "Beaver plays TailRaise (reverse)" };
		int[,] shots = { { 212, 597 }, { 212, 539 }, { 223, 624 } };
		for (int near = 0; near < 3; near++)
		{
			Session s = Hole(shots[near, 0], shots[near, 1]);
			s.Run("wait 3");
			string[] lines = s.Run("wait 13").Split('\n');
			for (int k = 0; k < moves.Length; k++) Assert.Equal(k != near, lines.Contains("[sprite] " + moves[k]));
			Assert.True(new[] { Piece<Frog>("Frog").willNotLash, Piece<Mole>("Mole").isBashful, Piece<Mushroom>("Mushroom").isBashful }[near]);
			// The mole was shrunk when the acorn came: no hit sound.
			Assert.DoesNotContain(Engine.Log, l => l.Contains("MoleCollide"));
		}
	}

	[Fact]
	public void WindPushesTheRollingAcornOnlyWhileItRadiates()
	{
		float[] restX = new float[2];
		for (int late = 0; late < 2; late++)
		{
			// Shot after 1 s the acorn arrives while the beetle idles; after 5 s, while it radiates.
			Session s = Hole();
			ForceRadiator wind = Piece<ForceRadiator>("WindBeetle");
			s.Run("wait " + (1 + 4 * late));
			Shoot(s, 208, 568);
			int from = Engine.Log.Count;
			for (int i = 0; i < 300; i++)
			{
				Engine.Step();
				string phase = Engine.Log.Last(l => l.StartsWith("[sprite] WindBeetle plays"));
				Assert.Equal(phase == "[sprite] WindBeetle plays Fly (reverse)", wind.isRadiating);
				// A resting acorn is held in place and gathers no speed.
				if (Acorn.rigidbody.constraints != RigidbodyConstraints.None) Assert.Equal(Vector3.zero, Acorn.rigidbody.velocity);
			}
			// Idle, open, radiate, close, and round again.
			string[] order = { "Idle", "Open", "Fly (reverse)", "Open (reverse)" };
			string[] seen = Engine.Log.Skip(from).Where(l => l.StartsWith("[sprite] WindBeetle")).Select(l => l.Substring(26)).ToArray();
			Assert.True(seen.Length >= 5);
			for (int i = 1; i < seen.Length; i++) Assert.Equal(order[(System.Array.IndexOf(order, seen[i - 1]) + 1) % 4], seen[i]);
			restX[late] = Acorn.position.x;
		}
		Assert.InRange(restX[0], 390f, 400f);
		Assert.InRange(restX[1], 450f, 700f);
	}

	[Fact]
	public void AcornGrabberCarriesTheAcornAndHidesTheSquirrel()
	{
		Session s = Hole(376, 665);
		s.Run("wait 4");
		Transform grabber = Piece<Transform>("AcornGrabber");
		Assert.Same(grabber, Acorn.parent);
		Assert.False(GameManager.Instance.Squirrel.gameObject.activeSelf);
		// It turns to face each leg, so the acorn keeps its place in the grabber, not in the world.
		Vector3 at = grabber.position, local = Acorn.localPosition;
		s.Run("wait 1.5");
		Assert.InRange(Vector3.Distance(at, grabber.position), 10f, 60f);
		Near(grabber.TransformPoint(local), Acorn.position, 0.01f);
	}

	[Fact]
	public void FlowerZoneSeizesTheAcornAndTheTurningFlowerEjectsIt()
	{
		// Three seconds later the flower has turned its first zone, RedZone, to the shot.
		Session s = Hole();
		s.Run("wait 3");
		Shoot(s, 422, 670);
		Until("RedZone sieze acorn");
		FlowerZone[] zones = Piece<Flower>("Flower").flowerZones;
		FlowerZone zone = zones.Single(z => z.doesContainAcorn);
		Assert.Same(zone.positionToHoldAcorn, Acorn.parent);
		Assert.True(Acorn.rigidbody.isKinematic);
		// Held while the flower stands still; ejected once it turns again.
		AutoRotater turn = Piece<AutoRotater>("Flower");
		turn.enabled = false;
		s.Run("wait 2");
		Assert.True(zone.doesContainAcorn);
		turn.enabled = true;
		Until("RedZone eject acorn");
		// No zone may seize it straight back, not only the one that held it.
		Assert.All(zones, z => Assert.False(z.canSieze));
		Vector3 target = zone.positionToEjectAcorn.position;
		// Physics comes back only when the 1.5 s tween has brought it out.
		s.Run("wait 1.4");
		Assert.True(Acorn.rigidbody.isKinematic);
		Near(target, Acorn.position, 5f);
		s.Run("wait 0.3");
		Assert.False(Acorn.rigidbody.isKinematic);
		Assert.Same(GameManager.Instance.GameTransform, Acorn.parent);
	}

	[Fact]
	public void HillAcceleratesTheAcornAndTheDepthSorterTakesItsSide()
	{
		Session s = Hole();
		Transform sorter = Piece<Transform>("DepthSorter");
		// The acorn above the change point: the sorter sits behind it.
		Assert.Equal(Acorn.position.z + 10f, sorter.position.z);
		Shoot(s, 291, 676);
		Until("Entering Hill Zone");
		// Each frame inside adds extraForce per second to the velocity, after the frame's drag.
		Vector3 v = Acorn.rigidbody.velocity;
		Engine.Step();
		Near(v * (1f - 2f / 30f) + Piece<HillRegion>("Hill").extraForce / 30f, Acorn.rigidbody.velocity, 0.01f);
		s.Run("wait 4");
		Near(new Vector3(151f, -564f), Acorn.position, 2f);
		Assert.Equal(Acorn.position.z - 10f, sorter.position.z);
	}

	[Fact]
	public void KudosTriggerCheersOnlyTheFirstTime()
	{
		Session s = Hole(264, 665);
		Until("KudosIn");
		Assert.Equal(Kudos.KudosType.CHEERS, Kudos.Instance.kudosShowing);
		s.Run("wait 4");
		// Out to the right and back through it: no second kudos.
		Shoot(s, 240, 568);
		s.Run("wait 4");
		Shoot(s, 400, 568);
		string log = s.Run("wait 4");
		Near(new Vector3(198f, -342f), Acorn.position, 5f);
		Assert.DoesNotContain("KudosIn", log);
	}

	[Fact]
	public void SusanRotaterRumbleAndSplinePatrollerKeepMoving()
	{
		Hole();
		Transform susan = Piece<Transform>("LazySusan"), flower = Piece<Transform>("Flower");
		Transform rumble = Piece<Transform>("Rumble"), patroller = Piece<Transform>("SplinePatroller");
		float susanZ = susan.eulerAngles.z, flowerZ = flower.eulerAngles.z;
		Vector3 lap = patroller.position;
		float rumbleY = rumble.localPosition.y;
		List<float> heights = new List<float>();
		for (int i = 0; i < 30; i++)
		{
			Engine.Step();
			heights.Add(rumble.localPosition.y);
			Vector3 d = patroller.position - Piece<Transform>("Spline").position;
			Assert.Equal(40f, Mathf.Max(Mathf.Abs(d.x), Mathf.Abs(d.y)), 2);
		}
		// The lazy susan turns a degree a frame, the flower's rotater -45 a second.
		Assert.Equal(30f, Mathf.Repeat(susan.eulerAngles.z - susanZ, 360f), 1);
		Assert.Equal(45f, Mathf.Repeat(flowerZ - flower.eulerAngles.z, 360f), 1);
		Assert.InRange(heights.Max() - heights.Min(), 1f, 10f);
		// Along the 80-unit square (a quarter of it in a second), round in four seconds.
		Assert.InRange(Vector3.Distance(lap, patroller.position), 55f, 80f);
		Engine.Run(3f);
		Near(lap, patroller.position, 0.5f);
		// Each burst ends where it began: after many, the rumble is still within its shake.
		Assert.InRange(rumble.localPosition.y - rumbleY, -0.5f, 1f);
	}

	[Fact]
	public void PatrollerLoopsOrPingPongsThroughItsWaypoints()
	{
		foreach (bool pingPong in new[] { false, true })
		{
			Engine.Reset();
			Patroller p = new GameObject("Patroller").AddComponent<Patroller>();
			p.timePerSegment = 0.5f;
			p.pingPong = pingPong;
			// A square, so no leg passes over another waypoint.
			for (int i = 0; i < 4; i++)
				p.wayPoints.Add(Make.Obj(null, "Waypoint" + i, i == 1 || i == 2 ? 10f : 0f, i >= 2 ? 10f : 0f));
			List<int> order = new List<int> { 0 };
			List<float> turns = new List<float>();
			for (int f = 0; f < 150; f++)
			{
				Engine.Step();
				int at = p.wayPoints.FindIndex(w => Vector3.Distance(w.position, p.transform.position) < 0.01f);
				if (at >= 0 && at != order.Last()) order.Add(at);
				float turn = (float)System.Math.Round(p.transform.eulerAngles.z);
				if (turns.Count == 0 || turn != turns.Last()) turns.Add(turn);
			}
			// Ping-pong turns back at each end.
			Assert.Equal(pingPong ? new[] { 0, 1, 2, 3, 2, 1, 0, 1 } : new[] { 0, 1, 2, 3, 0, 1, 2, 3 }, order.Take(8));
			// Each leg faces its way: right 90, up 180, left 270, down 0.
			Assert.Equal(pingPong ? new[] { 90f, 180f, 270f, 90f, 0f, 270f } : new[] { 90f, 180f, 270f, 0f, 90f, 180f }, turns.Take(6));
		}
	}
}
