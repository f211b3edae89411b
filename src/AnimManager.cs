/*
 * Keeps one queue of actions per transform and plays each queue in order, while queues for
 * different transforms run side by side. The static helpers build an action and append it to the
 * queue of a lazily created singleton. Each frame, Update handles only the head of every queue. On
 * its first frame the head is started; on later frames it is updated with Time.deltaTime and, once
 * Completed, stopped and removed, so the next queued action begins a frame later. A queue is
 * dropped when it empties or when its head's transform is gone.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimManager : MonoBehaviour {
    //static generic animation manager used by the game to perform many types of animations during execution
	private static AnimManager instance=null;
    /// <summary>
    /// Keyed by the transform each action reports when it is added; list order is play order.
    /// </summary>
    private Dictionary< Transform , List<Action> > Actions=new Dictionary<Transform,List<Action>>();
    /// <summary>
    /// Static scratch list that Update reuses to snapshot the keys, because queues are removed from
    /// Actions during the loop.
    /// </summary>
    private static List<Transform> Keys = new List<Transform>();
    /// <summary>
    /// While true, Update returns early, so no action starts, advances or accrues time.
    /// </summary>
    public bool Paused = false;
    public bool HasActions(Transform t) 
    {
      return Actions.ContainsKey(t);
    }
    public static AnimManager Instance {
        get {
            // Creates a new GameObject carrying the manager on first use; the setter lets another
            // instance replace it.
            if (instance == null) {
                GameObject go = new GameObject("AnimManager");
                instance = go.AddComponent<AnimManager>();
            }
            return instance;
        }
        set {
            instance = value;
        }
    }

    public void AddAction(Action a) {
        List<Action> actionsAtIndex;
        // Appends to the end of the transform's queue. For example, MoveTo followed by Callback on
        // the same transform runs the callback only after the move stops.
        if (Actions.TryGetValue(a.Transform, out actionsAtIndex)) {
        } else { Actions[a.Transform] = new List<Action>(); } //prevent null pointers
        Actions[a.Transform].Add(a);
    }

    public void ClearActions(Transform t) {
        // Drops the whole queue without calling Stop, so the running action does not reach its end
        // state and queued callbacks never run.
        Actions.Remove(t);
    }

    public static bool IsAnimating(Transform t) {
        // True while any queue exists for t, and queues are removed as soon as they empty. Reading
        // Instance creates the manager if needed.
        return Instance.HasActions(t);
    }

    public static void WaitFor(Transform trans, float time) {
        IntervalAction wait = new IntervalAction(trans, System.TimeSpan.FromSeconds(time));
        Instance.AddAction(wait);
    }

    public static void MoveTo(Transform trans, Vector3 pos, float time, EaseFunctions.EaseDelegate easeFunction, Space s = Space.World) {
        MoveTo moveTo = new MoveTo(trans, pos, System.TimeSpan.FromSeconds(time), easeFunction, s);
        Instance.AddAction(moveTo);
    }

    public static void MoveBy(Transform trans, Vector3 pos, EaseFunctions.EaseDelegate easingFunction, float time, Space s = Space.World) {
        MoveBy moveBy = new MoveBy(trans, pos, System.TimeSpan.FromSeconds(time), easingFunction, s);
        Instance.AddAction(moveBy);
    }

    public static void AccelerateTo(Transform trans, Vector3 pos, float acceleration, Space s = Space.World) {
        AccelerateTo accelTo = new AccelerateTo(trans, pos, acceleration, s);
        Instance.AddAction(accelTo);
    }
    public static void ScaleTo(Transform trans, Vector3 endScale, float time, EaseFunctions.EaseDelegate easeFunction) {
        ScaleTo scale = new ScaleTo(trans, endScale, System.TimeSpan.FromSeconds(time), easeFunction);
        Instance.AddAction(scale);
    }
    public static void RotateTo(Transform trans, Quaternion rotation, float time, EaseFunctions.EaseDelegate easeFunction, Space space = Space.World) {
        RotateTo rot = new RotateTo(trans, rotation, System.TimeSpan.FromSeconds(time), easeFunction, space);
        Instance.AddAction(rot);
    }
    public static void Callback(Transform trans, CallBackAction.NotifyDelegate del) {
        CallBackAction call = new CallBackAction(trans, del);
        Instance.AddAction(call);
    }


    public static void Activate(Transform trans) {
        Activate a = new Activate(trans);
        Instance.AddAction(a);
    }

    public static void DeActivate(Transform trans) {
        DeActivate a = new DeActivate(trans);
        Instance.AddAction(a);
    }
    public static void Kill(Transform trans) {
        KillAction kill = new KillAction(trans);
        Instance.AddAction(kill);
    }

    public static void ColorTo(Transform trans, Color col, float time, EaseFunctions.EaseDelegate easeFunction) {
        ColorTo colorTo = new ColorTo(trans, col, System.TimeSpan.FromSeconds(time), easeFunction);
        Instance.AddAction(colorTo);
    }

    public static void SetKinematic(Rigidbody body, bool state) {
        KinematicToggleAction kine = new KinematicToggleAction(body, state);
        Instance.AddAction(kine);
    }

    public static void SetEmission(ParticleEmitter emitter, bool state) {
        EmitterToggleAction emission = new EmitterToggleAction(emitter, state);
        Instance.AddAction(emission);
    }

    public static void Ballistics(Transform trans, Vector3 velocity, Vector3 acceleration, UnityEngine.Space space, float time) {
        BallisticsAction ballistics = new BallisticsAction(trans, velocity, acceleration, System.TimeSpan.FromSeconds(time), space);
        Instance.AddAction(ballistics);
    }

    /// <summary>
    /// The children go into one queue entry, so they run together rather than one after another.
    /// </summary>
    public static void MultiAction(Transform trans, params Action[] actions) {
        MultiAction multiAction = new MultiAction(trans, actions);
        Instance.AddAction(multiAction);
    }

    void Update() {
        if (Paused) return;
        Keys.Clear();
        // Takes the snapshot first, because Dictionary enumeration cannot survive the Remove calls
        // below.
        foreach(var kvp in Actions)
            Keys.Add(kvp.Key); //iterate and perform actions on transform objects
        for (int i = 0; i < Keys.Count; i++)
            {

                // A key may already be gone if an action's Start, Update or Stop cleared it
                // earlier this frame.
                if (Actions.ContainsKey(Keys[i]))
                {

                    List<Action> spriteActions = Actions[Keys[i]];
                    if (spriteActions.Count > 0)
                    {
                        // A destroyed Unity object compares equal to null; the queue is discarded
                        // without calling Stop.
                        if (spriteActions[0].Transform == null)
                        { //sanity check
                            Actions.Remove(Keys[i]);
                        }
                        else if (!spriteActions[0].Started)
                        {
                            // Passes the key, not the action's stored transform. The first Update
                            // waits until the next frame.
                            spriteActions[0].Start(Keys[i]);
                        }
                        else
                        {
                            spriteActions[0].Update(System.TimeSpan.FromSeconds(Time.deltaTime), Keys[i]);
                            if (spriteActions[0].Completed)
                            {
                                // Stop runs before removal, so end-state writes and callbacks
                                // happen on the frame completion is detected.
                                spriteActions[0].Stop(Keys[i]);
                                spriteActions.RemoveAt(0);
                                if (spriteActions.Count == 0)
                                    Actions.Remove(Keys[i]);
                            }
                        }
                    }
                    else
                    {
                        Actions.Remove(Keys[i]);
                        continue;
                    }


                }
        }
    }
}
