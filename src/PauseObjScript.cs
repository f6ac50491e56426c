/*
 * Each subclass registers itself in a static list when Initialize runs, and its Update calls
 * NotPausedUpdate only while it is not paused. Setting Paused disables or re-enables the Behaviour
 * components chosen at Initialize. Setting the static AllPaused pushes the flag to every
 * registered object and drops destroyed ones. The physics variants also freeze a Rigidbody or
 * Rigidbody2D on pause, storing its velocities and kinematic flag, and restore them on resume.
 * Objects that never call Initialize are not reached by AllPaused and have no cached transform.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class PauseObjScript : MonoBehaviour
{
    bool paused;
    /// <summary>
    /// Shared by all subclasses; entries are removed only when AllPaused finds them destroyed.
    /// </summary>
    static List<PauseObjScript> pauseObjs = new List<PauseObjScript>();
    readonly List<Behaviour> pauseComponents = new List<Behaviour>();

    static bool allPaused;

    public virtual bool Paused
    {
        get { return paused; }
        set
        {
            paused = value;
            // Iterates backwards so RemoveAt does not shift entries not yet visited; destroyed
            // components test false through Unity's object bool conversion and are dropped.
            for (int i = pauseComponents.Count - 1; i >= 0; i--)
            {
                if (pauseComponents[i])
                    pauseComponents[i].enabled = !paused;
                else pauseComponents.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Hides MonoBehaviour.transform with a value cached in Initialize; it is null until Initialize
    /// runs.
    /// </summary>
    public new Transform transform { get; private set; }

    public virtual void Initialize(params Type[] pauseComponentTypes)
    {
        transform = base.transform;
        // Calling Initialize twice adds this object to the list twice.
        pauseObjs.Add(this);
        if (pauseComponentTypes != null)
            foreach (var ct in pauseComponentTypes)
            {
                var comps = base.GetComponents(ct);
                if (comps.Length > 0)
                    foreach (var comp in comps)
                    {
                        // Components that are not Behaviours, such as a Rigidbody, have no enabled
                        // flag, so they only produce a warning.
                        var b = comp as Behaviour;
                        if (b) pauseComponents.Add(b);
                        else Debug.LogWarningFormat("{0}: Component {1} cannot be enabled/disabled", base.name, ct);
                    }
                else Debug.LogWarningFormat("{0}: Component {1} not found", base.name, ct);
            }
    }

    protected virtual void Update()
    {
        if (!Paused)
            NotPausedUpdate();
    }

    protected abstract void NotPausedUpdate();

    public static bool AllPaused
    {
        get { return allPaused; }
        set
        {
            allPaused = value;
            for (int i = pauseObjs.Count - 1; i >= 0; i--)
            {
                if (pauseObjs[i])
                    pauseObjs[i].Paused = allPaused;
                else pauseObjs.RemoveAt(i);
            }
        }
    }
}

public abstract class PausePhysObjScript : PauseObjScript
{
    bool defaultKinematic;
    Vector3 pausedVelocity;
    Vector3 pausedAngularVelocity;

    public override bool Paused
    {
        get { return base.Paused; }
        set
        {
            base.Paused = value;
            if (RBody)
                if (value)
                {
                    pausedVelocity = RBody.velocity;
                    pausedAngularVelocity = RBody.angularVelocity;
                    // If Paused is set true twice in a row, the second call stores the zeroed
                    // velocities and a kinematic flag of true, and resuming then restores those.
                    defaultKinematic = RBody.isKinematic;
                    RBody.velocity = default(Vector3);
                    RBody.angularVelocity = default(Vector3);
                    RBody.isKinematic = true;
                }
                else
                {
                    RBody.velocity = pausedVelocity;
                    RBody.angularVelocity = pausedAngularVelocity;
                    // Restores the kinematic state at pause time.
                    RBody.isKinematic = defaultKinematic;
                }
        }
    }

    public Rigidbody RBody { get; private set; }

    public override void Initialize(params Type[] pauseComponentTypes)
    {
        base.Initialize(pauseComponentTypes);
        RBody = base.GetComponent<Rigidbody>();
        if (RBody) defaultKinematic = RBody.isKinematic;
        else Debug.LogWarningFormat("{0}: Rigidbody not found", base.name);
    }
}

public abstract class PausePhys2DObjScript : PauseObjScript
{
    bool defaultKinematic;
    Vector2 pausedVelocity;
    float pausedAngularVelocity;

    public override bool Paused
    {
        get { return base.Paused; }
        set
        {
            base.Paused = value;
            if (RBody)
                if (value)
                {
                    pausedVelocity = RBody.velocity;
                    pausedAngularVelocity = RBody.angularVelocity;
                    defaultKinematic = RBody.isKinematic;
                    RBody.velocity = default(Vector2);
                    // Rigidbody2D angular velocity is a scalar, so zero takes the place of the
                    // Vector3 default used in the 3D variant.
                    RBody.angularVelocity = 0;
                    RBody.isKinematic = true;
                }
                else
                {
                    RBody.velocity = pausedVelocity;
                    RBody.angularVelocity = pausedAngularVelocity;
                    RBody.isKinematic = defaultKinematic;
                }
        }
    }

    public Rigidbody2D RBody { get; private set; }

    public override void Initialize(params Type[] pauseComponentTypes)
    {
        base.Initialize(pauseComponentTypes);
        RBody = base.GetComponent<Rigidbody2D>();
        if (RBody) defaultKinematic = RBody.isKinematic;
        else Debug.LogWarningFormat("{0}: Rigidbody2D not found", base.name);
    }
}
