using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The animation library queues actions per transform and runs them frame by frame.
public class AnimationTests
{
	/// <summary>
	/// Reset must come before the new object is made, or objects and queued actions from an earlier
	/// test would still be stepped with it.
	/// </summary>
	static Transform Fresh(string name)
	{
		Engine.Reset();
		return new GameObject(name).transform;
	}

	[Fact]
	public void QueuedMoveScaleAndCallbackRunInOrderWithTheirEases()
	{
		Transform box = Fresh("box");
		bool called = false;
		AnimManager.MoveTo(box, new Vector3(10, 0, 0), 0.5f, EaseFunctions.Linear);
		AnimManager.ScaleTo(box, Vector3.one * 3, 0.5f, EaseFunctions.QuadEaseOut);
		AnimManager.Callback(box, () => called = true);

		Engine.Run(0.3f);
		// Linear: x follows time; the scale waits its turn.
		Assert.InRange(box.position.x, 4.5f, 5.5f);
		Assert.Equal(Vector3.one, box.localScale);

		Engine.Run(0.5f);
		Assert.Equal(10f, box.position.x, 3);
		// Quad ease-out runs ahead of time: a third of the way in it is past 2 (linear: 1.67).
		Assert.InRange(box.localScale.x, 2f, 2.6f);
		Assert.False(called);

		Engine.Run(0.5f);
		Assert.Equal(3f, box.localScale.x, 3);
		Assert.True(called);
		Assert.False(AnimManager.IsAnimating(box));
	}

	[Fact]
	public void EachKindOfActionDoesItsWork()
	{
		Transform box = Fresh("box");
		Transform other = new GameObject("other").transform;
		Rigidbody body = box.gameObject.AddComponent<Rigidbody>();
		ParticleEmitter emitter = box.gameObject.AddComponent<ParticleEmitter>();
		MeshRenderer look = box.gameObject.AddComponent<MeshRenderer>();
		Camera cam = new GameObject("cam").AddComponent<Camera>();
		cam.orthographicSize = 5f;

		AnimManager.MoveBy(box, new Vector3(0, 4, 0), EaseFunctions.CubicEaseOut, 0.2f);
		AnimManager.RotateTo(box, Quaternion.Euler(0, 0, 90), 0.2f, EaseFunctions.ExpoEaseOut);
		AnimManager.ColorTo(box, Color.black, 0.2f, EaseFunctions.Linear);
		AnimManager.AccelerateTo(box, new Vector3(0, 12, 0), 200f);
		AnimManager.Ballistics(box, new Vector3(30, 0, 0), Vector3.zero, Space.World, 0.2f);
		AnimManager.SetKinematic(body, true);
		AnimManager.SetEmission(emitter, true);
		AnimManager.MultiAction(box, new ScaleTo(box, Vector3.one * 2, System.TimeSpan.FromSeconds(0.2), EaseFunctions.BackEaseOut),
			new BubbleUp(box, 100f, 0f, 5f, System.TimeSpan.FromSeconds(0.2)));
		AnimManager.Instance.AddAction(new FovAction(cam, 9f, System.TimeSpan.FromSeconds(0.2)));
		AnimManager.DeActivate(other);
		AnimManager.WaitFor(other, 0.2f);
		AnimManager.Activate(other);
		AnimManager.Kill(other);

		// 0.15 s falls inside the 0.2 s wait queued on other, so only its DeActivate step has run
		// by now.
		Engine.Run(0.15f);
		Assert.False(other.gameObject.activeSelf);
		// Three seconds is far past every 0.2 s action and the 200-per-second acceleration, so
		// each queue has run out before the checks.
		Engine.Run(3f);

		// Move by 4, accelerate to 12, bubble up 5; ballistics moves 1 a frame for 7 frames (six
		// frames of 33 ms fall short of 0.2 s).
		Assert.Equal(7f, box.position.x, 1);
		Assert.Equal(17f, box.position.y, 1);
		Assert.Equal(90f, box.eulerAngles.z, 1);
		Assert.Equal(0f, look.sharedMaterial.color.r);
		Assert.Equal(2f, box.localScale.x, 3);
		Assert.True(body.isKinematic);
		Assert.True(emitter.emit);
		Assert.Equal(9f, cam.orthographicSize, 3);
		// Object's == counts a destroyed object as null, so this passes once the queued Kill has
		// destroyed other.
		Assert.True(other == null);
	}

	[Fact]
	public void PausableFreezesEveryQueueUntilResumed()
	{
		Transform box = Fresh("box");
		Pausable piece = box.gameObject.AddComponent<Pausable>();
		AnimManager.MoveTo(box, new Vector3(0, 10, 0), 0.3f, EaseFunctions.Linear);
		piece.PausePiece();
		// One second is over three times the 0.3 s move, yet y must stay at 0 while the piece is
		// paused.
		Engine.Run(1f);
		Assert.Equal(0f, box.position.y);
		piece.ResumePiece();
		// After resuming, the move still has to reach its target, so pausing must hold the action
		// rather than drop it.
		Engine.Run(1f);
		Assert.Equal(10f, box.position.y, 3);
	}
}
