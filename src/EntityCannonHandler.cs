/*
 * Reports whether anything overlapped its 2D trigger during the latest physics step. Unity runs
 * FixedUpdate, which resets the state to WAIT_TARGET, before the trigger callbacks that set
 * TARGET_FOUND.
 */
using System;
using UnityEngine;
using Random=UnityEngine.Random;

[Serializable]
public class EntityCannonHandler : MonoBehaviour
{
    [NonSerialized] static public int WAIT_TARGET = 0;
    [NonSerialized] static public int TARGET_FOUND = 1;
    [NonSerialized] static public float SCALE_SPEED = 3000.0f;

    //internal
    public int state;

    public EntityCannonHandler () { state = WAIT_TARGET; }

    public virtual void OnTriggerStay2D (Collider2D other) { state = TARGET_FOUND; }

    public virtual void FixedUpdate() { state = WAIT_TARGET; }
}
