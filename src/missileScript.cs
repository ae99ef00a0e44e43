/*
 * Moves its object forward along its own z axis each frame, and destroys it after autoDestroyAfter
 * seconds or on entering a trigger with an object tagged Enemy. While attack is true, Update also
 * turns the object toward target before moving it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class missileScript : MonoBehaviour
{
    public Transform target;
    public float speed;
    public float autoDestroyAfter;
    public bool attack;
    public float homingSensitivity;

    public missileScript()
    {
        this.homingSensitivity = 0.1f;
    }

    public virtual void Start()
    {
        StartCoroutine(this.AutoExplode());
        // Homing starts off, so the missile flies straight unless something sets attack to true.
        this.attack = false;
    }

    public virtual void Update()
    {
        if (this.attack)
        {
            var mytarget = this.target.position - this.transform.position;
            var targetRotation = Quaternion.LookRotation(mytarget);
            // With the default sensitivity of 0.1, each frame closes ten percent of the remaining
            // angle, with no scaling by elapsed time.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, targetRotation, this.homingSensitivity);
        }
        // Unlike the turn, the move is scaled by deltaTime, so distance per second holds across
        // frame rates.
        this.transform.Translate(0, 0, this.speed * Time.deltaTime, Space.Self);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            this.attack = true;
            Debug.Log("Boom");
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    private IEnumerator AutoExplode()
    {
        // Runs from Start, so the timer counts from the missile's first frame.
        yield return new WaitForSeconds(this.autoDestroyAfter);
        UnityEngine.Object.Destroy(this.gameObject);
    }

}
