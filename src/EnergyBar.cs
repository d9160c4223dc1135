/*
 * Plays the bar's Fill animation from its start and, after duration seconds timed by a coroutine
 * rather than by the animation, calls the given action.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnergyBar : MonoBehaviour {
    [SerializeField]
    Animator animator = null;
    // Length of the Fill animation in seconds.
    [SerializeField]
    float duration = 1.0f;

    public void Play(Action done) {
        this.animator.Play("Base Layer.Fill", 0, 0f);
        StartCoroutine(CallWhenPlayed(done));
    }

    private IEnumerator CallWhenPlayed(Action done) {
        yield return new WaitForSeconds(this.duration);

        if (done != null) {
            done();
        }
    }
}
