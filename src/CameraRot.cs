/*
 * A Unity component whose Start and Update hooks are empty, so it does nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class CameraRot : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

}
