// Host: the course builder, standing in for the 18 level scenes named in GameManager.Levels. Every
// level loads the same course: a root named "Level" with its start, flag and hole, camera bounds and
// one of each level piece. Pieces sit on rays from the start point (angle from +x, counter-clockwise;
// distance in units, one unit a pixel), so one shot from the start reaches each; the README lists them.
using UnityEngine;
using static Make;

public static class Course
{
	public static readonly string[] Names =
	{
		"Level-a", "Level-b", "Level-c", "Level-d", "Level-e", "Level-f", "Level-g", "Level-h", "Level-i",
		"Level-j", "Level-k", "Level-l", "Level-m", "Level-n", "Level-o", "Level-p", "Level-q", "Level-r"
	};

	public static void Register()
	{
		foreach (string name in Names) Engine.RegisterScene(name, Build);
	}

	static Vector3 At(float degrees, float distance)
	{
		float r = degrees * Mathf.Deg2Rad;
		return new Vector3(Mathf.Cos(r) * distance, Mathf.Sin(r) * distance, 0f);
	}

	/// <summary>A piece on a ray from the start, with a named clip for each of its sounds.</summary>
	static T Piece<T>(Transform level, string name, float degrees, float distance) where T : MonoBehaviour
	{
		T piece = Add<T>(level, name);
		piece.transform.localPosition = At(degrees, distance);
		Sounds(piece);
		return piece;
	}

	static void FaceAlong(Component piece, float degrees)
	{
		piece.transform.localRotation = Quaternion.Euler(0f, 0f, degrees);
	}

	static void Build()
	{
		Transform level = Obj(null, "Level");
		level.gameObject.AddComponent<Level>().StartingPoint = Obj(level, "StartingPoint");
		CameraBounds bounds = Add<CameraBounds>(level, "CameraBounds");
		bounds.TopLeftCorner = new Vector2(-700f, 700f);
		bounds.BottomRightCorner = new Vector2(700f, -700f);

		// Up: the flag. Left: three golden acorns in a row; the path between them is kept clear.
		Flag flag = Piece<Flag>(level, "Flag", 90f, 400f);
		CapsuleCollider cup = flag.gameObject.AddComponent<CapsuleCollider>();
		cup.isTrigger = true;
		cup.radius = 20f;
		cup.height = 40f;
		flag.AcornHole = Add<Animation>(flag.transform, "AcornHole").transform;
		for (int i = 0; i < 3; i++) Sphere(Piece<GoldenAcorn>(level, "GoldenAcorn" + (i + 1), 180f, 150f + 100f * i), 20f, true);

		// The right half, 15 degrees apart at 400: passed through, then pieces to stop in.
		Bumper bumper = Piece<Bumper>(level, "Bumper", 75f, 400f);
		bumper.gameObject.AddComponent<PackedSprite>();
		Sphere(bumper, 25f, false);
		Wall wall = Piece<Wall>(level, "Wall", 60f, 400f);
		FaceAlong(wall, 60f);
		Box(wall, 20f, 100f, false);
		Sphere(Piece<Beetle>(level, "Beetle", 45f, 400f), 25f, false);
		Gate gate = Piece<Gate>(level, "Gate", 30f, 400f);
		FaceAlong(gate, 30f);
		gate.gameObject.AddComponent<PackedSprite>();
		Box(gate, 20f, 100f, false);
		gate.TimeUntilChange = gate.TimeForChange = 2f;

		Mole mole = Piece<Mole>(level, "Mole", 15f, 400f);
		mole.gameObject.AddComponent<PackedSprite>();
		mole.gameObject.AddComponent<Rigidbody>();
		mole.solidCollider = Sphere(mole, 25f, false);
		mole.bashfulTrigger = Sphere(mole, 40f, true);

		// Its wind pushes outward (+x) while it radiates.
		WindBeetle wind = Piece<WindBeetle>(level, "WindBeetle", 0f, 400f);
		wind.gameObject.AddComponent<PackedSprite>();
		wind.GetComponent<SphereCollider>().radius = 60f;
		wind.GetComponent<ForceRadiator>().forceToApply = new Vector3(1000f, 0f, 0f);
		wind.windAnimation = Add<PackedSprite>(wind.transform, "Wind");

		Frog frog = Piece<Frog>(level, "Frog", -15f, 400f);
		frog.gameObject.AddComponent<PackedSprite>();
		Sphere(frog, 50f, true);
		frog.tongueBoxColliderAnimation = Add<Animation>(frog.transform, "Tongue").transform;

		Mushroom mushroom = Piece<Mushroom>(level, "Mushroom", -30f, 400f);
		mushroom.gameObject.AddComponent<PackedSprite>();
		(mushroom.solidCollider = Box(mushroom, 50f, 20f, false)).enabled = false;
		(mushroom.solidCollider2 = Box(mushroom, 20f, 40f, false)).enabled = false;
		Sphere(mushroom, 50f, true);
		mushroom.initialDelay = 1f;

		Beaver beaver = Piece<Beaver>(level, "Beaver", -45f, 400f);
		beaver.gameObject.AddComponent<PackedSprite>();
		beaver.tailDangerZone = Box(beaver, 80f, 60f, true);
		beaver.tailCollisionZone = Box(Obj(beaver.transform, "Tail"), 80f, 60f, false);
		beaver.upToTellTimer = beaver.downToTellTimer = 1f;
		beaver.tellToDownTimer = beaver.tellToUpTimer = 0.5f;

		Piece<KudosTrigger>(level, "KudosTrigger", -60f, 400f).GetComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);

