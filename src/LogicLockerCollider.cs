/*
 * Counts locks on a collider. The collider is disabled while any lock is held and re-enabled when
 * the count falls back to zero, and the count is never left negative.
 */
using UnityEngine;

public class LogicLockerCollider : MonoBehaviour {

	public Collider targetCollider;

	public int numLocks { get; private set; }

	public void AddLock() {
		numLocks++;
		if(numLocks > 0) {
			targetCollider.enabled = false;
		}
	}

	public void RemoveLock() {
		numLocks--;
		if(numLocks <= 0) {
			numLocks = 0;
			targetCollider.enabled = true;
		}
	}
}