		// It rolls the acorn on outward.
		HillRegion hill = Piece<HillRegion>(level, "Hill", -75f, 400f);
		Box(hill, 100f, 100f, true);
		hill.extraForce = At(-75f, 600f);

		// The bottom-left: water, portal, carrier, flower.
		Puddle puddle = Piece<Puddle>(level, "Puddle", -90f, 400f);
		Box(puddle, 100f, 60f, true);
		puddle.RespawnPosition = Obj(puddle.transform, "RespawnPosition", 0f, 250f);

		Portal portal = Piece<Portal>(level, "Portal", -105f, 400f);
		Sphere(portal, 25f, true);
		portal.exitPoint = Obj(level, "PortalExit");
		portal.exitPoint.localPosition = At(-105f, 650f);
		FaceAlong(portal.exitPoint, -195f);
		portal.ExitStrength = 300f;

		// The acorn grabber rides a small square loop of waypoints, carrying the acorn that stops in it.
		Patroller carrier = Piece<Patroller>(level, "AcornGrabber", -120f, 400f);
		carrier.gameObject.AddComponent<AcornGrabber>();
		Sphere(carrier, 40f, true);
		carrier.timePerSegment = 1f;
		Transform waypoints = Obj(level, "Waypoints");
		waypoints.localPosition = carrier.transform.localPosition;
		for (int i = 0; i < 4; i++)
			carrier.wayPoints.Add(Obj(waypoints, "Waypoint" + (i + 1), i == 1 || i == 2 ? 20f : -20f, i < 2 ? 20f : -20f));

		// The flower turns by its AutoRotater; its two zones seize the acorn and eject it outward.
		Flower flower = Piece<Flower>(level, "Flower", -135f, 600f);
		AutoRotater rotater = flower.gameObject.AddComponent<AutoRotater>();
		rotater.RotationAxis = AutoRotater.Axis.Z;
		rotater.Rate = -45f;
		flower.flowerZones = new[] { Zone(flower, "RedZone", 35f), Zone(flower, "BlueZone", -35f) };

		// Pieces with no collider.
		RageSpline spline = Piece<RageSpline>(level, "Spline", -150f, 400f);
		spline.points.AddRange(new[] { new Vector3(-40f, -40f), new Vector3(40f, -40f), new Vector3(40f, 40f), new Vector3(-40f, 40f) });
		Patroller onSpline = Piece<Patroller>(level, "SplinePatroller", -150f, 400f);
		onSpline.patrolSpline = spline;
		onSpline.splinePatrolTime = 4f;
		// Up-left, clear of every shot path: back and forth along an L of three waypoints.
		Patroller pingPong = Piece<Patroller>(level, "PingPongPatroller", 135f, 500f);
		pingPong.pingPong = true;
		pingPong.timePerSegment = 1f;
		Transform pingPongWaypoints = Obj(level, "PingPongWaypoints");
		pingPongWaypoints.localPosition = pingPong.transform.localPosition;
		for (int i = 0; i < 3; i++)
			pingPong.wayPoints.Add(Obj(pingPongWaypoints, "Waypoint" + (i + 1), i > 0 ? 80f : 0f, i > 1 ? 80f : 0f));
		Piece<LazySusan>(level, "LazySusan", -150f, 200f).angularVelocity = new Vector3(0f, 0f, 1f);
		Piece<Rumble>(level, "Rumble", 30f, 200f);
		AutoDepthSorter sorter = Piece<AutoDepthSorter>(level, "DepthSorter", -30f, 200f);
		sorter.changePoint = Obj(sorter.transform, "ChangePoint");
		sorter.zChange = 10f;
		Add<AudioSource>(level, "VolumeMuter").gameObject.AddComponent<VolumeMuter>();
	}

	static FlowerZone Zone(Flower flower, string name, float y)
	{
		FlowerZone zone = Add<FlowerZone>(flower.transform, name, 0f, y);
		Sphere(zone, 30f, true);
		zone.colorName = name;
		zone.positionToHoldAcorn = Obj(zone.transform, "Hold");
		zone.positionToEjectAcorn = Obj(zone.transform, "Eject", 0f, 3f * y);
		return zone;
	}
}
